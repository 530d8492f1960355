/*
 * Runs a daily roulette popup with 8 slots. Refresh loads slot rewards and probabilities from the
 * sheet data for the current spin type and sets up the UI. A spin is either free, when the daily
 * count is 0, or paid for with a rewarded ad. SpinCoroutine picks the result up front with a
 * weighted random draw, counts the spin, and starts a fast linear tween. SpinEnd then eases the
 * wheel to the chosen slot, and DoSpinResult grants the reward and refreshes after 2 seconds.
 * While isSpin is set, OnPopupClose refuses to close.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;
using YCoolSDK.Channel;

public class PopupDailySpin : Popup
{
    #region Enums

    /// <summary>
    /// Pairs one slot's probability, on a 0-100 scale, with the reward it grants.
    /// </summary>
    private class SpinRewardInfo
    {
        public float percentage;
        public RewardInfo rewardInfo;

        public SpinRewardInfo(float percentage, RewardInfo rewardInfo)
        {
            this.percentage = percentage;
            this.rewardInfo = rewardInfo;
        }
    }

    public enum AccessedBy
    {
        AutoPopup,
        IconInLobby,
        ETC,
    }

    #endregion Enums

    #region Inspector

    [Header("PopupDailySpin")]
    [SerializeField] private GameObject rouletteBody;
    [SerializeField] private GameObject closeButton;
    [SerializeField] private GameObject[] spinButtons;
    [SerializeField] private RewardUI[] rewardIcons;
    [SerializeField] private GameObject[] spinBars;
    [SerializeField] private GameObject[] spinBoards;
    [SerializeField] private GameObject[] spinDecos;

    #endregion Inspector

    #region UnityCallbacks

    private Tweener tweenBody;
    private bool enableButton;
    private bool isSpin;
    private int spinType;
	/// <summary>
	/// Spins played since the last SetData. Once it is above zero, Refresh starts the close-button
	/// delay again after each spin.
	/// </summary>
	private int playSpinCountInOneTime = 0;

    private SpinRewardInfo[] spinRewardInfos;
    /// <summary>
    /// Slot chosen for the current spin, or -1 when no spin is in progress.
    /// </summary>
    private int resultIndex = -1;
    private AccessedBy accessedBy = AccessedBy.ETC;
    /// <summary>
    /// Kept so StopShowCloseButtonDelay can stop a running delay before a new one starts or the
    /// popup closes.
    /// </summary>
    private IEnumerator showCloseButtonCoroutine;

    /// <summary>
    /// 데이터 세팅
    /// </summary>
    public void SetData(AccessedBy accessedBy)
    {
        this.accessedBy = accessedBy;
		this.playSpinCountInOneTime = 0;
        Refresh();
        // 2. AppEvent
        MonoSingleton<AppEventManager>.Instance.SendAppEventDailySpinOpen(spinType, accessedBy);
    }

    public override void OnPopupShow()
    {
        base.OnPopupShow();
        Debug.Log("转盘参数" + spinType);
        SetCloseInput(true);
    }

    #endregion UnityCallbacks

    #region Coroutine

    public void SetCloseInput(bool isCloseActive)
    {
        closeButton.SetActive(isCloseActive);
        // Back-block and back-button closing are switched together with the X button so all three
        // stay in step.
        useBackBlockClose = isCloseActive;
        canBackButtonClose = isCloseActive;
    }

    /// <summary>
    /// x버튼 닫기 버튼 선택적 지연처리
    /// </summary>
    private IEnumerator ShowCloseButtonCoroutine()
    {
        // 광고 버튼 또는 30초의 과금후 세팅
        if (spinType == -1)
		{
		    // Type -1 shows the close controls at once; any other type hides them for 3 seconds.
		    SetCloseInput(true);
           yield break;
        }

        SetCloseInput(false);
        yield return new WaitForSeconds(3.0f);

        SetCloseInput(true);
    }

    /// <summary>
    /// 대기후 하고 쇼 다시 표시
    /// </summary>
    private IEnumerator RefreshDelay()
    {
        yield return new WaitForSeconds(2F);
        Refresh();
    }

    #endregion Coroutine

    #region Method

    /// <summary>
    /// 기본 데이터 세팅
    /// </summary>
    private void Refresh()
    {
        enableButton = true;
        isSpin = false;
        resultIndex = -1;
        // Records whether a non-zero type was set before GetSpinType replaces it, so the open
        // animation plays only on a change into a non-zero type.
        bool prevTypeExist = (spinType != 0); // 08.28 >> 타입이 바뀌었는데도 열기 에니메이션이 재생 안됨
        spinType = GetSpinType();

        // Any non-zero type closes the popup at once. GetSpinType as written always returns 0.
        if (spinType != 0)
        {
            OnPopupClose();
            return;
        }

        SetUI();

        if (!prevTypeExist && spinType != 0) // 08.28
            PlayOpenAnimation();

        // Sheet rows are 1-based in Spinno, so row Spinno 3 fills index 2. Type -1 takes rows of
        // every type, and any other type takes only rows with a matching Spintype.
        spinRewardInfos = new SpinRewardInfo[8];
        for (int i = 0; i < MonoSingleton<GameDataManager>.Instance.dailySpinData.Length; i++)
        {
            DailySpinSheetData data = MonoSingleton<GameDataManager>.Instance.dailySpinData[i];

            if (spinType == -1 || spinType == data.Spintype)
            {
                int index = data.Spinno - 1;
                spinRewardInfos[index] = new SpinRewardInfo(data.Prob, new RewardInfo(data.REWARDTYPE, data.Rewardamount));
                rewardIcons[index].SetRewardUI(spinRewardInfos[index].rewardInfo);
            }
        }
		// The delayed close button runs for type 0, for lobby-icon opens, or after a spin in this
		// session.
		if(spinType==0	|| accessedBy == AccessedBy.IconInLobby ||  playSpinCountInOneTime > 0 )
		{
		    StopShowCloseButtonDelay();
		    showCloseButtonCoroutine = ShowCloseButtonCoroutine();
		    StartCoroutine(showCloseButtonCoroutine);
		}
    }

    /// <summary>
    /// 스판시 팝업 닫기 금지
    /// </summary>
    public override void OnPopupClose()
    {
        // The popup cannot close while a spin is running; isSpin is cleared only by Refresh after
        // the result.
        if (isSpin)
            return;

        StopShowCloseButtonDelay();
        base.OnPopupClose();
    }

    /// <summary>
    /// 타입에 알맞는 세팅
    /// </summary>
    private void SetUI()
    {
        for (int i = 0; i < spinButtons.Length; i++)
        {
            // Only the spin button whose index equals spinType is shown. Element 0 of bars, boards
            // and decos is for type 0, and element 1 for every other type.
            spinButtons[i].SetActive(i == spinType);
        }
        spinBars[0].SetActive(spinType == 0);
        spinBoards[0].SetActive(spinType == 0);
        spinDecos[0].SetActive(spinType == 0);

        spinBars[1].SetActive(spinType != 0);
        spinBoards[1].SetActive(spinType != 0);
        spinDecos[1].SetActive(spinType != 0);
    }

    /// <summary>
    /// 회전 타입 정하기
    /// </summary>
    private int GetSpinType()
    {
        int dailyFreeSpinCount = MonoSingleton<PlayerDataManager>.Instance.GetDailySpinCount();
        // 무료 뽑기 없음
        return 0;
    }

	 public void OnPressAdSpin()
    {
        if (!enableButton) return;
        if (isSpin) return;

		OnPressSpin();
    }

    private void StopShowCloseButtonDelay()
    {
        if (showCloseButtonCoroutine != null)
            StopCoroutine(showCloseButtonCoroutine);
    }

    public void OnPressSpin()
    {
        if (!enableButton) return;
        if (isSpin) return;

        Utils.Log("获得次数:" + MonoSingleton<PlayerDataManager>.Instance.GetDailySpinCount());
        // A daily count of 0 gives a free spin; otherwise the spin starts only when the rewarded
        // ad calls back OnPressSpin1.
        if (MonoSingleton<PlayerDataManager>.Instance.GetDailySpinCount() == 0)
        {
            StartCoroutine(SpinCoroutine());
            return;
        }

        MonoSingleton<AdMobManager>.Instance.ShowRewardAd(null, AdPlacement.Daily_Spin, OnPressSpin1);
    }

    public void OnPressSpin1()
    {
        StartCoroutine(SpinCoroutine());
    }

    public IEnumerator SpinCoroutine()
    {
        // Both flags are set before the wait so repeated presses and closing are blocked from the
        // first frame.
        isSpin = true;
        enableButton = false;
        yield return new WaitForSeconds(0.1f); // 버튼 입력 강도를 위해 0.1초 indicate
        playSpinCountInOneTime++;
        closeButton.SetActive(false);

        StopShowCloseButtonDelay();
        // The result is fixed before the wheel moves, and the animation is then aimed at it.
        resultIndex = SetResultIndex();
        MonoSingleton<PlayerDataManager>.Instance.AddDailySpinCount();
        MonoSingleton<LobbyManager>.Instance.SetDailySpinNotice();
        // 룰렛을 돌립니다.
        DoRotateBoardTween();

        MonoSingleton<SoundManager>.Instance.PlaySFX("mcpt_spin_start");
    }

    private void SpinEnd()
    {
        if (rouletteBody)
        {
            rouletteBody.transform.localRotation = Quaternion.identity;
            // The target is 7 full turns plus 45 degrees per slot, plus half a slot to reach its
            // center, plus up to 17.5 degrees of jitter. For slot 2 that is 2520 + 90 + 22.5 =
            // 2632.5 degrees, plus or minus 17.5, over 5 seconds.
            rouletteBody.transform.DOLocalRotate(new Vector3(0, 0, 2520 + (resultIndex * 45) + UnityEngine.Random.Range(-17.5f, 17.5f) + (45 / 2f)), 5, RotateMode.LocalAxisAdd).SetEase(Ease.OutCirc).OnComplete(DoSpinResult);

            DOTween.Sequence();

            MonoSingleton<SoundManager>.Instance.PlaySFX("mcpt_spin_loop_end");
        }
    }

    private int SetResultIndex()
    {
        float percentage = 0;
        // Cumulative draw: with probabilities 50, 30, 20 a roll of 65 misses the range 0-50, falls
        // in 50-80, and returns slot 1. If the probabilities total under 100 and the roll lands
        // past them, the last slot is returned.
        float randomNumber = UnityEngine.Random.Range(0f, 100f);

        for (int i = 0; i < spinRewardInfos.Length; i++)
        {
            if (randomNumber >= percentage && randomNumber < (percentage + spinRewardInfos[i].percentage))
            {
                return i;
            }

            percentage += spinRewardInfos[i].percentage;
        }

        return spinRewardInfos.Length - 1;
    }

    private void DoSpinResult()
    {
        MonoSingleton<SoundManager>.Instance.PlaySFX("mcpt_spin_result");
        // Grants the reward, reports it, and plays the reward effect toward the jewel counter. The
        // refresh that clears isSpin follows 2 seconds later.
        MonoSingleton<PlayerDataManager>.Instance.GetReward(spinRewardInfos[resultIndex].rewardInfo, EarnedBy.DailySpin);
        MonoSingleton<AppEventManager>.Instance.SendAppEventDailySpinCollected(spinType, resultIndex, spinRewardInfos[resultIndex].rewardInfo, accessedBy);
        MonoSingleton<EffectManager>.Instance.PlayEffect(spinRewardInfos[resultIndex].rewardInfo.reward, EffectType.Spread_Move, spinRewardInfos[resultIndex].rewardInfo.amount, new Vector2(0.5f, 0.5f),
            MonoSingleton<UIManager>.Instance.GetJewelViewportPos());

        StartCoroutine(RefreshDelay());
    }

    private void DoRotateBoardTween()
    {
        float rounded = 3.2f;
        rouletteBody.transform.localRotation = Quaternion.identity;
        // DOTween keeps a single OnComplete callback, so SpinEnd, set last, is what runs when this
        // 0.8-second spin of 3.2 turns ends.
        tweenBody = rouletteBody.transform.DOLocalRotate(new Vector3(0, 0, 360 * rounded), 0.8f, RotateMode.LocalAxisAdd).SetEase(Ease.Linear).OnComplete(DoRotateBoardTween).SetDelay(0.01f)
            .OnComplete(SpinEnd);

        MonoSingleton<SoundManager>.Instance.PlaySFX("mcpt_spin_loop");
    }

    #endregion Method
	
	public override void SetCurrencyLayer()
    {
        MonoSingleton<UIManager>.Instance.SetJewelCurrencyLayer(true);
    }
}
