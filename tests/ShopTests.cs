/*
 * Buys store products through IAPButtons inside a GameRun and checks what each product delivers:
 * jewels, ad removal, songs, tile pieces or customise parts. Only a product marked paid on
 * CodelessIAPStoreListener is delivered. An unpaid purchase logs a failure and leaves no receipt.
 */
using System.Linq;
using UnityEngine.Purchasing;
using Xunit;

public class ShopTests
{
    static IAPButton Button(GameRun game, string productId)
    {
        // First takes the first button with a matching product id and throws if none is on screen.
        return game.FindAll<IAPButton>().First(b => b.productId == productId);
    }

    static void BuyPaid(GameRun game, string productId)
    {
        // Marking the product paid before Purchase is what makes the store deliver it. The 0.1 s
        // wait gives the purchase time to finish before the caller asserts.
        CodelessIAPStoreListener.Instance.MarkPaid(productId);
        Button(game, productId).Purchase();
        game.Wait(0.1f);
    }

    [Fact]
    public void ShopShowsCatalogPricesAndUnpaidPurchaseDeliversNothing()
    {
        using var game = new GameRun();
        game.Click("LobbyManager", "OpenShop");
        Assert.Contains("textPrices1: $0.99", HostCommands.Screen());

        game.Click("IAPButton#1", "Purchase");
        game.Wait(0.1f);
        Assert.Equal(0, PlayerDataManager.Instance.GetOwnJewel());
        // The exact log line for an unpaid purchase is checked, together with the missing receipt.
        Assert.Contains(game.Log, l => l == "[store] purchase of jewel_01 failed: not paid");
        Assert.False(CodelessIAPStoreListener.Instance.GetProduct("jewel_01").hasReceipt);

        game.Click("PopupIAPShop", "OnPopupClose");
        game.Click("LobbyManager", "OpenStarterPack");
        // After one second the 48-hour starter pack timer should read 47:59:5x. Matches takes the
        // text as a pattern, so any seconds digit passes.
        game.Wait(1f);
        Assert.Matches("remainText: 剩餘時間 47:59:5", HostCommands.Screen());
    }

    [Fact]
    public void PaidJewelsAndNoAdsAreDelivered()
    {
        using var game = new GameRun();
        game.Click("LobbyManager", "OpenShop");
        BuyPaid(game, "jewel_02");
        // jewel_02 alone brings the balance from 0 to 550, and the gain effect starts with it.
        Assert.Equal(550, PlayerDataManager.Instance.GetOwnJewel());
        Assert.True(EffectManager.Instance.isJewelEffectPlaying);

        BuyPaid(game, "ads_free");
        Assert.True(PlayerDataManager.Instance.IsRemoveAds());
        var shop = Assert.IsType<PopupIAPShop>(game.TopPopup);
        // noAdsPanel is read through GameHost.Get, and after ads_free it should be hidden in the
        // shop still on top.
        Assert.False(((UnityEngine.GameObject)GameHost.Get(shop, "noAdsPanel")).activeSelf);
        Assert.Contains(game.Log, l => l == "[ads] banner hidden");
        game.AssertNoErrors();
    }

    [Fact]
    public void PaidSongPackUnlocksItsSongs()
    {
        using var game = new GameRun();
        game.Click("LobbySongButton#3", "OnClick");
        Assert.IsType<PopupSongPack>(game.TopPopup);
        BuyPaid(game, "pack_songs_01");
        Assert.True(PlayerDataManager.Instance.isUnlockedSong(3));
        Assert.IsType<PopupSongUnlock>(game.TopPopup);
        Assert.Contains("SongItems0/textSongName: 货郎", HostCommands.Screen());

        PopupManager.Instance.CloseAllPopup();
        // Once the pack is owned, asking for the song pack opens no popup.
        game.Click("LobbyManager", "OpenSongPack");
        Assert.Null(game.TopPopup);
        game.AssertNoErrors();
    }

    [Fact]
    public void PaidPuzzlesPackGivesTilePieces()
    {
        using var game = new GameRun();
        game.Click("LobbyManager", "OpenPuzzlesPack");
        BuyPaid(game, "pack_puzzles_01");
        Assert.IsType<PopupOpenTilePiece>(game.TopPopup);
        game.Click("PopupOpenTilePiece", "TapPresentBox");
        var player = PlayerDataManager.Instance;
        // The pack's pieces can fall on tile 5 or tile 6, so only their sum, 5, is checked.
        Assert.Equal(5, player.GetTileCollect(5) + player.GetTileCollect(6));
        game.AssertNoErrors();
    }

    [Fact]
    public void PaidPartsSetUnlocksItsPartsAndLeadsToCustomise()
    {
        using var game = new GameRun();
        game.Click("LobbyManager", "OpenShop");
        game.Click("PopupIAPShop", "ChangeShopType", "Customize");
        Assert.Equal(3, game.FindAll<PackageItem>().Count);
        BuyPaid(game, "hair_set_summer");
        Assert.True(PlayerDataManager.Instance.IsUnlockCustomizeItem(2, CustomizePart.Hair));
        Assert.IsType<PopupPackageBuyComplete>(game.TopPopup);

        game.Click("PopupPackageBuyComplete", "MoveTarget");
        Assert.IsType<PopupCustomizeTile>(game.TopPopup);
        game.Click("LobbyManager", "OpenShop");
        game.Click("PopupIAPShop", "ChangeShopType", "Customize");
        // The Customize tab lists three sets before the purchase and two after, so a bought set is
        // no longer offered.
        Assert.Equal(2, game.FindAll<PackageItem>().Count);
        game.AssertNoErrors();
    }
}
