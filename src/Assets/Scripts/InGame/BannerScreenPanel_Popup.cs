using UnityEngine;

public class BannerScreenPanel_Popup : MonoBehaviour
{
    void Start()
    {
        GetComponent<RectTransform>().offsetMin += new Vector2(0f, AdMobManager.Instance.CalculateBannerHeight(PopupManager.Instance.GetCanvasScaler()));
    }
}
