/*
 * Drives the tile customization popup end to end and checks every edit against the player's first
 * customized tile slot and the jewel balance. The first test changes a body color and a cloth
 * item. It then buys a jewel-locked item after a detour to the shop with an empty wallet, unlocks
 * another item by collecting it three times, and pays for a second slot. It confirms the choice on
 * close and finally looks for the custom tile in a played song. The second test chains three
 * GameRuns over one prefs folder, so edits must survive a pause or quit event followed by an
 * engine reset.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CustomizeTests
{
    /// <summary>
    /// Matches on the private customizeItemData id; Single throws unless exactly one visible item
    /// has that id, so the right part tab must already be open.
    /// </summary>
    static CustomizeItemScrollItem Item(GameRun game, int id)
    {
        return game.FindAll<CustomizeItemScrollItem>().Single(i => ((CustomizeItemData)GameHost.Get(i, "customizeItemData")).id == id);
    }

    [Fact]
    public void CustomTileIsEditedBoughtUnlockedAndApplied()
    {
        using var game = new GameRun();
        var player = PlayerDataManager.Instance;
        game.Click("LobbyManager", "OpenCustomize");
        game.Wait(0.1f);
        var popup = Assert.IsType<PopupCustomizeTile>(game.TopPopup);
        // The slot is read once and asserted on afterwards, so the test relies on edits changing
        // this same object rather than replacing it in the list.
        CustomizedTileData slot = player.GetCustomizedTileDatas()[0];

        game.Click("BodyColorButton#2", "SelectColor");
        Assert.Equal(GameHost.ParseColor("#C68642"), slot.bodyColor);

        game.Click("CustomizeItemScroll", "ToggleValueChanged", "ClothBottom");
        Item(game, 1).OnClick();
        Assert.Equal(1, slot.clothBottom);

        // With no jewels, the first unlock press sends the player to the IAP shop instead of
        // unlocking.
        Item(game, 2).OnClick();
        Assert.IsType<PopupCustomizeItemUnlock>(game.TopPopup);
        game.Click("PopupCustomizeItemUnlock", "UnlockCustomItem");
        Assert.IsType<PopupIAPShop>(game.TopPopup);
        PopupManager.Instance.Close();
        // Starting from 230 jewels and ending with 200 means item 2 costs 30 here.
        player.GetReward(new RewardInfo(RewardType.Jewel, 230), EarnedBy.Share);
        game.Click("PopupCustomizeItemUnlock", "UnlockCustomItem");
        Assert.True(player.IsUnlockCustomizeItem(2, CustomizePart.ClothBottom));
        Assert.Equal(200, player.GetOwnJewel());
        Assert.IsType<PopupCustomizeItemGet>(game.TopPopup);
        PopupManager.Instance.Close();
        Assert.Same(popup, game.TopPopup);

        // Item 3 unlocks by collection: each unlock press adds one to its count, and only the
        // third press unlocks it. Earlier popups are closed, but the last one is left for the
        // get-popup check.
        for (int view = 1; view <= 3; view++)
        {
            Item(game, 3).OnClick();
            game.Click("PopupCustomizeItemUnlock", "UnlockCustomItem");
            Assert.Equal(view, player.GetCollectedCustomizeItem(3, CustomizePart.ClothBottom));
            Assert.Equal(view == 3, player.IsUnlockCustomizeItem(3, CustomizePart.ClothBottom));
            if (view < 3) PopupManager.Instance.Close();
        }
        Assert.IsType<PopupCustomizeItemGet>(game.TopPopup);
        PopupManager.Instance.Close();
        Assert.Same(popup, game.TopPopup);
        Item(game, 3).OnClick();
        Assert.Equal(3, slot.clothBottom);
        // Once item 2 is bought, its lock overlay must no longer be active.
        Assert.False(((LockUI)GameHost.Get(Item(game, 2), "lockUI")).gameObject.activeInHierarchy);

        // The extra slot takes the remaining 200 jewels. A second press with 0 jewels must leave
        // the slot count at 2.
        game.Click("PopupCustomizeTile", "AddCustomizeTileSlot");
        Assert.Equal(2, player.GetCustomizedTileDatas().Count);
        Assert.Equal(0, player.GetOwnJewel());
        game.Click("PopupCustomizeTile", "AddCustomizeTileSlot");
        Assert.Equal(2, player.GetCustomizedTileDatas().Count);

        // Closing asks for confirmation through a PopupCommon, and its callback selects tile 10000
        // as the player's tile.
        popup.OnPopupClose();
        Assert.IsType<PopupCommon>(game.TopPopup);
        game.Click("PopupCommon", "UseCallback");
        Assert.Equal(10000, player.GetSelectedTileID());

        game.Click("LobbySongButton#0", "OnClick");
        game.Wait(3f);
        TileLong tileLong = GameBoardManager.Instance.GetComponentsInChildren<TileLong>(true).First();
        // The long tile's sprite and the screen text must reflect the body color and cloth item 3
        // chosen above.
        Assert.Equal("custom_long_tile_0", ((UnityEngine.UI.Image)GameHost.Get(tileLong, "tileImage")).sprite.name);
        Assert.Contains("[custom tile body #C68642FF ClothBottom_3]", HostCommands.Screen());
        game.AssertNoErrors();
    }

    [Fact]
    public void CustomTileEditsAreKeptWhenTheGamePausesOrQuits()
    {
        using var first = new GameRun();
        first.Click("LobbyManager", "OpenCustomize");
        first.Click("BodyColorButton#3", "SelectColor");
        first.TopPopup.OnPopupClose();
        first.Click("PopupCommon", "OnPopupClose");
        // A pause event and then a reset drop in-memory state, so the second run can only find the
        // color in the prefs folder.
        Engine.SendApplicationEvent("OnApplicationPause", true);
        Engine.Reset();

        // Later runs reuse the first folder without owning it; disposal runs in reverse order, so
        // the first run deletes the folder last.
        using var second = new GameRun(first.PrefsDir);
        Assert.Equal(GameHost.ParseColor("#8D5524"), PlayerDataManager.Instance.GetCustomizedTileDatas()[0].bodyColor);
        second.Click("LobbyManager", "OpenCustomize");
        second.Click("CustomizeItemScroll", "ToggleValueChanged", "Hair");
        Item(second, 1).OnClick();
        // This time a quit event must be enough to save the hair choice.
        Engine.SendApplicationEvent("OnApplicationQuit");
        Engine.Reset();

        using var third = new GameRun(first.PrefsDir);
        Assert.Equal(1, PlayerDataManager.Instance.GetCustomizedTileDatas()[0].hair);
    }
}
