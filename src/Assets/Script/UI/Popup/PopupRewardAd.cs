/*
 * Offers jewels for a rewarded ad, showing the daily jewel amount and enabling the button only
 * while PlayerDataManager still allows a view. ViewRewardAD starts the ad with GainEffect as its
 * callback, which plays the jewel effect, records the view and closes the popup. isShowedAd is
 * reset on each show and decides what closing reports.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupRewardAd : Popup {
    [SerializeField] private Text textRewardCount;
    [SerializeField] private Text textRewardAdDesc;
    [SerializeField] private Button rewardAdButton;

    private bool isShowedAd;

    public override void OnPopupShow() {
        base.OnPopupShow ();
        textRewardCount.text = string.Format ("+{0}", MonoSingleton<AdMobManager>.Instance.GetDailyRewardJewelCount ());

        if (MonoSingleton<PlayerDataManager>.Instance.CanViewPopupRewardAd ()) {
            rewardAdButton.interactable = true;
            MonoSingleton<LocalizingStringManager>.Instance.SetLangValue (textRewardAdDesc, "Popup_Reward_Ad_Desc");
            MonoSingleton<AppEventManager>.Instance.SendAppsFlyerEventRewardADPrompt(AdPlacement.Bonus_Jewel);
        } else {
            rewardAdButton.interactable = false;
            MonoSingleton<LocalizingStringManager>.Instance.SetLangValue (textRewardAdDesc, "Popup_Reward_Ad_No_More_Ad");
        }

        isShowedAd = false;
    }

    public override void SetCurrencyLayer() {
        MonoSingleton<UIManager>.Instance.SetJewelCurrencyLayer (true, true);
    }

    public void ViewRewardAD() {
        // Repeats the check from OnPopupShow, so a press while no view is allowed does nothing.
        if (!MonoSingleton<PlayerDataManager>.Instance.CanViewPopupRewardAd ()) {
            return;
        }
        MonoSingleton<SoundManager>.Instance.PlaySFX ("mcpt_common_click");
        MonoSingleton<AdMobManager>.Instance.ShowRewardAd (new RewardInfo (RewardType.Jewel, MonoSingleton<AdMobManager>.Instance.GetDailyRewardJewelCount (), -1),
            AdPlacement.Bonus_Jewel, GainEffect);
    }

    public override void OnPopupClose() {
        base.OnPopupClose();
        // The popup-opened conversion step is sent only when the close did not come through
        // GainEffect.
        if (!isShowedAd)
        {
            MonoSingleton<AppEventManager>.Instance.SendAppeventAdRewardConversionRate(AppEventManager.ADCompletedSteps._01PopupOpened, AdPlacement.Bonus_Jewel);
        }
    }

    private void GainEffect() {
        MonoSingleton<EffectManager>.Instance.PlayEffect (RewardType.Jewel, EffectType.Spread_Move,
            MonoSingleton<AdMobManager>.Instance.GetDailyRewardJewelCount (), new Vector2 (0.5f, 0.5f),
            MonoSingleton<UIManager>.Instance.GetJewelViewportPos (), null );
        MonoSingleton<PlayerDataManager>.Instance.ViewDailyRewardAd ();

        // Set before OnPopupClose so that close skips the popup-opened conversion event.
        isShowedAd = true;
        OnPopupClose ();
    }
}
