/*
 * Base class for popups driven by PopupManager, plus enums naming the popup kinds and the question
 * and warning messages. OnPopupShow applies the currency layers, hiding both jewel layers unless a
 * subclass overrides SetCurrencyLayer. OnPopupClose acts only when this popup is the manager's
 * current one. It detaches closeEvent before asking the manager to close, then invokes the handler
 * once.
 */
using DG.Tweening;
using UnityEngine;

public enum PopupType
{
    PopupNone,
    PopupCommon,
    PopupWarning,
    PopupGameOver,
    PopupGameResult,
    PopupOpenPresentBox,
    PopupOpenTilePiece,
    PopupSongUnlock,
    PopupIAPShop,
    PopupJewelGet,
    PopupCustomizeTile,
    PopupCustomizeItemUnlock,
    PopupCustomizeItemGet,
    PopupTutorialTileSelect,
    PopupPackageBuyComplete,
    PopupTileSelect,
    PopupTileBuy,
    PopupTileGet,
    PopupDailySpin,
    PopupRewardAd,
    PopupShareGame,
    PopupStarterPack,
    PopupSongPack,
    PopupPuzzlesPack,
    PopupShowUpdatedSongs,
}

public enum QuestionMessageType
{
    Quit_Game,
    Apply_Custom_Tile,
}

public enum WarningMessageType
{
    Not_Enough_Jewel,
    Cant_Select_Tile_Jewel,
    Cant_Select_Tile_AD,
    Cant_Select_Tile_Puzzle,
    Cant_Select_Customize_Item,
}

public class Popup : MonoBehaviour
{
    /// <summary>
    /// Hidden from the inspector; HostCommands.Screen lists open popups by this value.
    /// </summary>
    [HideInInspector] public PopupType type;
    public System.Action closeEvent;

    [Header("Popup")]
    public bool canOverlapPopup = false;
    public bool isPlayOpenSound = true;
    public bool isPlayCloseSound = true;
    public bool useBackBlockClose = true;
    public bool canBackButtonClose = true;
    public Color colorBackBlock = new Color(0f, 0f, 0f, 0.7f);

    public virtual void OnPopupShow()
    {
        SetCurrencyLayer();
    }

    public virtual void OnPopupClose()
    {
        // A popup that is not on top ignores close requests, so closing a covered popup cannot
        // close the one above it.
        if (MonoSingleton<PopupManager>.Instance.GetCurrentPopup() != this)
            return;

        // Clearing the field before the callback runs means the handler fires at most once per
        // assignment, even if it opens or closes popups itself.
        System.Action onClosed = closeEvent;
        closeEvent = null;
        MonoSingleton<PopupManager>.Instance.Close();

        if (onClosed != null)
            onClosed();
    }

    public virtual void PlayOpenAnimation()
    {
        // Starts at 80% scale and eases back to full size over 0.2 seconds with an overshoot.
        transform.localScale = Vector3.one * 0.8f;
        transform.DOScale(1f, 0.2f).SetEase(Ease.OutBack);
    }

    public virtual void SetCurrencyLayer()
    {
        MonoSingleton<UIManager>.Instance.HideJewelCurrencyLayer();
        MonoSingleton<UIManager>.Instance.HideGetJewelByAdLayer();
    }
}
