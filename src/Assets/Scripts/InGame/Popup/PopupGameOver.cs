/*
 * Shows the game-over choices and runs whichever continue the player picks. On show it works out
 * how many rows are still needed to reach the next tier. It offers a single free continue while
 * GameManager.restartFreeCount is 0, and otherwise offers a paid jewel continue or an ad continue.
 * Every continue path ends in Continue, which bumps restartCount, closes the popup and asks
 * GameManager to restart.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupGameOver : Popup
{
    /// <summary>
    /// One value sets both the jewel price shown in the description and the amount charged in
    /// ContinueByJewel.
    /// </summary>
    public const int continueJewelCost = 20;

    [Header("PopupGameOver")]
    [SerializeField] private Text textScore;
    [SerializeField] private Text textContinueDesc;
    [SerializeField] private GameObject freeContinueButton;
    [SerializeField] private GameObject jewelContinueButton;
    [SerializeField] private GameObject adContinueButton;

    public override void OnPopupShow()
    {
        base.OnPopupShow();
        GameManager gameManager = MonoSingleton<GameManager>.Instance;
        // The tier is taken modulo TierInfo.oneStepTierSize, so tiers from every step index into
        // the same per-song row list.
        int tierRow = GameManager.currentSong.song.tierUpgradeRowList[gameManager.currentTier % TierInfo.oneStepTierSize];
        // The value is clamped at zero, so a board already past the tier row shows 0, not a
        // negative count.
        int remainScore = Mathf.Max(0, tierRow - MonoSingleton<GameBoardManager>.Instance.GetCurrentRow());
        MonoSingleton<LocalizingStringManager>.Instance.SetLangValueParam(textScore, "Popup_GameOver_RemainScore", remainScore.ToString());

        // The free button and the two paid buttons are mutually exclusive. ContinueFree raises
        // restartFreeCount, so the next game over shows the paid options.
        bool isFree = gameManager.restartFreeCount == 0;
        freeContinueButton.SetActive(isFree);
        jewelContinueButton.SetActive(!isFree);
        adContinueButton.SetActive(!isFree);

        if (isFree)
            MonoSingleton<LocalizingStringManager>.Instance.SetLangValue(textContinueDesc, "Popup_GameOver_Free_Restart_Desc");
        else
            MonoSingleton<LocalizingStringManager>.Instance.SetLangValueParam(textContinueDesc, "Popup_GameOver_Restart_Jewel", continueJewelCost.ToString());
    }

    public override void SetCurrencyLayer()
    {
        MonoSingleton<UIManager>.Instance.SetJewelCurrencyLayer(true, true);
    }

    public void ContinueFree()
    {
        // This repeats the check from OnPopupShow, so a second tap cannot grant another free
        // continue.
        if (MonoSingleton<GameManager>.Instance.restartFreeCount > 0)
            return;

        MonoSingleton<GameManager>.Instance.restartFreeCount++;
        Continue();
    }

    public void ContinueByJewel()
    {
        // When jewels are short, the jewel tab of the shop opens and this popup stays open;
        // nothing is charged.
        if (MonoSingleton<PlayerDataManager>.Instance.GetOwnJewel() < continueJewelCost)
        {
            (MonoSingleton<PopupManager>.Instance.Open(PopupType.PopupIAPShop) as PopupIAPShop).ChangeShopType("Jewel");
            return;
        }

        MonoSingleton<PlayerDataManager>.Instance.UseJewel(continueJewelCost, ConsumedBy.Continue);
        Continue();
    }

    public void ContinueByAd()
    {
        // Continue is passed as the reward callback, so the restart happens only when the ad
        // manager invokes it.
        MonoSingleton<AdMobManager>.Instance.ShowRewardAd(null, AdPlacement.Continue, Continue);
    }

    private void Continue()
    {
        // The popup is closed before SetGameRestart runs, so the restart proceeds with the popup
        // already closed.
        MonoSingleton<GameManager>.Instance.restartCount++;
        OnPopupClose();
        MonoSingleton<GameManager>.Instance.SetGameRestart();
    }

    public void EndGame()
    {
        OnPopupClose();
        MonoSingleton<GameManager>.Instance.ShowGameResult();
    }
}
