// Stand-in for the analytics service: each event is printed.
using UnityEngine;
using UnityEngine.Purchasing;

public class AppEventManager : MonoSingleton<AppEventManager>
{
    public enum InitialLaunchFunnelSteps
    {
        _01AppLaunched,
        _02LobbyShown,
        _03_2CharacterSelect,
        _04SongSelected,
        _05TouchedStartTile,
    }

    public enum ADCompletedSteps
    {
        _01PopupOpened,
        _02AdShown,
        _03AdCompleted,
    }

    private void Send(string eventName, params object[] values)
    {
        Debug.Log("[event] " + eventName + (values.Length > 0 ? " " + string.Join(", ", values) : ""));
    }

    public void SendAppeventPurchase(Product product) { Send("purchase", product.definition.id); }
    public void SendAppeventTileCustomOpen(OpenPopupCustomizeWhere where) { Send("tile_custom_open", where); }
    public void SendAppeventTileCustomClose() { Send("tile_custom_close"); }
    public void SendAppEventDailySpinOpen(int spinType, PopupDailySpin.AccessedBy accessedBy) { Send("daily_spin_open", spinType, accessedBy); }
    public void SendAppEventDailySpinCollected(int spinType, int resultIndex, RewardInfo reward, PopupDailySpin.AccessedBy accessedBy) { Send("daily_spin_collected", spinType, resultIndex, reward.reward, reward.amount, accessedBy); }
    public void SendAppEventInitialLaunchFunnel(InitialLaunchFunnelSteps step, string value) { Send("initial_launch_funnel", step, value); }
    public void SendAppeventAdRewardConversionRate(ADCompletedSteps step, AdPlacement placement) { Send("ad_reward_conversion", step, placement); }
    public void SendAppsFlyerEventRewardADPrompt(AdPlacement placement) { Send("reward_ad_prompt", placement); }
    public void SendGameStartedAppEvent() { Send("game_started"); }
    public void SendGameEndedAppEvent(bool isQuit) { Send("game_ended", isQuit); }
    public void SendGiftBoxEarnedAppEvent() { Send("gift_box_earned"); }
}
