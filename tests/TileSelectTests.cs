/*
 * Walks the tile select popup through selecting, buying with jewels, the locked-tile warning and
 * the custom tile tab, and then checks that a game board draws its tiles with the selected skin.
 */
using System.Linq;
using Xunit;

public class TileSelectTests
{
    static TileListItem Item(GameRun game, int tileId)
    {
        // Single throws unless exactly one list item has the given tile index.
        return game.FindAll<TileListItem>().Single(i => i.index == tileId);
    }

    [Fact]
    public void TilesAreSelectedBoughtOrWarnedAbout()
    {
        using var game = new GameRun();
        var player = PlayerDataManager.Instance;
        game.Click("LobbyManager", "OpenTileSelect");
        Assert.Equal(8, game.FindAll<TileListItem>().Count);

        game.Click("TileListItem#1", "OnClick");
        Assert.Equal(1, player.GetSelectedTileID());
        Assert.Contains("Popups/PopupTileSelect/textTileName: 玫瑰", HostCommands.Screen());

        Item(game, 2).OnClick();
        // With no jewels, Buy sends the player to the shop and the tile stays locked. Closing the
        // shop brings the buy popup back.
        game.Click("PopupTileBuy", "Buy");
        Assert.IsType<PopupIAPShop>(game.TopPopup);
        Assert.False(player.IsUnlockedTile(2));
        PopupManager.Instance.Close();

        player.GetReward(new RewardInfo(RewardType.Jewel, 150), EarnedBy.Share);
        game.Click("PopupTileBuy", "Buy");
        Assert.True(player.IsUnlockedTile(2));
        Assert.Equal(2, player.GetSelectedTileID());
        // 150 jewels minus the tile's price leaves 50, so tile 2 costs 100. Buying it also selects
        // it.
        Assert.Equal(50, player.GetOwnJewel());
        Assert.IsType<PopupTileGet>(game.TopPopup);
        PopupManager.Instance.Close();

        Item(game, 5).OnClick();
        var warning = Assert.IsType<PopupWarning>(game.TopPopup);
        Assert.Contains("textWarning: 带来更多的碎片！", HostCommands.Screen());
        // Tile 5 only shows a warning, and the selection stays on tile 2.
        Assert.Equal(2, player.GetSelectedTileID());
        warning.OnPopupClose();

        game.Click("PopupTileSelect", "ChangeScrollType", "Custom");
        game.Click("CustomTileSelectButton", "OnClick");
        // The first custom tile gets id 10000.
        Assert.Equal(10000, player.GetSelectedTileID());
        Assert.Contains("Popups/PopupTileSelect/textTileName: Custom 1", HostCommands.Screen());
        game.AssertNoErrors();
    }

    [Fact]
    public void BoardTilesWearTheSelectedSkin()
    {
        using var game = new GameRun();
        PlayerDataManager.Instance.SelectTile(1);
        game.Click("LobbySongButton#0", "OnClick");
        // Three seconds into song 0, the board's normal tiles should use sprite 1, the selected
        // skin, instead of sprite 0.
        game.Wait(3f);
        string screen = HostCommands.Screen();
        Assert.Contains("tile Normal col", screen);
        Assert.DoesNotContain("[tile_normal_0]", screen);
        Assert.Contains("[tile_normal_1]", screen);
    }
}
