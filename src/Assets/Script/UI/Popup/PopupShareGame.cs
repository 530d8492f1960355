/*
 * Shows share progress on a slider toward four reward thresholds and grants jewels when the share
 * count equals one of them. Each show restarts a coroutine that eases the slider to the share
 * count, capped at the last threshold, and then marks each goal box as open or closed.
 * shareRewardPoint and shareRewardCount are parallel, so reaching 15 shares pays 50 jewels.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PopupShareGame : Popup
{
    private int[] shareRewardPoint = { 5, 15, 30, 50 };
    private int[] shareRewardCount = { 20, 50, 70, 100 };

    [Header("PopupShareGame")]
    [SerializeField] private Slider sliderShare;
    [SerializeField] private SliderGoalUI[] sliderGoalUI;
    [SerializeField] private Sprite[] boxClosedImage;
    [SerializeField] private Sprite[] boxOpendImage;

    private IEnumerator changeSliderCoroutine;

    public override void OnPopupShow()
    {
        YCoolSDK.Channel.Utils.Log("PopupShareGame::OnPopupShow");
        base.OnPopupShow();
        SetSlider();
    }

    private void SetSlider()
    {
        // Stops a coroutine left from an earlier show so two never drive the slider at once.
        if (changeSliderCoroutine != null)
        {
            StopCoroutine(changeSliderCoroutine);
        }
        changeSliderCoroutine = ChangeSlider();
        StartCoroutine(changeSliderCoroutine);
    }

    private IEnumerator ChangeSlider()
    {
        sliderShare.minValue = -1;
        sliderShare.maxValue = shareRewardPoint[shareRewardPoint.Length - 1];

        // Capped at the slider maximum, so 70 shares gives a goal of 50.
        float goalValue = Mathf.Min(sliderShare.maxValue, MonoSingleton<PlayerDataManager>.Instance.GetShareGameCount());

        // Each frame covers a fraction of the remaining gap. Once within 0.1 it snaps to the goal
        // so the loop ends.
        while (Mathf.Abs(sliderShare.value - goalValue) > 0.1f)
        {
            sliderShare.value = Mathf.Lerp(sliderShare.value, goalValue, Time.deltaTime * 5);
            yield return null;
        }
        sliderShare.value = goalValue;

        // shareRewardPoint and both sprite arrays are indexed by the same i, so each needs at
        // least as many entries as sliderGoalUI.
        for (int i = 0; i < sliderGoalUI.Length; i++)
        {
            if (sliderShare.value >= shareRewardPoint[i])
            {
                sliderGoalUI[i].SetData(boxOpendImage[i], shareRewardPoint[i], sliderShare, "Popup_Share_Game_Count", "Popup_Share_Game_Complete");
            }
            else
            {
                sliderGoalUI[i].SetData(boxClosedImage[i], shareRewardPoint[i], sliderShare, "Popup_Share_Game_Count", "Popup_Share_Game_Complete");
            }
        }
    }

    public void ShareGame()
    {
        YCoolSDK.Channel.Utils.Log("PopupShareGame::ShareGame");
    }

    private void GetReward()
    {
        int shareCount = MonoSingleton<PlayerDataManager>.Instance.GetShareGameCount();
        for (int i = 0; i < shareRewardPoint.Length; i++)
        {
            // Pays only on an exact match, e.g. 30 shares pays 70 jewels and 31 pays nothing.
            if (shareCount == shareRewardPoint[i])
            {
                RewardInfo reward = new RewardInfo(RewardType.Jewel, shareRewardCount[i], -1);
                MonoSingleton<PlayerDataManager>.Instance.GetReward(reward, EarnedBy.Share);
                MonoSingleton<EffectManager>.Instance.PlayEffect(RewardType.Jewel, EffectType.Spread_Move, reward.amount, new Vector2(0.5f, 0.5f), MonoSingleton<UIManager>.Instance.GetJewelViewportPos(), null);
                PopupJewelGet popupJewelGet = MonoSingleton<PopupManager>.Instance.Open(PopupType.PopupJewelGet, null) as PopupJewelGet;
                popupJewelGet.SetData(reward.amount);
                return;
            }
        }
    }
}
