/*
 * Starts the first-play tutorial by closing every popup and opening the tile-select tutorial
 * popup, handing it a callback that puts a focus mark on the first song in the lobby list.
 */
using UnityEngine;

public class TutorialFirstPlay
{
    public static void TutorialStart()
    {
        MonoSingleton<PopupManager>.Instance.CloseAllPopup();
        MonoSingleton<PopupManager>.Instance.Open(PopupType.PopupTutorialTileSelect, FocusFirstSong);
    }

    static void FocusFirstSong()
    {
        SongListScroll songListScroll = MonoSingleton<LobbyManager>.Instance.GetSongListScroll();
        if (songListScroll == null)
            return;

        LobbySongButton firstItem = songListScroll.GetScrollItemByIndex(0) as LobbySongButton;
        // Unity's object test is false when the item is missing or is not a LobbySongButton.
        if (!firstItem)
            return;

        firstItem.ShowFocus();
    }
}
