using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public enum EffectType
{
    Spread_Move,
}

/// <summary>
/// Plays a single reward fly-in. Every call shares one image and one text, so overlapping calls
/// drive the same objects.
/// </summary>
public class EffectManager : MonoSingleton<EffectManager>
{
    public bool isJewelEffectPlaying = false;

    [SerializeField] private Image effectImage;
    [SerializeField] private Text textEffectCount;

    private float effectDuration = 1f;

    public void PlayEffect(RewardType rewardType, EffectType effectType, int amount, Vector2 startViewportPos, Vector2 endViewportPos, System.Action callback = null)
    {
        StartCoroutine(EffectCoroutine(rewardType, amount, startViewportPos, endViewportPos, callback));
    }

    private IEnumerator EffectCoroutine(RewardType rewardType, int amount, Vector2 startViewportPos, Vector2 endViewportPos, System.Action callback)
    {
        if (rewardType == RewardType.Jewel)
        {
            // The layer is set before the flag is raised. SetJewelCurrencyLayer returns early
            // while the flag is on, and the effect's layering then stays fixed.
            MonoSingleton<UIManager>.Instance.SetJewelCurrencyLayer(true, false);
            isJewelEffectPlaying = true;
        }

        effectImage.gameObject.SetActive(true);
        textEffectCount.text = string.Format("+{0}", amount);
        RectTransform effectRT = effectImage.GetComponent<RectTransform>();

        float time = 0f;
        while (time < effectDuration)
        {
            time += Time.deltaTime;
            // Clamp01 makes the last frame land exactly on endViewportPos even when time
            // overshoots effectDuration.
            Vector2 viewportPos = startViewportPos + (endViewportPos - startViewportPos) * Mathf.Clamp01(time / effectDuration);
            // Equal min and max anchors plus a zero anchoredPosition place the image at that
            // fraction of its parent. For example, (0.5, 1) is top centre.
            effectRT.anchorMin = viewportPos;
            effectRT.anchorMax = viewportPos;
            effectRT.anchoredPosition = Vector2.zero;
            yield return null;
        }

        effectImage.gameObject.SetActive(false);
        textEffectCount.text = "";

        if (rewardType == RewardType.Jewel)
        {
            // The flag is cleared first so SetCurrencyLayerByState is not ignored.
            isJewelEffectPlaying = false;
            MonoSingleton<UIManager>.Instance.SetCurrencyLayerByState();
        }

        if (callback != null)
            callback();
    }
}
