/*
 * Exercises the daily spin, the reward-ad popup and the share screen. The spin test reads the
 * private resultIndex after each spin and finds the sheet row whose one-based Spinno matches it.
 * The probability test calls the private SetResultIndex by reflection under fixed seeds and
 * compares it with a cumulative walk over the sheet's Prob values. The ad test uses up the daily
 * quota and checks that later views pay nothing.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class DailySpinTests
{
    [Fact]
    public void FreeSpinThenAdSpinPayTheDrawnSlot()
    {
        using var game = new GameRun();
        var player = PlayerDataManager.Instance;
        game.Click("LobbyManager", "OpenDailySpin");
        var spin = Assert.IsType<PopupDailySpin>(game.TopPopup);

        // A second press while the wheel turns must not start another spin; the count stays at 1.
        game.Click("PopupDailySpin", "OnPressSpin");
        game.Click("PopupDailySpin", "OnPressSpin");
        game.Wait(7f);
        int slot = (int)GameHost.Get(spin, "resultIndex");
        DailySpinSheetData data = GameDataManager.Instance.dailySpinData.Single(d => d.Spinno == slot + 1);
        Assert.Equal(data.Rewardamount, player.GetOwnJewel());
        Assert.Equal(1, player.GetDailySpinCount());
        // The first spin of the day is free, so no reward ad is shown for it.
        Assert.DoesNotContain(game.Log, l => l.Contains("reward ad Daily_Spin"));

        // The close button stays hidden while the result is shown and appears only after 4 more
        // seconds.
        Assert.False(((GameObject)GameHost.Get(spin, "closeButton")).activeSelf);
        game.Wait(4f);
        Assert.True(((GameObject)GameHost.Get(spin, "closeButton")).activeSelf);
        int before = player.GetOwnJewel();
        // The next press plays a reward ad first, and its reward is added on top of the earlier
        // balance.
        game.Click("PopupDailySpin", "OnPressSpin");
        Assert.Contains(game.Log, l => l.Contains("reward ad Daily_Spin: watched"));
        game.Wait(7f);
        slot = (int)GameHost.Get(spin, "resultIndex");
        data = GameDataManager.Instance.dailySpinData.Single(d => d.Spinno == slot + 1);
        Assert.Equal(before + data.Rewardamount, player.GetOwnJewel());
        Assert.Equal(2, player.GetDailySpinCount());
        game.AssertNoErrors();
    }

    [Fact]
    public void DrawFollowsTheSlotProbabilities()
    {
        using var game = new GameRun();
        game.Click("LobbyManager", "OpenDailySpin");
        var spin = game.TopPopup;
        MethodInfo draw = typeof(PopupDailySpin).GetMethod("SetResultIndex", BindingFlags.Instance | BindingFlags.NonPublic);
        float[] bounds = GameDataManager.Instance.dailySpinData.OrderBy(d => d.Spinno).Select(d => d.Prob).ToArray();
        for (int seed = 0; seed < 40; seed++)
        {
            Random.InitState(seed);
            float r = Random.Range(0f, 100f);
            int expected = 0;
            // Walks the running sum of probabilities until it passes r. With Prob values 10 and 20
            // and r = 25, the sum goes 10 then 30, so expected ends at 1.
            for (float sum = bounds[0]; r >= sum; sum += bounds[++expected]) { }
            // Reseeding gives SetResultIndex the same random state that produced r.
            Random.InitState(seed);
            Assert.Equal(expected, (int)draw.Invoke(spin, null));
        }
    }

    [Fact]
    public void RewardAdPaysUntilTheDayIsUsedUp()
    {
        using var game = new GameRun();
        var player = PlayerDataManager.Instance;
        // Each round opens the popup and watches one ad, paying dailyRewardJewelCount jewels per
        // round.
        for (int i = 0; i < PlayerDataManager.dailyRewardAdMaxCount; i++)
        {
            game.Click("LobbyManager", "OpenRewardAd");
            game.Click("PopupRewardAd", "ViewRewardAD");
        }
        Assert.Equal(PlayerDataManager.dailyRewardAdMaxCount * AdMobManager.dailyRewardJewelCount, player.GetOwnJewel());
        // The lobby ad button is dimmed to alpha 0.3 once the day's quota is used.
        Assert.Equal(0.3f, game.Find<GetJewelByAdButton>().GetComponent<CanvasGroup>().alpha);

        game.Click("LobbyManager", "OpenRewardAd");
        Assert.False(((UnityEngine.UI.Button)GameHost.Get(game.TopPopup, "rewardAdButton")).interactable);
        // Neither the disabled popup button nor a tap on the dimmed lobby button may pay more
        // jewels.
        game.Click("PopupRewardAd", "ViewRewardAD");
        PopupManager.Instance.CloseAllPopup();
        game.Tap(game.Find<GetJewelByAdButton>());
        Assert.Equal(PlayerDataManager.dailyRewardAdMaxCount * AdMobManager.dailyRewardJewelCount, player.GetOwnJewel());
        game.AssertNoErrors();
    }

    [Fact]
    public void ShareScreenOpensAndJewelsGainedShow()
    {
        using var game = new GameRun();
        game.Click("LobbyManager", "OpenShareGame");
        Assert.Contains("sliderGoalUI0/textGoal: 5次", HostCommands.Screen());
        game.Click("PopupShareGame", "ShareGame");
        Assert.IsType<PopupShareGame>(game.TopPopup);
        // Opens the jewel-get popup directly to check how it shows a gain of 20.
        var jewelGet = (PopupJewelGet)PopupManager.Instance.Open(PopupType.PopupJewelGet);
        jewelGet.SetData(20);
        Assert.Contains("textJewelCount: +20", HostCommands.Screen());
    }
}
