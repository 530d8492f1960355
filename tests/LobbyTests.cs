/*
 * Checks the lobby's song list tabs and the path from a song button into the game and back. The
 * first test reads each tab's list directly and also through the buttons shown for that tab. The
 * second test buys a jewel song and then starts a free one.
 */
using UnityEngine;
using System.Linq;
using Xunit;

public class LobbyTests
{
    [Fact]
    public void TabsListTheirSongs()
    {
        using var game = new GameRun();
        SongListScroll scroll = LobbyManager.Instance.GetSongListScroll();

        // The All tab lists songs 0 to 3 and shows a placeholder button for songs still to come.
        Assert.Equal(new[] { 0, 1, 2, 3 }, scroll.GetSongList(SongListTapType.All).Select(s => s.id));
        Assert.Contains("text Content/WillUpdateSongButton/TextWillUpdate: 待更新", HostCommands.Screen());
        // The Popular tab has its own order, and song 1 is shown as dropping two places.
        Assert.Equal(new[] { 2, 0, 3, 1 }, scroll.GetSongList(SongListTapType.Popular).Select(s => s.id));
        Assert.Equal(-2, scroll.GetRankChange(1));

        game.Click("SongListScroll", "ToggleValueChanged", "Favorite");
        Assert.Empty(game.FindAll<LobbySongButton>());
        Assert.Contains("textEmptyListDesc: 没有喜欢的音乐", HostCommands.Screen());

        game.Click("SongListScroll", "ToggleValueChanged", "All");
        // Song 1 is marked as a favorite from the All tab, then the Favorite tab is opened again
        // to rebuild its buttons.
        game.Click("LobbySongButton#1", "OnClickFavorite");
        game.Click("SongListScroll", "ToggleValueChanged", "Favorite");
        Assert.Equal(new[] { 1 }, scroll.GetSongList(SongListTapType.Favorite).Select(s => s.id));
        Assert.Single(game.FindAll<LobbySongButton>());
        game.AssertNoErrors();
    }

    [Fact]
    public void FreeSongLoadsTheGameAndJewelSongIsBought()
    {
        using var game = new GameRun();
        game.Click("LobbySongButton#2", "OnClick");
        // With no jewels, a locked song sends the player to the IAP shop.
        Assert.IsType<PopupIAPShop>(game.TopPopup);
        PopupManager.Instance.CloseAllPopup();

        PlayerDataManager.Instance.GetReward(new RewardInfo(RewardType.Jewel, 60), EarnedBy.Share);
        game.Click("LobbySongButton#2", "OnClick");
        Assert.True(PlayerDataManager.Instance.isUnlockedSong(2));
        // Starting from 60 jewels and ending with 10 means song 2 costs 50.
        Assert.Equal(10, PlayerDataManager.Instance.GetOwnJewel());
        Assert.IsType<PopupSongUnlock>(game.TopPopup);
        PopupManager.Instance.CloseAllPopup();

        game.Click("LobbySongButton#0", "OnClick");
        game.Wait(3f);
        Assert.Equal("InGame", Engine.activeSceneName);
        // A song starts with two start tiles; the player picks one to begin.
        Assert.Equal(2, game.FindAll<TileStart>().Count);

        game.Click("GameManager", "ReturnToLobby");
        game.Wait(2f);
        Assert.Equal("Lobby", Engine.activeSceneName);
        game.AssertNoErrors();
    }
}
