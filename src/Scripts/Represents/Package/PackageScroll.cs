/*
 * Lists the store packages offered to the player. SetData builds the list once from the given
 * product types, skipping non-consumables that the player already has a receipt for. Refresh later
 * drops any non-consumable that has been bought since then. A text object is shown whenever no
 * packages remain.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

public class PackageScroll : DynamicScroll<PackageScrollData>
{
    [Header("PackageScroll")]
    public PackageItem packageItemPrefab;
    public GameObject noPackageText;

    private List<PackageScrollData> packageDataList = new List<PackageScrollData>();

    private bool initialized = false;

    public void SetData(StoreProductType[] showPackageList)
    {
        // Later calls are ignored, so the first product list passed in stays in use, and Refresh
        // is what updates it.
        if (initialized)
            return;

        initialized = true;

        packageDataList.Clear();

        for (int i = 0; i < showPackageList.Length; i++)
        {
            Product product = MonoSingleton<IAPManager>.Instance.GetProduct(showPackageList[i]);
            // Products that can't be found are still listed.
            if (product == null || !product.hasReceipt || product.definition.type != ProductType.NonConsumable)
                packageDataList.Add(new PackageScrollData(product));
        }

        if (noPackageText)
        {
            noPackageText.SetActive(packageDataList.Count == 0);
        }

        SetScroll(packageDataList, packageItemPrefab, null);
    }

    public void Refresh()
    {
        bool removed = false;
        for (int i = 0; i < packageDataList.Count; i++)
        {
            Product product = packageDataList[i].product;
            if (product != null && product.hasReceipt && product.definition.type == ProductType.NonConsumable)
            {
                packageDataList.RemoveAt(i);
                removed = true;
                // Stepping back after RemoveAt rechecks the element that shifted into this slot.
                i--;
            }
        }

        if (noPackageText)
        {
            noPackageText.SetActive(packageDataList.Count == 0);
        }

        // The scroll is rebuilt only when the list changed; otherwise the existing items just
        // redraw.
        if (removed)
        {
            SetScroll(packageDataList, packageItemPrefab, null);
        }
        else
        {
            RefreshAllItem();
        }
    }
}
