/*
 * A recycled lobby list row for one song. SetData stores the song and calls Refresh, which redraws
 * the name, difficulty, lock state, rank change and favorite mark from PlayerDataManager. OnClick
 * either starts an unlocked song or tries to unlock it by its unlock type. Both Refresh and
 * OnClickFavorite ask the parent scroll, when it is a SongListScroll, which tab is current.
 */
using UnityEngine;
using UnityEngine.UI;

public class LobbySongButton : DynamicScrollItem<SongData>
{
    private SongData songData;

    [SerializeField] private Text textSongName;
    [SerializeField] private Text textDifficulty;
    [SerializeField] private LockUI lockUI;
    [SerializeField] private RankChangeUI rankChangeUI;
    [SerializeField] private GameObject favoriteMark;
    [SerializeField] private GameObject focus;

    public override void SetData(SongData newData, int index, DynamicScroll<SongData> parentScroll)
    {
        base.SetData(newData, index, parentScroll);
        songData = newData;
        // Rows are reused, so focus set by ShowFocus on an earlier song is cleared here.
        focus.SetActive(false);

        Refresh();
    }

    public override void Refresh()
    {
        // Refresh before any SetData does nothing, so RefreshAllItem is harmless on empty rows.
        if (songData == null)
            return;

        MonoSingleton<LocalizingStringManager>.Instance.SetTextString(textSongName, MonoSingleton<LocalizingStringManager>.Instance.GetSongName(songData.id));
        MonoSingleton<LocalizingStringManager>.Instance.SetLangValue(textDifficulty, "Difficulty_" + songData.difficulty.ToString());

        bool isUnlocked = MonoSingleton<PlayerDataManager>.Instance.isUnlockedSong(songData.id);
        lockUI.SetLockUI(songData.unlock, isUnlocked ? songData.price : 0, songData.price);

        SongListScroll songListScroll = parentScroll as SongListScroll;
        // The Unity object check is false when parentScroll is not a SongListScroll. Rank change
        // shows only in the Popular tab and is reset to 0 elsewhere so a reused row drops an old
        // arrow.
        if (songListScroll && songListScroll.GetCurrentTapType() == SongListTapType.Popular)
            rankChangeUI.SetRankChange(songListScroll.GetRankChange(songData.id));
        else
            rankChangeUI.SetRankChange(0);

        favoriteMark.SetActive(MonoSingleton<PlayerDataManager>.Instance.IsFavoriteSong(songData.id));
    }

    public void OnClick()
    {
        MonoSingleton<SoundManager>.Instance.PlaySFX("mcpt_common_click");

        if (MonoSingleton<PlayerDataManager>.Instance.isUnlockedSong(songData.id))
        {
            // GameManager.currentSong is static and is set before the scene load, so the InGame
            // scene can read it.
            GameManager.currentSong = songData;
            MonoSingleton<SceneControlManager>.Instance.LoadSceneAsync(SceneType.InGame, LoadingType.Fade_Default);
            return;
        }

        switch (songData.unlock)
        {
            case UnlockType.Jewel:
                // A successful purchase charges the jewels, records the song, shows the unlock
                // popup and redraws the row. Without enough jewels, the jewel shop opens and
                // nothing is charged.
                if (MonoSingleton<PlayerDataManager>.Instance.GetOwnJewel() >= songData.price)
                {
                    MonoSingleton<PlayerDataManager>.Instance.UseJewel(songData.price, ConsumedBy.Song);
                    MonoSingleton<PlayerDataManager>.Instance.GainSongCollect(songData.id, songData.price);
                    (MonoSingleton<PopupManager>.Instance.Open(PopupType.PopupSongUnlock) as PopupSongUnlock).SetData(new int[] { songData.id });
                    Refresh();
                }
                else
                {
                    (MonoSingleton<PopupManager>.Instance.Open(PopupType.PopupIAPShop) as PopupIAPShop).ChangeShopType("Jewel");
                }
                break;
            // Purchase songs open the song pack. Any other unlock type does nothing here.
            case UnlockType.Purchase:
                MonoSingleton<LobbyManager>.Instance.OpenSongPack();
                break;
        }
    }

    public void OnClickFavorite()
    {
        bool isFavorite = !MonoSingleton<PlayerDataManager>.Instance.IsFavoriteSong(songData.id);
        MonoSingleton<PlayerDataManager>.Instance.SetFavoriteSong(songData.id, isFavorite);

        SongListScroll songListScroll = parentScroll as SongListScroll;
        // In the Favorite tab the whole list is rebuilt, because the song may need to join or
        // leave it; in other tabs only this row is redrawn.
        if (songListScroll && songListScroll.GetCurrentTapType() == SongListTapType.Favorite)
            songListScroll.RefreshList(SongListTapType.Favorite);
        else
            Refresh();
    }

    public void ShowFocus()
    {
        focus.SetActive(true);
    }
}
