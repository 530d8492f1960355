/*
 * Lifts this panel's bottom edge by the banner height computed for the referenced canvas scaler.
 */
using UnityEngine;

public class BannerScreenPanel : MonoBehaviour
{
    [SerializeField] DynamicCanvasScaler canvsScaler;

    void Start()
    {
        GetComponent<RectTransform>().offsetMin += new Vector2(0f, AdMobManager.Instance.CalculateBannerHeight(canvsScaler));
    }
}
