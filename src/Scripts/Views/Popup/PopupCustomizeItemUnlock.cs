/*
 * Popup for unlocking one customize item. SetData shows the item sprite, a description for ad or
 * purchase items, and the current lock state. UnlockCustomItem acts by unlock type: jewels are
 * spent at once if enough are owned, or else the jewel shop opens; an ad requests a reward of one
 * step and calls Refresh when it ends; purchase items open the customize shop. Refresh closes the
 * popup once the item is unlocked while this popup is current, and otherwise redraws the lock
 * progress.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupCustomizeItemUnlock : Popup
{
    [Header("PopupCustomizeItemUnlock")]
    [SerializeField]
    private Image customizeItemImage;

    [SerializeField]
    private Text testDesc;

    [SerializeField]
    LockUI lockUI;

    private CustomizeItemData itemData;

    public void SetData(CustomizeItemData data)
    {
        itemData = data;
        customizeItemImage.sprite = itemData.itemSprite;

        // Other unlock types leave testDesc with whatever text it already has.
        switch (data.unlock)
        {
            case UnlockType.AD:
                MonoSingleton<LocalizingStringManager>.Instance.SetLangValue(testDesc, "Popup_Customize_Item_Unlock_Desc_Ads");
                break;
            case UnlockType.Purchase:
                MonoSingleton<LocalizingStringManager>.Instance.SetLangValue(testDesc, "Popup_Customize_Item_Unlock_Desc_Purchase");
                break;
        }

        Refresh();
    }

    public override void OnPopupShow()
    {
        base.OnPopupShow();
    }

    public void UnlockCustomItem()
    {
        // Already-unlocked items do nothing, so repeated taps can't charge twice.
        if (MonoSingleton<PlayerDataManager>.Instance.IsUnlockCustomizeItem(itemData.id, itemData.part))
            return;

        switch (itemData.unlock)
        {
            case UnlockType.Jewel:
                if (MonoSingleton<PlayerDataManager>.Instance.GetOwnJewel() >= itemData.price)
                {
                    // The popup closes before the item is granted and the jewels are deducted.
                    OnPopupClose();
                    MonoSingleton<PlayerDataManager>.Instance.GainCustomItemCollect(itemData.id, itemData.part, itemData.price, EarnedBy.UseJewel, true);
                    MonoSingleton<PlayerDataManager>.Instance.UseJewel(itemData.price, ConsumedBy.CustomizeItem);
                }
                else
                {
                    var popup = MonoSingleton<PopupManager>.Instance.Open(PopupType.PopupIAPShop, null) as PopupIAPShop;
                    popup.ChangeShopType("Jewel");
                }

                break;
            case UnlockType.AD:
                MonoSingleton<SoundManager>.Instance.PlaySFX("mcpt_common_click");
                    // GameDataManager builds the reward from the item with an amount of 1, and
                    // Refresh runs as the ad's completion callback.
                    bool result = MonoSingleton<AdMobManager>.Instance.ShowRewardAd(MonoSingleton<GameDataManager>.Instance.ConvertCustomizeItemReward(itemData, 1),
                        AdPlacement.Custom_Parts,
                        Refresh);

                    // When the ad was shown and at most one step is still missing, the popup
                    // closes right away. Example: price 3 with 2 collected gives 1, so the popup
                    // closes; with 1 collected the result is 2, and the popup stays open for
                    // Refresh to update the count.
                    if (result && (itemData.price - MonoSingleton<PlayerDataManager>.Instance.GetCollectedCustomizeItem(itemData.id, itemData.part) <= 1))
                    {
                        OnPopupClose();
                    }

                break;
            case UnlockType.Purchase:
                var popupIAP = MonoSingleton<PopupManager>.Instance.Open(PopupType.PopupIAPShop, null) as PopupIAPShop;
                popupIAP.ChangeShopType("Customize");
                IAPManager.purchasePlacement = PurchasePlacement.CustomParts;
                break;
        }
    }

    private void Refresh()
    {
        // The popup closes only when the item is unlocked and the current popup type matches this
        // popup's type; in every other case the lock progress is redrawn from the collected count.
        if(MonoSingleton<PopupManager>.Instance.GetCurrentPopupType() == type && MonoSingleton<PlayerDataManager>.Instance.IsUnlockCustomizeItem(itemData.id, itemData.part))
        {
            OnPopupClose();
            return;
        }

        lockUI.SetLockUI(itemData.unlock, MonoSingleton<PlayerDataManager>.Instance.GetCollectedCustomizeItem(itemData.id, itemData.part), itemData.price);
    }
}
