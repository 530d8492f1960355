/*
 * Draws one customize item cell in a scrolling list and handles taps and unlock requests for it.
 * SetData stores the item and calls Refresh. Refresh reads the unlock state and collected count
 * from PlayerDataManager, shows or hides the lock panel, and marks the cell as selected when the
 * open PopupCustomizeTile's selected tile already uses this item. OnClick opens the unlock popup
 * for a locked item, or otherwise passes the item to the customize popup. UnlockItem spends
 * jewels, plays a reward ad or opens the shop, depending on the item's unlock type, and redraws
 * through ShowUnlock once jewels are spent or the ad callback fires.
 */
using UnityEngine;
using UnityEngine.UI;

public class CustomizeItemScrollItem : DynamicScrollItem<CustomizeItemData>
{
    private CustomizeItemData customizeItemData;

    [SerializeField]
    private Image ImageItem;

    [SerializeField]
    private Image ImageSelect;

    [SerializeField]
    LockUI lockUI;

    [SerializeField]
    private GameObject panelLock;

    public override void SetData(CustomizeItemData newData, int index, DynamicScroll<CustomizeItemData> parentScroll)
    {
        base.SetData(newData, index, parentScroll);
        customizeItemData = newData;

        Refresh();
    }

    public override void Refresh()
    {
        // Refresh can run before SetData has supplied an item, and in that case it leaves the cell
        // untouched.
        if (customizeItemData == null)
            return;

        if (MonoSingleton<PlayerDataManager>.Instance.IsUnlockCustomizeItem(customizeItemData.id, customizeItemData.part))
        {
            panelLock.SetActive(false);
        }
        else
        {
            panelLock.SetActive(true);
            int currentCount = MonoSingleton<PlayerDataManager>.Instance.GetCollectedCustomizeItem(customizeItemData.id, customizeItemData.part);
            lockUI.SetLockUI(customizeItemData.unlock, currentCount, customizeItemData.price);
        }

        // The selection highlight is updated only while the customize popup is the current popup;
        // otherwise ImageSelect keeps whatever state it already had.
        PopupCustomizeTile popupCustomizeTile = MonoSingleton<PopupManager>.Instance.GetCurrentPopup() as PopupCustomizeTile;

        if (popupCustomizeTile)
        {
            CustomizedTileData customizedTileData = popupCustomizeTile.GetSelectedCustomTile();
            if (customizedTileData != null && customizedTileData.Contains(customizeItemData))
                ImageSelect.enabled = true;
            else
                ImageSelect.enabled = false;
        }

        ImageItem.sprite = customizeItemData.itemSprite;
    }
    public void OnClick()
    {
        // Locked items never reach the customize popup. The unlock popup is given the item data so
        // it can show the price and progress.
        if (!MonoSingleton<PlayerDataManager>.Instance.IsUnlockCustomizeItem(customizeItemData.id, customizeItemData.part))
        {
            var popupUnlock = MonoSingleton<PopupManager>.Instance.Open(PopupType.PopupCustomizeItemUnlock, null) as PopupCustomizeItemUnlock;
            popupUnlock.SetData(customizeItemData);
            return;
        }

        var popupCustomize = MonoSingleton<PopupManager>.Instance.GetCurrentPopup() as PopupCustomizeTile;

        if (popupCustomize)
        {
            popupCustomize.SetCustomizeItem(customizeItemData);
        }
    }

    private void ShowUnlock()
    {
        Refresh();
    }

    public void UnlockItem()
    {
        // Items that are already unlocked are ignored, so jewels or ads are not spent twice on
        // them.
        if (MonoSingleton<PlayerDataManager>.Instance.IsUnlockCustomizeItem(customizeItemData.id, customizeItemData.part))
            return;

        switch (customizeItemData.unlock)
        {
            case UnlockType.Jewel:
                // Owning exactly the price is enough. The item is granted before the jewels are
                // deducted, and then the cell redraws.
                if (MonoSingleton<PlayerDataManager>.Instance.GetOwnJewel() >= customizeItemData.price)
                {
                    MonoSingleton<PlayerDataManager>.Instance.GainCustomItemCollect(customizeItemData.id, customizeItemData.part, customizeItemData.price, EarnedBy.UseJewel, true);
                    MonoSingleton<PlayerDataManager>.Instance.UseJewel(customizeItemData.price, ConsumedBy.CustomizeItem);
                    ShowUnlock();
                }
                else
                {
                    var popup = MonoSingleton<PopupManager>.Instance.Open(PopupType.PopupIAPShop, null) as PopupIAPShop;
                    popup.ChangeShopType("Jewel");
                }

                break;
            case UnlockType.AD:
                MonoSingleton<SoundManager>.Instance.PlaySFX("mcpt_common_click");
                // The reward id packs the part and the item id into one number as part * 10000 +
                // id. For example, a part whose enum value is 2 with id 15 gives 20015, which
                // keeps part and id apart only while ids stay below 10000. ShowUnlock runs as the
                // ad callback.
                MonoSingleton<AdMobManager>.Instance.ShowRewardAd(new RewardInfo(RewardType.TileCustomItem, 1, (int)customizeItemData.part * 10000 + customizeItemData.id), AdPlacement.Custom_Parts, ShowUnlock);

                break;
            case UnlockType.Purchase:
                var popupIAP = MonoSingleton<PopupManager>.Instance.Open(PopupType.PopupIAPShop, null) as PopupIAPShop;
                popupIAP.ChangeShopType("Customize");
                // The static placement is set after the shop opens, so later purchase handling
                // sees the purchase as coming from custom parts.
                IAPManager.purchasePlacement = PurchasePlacement.CustomParts;
                break;
        }

    }

}
