/*
 * Runs the present-box opening: SetData resets the popup to a closed box, and the first
 * TapPresentBox draws one reward per box. Each reward goes straight to PlayerDataManager and is
 * then shown on a RewardUI slot. DrawReward picks a reward type by weighted random over the
 * sheet's Percentage values, then an amount from the difficulty's range. A tile-piece draw falls
 * back to jewels when no tile piece is available.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PopupOpenPresentBox : Popup
{
    private int presentBoxCount;
    private bool isOpened;

    [Header("PopupOpenPresentBox")]
    [SerializeField] private GameObject presentBoxClose;
    [SerializeField] private GameObject presentBoxOpen;
    [SerializeField] private Button claimButton;
    [SerializeField] private Text presentBoxDesc;
    [SerializeField] private RewardUI[] rewardImages;

    public void SetData(int presentBoxCount)
    {
        this.presentBoxCount = presentBoxCount;
        // Clearing isOpened lets a reused popup be opened again after SetData.
        isOpened = false;

        presentBoxClose.SetActive(true);
        presentBoxOpen.SetActive(false);
        presentBoxDesc.gameObject.SetActive(true);
        claimButton.gameObject.SetActive(false);
        for (int i = 0; i < rewardImages.Length; i++)
            rewardImages[i].gameObject.SetActive(false);

        MonoSingleton<LocalizingStringManager>.Instance.SetLangValueParam(presentBoxDesc, "Popup_OpenPresentBox_Desc", presentBoxCount.ToString());
    }

    public void TapPresentBox()
    {
        // This guard makes a second tap do nothing, so rewards are drawn only once per SetData.
        if (isOpened)
            return;

        isOpened = true;
        presentBoxClose.SetActive(false);
        presentBoxOpen.SetActive(true);
        presentBoxDesc.gameObject.SetActive(false);
        claimButton.gameObject.SetActive(true);
        MonoSingleton<SoundManager>.Instance.PlaySFX("mcpt_box_open");

        List<RewardInfo> rewards = new List<RewardInfo>();
        // Each reward is granted as it is drawn, before any slot is shown.
        for (int i = 0; i < presentBoxCount; i++)
        {
            RewardInfo reward = DrawReward();
            MonoSingleton<PlayerDataManager>.Instance.GetReward(reward, EarnedBy.PresentBox);
            rewards.Add(reward);
        }

        // Rewards beyond rewardImages.Length are still granted but get no slot; unused slots are
        // hidden.
        for (int i = 0; i < rewardImages.Length; i++)
        {
            rewardImages[i].gameObject.SetActive(i < rewards.Count);
            if (i < rewards.Count)
                rewardImages[i].SetRewardUI(rewards[i]);
        }
    }

    public RewardInfo DrawReward()
    {
        Dictionary<RewardType, PresentBoxRewardSheetData> presentBoxRewards = MonoSingleton<GameDataManager>.Instance.presentBoxRewards;
        // Weighted draw. For example, with percentages 50, 30 and 20 the total is 100. A roll of
        // 65 fails the first entry (65 ≥ 50), becomes 15 and lands on the second (15 < 30).
        int total = 0;
        foreach (PresentBoxRewardSheetData data in presentBoxRewards.Values)
            total += data.Percentage;

        int random = Random.Range(0, total);
        PresentBoxRewardSheetData drawn = null;
        foreach (PresentBoxRewardSheetData data in presentBoxRewards.Values)
        {
            drawn = data;
            if (random < data.Percentage)
                break;
            random -= data.Percentage;
        }

        int[] amountRange = GetAmountRange(drawn, GameManager.currentSong.difficulty);
        // Random.Range with ints excludes its maximum, hence the +1. Only the first and last
        // elements are used, so [3, 5] gives 3 to 5 and a one-element array gives a fixed amount.
        int amount = Random.Range(amountRange[0], amountRange[amountRange.Length - 1] + 1);

        if (drawn.REWARDTYPE == RewardType.TilePiece)
        {
            int tilePiece = MonoSingleton<PlayerDataManager>.Instance.GetRandomTilePiece();
            // A negative tile piece means none was available. The reward then becomes the largest
            // jewel amount for this difficulty, which needs a Jewel row in presentBoxRewards.
            if (tilePiece >= 0)
                return new RewardInfo(RewardType.TilePiece, amount, tilePiece);

            amountRange = GetAmountRange(presentBoxRewards[RewardType.Jewel], GameManager.currentSong.difficulty);
            return new RewardInfo(RewardType.Jewel, amountRange[amountRange.Length - 1]);
        }

        return new RewardInfo(drawn.REWARDTYPE, amount);
    }

    private int[] GetAmountRange(PresentBoxRewardSheetData data, Difficulty difficulty)
    {
        // Every difficulty other than Easy and Normal uses the Hard range.
        switch (difficulty)
        {
            case Difficulty.Easy:
                return data.Easy;
            case Difficulty.Normal:
                return data.Normal;
            default:
                return data.Hard;
        }
    }

    public override void SetCurrencyLayer()
    {
        MonoSingleton<UIManager>.Instance.SetJewelCurrencyLayer(true, false);
    }
}
