/*
 * Checks that the player data singleton keeps jewels, tile pieces, part counts, song progress,
 * tile selection and daily counters, both within one run and across a restart. For a restart, each
 * test calls Engine.Reset and then builds a new GameRun on the first run's PrefsDir, so the saved
 * prefs are the only state that reaches the second run.
 */
using System;
using UnityEngine;
using Xunit;

public class PlayerDataTests
{
    [Fact]
    public void JewelsGainedInOneRunAreThereInTheNext()
    {
        using var first = new GameRun();
        // 40 jewels in and 15 spent leaves 25, which is the balance the second run must read back.
        PlayerDataManager.Instance.GetReward(new RewardInfo(RewardType.Jewel, 40), EarnedBy.Share);
        PlayerDataManager.Instance.UseJewel(15, ConsumedBy.Song);
        Engine.Reset();
        // skipTutorial is false, so the null check below only passes if the tutorial popup stays
        // away after the restart.
        using var second = new GameRun(first.PrefsDir, skipTutorial: false);
        Assert.Null(second.Find<PopupTutorialTileSelect>());
        Assert.Equal(25, PlayerDataManager.Instance.GetOwnJewel());
    }

    [Fact]
    public void RewardsUnlockTilesAndPartsAtTheirPrice()
    {
        using var game = new GameRun();
        var player = PlayerDataManager.Instance;

        // Before any pieces are collected, the random piece may be either locked tile, 5 or 6.
        Assert.Contains(player.GetRandomTilePiece(), new[] { 5, 6 });
        player.GetReward(new RewardInfo(RewardType.TilePiece, 4, 5), EarnedBy.PresentBox);
        // Four pieces are one short, so tile 5 stays locked and no get popup opens. The fifth
        // piece unlocks it.
        Assert.False(player.IsUnlockedTile(5));
        Assert.Null(game.Find<PopupTileGet>());
        player.GetReward(new RewardInfo(RewardType.TilePiece, 1, 5), EarnedBy.PresentBox);
        Assert.True(player.IsUnlockedTile(5));
        Assert.IsType<PopupTileGet>(game.TopPopup);
        // Once tile 5 is unlocked, 6 is the only piece left to draw.
        Assert.Equal(6, player.GetRandomTilePiece());

        CustomizeItemData lip = GameDataManager.Instance.GetCustomizeItemData(2, CustomizePart.Lip);
        player.GetReward(GameDataManager.Instance.ConvertCustomizeItemReward(lip, 1), EarnedBy.AD);
        Assert.Equal(1, player.GetCollectedCustomizeItem(2, CustomizePart.Lip));
        // One collected lip is below the price, so the part stays locked until the second reward.
        Assert.False(player.IsUnlockCustomizeItem(2, CustomizePart.Lip));
        player.GetReward(GameDataManager.Instance.ConvertCustomizeItemReward(lip, 1), EarnedBy.AD);
        Assert.True(lip.IsUnlocked());
        Assert.IsType<PopupCustomizeItemGet>(game.TopPopup);
        // Counts are kept per part, so the eye with the same id still reads 0.
        Assert.Equal(0, player.GetCollectedCustomizeItem(2, CustomizePart.Eye));

        Assert.False(player.isUnlockedSong(2));
        player.GainSongCollect(2, 50);
        Assert.True(player.isUnlockedSong(2));

        player.SelectTile(7);
        // Both selections are expected to leave the selection at 0. Id 10001 only works once a
        // custom slot has been added.
        Assert.Equal(0, player.GetSelectedTileID());
        player.SelectTile(10001);
        Assert.Equal(0, player.GetSelectedTileID());
        player.AddCustomizeTileSlot();
        player.SelectTile(10001);
        // The selected custom id maps to the second customized tile entry, while GetSelectedTile
        // still reports id 0.
        Assert.Same(player.GetCustomizedTileDatas()[1], player.GetCustomizedTileData(player.GetSelectedTileID()));
        Assert.Equal(0, player.GetSelectedTile().id);
        game.AssertNoErrors();
    }

    [Fact]
    public void DailyCountersStopAtTheLimitAndStartAgainNextDay()
    {
        using var game = new GameRun();
        var player = PlayerDataManager.Instance;
        // Each ad view counts toward dailyRewardAdMaxCount, and after the last one the popup ad is
        // refused.
        for (int i = 0; i < PlayerDataManager.dailyRewardAdMaxCount; i++)
        {
            Assert.True(player.CanViewPopupRewardAd());
            player.ViewDailyRewardAd();
        }
        Assert.False(player.CanViewPopupRewardAd());
        player.AddDailySpinCount();
        Assert.Equal(1, player.GetDailySpinCount());

        string yesterday = DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd");
        // Every occurrence of today's date in the saved JSON becomes yesterday's, so the next run
        // sees a day change without the clock moving.
        string json = PlayerPrefs.GetString("PlayerData").Replace(DateTime.Now.ToString("yyyy-MM-dd"), yesterday);
        PlayerPrefs.SetString("PlayerData", json);
        PlayerPrefs.Save();
        Engine.Reset();
        using var nextDay = new GameRun(game.PrefsDir);
        Assert.True(PlayerDataManager.Instance.CanViewPopupRewardAd());
        Assert.Equal(0, PlayerDataManager.Instance.GetDailySpinCount());
    }
}
