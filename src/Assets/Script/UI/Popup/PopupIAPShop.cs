/*
 * Shop popup with a jewel tab and a customize tab. Awake binds each product button to the shop
 * product at the same index and routes completed purchases to IAPManager.PurchaseProcess.
 * OnPopupShow fills the price texts in the same index order and shows either the no-ads offer or
 * its purchased state. ChangeShopType switches tabs by name, and the customize tab hands the three
 * summer set packages to the package scroll.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class PopupIAPShop : Popup
{
    /// <summary>
    /// Order matters: productButtons[i] and textPrices[i] map to shopProducts[i]. The first button
    /// is NoAds and the next four are the jewel packs, and any buttons or texts beyond five are
    /// left unbound.
    /// </summary>
    private static readonly StoreProductType[] shopProducts =
    {
        StoreProductType.NoAds,
        StoreProductType.Jewel01,
        StoreProductType.Jewel02,
        StoreProductType.Jewel03,
        StoreProductType.Jewel04,
    };

    private static readonly StoreProductType[] packageProducts =
    {
        StoreProductType.HairSetSummer,
        StoreProductType.TopSetSummer,
        StoreProductType.BottomSetSummer,
    };

    [Header("PopupIAPShop")]
    [SerializeField] private GameObject jewelPanel;
    [SerializeField] private GameObject customizePanel;
    [SerializeField] private Toggle jewelToggle;
    [SerializeField] private Toggle customizeToggle;
    [SerializeField] private GameObject noAdsPanel;
    [SerializeField] private GameObject noAdsPurchasedPanel;
    [SerializeField] private IAPButton[] productButtons;
    [SerializeField] private Text[] textPrices;
    [SerializeField] private PackageScroll packageScroll;

    private void Awake()
    {
        for (int i = 0; i < productButtons.Length && i < shopProducts.Length; i++)
        {
            MonoSingleton<IAPManager>.Instance.SetIAPButton(productButtons[i], shopProducts[i]);
            productButtons[i].onPurchaseComplete = MonoSingleton<IAPManager>.Instance.PurchaseProcess;
        }
    }

    public override void OnPopupShow()
    {
        base.OnPopupShow();

        for (int i = 0; i < textPrices.Length && i < shopProducts.Length; i++)
            textPrices[i].text = MonoSingleton<IAPManager>.Instance.GetProductDollarPrice(shopProducts[i]);

        SetNoAdsPanel();
    }

    public override void SetCurrencyLayer()
    {
        // Shows the jewel currency layer with arguments true and false, instead of hiding it as
        // the base popup does.
        MonoSingleton<UIManager>.Instance.SetJewelCurrencyLayer(true, false);
    }

    public void ChangeShopType(string shopType)
    {
        // Any name other than "Customize" selects the jewel tab.
        bool isCustomize = shopType == "Customize";
        jewelPanel.SetActive(!isCustomize);
        customizePanel.SetActive(isCustomize);
        // Setting both toggles here keeps them in step when the tab is changed by name rather than
        // by a toggle.
        jewelToggle.isOn = !isCustomize;
        customizeToggle.isOn = isCustomize;

        if (isCustomize)
            packageScroll.SetData(packageProducts);
    }

    public void ChangeShopTypeByToggle(Toggle toggle)
    {
        // Only the toggle being switched on acts, so the one switching off does not flip the tab
        // back. The tab is chosen by the toggle's GameObject name.
        if (toggle.isOn)
            ChangeShopType(toggle.name);
    }

    public void SetNoAdsPanel()
    {
        bool isRemoveAds = MonoSingleton<PlayerDataManager>.Instance.IsRemoveAds();
        noAdsPanel.SetActive(!isRemoveAds);
        noAdsPurchasedPanel.SetActive(isRemoveAds);
    }
}
