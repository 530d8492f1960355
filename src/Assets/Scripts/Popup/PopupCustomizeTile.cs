/*
 * Runs the popup where the player edits their customized tiles, writing every change straight into
 * the tile list that PlayerDataManager returns. The preview scroll's selected index decides which
 * tile is edited. Each edit updates that entry, refreshes the preview and item scrolls, and
 * records lastEditItemIndex. On close, if the edited tile is not the player's current tile, a
 * confirm popup offers to select it through ApplyCustomTile. Body color is set either from preset
 * buttons or, in the detail panel, from a slider. Interstitial ads are requested on enable and on
 * close, plus one more when the popup stayed open long enough.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using YCoolSDK.Channel;
using System.Linq;

public class PopupCustomizeTile : Popup
{
    #region Inspector

    [Header("PopupCustomizeTile")]
    [SerializeField] private InputField inputFieldTileName;
    [SerializeField] private GameObject colorPanel;
    [SerializeField] private GameObject SimpleColorEditPanel;
    [SerializeField] private GameObject DetailColorEditPanel;
    [SerializeField] private ColorSlider bodyColorSlider;
    [SerializeField] private BodyColorButton[] colorButtons;
    [SerializeField] private CustomizePreviewScroll previewScroll;
    [SerializeField] private CustomizeItemScroll itemScroll;
    [SerializeField] private Text TextSelectedIndex;

    #endregion Inspector

    #region UnityCallbacks

    /// <summary>
    /// Stamped in OnEnable and compared in OnPopupClose to measure how long the customizing session
    /// lasted.
    /// </summary>
    private DateTime openTime;
    /// <summary>
    /// Session length in minutes at or above which closing requests the CustomToLobby interstitial.
    /// </summary>
    private float showInterstitialMinute = 1f;


    private void OnEnable()
    {
        Utils.Log("PopupCustomizeTile::OnEnable");

        // Clears the edit marker so an edit from an earlier opening cannot trigger the apply
        // prompt again.
        lastEditItemIndex = -1;
        openTime = DateTime.Now;
        MonoSingleton<AdMobManager>.Instance.ShowInterstitialAd("2");//插屏广告
    }
    private void Start()
    {
        // Transform.Find with a plain name searches only direct children, so both objects must sit
        // directly under this popup.
        transform.Find("ButtonEdit").gameObject.SetActive(false);
        transform.Find("InputField").gameObject.SetActive(false);
    }

    #endregion UnityCallbacks

    #region Popup

    public override void OnPopupShow()
    {
        base.OnPopupShow();

        previewScroll.RefreshAllItem();
        itemScroll.RefreshAllItem();
        // Each showing starts on the simple color panel, whatever panel was left open last time.
        DetailColorEditPanel.SetActive(false);
        SimpleColorEditPanel.SetActive(true);
        SetBodyColorButtonSelectedTile();
        ShowSelectedTileName();
        SetSelectedIndexText();

        // The lobby camera is switched off only in the lobby scene and switched back on in
        // OnPopupClose under the same check.
        if (MonoSingleton<SceneControlManager>.Instance.currentSceneType == SceneType.Lobby)
            MonoSingleton<LobbyManager>.Instance.OnOffLobbyCamera(false);
    }

    public override void OnPopupClose()
    {
        base.OnPopupClose();

        MonoSingleton<AdMobManager>.Instance.ShowInterstitialAd("2");//插屏广告
        MonoSingleton<LobbyManager>.Instance.SetSelectedTileIcon();
        MonoSingleton<AppEventManager>.Instance.SendAppeventTileCustomClose();

        // Prompts only when a tile was edited this session. The tile ID is customizeTileIdStart
        // plus the slot index, so editing slot 2 compares the selected ID with
        // customizeTileIdStart + 2.
        if (lastEditItemIndex >= 0)
        {
            if (MonoSingleton<PlayerDataManager>.Instance.GetSelectedTileID() != PlayerDataManager.customizeTileIdStart + lastEditItemIndex)
            {
                var popup = MonoSingleton<PopupManager>.Instance.Open(PopupType.PopupCommon) as PopupCommon;
                popup.SetData(QuestionMessageType.Apply_Custom_Tile, ApplyCustomTile);
            }
        }

        DebugX.Log($"Customizing Time :  {(DateTime.Now - openTime).TotalMinutes}");

        // For example, an open time of 1.5 minutes meets the 1-minute threshold and requests the
        // interstitial; 0.5 minutes does not.
        if ((DateTime.Now - openTime).TotalMinutes >= showInterstitialMinute)
            MonoSingleton<AdMobManager>.Instance.ShowInterstitial(InterstitialADPlcacement.CustomToLobby);

        if (MonoSingleton<SceneControlManager>.Instance.currentSceneType == SceneType.Lobby)
            MonoSingleton<LobbyManager>.Instance.OnOffLobbyCamera(true);
    }

    /// <summary>
    /// Confirm callback for the apply prompt; maps the last edited slot to its tile ID and makes it
    /// the selected tile.
    /// </summary>
    private void ApplyCustomTile()
    {
        if (lastEditItemIndex < 0) return;

        int newTileID = PlayerDataManager.customizeTileIdStart + lastEditItemIndex;
        MonoSingleton<PlayerDataManager>.Instance.SelectTile(newTileID);
    }

    public override void SetCurrencyLayer()
    {
        MonoSingleton<UIManager>.Instance.SetJewelCurrencyLayer(true, true);
    }

    #endregion Popup

    /// <summary>
    /// Slot index of the last tile changed this session, or -1 for none; set by SetBodyColor and
    /// SetCustomizeItem and read on close.
    /// </summary>
    private int lastEditItemIndex = -1;

    #region Callback

    /// <summary>
    /// BodyColor 설정
    /// </summary>
    public void SetBodyColor(Color color)
    {
        var items = MonoSingleton<PlayerDataManager>.Instance.GetCustomizedTileDatas();
        var selected = previewScroll.GetSelectedIndex();
        // The bounds check guards against an empty list and a scroll position with no tile behind
        // it.
        if (selected < 0 || selected >= items.Count) return;

        // Changes the shared tile object in place, so PlayerDataManager sees the new color without
        // a separate store call.
        items[selected].bodyColor = color;

        previewScroll.RefreshItem(selected);
        SetBodyColorButton(color);

        lastEditItemIndex = previewScroll.GetSelectedIndex();     
        MonoSingleton<SoundManager>.Instance.PlaySFX("mcpt_common_click");
    }

    /// <summary>
    /// 고른 타일의 BodyColor 설정
    /// </summary>
    private void SetBodyColorButtonSelectedTile()
    {
        var selected = GetSelectedCustomTile();
        if (selected == null)
        {
            // With no tile selected, Color.clear is passed to the buttons.
            SetBodyColorButton(Color.clear);
            return;
        }

        SetBodyColorButton(selected.bodyColor);
    }

    /// <summary>
    /// BodyColor 버튼 - 타일 바디 색상판 선택색 변경
    /// </summary>
    private void SetBodyColorButton(Color color)
    {
        for (int i = 0; i < colorButtons.Length; i++)
        {
            colorButtons[i].SetSelectImage(color);
        }
    }

    /// <summary>
    /// BodyColor 슬라이더로 타일 바디 색상 설정
    /// </summary>
    public void SetBodyColorBySlider()
    {
        // Slider changes count only while the detail panel is shown. ChangeColorPanel loads the
        // slider before activating the panel, so any change the slider reports during that load is
        // not written back.
        if (DetailColorEditPanel.activeInHierarchy)
            SetBodyColor(bodyColorSlider.GetColor());
    }

    /// <summary>
    /// 선택된 타일 column 별 값
    /// </summary>
    public int GetSelectedCustomizeItem(CustomizePart part)
    {
        var tileData = GetSelectedCustomTile();
        // Returns -1 both when no tile is selected and for a part this switch does not handle.
        if (tileData == null) return -1;

        switch (part)
        {
            case CustomizePart.ClothBottom:
                return tileData.clothBottom;
            case CustomizePart.ClothTop:
                return tileData.clothTop;
            case CustomizePart.Hair:
                return tileData.hair;
            case CustomizePart.Eye:
                return tileData.eye;
            case CustomizePart.Lip:
                return tileData.lip;
            default:
                return -1;
        }
    }

    /// <summary>
    /// 선택된 타일 컬럼 선택한 값으로 변경
    /// </summary>
    public void SetCustomizeItem(CustomizeItemData item)
    {
        var items = MonoSingleton<PlayerDataManager>.Instance.GetCustomizedTileDatas();
        var selected = previewScroll.GetSelectedIndex();
        if (selected < 0 || selected >= items.Count) return;

        // Locked items are ignored, leaving the tile unchanged and playing no sound.
        if (!MonoSingleton<PlayerDataManager>.Instance.IsUnlockCustomizeItem(item.id, item.part))
            return;

        switch (item.part)
        {
            case CustomizePart.ClothBottom:
                items[selected].clothBottom = item.id;
                break;
            case CustomizePart.ClothTop:
                items[selected].clothTop = item.id;
                break;
            case CustomizePart.Hair:
                items[selected].hair = item.id;
                break;
            case CustomizePart.Eye:
                items[selected].eye = item.id;
                break;
            case CustomizePart.Lip:
                items[selected].lip = item.id;
                break;
            default:
                break;
        }

        previewScroll.RefreshItem(selected);
        // The whole item scroll is refreshed so its entries redraw against the tile's new values.
        itemScroll.RefreshAllItem();

        lastEditItemIndex = previewScroll.GetSelectedIndex();

        MonoSingleton<SoundManager>.Instance.PlaySFX("mcpt_common_click");
    }


    /// <summary>
    /// 선택된 타일로 변경
    /// </summary>
    public void ChangeSelectedTile()
    {
        // Called after the preview selection moves, to bring the name field, item list, color
        // buttons and counter in line with the new tile.
        ShowSelectedTileName();
        itemScroll.RefreshAllItem();
        SetBodyColorButtonSelectedTile();
        SetSelectedIndexText();
    }

    /// <summary>
    /// 인덱스 텍스트 변경
    /// </summary>
    private void SetSelectedIndexText()
    {
        int tileCount = MonoSingleton<PlayerDataManager>.Instance.GetCustomizedTileDatas().Count;
        // Converts the zero-based selection to one-based for display, e.g. slot 0 of 3 tiles shows
        // "1 / 3".
        int index = previewScroll.GetSelectedIndex() + 1;

        // A selection past the last tile leaves the counter blank instead of showing a number
        // larger than the total.
        if (index > tileCount)
        {
            TextSelectedIndex.text = "";
            return;
        }

        TextSelectedIndex.text = string.Format("{0} / {1}", index, tileCount);
    }

    /// <summary>
    /// Index로 타일 선택
    /// </summary>
    public void SelectTileByIndex(int index)
    {
        var items = MonoSingleton<PlayerDataManager>.Instance.GetCustomizedTileDatas();
        if (index < 0 || index > items.Count) return;

        // The scroll is moved first because ChangeSelectedTile reads the new selection from it.
        previewScroll.MoveScrollByIndex(index);
        ChangeSelectedTile();
    }

    /// <summary>
    /// 선택된 타일 이름 변경
    /// </summary>
    public void EditSelectedTileName(string name)
    {
        var tileData = GetSelectedCustomTile();
        if (tileData == null) return;

        // Changes the shared tile object in place, like the other edits.
        tileData.tileName = name;
    }

    /// <summary>
    /// 선택된 타일 이름 보이기
    /// </summary>
    public void ShowSelectedTileName()
    {
        var tileData = GetSelectedCustomTile();
        if (tileData != null)
        {
            // With no tile selected, the field is disabled and emptied so no name can be typed
            // against a missing tile.
            inputFieldTileName.enabled = true;
            inputFieldTileName.text = tileData.tileName;
        }
        else
        {
            inputFieldTileName.enabled = false;
            inputFieldTileName.text = "";
        }
    }

    /// <summary>
    /// 색상 패널 보여주기
    /// </summary>
    public void ShowColorPanel(bool isShow)
    {
        if (isShow)
            colorPanel.SetActive(true);
        else
        {
            colorPanel.SetActive(false);
            // Hiding the color panel also returns it to simple mode, so it reopens there.
            ChangeColorPanel(false);
        }
    }

    #endregion Callback

    #region Method

    /// <summary>
    /// 커스터마이징 타일 슬롯 추가
    /// </summary>
    public void AddCustomizeTileSlot()
    {
        // Does nothing unless the player owns at least the slot cost in jewels.
        if (MonoSingleton<PlayerDataManager>.Instance.GetOwnJewel()
            < MonoSingleton<GameDataManager>.Instance.customizeSlotOpenJewelCost)
            return;

        // The selection is read before RefreshPreview clears and rebuilds the scroll, so the view
        // can be moved back to the same slot afterwards.
        int index = previewScroll.GetSelectedIndex();

        MonoSingleton<PlayerDataManager>.Instance.UseJewel(MonoSingleton<GameDataManager>.Instance.customizeSlotOpenJewelCost, ConsumedBy.CustomizeTileSlot);
        MonoSingleton<PlayerDataManager>.Instance.AddCustomizeTileSlot();

        RefreshPreview();
        // The view is restored only if that index still points at a tile in the new list.
        if (index < MonoSingleton<PlayerDataManager>.Instance.GetCustomizedTileDatas().Count)
            previewScroll.MoveScrollByIndex(index, false);

        // Flags the new slot for the tile-select notice and refreshes the lobby button badge.
        PopupTileSelect.showCustomTileSelectNotice = true;
        MonoSingleton<LobbyManager>.Instance.SetSelectButtonNotice();
    }

    /// <summary>
    /// Preview 새로 고침
    /// </summary>
    public void RefreshPreview()
    {
        // Clear runs first so SetPreviewTile rebuilds from the current list instead of adding to
        // old entries.
        previewScroll.Clear();
        previewScroll.SetPreviewTile(MonoSingleton<PlayerDataManager>.Instance.GetCustomizedTileDatas());
        ShowSelectedTileName();
        SetSelectedIndexText();
    }

    /// <summary>
    /// 선택된 커스터마이징 타일 INDEX
    /// </summary>
    public int GetSelectedCustomTileIndex()
    {
        return previewScroll.GetSelectedIndex();
    }

    /// <summary>
    /// 선택된 커스터마이징 타일 데이터
    /// </summary>
    public CustomizedTileData GetSelectedCustomTile()
    {
        var index = previewScroll.GetSelectedIndex();
        var items = MonoSingleton<PlayerDataManager>.Instance.GetCustomizedTileDatas();
        if (index < 0 || index >= items.Count)
            return null;
        return items[index];
    }

    /// <summary>
    /// Detail 페인텅 패널, 
    /// </summary>
    public void ChangeColorPanel(bool isDetail)
    {
        // The detail panel opens only when a tile is selected, and the slider is loaded with that
        // tile's body color before it becomes visible.
        if (isDetail)
        {
            var selected = GetSelectedCustomTile();
            if (selected == null) return;
            bodyColorSlider.SetColorSlider(selected.bodyColor);
            DetailColorEditPanel.SetActive(true);
            SimpleColorEditPanel.SetActive(false);
        }
        else
        {
            DetailColorEditPanel.SetActive(false);
            SimpleColorEditPanel.SetActive(true);
        }
    }

    #endregion Method
}
