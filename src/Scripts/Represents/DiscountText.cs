/*
 * Shows the pre-discount price of a store product on a Text, as the currency code followed by the
 * amount. The localized store price is scaled back up by the discount percent, then truncated to
 * the same number of decimal places as the store price.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using System;
using UnityEngine.UI;

public class DiscountText : MonoBehaviour
{
    [SerializeField] private StoreProductType productType;
    [SerializeField] private int disCountPercent;

    private Text discountText;

    private void Awake()
    {
        discountText = GetComponent<Text>();
        SetText(productType, disCountPercent);
    }

    public void SetText(StoreProductType productType, int disCountPercent)
    {
        // Before the store has finished initializing, no price is available, so the text and the
        // stored product and percent all stay as they were.
        if (!CodelessIAPStoreListener.initializationComplete)
        {
            return;
        }

        this.productType = productType;
        this.disCountPercent = disCountPercent;

        Product product = MonoSingleton<IAPManager>.Instance.GetProduct(productType);

        // Example: a price of 4.99 with a 50 percent discount gives 4.99 / 50 * 100 = 9.98.
        decimal discountPrice = product.metadata.localizedPrice / (100 - disCountPercent) * 100;

        var originPrice = product.metadata.localizedPrice;
        var digits = NumLength(originPrice);
        var localDigit = 1;
        for(var i =0; i < digits; i++)
        {
            localDigit *= 10;
        }
        // The value is truncated, not rounded, to the store price's decimals. For example, a price
        // of 3 with 30 percent gives 4.2857…, which becomes 4 because the store price has zero
        // decimals.
        discountPrice = Math.Truncate(discountPrice * localDigit) / localDigit;

        MonoSingleton<LocalizingStringManager>.Instance.SetTextString(discountText, string.Format("{0} {1}", product.metadata.isoCurrencyCode, discountPrice));
    }

    private int NumLength(decimal originPrice)
    {
        var l = 0;
        while (originPrice % 1 != 0)
        {
            originPrice *= 10;
            l++;
        }
        return l;
    }
}
