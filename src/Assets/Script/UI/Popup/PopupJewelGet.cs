/*
 * Popup announcing gained jewels as "+N" (SetData(30) shows "+30"); it shows the jewel currency
 * layer rather than hiding it.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupJewelGet : Popup
{
    [Header("PopupJewelGet")]
    [SerializeField] private Text textJewelCount;

    public void SetData(int jewelCount)
    {
        textJewelCount.text = string.Format("+{0}", jewelCount);
    }

    public override void SetCurrencyLayer()
    {
        MonoSingleton<UIManager>.Instance.SetJewelCurrencyLayer(true, false);
    }
}
