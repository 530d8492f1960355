/*
 * Shows the songs in an in-app song pack, read from the product's payout data. A purchase callback
 * only sets a flag, and the product is processed and the popup closed on the next Update.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class PopupSongPack : Popup
{
    [Header("PopupFastSongPack")]
    [SerializeField] private SongItem[] SongItems;

    [SerializeField] private IAPButton iapButton;
    private Product product;
    private bool isPurchasingComplete;

    public void SetData(Product product)
    {
        this.product = product;
        iapButton.productId = product.definition.id;
        // Stops at the first payout whose subtype is not SongCollect, so later payouts are never
        // read.
        foreach (PayoutDefinition payout in product.definition.payouts)
        {
            if (payout.subtype != "SongCollect") break;
            int[] indices = ConvertStringToNumberArray(payout.data);
            // If any song in the pack is already unlocked, the popup closes and no slots are
            // filled.
            for (int i = 0; i < indices.Length; i++)
            {
                if (MonoSingleton<PlayerDataManager>.Instance.isUnlockedSong(indices[i]))
                {
                    OnPopupClose();
                    return;
                }
            }

            for (int i = 0; i < SongItems.Length; i++)
            {
                if(i >= indices.Length)
                {
                    SongItems[i].gameObject.SetActive(false);
                    continue;
                }

                SongItems[i].gameObject.SetActive(true);
                SongItems[i].SetData(MonoSingleton<GameDataManager>.Instance.songs[indices[i]]);
            }
        }
    }

    private void Update()
    {
        if (isPurchasingComplete)
        {
            MonoSingleton<IAPManager>.Instance.PurchaseProcess(product);
            OnPopupClose();
            isPurchasingComplete = false;
        }
    }

    /// <summary>
    /// Update processes the product stored by SetData, not this argument.
    /// </summary>
    public void PurchaseComplete(Product product)
    {
        isPurchasingComplete = true;
    }


    /// <summary>
    /// Parses comma-separated song indices, e.g. "3,7,12" gives [3, 7, 12]. int.Parse throws on any
    /// non-numeric entry.
    /// </summary>
    private int[] ConvertStringToNumberArray(string listSting)
    {
        string[] subString = listSting.Split(',');
        int[] result = new int[subString.Length];
        for(int i = 0; i < result.Length; i++)
        {
            result[i] = int.Parse(subString[i]);
        }

        return result;
    }
}
