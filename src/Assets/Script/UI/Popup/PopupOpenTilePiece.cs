/*
 * Shows a closed present box that opens after a set number of taps, then draws random tile pieces,
 * grants each one to the player and displays them grouped by piece. SetData resets the box to
 * closed and stores how many pieces to draw. TapPresentBox counts taps down and either shakes the
 * box or calls OpenPresentBox. Both DOTween sequences are built once in Start and marked not to
 * auto-kill, so they can be restarted on each tap and open.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PopupOpenTilePiece : Popup {

	private RewardInfo[] rewards;
	private int opentilePieceCount;
    /// <summary>
    /// Taps still needed before the box opens. SetData resets it to 1, so the first tap opens the
    /// box.
    /// </summary>
    private int remainTapCount = 1;

	[Header ("PopupOpenPresentBox")]
	[SerializeField] private GameObject presentBoxColse;
	[SerializeField] private GameObject presentBoxOpen;
	[SerializeField] private Button claimButton;
	[SerializeField] private Text presentBoxDesc;
	[SerializeField] private RewardUI[] rewardImages;


	private Sequence tapTweenSequence;
	private Sequence openTweenSequence;


	private void Start() {
		tapTweenSequence = DOTween.Sequence ();
		tapTweenSequence.Append (presentBoxColse.transform.DOShakeRotation (0.09f, new Vector3(0, 0, 30)));
		tapTweenSequence.Append (presentBoxColse.transform.DOShakeRotation (0.09f, new Vector3(0, 0, -30)));
		// Paused and kept alive so that Restart can replay the shake on each extra tap.
		tapTweenSequence.SetAutoKill (false).Pause ();

		openTweenSequence = DOTween.Sequence ();
		openTweenSequence.Append(presentBoxOpen.transform.DOScale(1.5f,0.3f).SetEase(Ease.OutBack));
		openTweenSequence.SetAutoKill (false);
	}


    public void TapPresentBox()
    {
        // A count of 1 drops to 0 and falls through to opening. Only counts above 1 give
        // shake-only taps.
        remainTapCount--;

        if (remainTapCount > 0)
        {
            tapTweenSequence.Restart();
            return;
        }
		OpenPresentBox ();
    }

	private void OpenPresentBox()
    {
		YCoolSDK.Channel.Utils.Log ("PopupOpenTilePiece::OpenPresentBox");
        MonoSingleton<AdMobManager>.Instance.ShowInterstitialAd("7");

		presentBoxColse.SetActive (false);
		presentBoxOpen.SetActive (true);
		presentBoxDesc.gameObject.SetActive (false);
		claimButton.gameObject.SetActive (true);
        MonoSingleton<SoundManager>.Instance.PlaySFX("mcpt_box_open");

        openTweenSequence.Restart();

        Dictionary<int, int> rewardData = new Dictionary<int, int>();
        // Negative draws are skipped, so fewer than opentilePieceCount pieces may be granted. The
        // dictionary tallies repeats, e.g. draws 3, 5, 3 give {3:2, 5:1}.
        for(int i = 0; i < opentilePieceCount; i++)
        {
            int tilePiece = MonoSingleton<PlayerDataManager>.Instance.GetRandomTilePiece();

            if(tilePiece >= 0)
            {
                RewardInfo reward = new RewardInfo(RewardType.TilePiece, 1, tilePiece);
                MonoSingleton<PlayerDataManager>.Instance.GetReward(reward, EarnedBy.Purchase);

                if (rewardData.ContainsKey(tilePiece))
                {
                    rewardData[tilePiece]++;
                }
                else
                {
                    rewardData.Add(tilePiece, 1);
                }
            }
        }

        int rewardIndex = 0;
        foreach(int tilePiece in rewardData.Keys)
        {
            // Distinct pieces past the number of slots are granted above but not shown.
            if(rewardIndex >= rewardImages.Length)
            {
                break;
            }

            RewardInfo reward = new RewardInfo(RewardType.TilePiece, rewardData[tilePiece], tilePiece);
            rewardImages[rewardIndex].SetRewardUI(reward);
            rewardIndex++;
        }

        for(int i = 0; i < rewardImages.Length; i++)
        {
            if(i < rewardIndex)
            {
                rewardImages[i].gameObject.SetActive(true);
            }
            else
            {
                rewardImages[i].gameObject.SetActive(false);
            }
        }


    }

	public void SetData(int tilePieceCount) {
		opentilePieceCount = tilePieceCount;

        remainTapCount = 1;

		presentBoxColse.SetActive (true);
		presentBoxOpen.SetActive (false);
		presentBoxDesc.gameObject.SetActive (true);
		claimButton.gameObject.SetActive (false);
	}

	public override void OnPopupShow() {
		base.OnPopupShow ();
	}
	public override void OnPopupClose() {
		base.OnPopupClose ();
	}

}
