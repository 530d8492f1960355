/*
 * Scroll cell for one store package. SetData wires the purchase button to the product id, shows
 * the pre-discount price for a fixed 50 percent discount, and writes the title without its
 * trailing bracketed part. It also swaps in a content prefab loaded by the product id.
 * PurchaseComplete processes the purchase and stores the product; the next Update then uses it to
 * refresh the parent PackageScroll and open the purchase-complete popup.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

/// <summary>
/// Wraps a store Product so it can be listed in a DynamicScroll. PackageScroll can add entries
/// whose product is null.
/// </summary>
public class PackageScrollData : ScrollData
{
    public Product product;

    public PackageScrollData(Product product)
    {
        this.product = product;
    }
}

public class PackageItem : DynamicScrollItem<PackageScrollData>
{
    private PackageScrollData packageData;

    [SerializeField] IAPButton IAPButton;
    [SerializeField] Transform contentParent;
    [SerializeField] DiscountText discountText;
    [SerializeField] Text titleText;
    [SerializeField] Text discountRateText;

    /// <summary>
    /// Set by PurchaseComplete and cleared by Update after the follow-up work, so each purchase is
    /// handled once.
    /// </summary>
    Product resultProduct;

    private const int discountRate = 50;

    public override void SetData(PackageScrollData newData, int index, DynamicScroll<PackageScrollData> parentScroll)
    {
        base.SetData(newData, index, parentScroll);
        packageData = newData;

        IAPButton.SetData(packageData.product.definition.id);

        // The product id is turned back into a StoreProductType so that DiscountText can look the
        // product up by type.
        discountText.SetText((StoreProductType)MonoSingleton<IAPManager>.Instance.IDTOProductTypeIndex(packageData.product.definition.id), discountRate);

        MonoSingleton<LocalizingStringManager>.Instance.SetLangValueParam(discountRateText, "Package_Item_Discount_Desc", discountRate.ToString());

        // Example: a title "Starter Pack (Bonus)" becomes "Starter Pack ", keeping the space. A
        // title with no '(', or one that starts with '(', is used whole, because only an index
        // above 0 cuts it.
        int separatorIndex = packageData.product.metadata.localizedTitle.LastIndexOf('(');
        string titleString = separatorIndex > 0 ? packageData.product.metadata.localizedTitle.Substring(0, separatorIndex) : packageData.product.metadata.localizedTitle;
        MonoSingleton<LocalizingStringManager>.Instance.SetTextString(titleText, titleString);

        SetContent();
    }

    void SetContent()
    {
        // Existing children are deactivated through ObjectGenerator, so a reused cell doesn't keep
        // showing an earlier package's content.
        for (int i = 0; i < contentParent.childCount; i++)
        {
            MonoSingleton<ObjectGenerator>.Instance.UnActiveObject(contentParent.GetChild(i).gameObject);
        }

        // The prefab path uses the product id, so each package needs a prefab of that name under
        // Resources/Prefabs/Packages.
        GameObject contentPrefab = Resources.Load<GameObject>("Prefabs/Packages/" + packageData.product.definition.id);
        MonoSingleton<ObjectGenerator>.Instance.GenerateObject(contentPrefab, contentParent);
    }

    private void Update()
    {
        // The follow-up runs in Update, not inside the purchase callback. Unity doesn't call
        // Update on an inactive object, so the work waits until the item is active again.
        if (resultProduct != null)
        {
            PackageScroll packageScroll = parentScroll as PackageScroll;
            if (packageScroll)
                packageScroll.Refresh();

            var popupPackage = MonoSingleton<PopupManager>.Instance.Open(PopupType.PopupPackageBuyComplete, null) as PopupPackageBuyComplete;
            popupPackage.SetData(resultProduct, MoveTargetAfterBuyPackage.Customize);
            resultProduct = null;
        }
    }



    public void PurchaseComplete(Product product)
    {
        MonoSingleton<IAPManager>.Instance.PurchaseProcess(product);
        resultProduct = product;
    }

}
