/*
 * Fills the end-of-song result popup and grants the jewel reward. SetData credits
 * GetRewardJewelCount to the player each time it is called, then shows the song name, score,
 * reached tier and a new-best badge. The total shown is the granted reward plus the jewels
 * collected during play.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupGameResult : Popup
{
    [Header("PopupGameResult")]
    [SerializeField] private Text textSongName;
    [SerializeField] private Text textScore;
    [SerializeField] private TierUI tierUI;
    [SerializeField] private Text textBest;
    [SerializeField] private Text textJewel;

    public void SetData()
    {
        GameManager gameManager = MonoSingleton<GameManager>.Instance;
        int rewardJewel = gameManager.GetRewardJewelCount();
        // The grant happens inside SetData, so calling it twice pays twice.
        if (rewardJewel > 0)
            MonoSingleton<PlayerDataManager>.Instance.GetReward(new RewardInfo(RewardType.Jewel, rewardJewel), EarnedBy.GameResult);

        MonoSingleton<LocalizingStringManager>.Instance.SetTextString(textSongName, MonoSingleton<LocalizingStringManager>.Instance.GetSongName(GameManager.currentSong.id));
        textScore.text = gameManager.currentScore.ToString();
        tierUI.ShowTier(gameManager.currentTier);

        MonoSingleton<LocalizingStringManager>.Instance.SetLangValue(textBest, "Popup_GameResult_New_Best");
        // The badge appears only when the tier rose past originTier; an equal tier hides it.
        textBest.gameObject.SetActive(gameManager.currentTier > gameManager.originTier);

        // Only rewardJewel is granted here; collectedJewel is added to the displayed number but is
        // not credited by this method.
        textJewel.text = string.Format("+{0}", rewardJewel + gameManager.collectedJewel);
        MonoSingleton<SoundManager>.Instance.PlaySFX("mcpt_result_popup");
    }

    public override void SetCurrencyLayer()
    {
        MonoSingleton<UIManager>.Instance.SetJewelCurrencyLayer(true, false);
    }

    public void GoLobby()
    {
        MonoSingleton<GameManager>.Instance.ReturnToLobby();
    }
}
