/*
 * Lobby button that grants the daily jewel reward for watching a reward ad. SetButton shows the
 * reward amount, and dims and blocks the button once PlayerDataManager reports that no ad can be
 * viewed. ViewRewardAD plays the ad, and GainEffect, its completion callback, plays the jewel
 * effect and records the view. GameMainUI empties and shrinks every TextFree label under the
 * button text's grandparent.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetJewelByAdButton : MonoBehaviour
{
    [SerializeField]
    private Text jewelAmountText;

    [SerializeField]
    private Text remainCountText;

    [SerializeField]
    private GameObject remainCount;

    private CanvasGroup canvas;
    

    private void Awake()
    {
        canvas = GetComponent<CanvasGroup>();
    }

    private void Start()
    {
        SetButton();
        GameMainUI();
    }

    public void SetButton()
    {
        jewelAmountText.text = $"+{MonoSingleton<AdMobManager>.Instance.GetDailyRewardJewelCount()}";
        // The remaining-count text is cleared every time, while its container is shown only when
        // an ad can still be watched.
        remainCountText.text = "";

        if (MonoSingleton<PlayerDataManager>.Instance.CanViewPopupRewardAd())
        {
            canvas.alpha = 1;
            canvas.blocksRaycasts = true;
            remainCount.SetActive(true);
        }
        else
        {
            // Alpha 0.3 dims the button, and turning off blocksRaycasts stops it from receiving
            // clicks, so the ad can't be requested once views are used up.
            canvas.alpha = 0.3f;
            canvas.blocksRaycasts = false;
            remainCount.SetActive(false);
        }
    }

    public void ViewRewardAD()
    {
        Debug.LogError("getJewek");
        MonoSingleton<SoundManager>.Instance.PlaySFX("mcpt_common_click");
        // The reward carries the same daily jewel count that the button shows, with -1 filling the
        // id slot.
        MonoSingleton<AdMobManager>.Instance.ShowRewardAd(new RewardInfo(RewardType.Jewel, MonoSingleton<AdMobManager>.Instance.GetDailyRewardJewelCount(), -1), AdPlacement.Lobby_Jewel, GainEffect);
    }

    private void GainEffect()
    {
        // The effect spreads from the middle of the viewport (0.5, 0.5) toward the jewel counter's
        // viewport position. The view is recorded after the effect starts.
        MonoSingleton<EffectManager>.Instance.PlayEffect(RewardType.Jewel, EffectType.Spread_Move, MonoSingleton<AdMobManager>.Instance.GetDailyRewardJewelCount(), new Vector2(0.5f, 0.5f), MonoSingleton<UIManager>.Instance.GetJewelViewportPos());
        MonoSingleton<PlayerDataManager>.Instance.ViewDailyRewardAd();
    }

    public void GameMainUI()
    {
        // The search starts from the jewel text's grandparent, so every Transform below it named
        // TextFree is changed, including ones nested deeper.
        var children = jewelAmountText.transform.parent.parent.GetComponentsInChildren<Transform>();
        for (var i = 0; i < children.Length; i++)
        {
            if (children[i].name == "TextFree")
            {
                children[i].GetComponent<Text>().fontSize = 10;
                children[i].GetComponent<Text>().text = "";
            }
        }

    }
}
