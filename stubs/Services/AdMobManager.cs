// Stand-in for the ad service (AdMob): no ad is shown; a reward ad is reported watched at once
// (on the next frame, as the closed ad reports it), its reward (if any) handed to the player and
// the callback called. There is no banner.
using System.Collections;
using UnityEngine;

public class AdMobManager : MonoSingleton<AdMobManager>
{
    public const int dailyRewardJewelCount = 10;

    public void ShowInterstitialAd(string placement)
    {
        Debug.Log("[ads] interstitial " + placement + ": not shown");
    }

    public void ShowInterstitial(InterstitialADPlcacement placement)
    {
        ShowInterstitialAd(placement.ToString());
    }

    public void HideBannerAd()
    {
        Debug.Log("[ads] banner hidden");
    }

    public float CalculateBannerHeight(DynamicCanvasScaler canvasScaler)
    {
        return 0f;
    }

    public int GetDailyRewardJewelCount()
    {
        return dailyRewardJewelCount;
    }

    public bool ShowRewardAd(RewardInfo rewardInfo, AdPlacement placement, System.Action callback)
    {
        StartCoroutine(RewardAdWatched(rewardInfo, placement, callback));
        return true;
    }

    private IEnumerator RewardAdWatched(RewardInfo rewardInfo, AdPlacement placement, System.Action callback)
    {
        yield return null;
        Debug.Log("[ads] reward ad " + placement + ": watched");
        if (rewardInfo != null)
            MonoSingleton<PlayerDataManager>.Instance.GetReward(rewardInfo, EarnedBy.AD);
        if (callback != null)
            callback();
    }
}
