/*
 * Drives PopupManager through a GameRun to check popup stacking, closing by tapping the back
 * block, the common question's OK callback, timing of the jewel gain effect, and how the canvas
 * scaler reacts to a resize. Each test works on the singletons of its own fresh run.
 */
using UnityEngine;
using Xunit;

public class PopupTests
{
    [Fact]
    public void PopupsStackAndTheOneBelowComesBack()
    {
        using var game = new GameRun();
        var popups = PopupManager.Instance;
        bool closed = false;

        // The close callback passed here sets closed, which lets the test tell whether the shop
        // really closed.
        Popup shop = popups.Open(PopupType.PopupIAPShop, () => closed = true);
        Popup rewardAd = popups.Open(PopupType.PopupRewardAd);
        // Opening the reward ad hides the shop beneath it, and the back block is shown while any
        // popup is open.
        Assert.False(shop.gameObject.activeSelf);
        Assert.Equal(PopupType.PopupRewardAd, popups.GetCurrentPopupType());
        Assert.True(BackBlocking.Instance.gameObject.activeSelf);

        rewardAd.OnPopupClose();
        Assert.True(shop.gameObject.activeSelf);
        Popup warning = popups.Open(PopupType.PopupWarning);
        // A warning opens over the shop without hiding it.
        Assert.True(shop.gameObject.activeSelf);
        // This close runs while the warning is on top, and the test expects the warning to stay
        // current and the shop's callback not to run yet.
        shop.OnPopupClose();
        Assert.Same(warning, popups.GetCurrentPopup());
        warning.OnPopupClose();
        Assert.True(shop.gameObject.activeSelf);
        Assert.Same(shop, popups.GetCurrentPopup());
        Assert.False(closed);

        // Only closing the shop once it is on top fires its callback and empties the stack, which
        // hides the back block.
        shop.OnPopupClose();
        Assert.True(closed);
        Assert.Null(popups.GetCurrentPopup());
        Assert.False(BackBlocking.Instance.gameObject.activeSelf);
        game.AssertNoErrors();
    }

    [Fact]
    public void BackBlockTapClosesOnlyAPopupThatAllowsIt()
    {
        using var game = new GameRun();
        var popups = PopupManager.Instance;

        popups.Open(PopupType.PopupWarning);
        game.Tap(BackBlocking.Instance);
        Assert.Null(popups.GetCurrentPopup());

        popups.Open(PopupType.PopupTutorialTileSelect);
        // A tap at (10, 10) must leave the tutorial popup open, unlike the warning above that
        // closed on a back block tap.
        HostCommands.Tap(new Vector2(10, 10));
        Assert.IsType<PopupTutorialTileSelect>(popups.GetCurrentPopup());
    }

    [Fact]
    public void CommonQuestionRunsItsCallbackOnOk()
    {
        using var game = new GameRun();
        int answered = 0;
        var question = PopupManager.Instance.Open(PopupType.PopupCommon) as PopupCommon;
        question.SetData(QuestionMessageType.Apply_Custom_Tile, () => answered++);
        // SetData fills the question text from the message type.
        Assert.Contains("text Popups/PopupCommon/textQuestion: 您想将最后更改的方块应用到游戏中吗？", HostCommands.Screen());

        // The OK handler runs the callback once and then closes the popup.
        game.Click("PopupCommon", "UseCallback");
        Assert.Equal(1, answered);
        Assert.Null(PopupManager.Instance.GetCurrentPopup());
    }

    [Fact]
    public void GainEffectRaisesTheFlagUntilItEnds()
    {
        using var game = new GameRun();
        bool done = false;
        EffectManager.Instance.PlayEffect(RewardType.Jewel, EffectType.Spread_Move, 5, new Vector2(0.5f, 0.5f), UIManager.Instance.GetJewelViewportPos(), () => done = true);
        Assert.True(EffectManager.Instance.isJewelEffectPlaying);
        // After 0.5 s the effect is still running, and by 1.1 s in total it has called back and
        // lowered the jewel flag.
        game.Wait(0.5f);
        Assert.False(done);
        game.Wait(0.6f);
        Assert.True(done);
        Assert.False(EffectManager.Instance.isJewelEffectPlaying);
    }

    [Fact]
    public void ResizedScreenReachesTheCanvasScaler()
    {
        using var game = new GameRun();
        var scaler = PopupManager.Instance.GetCanvasScaler().GetComponent<UnityEngine.UI.CanvasScaler>();
        Assert.Equal(0f, scaler.matchWidthOrHeight);
        // A 1920×1080 screen is landscape, and the match value moves from 0 to 1.
        HostCommands.Run("resize 1920 1080");
        Assert.Equal(ScreenOrientation.LandscapeLeft, UIManager.Instance.CurrentOrientationLandscapeOrPortrait);
        Assert.Equal(1f, scaler.matchWidthOrHeight);
    }
}
