/*
 * Shows the in-game score, which pops in size on every change, and briefly swaps it for a tier
 * display. Start builds one reusable scale tween that SetScore restarts. ShowTier runs a timed
 * coroutine that hides the score, shows the tier for three seconds, then swaps back.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class InGameStateUI : MonoBehaviour
{
    [SerializeField]
    private TierUI tierUI;

    [SerializeField]
    private Text textScore;

    private Sequence textTweenSequence;

    private IEnumerator currentCoroutine;

    void Start()
    {
        textTweenSequence = DOTween.Sequence();
        textTweenSequence.Append(textScore.transform.DOScale(1.2f, 0.1f));
        textTweenSequence.Append(textScore.transform.DOScale(1, 0.1f));
        // The tween scales up to 1.2 and back to 1 over 0.1 seconds each. Keeping the sequence
        // alive after it plays lets Restart in SetScore replay it on every score change.
        textTweenSequence.SetAutoKill(false);
        MyAdsManager.Instance.hideBaner();
    }

    public void ShowTier(int tier)
    {
        // Stopping the previous run lets a new tier replace the old one and restart the
        // three-second timer, instead of the earlier coroutine switching the score back early.
        if(currentCoroutine != null)
        {
            StopCoroutine(currentCoroutine);
        }
        currentCoroutine = ShowTierCoroutine(tier);
        StartCoroutine(currentCoroutine);
    }

    IEnumerator ShowTierCoroutine(int tier)
    {
        textScore.gameObject.SetActive(false);
        tierUI.gameObject.SetActive(true);
        tierUI.ShowTier(tier);
        yield return new WaitForSeconds(3.0f);
       
        textScore.gameObject.SetActive(true);
        tierUI.gameObject.SetActive(false);
    }

    public void ResetScore()
    {
        textScore.text = "0";
    }

    public void SetScore(int score)
    {
        textScore.text = score.ToString();
        textTweenSequence.Restart();
    }
}
