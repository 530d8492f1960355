using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lobby scene controller: sets the lobby notices and the selected-tile preview, and opens lobby
/// popups.
/// </summary>
public class LobbyManager : MonoSingleton<LobbyManager>
{
    [Header("LobbyManager")]
    [SerializeField] private SongListScroll songListScroll;
    [SerializeField] private Camera lobbyCamera;
    [SerializeField] private TileIcon selectedTileIcon;
    [SerializeField] private CustomizeTileUI selectedCustomizeTile;
    [SerializeField] private GameObject customizeNotice;
    [SerializeField] private GameObject selectButtonNotice;
    [SerializeField] private GameObject dailySpinNotice;

    private void Start()
    {
        SetSelectedTileIcon();
        SetCustomizeNotice();
        SetSelectButtonNotice();
        SetDailySpinNotice();

        // The tutorial flag is set and saved before the tutorial starts, so quitting mid-tutorial
        // does not replay it on the next launch.
        TutorialCompleteData tutorialData = MonoSingleton<PlayerDataManager>.Instance.GetTutorialData();
        if (!tutorialData.clearFirstPlayTutorial)
        {
            tutorialData.clearFirstPlayTutorial = true;
            MonoSingleton<PlayerDataManager>.Instance.SaveData();
            TutorialFirstPlay.TutorialStart();
        }
    }

    private void Update()
    {
        if (!Input.GetKeyDown(KeyCode.Escape))
            return;

        // Escape closes the top popup only if it allows back-button closing. Any open popup
        // swallows the key either way, so the quit prompt appears only when no popup is open.
        Popup popup = MonoSingleton<PopupManager>.Instance.GetCurrentPopup();
        if (popup != null)
        {
            if (popup.canBackButtonClose)
                popup.OnPopupClose();
            return;
        }

        PopupCommon popupCommon = MonoSingleton<PopupManager>.Instance.Open(PopupType.PopupCommon) as PopupCommon;
        popupCommon.SetData(QuestionMessageType.Quit_Game, Application.Quit);
    }

    public void RefreshSongList()
    {
        songListScroll.RefreshList(songListScroll.GetCurrentTapType());
    }

    public SongListScroll GetSongListScroll()
    {
        return songListScroll;
    }

    public void SetCustomizeNotice()
    {
        // The notice stays on until the customize popup has been opened at least once.
        customizeNotice.SetActive(MonoSingleton<PlayerDataManager>.Instance.GetOpenCustomizeCount() == 0);
    }

    public void SetSelectButtonNotice()
    {
        selectButtonNotice.SetActive(PopupTileSelect.showTileSelectNotice || PopupTileSelect.showCustomTileSelectNotice);
    }

    public void SetSelectedTileIcon()
    {
        int selectedTileID = MonoSingleton<PlayerDataManager>.Instance.GetSelectedTileID();
        CustomizedTileData customizedTileData = MonoSingleton<PlayerDataManager>.Instance.GetCustomizedTileData(selectedTileID);

        // Exactly one of the two previews is active. A customized tile takes precedence over the
        // plain icon.
        selectedCustomizeTile.gameObject.SetActive(customizedTileData != null);
        selectedTileIcon.gameObject.SetActive(customizedTileData == null);

        if (customizedTileData != null)
            selectedCustomizeTile.SetData(customizedTileData);
        else
            selectedTileIcon.SetIcon(MonoSingleton<PlayerDataManager>.Instance.GetSelectedTile());
    }

    public void OnOffLobbyCamera(bool isOn)
    {
        lobbyCamera.gameObject.SetActive(isOn);
    }

    public void SetDailySpinNotice()
    {
        // The notice shows only while the daily spin count is zero.
        dailySpinNotice.SetActive(MonoSingleton<PlayerDataManager>.Instance.GetDailySpinCount() == 0);
    }

    public void OpenTileSelect()
    {
        (MonoSingleton<PopupManager>.Instance.Open(PopupType.PopupTileSelect) as PopupTileSelect).SetData();
    }

    public void OpenCustomize()
    {
        // Goes through UIManager so the open is counted and this notice is refreshed.
        MonoSingleton<UIManager>.Instance.OpenCustomizePopup(OpenPopupCustomizeWhere.Lobby);
    }

    public void OpenDailySpin()
    {
        (MonoSingleton<PopupManager>.Instance.Open(PopupType.PopupDailySpin) as PopupDailySpin).SetData(PopupDailySpin.AccessedBy.IconInLobby);
    }

    public void OpenRewardAd()
    {
        MonoSingleton<PopupManager>.Instance.Open(PopupType.PopupRewardAd);
    }

    public void OpenShareGame()
    {
        MonoSingleton<PopupManager>.Instance.Open(PopupType.PopupShareGame);
    }

    public void OpenStarterPack()
    {
        MonoSingleton<PopupManager>.Instance.Open(PopupType.PopupStarterPack);
    }

    public void OpenSongPack()
    {
        PopupSongPack popup = MonoSingleton<PopupManager>.Instance.Open(PopupType.PopupSongPack) as PopupSongPack;
        popup.SetData(MonoSingleton<IAPManager>.Instance.GetProduct(StoreProductType.PackSongs01));
    }

    public void OpenPuzzlesPack()
    {
        MonoSingleton<PopupManager>.Instance.Open(PopupType.PopupPuzzlesPack);
    }

    public void OpenShop()
    {
        // Set before the popup opens so purchases made from it carry the Shop placement.
        IAPManager.purchasePlacement = PurchasePlacement.Shop;
        (MonoSingleton<PopupManager>.Instance.Open(PopupType.PopupIAPShop) as PopupIAPShop).ChangeShopType("Jewel");
    }

    public void OpenUpdatedSongs()
    {
        // Collects the songs whose updateVersion equals the running version. If none match, the
        // popup gets an empty list.
        List<SongData> updatedSongs = new List<SongData>();
        foreach (SongData song in MonoSingleton<GameDataManager>.Instance.songs.Values)
        {
            if (song.updateVersion == GlobalSetting.versionNumber)
                updatedSongs.Add(song);
        }

        (MonoSingleton<PopupManager>.Instance.Open(PopupType.PopupShowUpdatedSongs) as PopupShowUpdatedSongs).SetData(updatedSongs);
    }
}
