/*
 * Holds shared UI state. It reports portrait or landscape changes to subscribers, places the jewel
 * currency and ad-reward layers above or below other cameras, and decides when a review popup may
 * show. The current scene or top popup sets the currency layers. SetJewelCurrencyAwhile shows the
 * jewel layer for a set time, then hands back to that choice through SetCurrencyLayerByState.
 * While a jewel effect plays, the jewel layer calls return early and leave the layer as it is. At
 * Start it also walks its children to hide the plus buttons and set the label on the ad-jewel
 * button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoSingleton<UIManager>
{
    [Header("Resolution")]
    public ScreenOrientation CurrentOrientationLandscapeOrPortrait;

    [Header("UI")]
    [SerializeField]
    Camera jewelCurrencyCamera;
    [SerializeField]
    GraphicRaycaster jewelCurrencyGraphicRaycaster;
    [SerializeField]
    Camera GetJewelByAdCamera;
    [SerializeField]
    RectTransform jewel;

    [SerializeField]
    GetJewelByAdButton getJewelByAdButton;

    [Header("Sprite")]
    [SerializeField]
    public UISpriteLink UISpriteLink;
    public Vector2 referenceResolution = new Vector2(1080, 1920);

    public void FixedUpdate()
    {
        CheckOrientation();
    }

    public void SetJewelAdButton()
    {
        getJewelByAdButton.SetButton();
    }


    void CheckOrientation()
    {
        if (eventOrientation == null)
            return;

        // Screen size decides the orientation, not device rotation: 2400x1080 counts as landscape,
        // and a square screen counts as portrait.
        ScreenOrientation orientation = Screen.width > Screen.height ? ScreenOrientation.LandscapeLeft : ScreenOrientation.Portrait;

        // The event fires only when the computed orientation differs from the stored one, and the
        // stored value is updated before the event fires.
        if (CurrentOrientationLandscapeOrPortrait != ScreenOrientation.LandscapeLeft && orientation == ScreenOrientation.LandscapeLeft)
        {
            CurrentOrientationLandscapeOrPortrait = ScreenOrientation.LandscapeLeft;
            eventOrientation(ScreenOrientation.LandscapeLeft);
        }
        else if (CurrentOrientationLandscapeOrPortrait != ScreenOrientation.Portrait && orientation == ScreenOrientation.Portrait)
        {
            CurrentOrientationLandscapeOrPortrait = ScreenOrientation.Portrait;
            eventOrientation(ScreenOrientation.Portrait);
        }
    }
    public delegate void EventOrientation(ScreenOrientation orientation);
    public event EventOrientation eventOrientation;
    public void SetJewelCurrencyLayer(bool isOverLayer, bool canOpenShop = true)
    {
        if (EffectManager.Instance.isJewelEffectPlaying)
            return;

        jewelCurrencyCamera.gameObject.SetActive(true);
        // canOpenShop enables the raycaster, so the currency UI accepts input only when it is
        // true.
        jewelCurrencyGraphicRaycaster.enabled = canOpenShop;

        // isOverLayer chooses depth 11 over 9; a camera with greater depth renders on top of
        // cameras with less.
        if (isOverLayer)
            jewelCurrencyCamera.depth = 11;
        else
            jewelCurrencyCamera.depth = 9;
    }

    public void HideJewelCurrencyLayer()
    {
        if (EffectManager.Instance.isJewelEffectPlaying)
            return;
        jewelCurrencyCamera.gameObject.SetActive(false);
    }

    public void SetGetJewelByAdLayer(bool isOverLayer)
    {
        GetJewelByAdCamera.gameObject.SetActive(true);

        if (isOverLayer)
            GetJewelByAdCamera.depth = 11;
        else
            GetJewelByAdCamera.depth = 9;
    }

    public void HideGetJewelByAdLayer()
    {
        GetJewelByAdCamera.gameObject.SetActive(false);
    }

    public bool IsNotchScreen()
    {
        // Exact match only: any other size returns false, including the same screen rotated to
        // 2436x1125.
        return Screen.width == 1125 && Screen.height == 2436;
    }

    public Vector2 GetJewelViewportPos()
    {
        return jewelCurrencyCamera.WorldToViewportPoint(jewel.position);
    }

    public void SetJewelCurrencyAwhile(float time, bool overLayer, bool canOpenShop = false)
    {
        // A running timer is stopped first, so only the latest call's time decides when the layer
        // is restored.
        if (setJewelCurrencyAwhileCoroutine != null)
            StopCoroutine(setJewelCurrencyAwhileCoroutine);

        setJewelCurrencyAwhileCoroutine = SetJewelCurrencyAwhileCoroutine(time, overLayer, canOpenShop);

        StartCoroutine(setJewelCurrencyAwhileCoroutine);
    }


    IEnumerator setJewelCurrencyAwhileCoroutine;


    IEnumerator SetJewelCurrencyAwhileCoroutine(float time, bool overLayer, bool canOpenShop = false)
    {
        SetJewelCurrencyLayer(overLayer,canOpenShop);

        yield return new WaitForSeconds(time);

        SetCurrencyLayerByState();
    }

    public void SetCurrencyLayerByState()
    {
        // With no popup open the scene chooses the layers; otherwise the top popup does.
        if (PopupManager.Instance.GetCurrentPopup() == null)
            SceneControlManager.Instance.currentScene.SetCurrencyLayer();
        else
            PopupManager.Instance.GetCurrentPopup().SetCurrencyLayer();
    }

    public bool CanShowReviewPopup()
    {
        if (PlayerDataManager.Instance.IsAlreadyReview())
            return false;

        // Star mode below oneStepTierSize, or Crown mode below the max tier, rules the popup out.
        if ((GameManager.Instance.currentMode.type == ModeType.Star && GameManager.Instance.currentTier < TierInfo.oneStepTierSize) ||
        (GameManager.Instance.currentMode.type == ModeType.Crown && GameManager.Instance.currentTier < TierInfo.GetMaxTier()))
            return false;


        int count = PlayerDataManager.Instance.GetClearSongCount();

        // After those checks, only a clear count of exactly 1 or 3 allows the popup; 2 or 4 do
        // not.
        return count == 1 || count == 3;
    }

    public void OpenShop_ByJewelCurrency()
    {
        // Only writes a log line; no shop is opened here.
        Debug.Log("进去商店界面");
    }

    public void OpenCustomizePopup(OpenPopupCustomizeWhere where)
    {
        PlayerDataManager.Instance.AddOpenCustomizeCount();
        LobbyManager.Instance.SetCustomizeNotice();
        PopupManager.Instance.Open(PopupType.PopupCustomizeTile);
        AppEventManager.Instance.SendAppeventTileCustomOpen(where);
    }



    public void AdjustJewelButtons()
    {
        
        // GetComponentsInChildren includes this object and by default skips inactive ones, so
        // inactive buttons keep their state.
        Transform[] trans = this.GetComponentsInChildren<Transform>();
        for (int i = 0; i < trans.Length; i++)
        {
            YCoolSDK.Channel.Utils.Log("寻找按钮" + trans[i].name + i);

            //이 jewelbutton은 필요 없는 버튼이므로 제거한다.
            if (trans[i].name == "plus")
            {
                trans[i].gameObject.SetActive(false);
            }

            if (trans[i].name == "GetJewelByAd"
                && trans[i].FindChild("TextFree") != null
                && trans[i].FindChild("TextFree").GetComponentInChildren<Text>() != null)
            {
                trans[i].FindChild("TextFree").GetComponentInChildren<Text>().text = "免费";
            }
        }
    }

    void Start()
    {
        AdjustJewelButtons();
    }

}
