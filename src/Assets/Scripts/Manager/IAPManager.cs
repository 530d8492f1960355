/*
 * Maps store product types to product ID strings and holds each completed purchase until the next
 * Update, where its payouts are granted. A purchase callback stores the product through
 * PurchaseProcess. Update then sends the purchase app event and the server log, applies every
 * payout through GetPayOut and clears the slot. Update also runs the player-data purchase setup
 * once, after the codeless store listener reports initialization. Product lookups and prices use
 * the same ID table, indexed by the StoreProductType value.
 */
using UnityEngine;

using UnityEngine.Purchasing;

public class IAPManager : MonoSingleton<IAPManager>
{
    public static PurchasePlacement purchasePlacement = PurchasePlacement.ETC;
    /// <summary>
    /// Static, so the one-time PurchaseInit call in Update happens once even if the component is
    /// recreated.
    /// </summary>
    public static bool purchaseInitComplete = false;

    /// <summary>
    /// Indexed by the integer value of StoreProductType, so the enum order must match this array; a
    /// type whose value is 2 resolves to jewel_02.
    /// </summary>
    readonly string[] productIds = new string[] { "ads_free", "jewel_01", "jewel_02", "jewel_03", "jewel_04", "hair_set_summer", "top_set_summer", "bottom_set_summer", "starter_package", "pack_songs_01", "pack_puzzles_01" };

    public void SetIAPButton(IAPButton button, StoreProductType productType)
    {
        button.SetData(productIds[(int)productType]);
    }

    /// <summary>
    /// Single pending purchase: PurchaseProcess sets it, and Update consumes and clears it.
    /// </summary>
    Product resultProduct;

    public void PurchaseProcess(Product product)
    {
        resultProduct = product;
    }

    public void GetPayOut(Product product)
    {
        // Each payout is keyed by its subtype string. An unmatched subtype grants nothing, but the
        // pay count below still rises.
        foreach (PayoutDefinition item in product.definition.payouts)
        {
            switch (item.subtype)
            {
                case "Jewel":
                    RewardInfo rewardInfo = new RewardInfo(RewardType.Jewel, System.Convert.ToInt32(item.quantity));
                    PlayerDataManager.Instance.GetReward(rewardInfo, EarnedBy.Purchase);

                    // The jewel effect spreads from screen centre (0.5, 0.5) toward the jewel
                    // counter's viewport position.
                    EffectManager.Instance.PlayEffect(RewardType.Jewel, EffectType.Spread_Move, rewardInfo.amount, new Vector2(0.5f, 0.5f), UIManager.Instance.GetJewelViewportPos());
                    break;
                // 광고제거
                case "NoAds":
                    AdMobManager.Instance.HideBannerAd();
                    PlayerDataManager.Instance.RemoveAds();

                    PopupIAPShop popup = PopupManager.Instance.GetCurrentPopup() as PopupIAPShop;

                    if (popup)
                        popup.SetNoAdsPanel();
                    break;
                // 타일조각 구매
                case "TilePiece":
                    // Only the Random data value grants anything, and the popup opens only when
                    // GetRandomTilePiece returns a non-negative value.
                    if (item.data.Equals("Random"))
                    {
                        if (PlayerDataManager.Instance.GetRandomTilePiece() >= 0)
                        {
                            PopupOpenTilePiece p = (PopupManager.Instance.Open(PopupType.PopupOpenTilePiece) as PopupOpenTilePiece);
                            p.SetData((int)item.quantity);
                        }
                    }
                    break;
                case "SongCollect":
                    {
                        // Data is a comma list of song IDs, and each ID is also used as an index
                        // into the song table to read its price.
                        int[] ids = ConvertStringToNumberArray(item.data);

                        for (int i = 0; i < ids.Length; i++)
                            PlayerDataManager.Instance.GainSongCollect(ids[i], GameDataManager.Instance.songs[ids[i]].price);

                        // 신곡들 팝업 출력
                        PopupSongUnlock popupSongUnlock = (PopupManager.Instance.Open(PopupType.PopupSongUnlock) as PopupSongUnlock);
                        popupSongUnlock.SetData(ids);

                        if (SceneControlManager.Instance.currentSceneType == SceneType.Lobby)
                            LobbyManager.Instance.RefreshSongList();
                    }
                    break;
                case "ClothTop":
                case "ClothBottom":
                case "Hair":
                case "Eye":
                case "Lip":
                    // The subtype text must match a CustomizePart member name exactly, or
                    // Enum.Parse throws.
                    CustomizePart part = (CustomizePart)System.Enum.Parse(typeof(CustomizePart), item.subtype);
                    int[] itemIDs = ConvertStringToNumberArray(item.data);

                    for (int i = 0; i < itemIDs.Length; i++)
                    {
                        CustomizeItemData data = GameDataManager.Instance.GetCustomizeItemData(itemIDs[i], part);
                        PlayerDataManager.Instance.GainCustomItemCollect(data.id, part, data.price, EarnedBy.Purchase);
                    }
                    break;
            }
        }

        // Counted once per product, however many payouts it had.
        PlayerDataManager.Instance.AddPayCount();
    }

    /// <summary>
    /// Splits on commas and parses each token, so "3,7,12" gives {3, 7, 12}. An empty string leaves
    /// one empty token, and int.Parse throws on it, as it does on any non-numeric token.
    /// </summary>
    int[] ConvertStringToNumberArray(string listSting)
    {
        string[] tmp = listSting.Split(',');
        int[] result = new int[tmp.Length];

        for (int i = 0; i < result.Length; i++)
            result[i] = int.Parse(tmp[i]);

        return result;
    }

    public Product GetProduct(StoreProductType productType)
    {
        string id = productIds[(int)productType];
        return CodelessIAPStoreListener.Instance.GetProduct(id);
    }

    public string GetProductDollarPrice(StoreProductType productType)
    {
        string id = productIds[(int)productType];
        return CodelessIAPStoreListener.Instance.GetDollarPrice(id);
    }

    public int IDTOProductTypeIndex(string id)
    {
        // The reverse of the table lookup: "jewel_02" returns 2, and an ID not in the table
        // returns -1.
        for (int i = 0; i < productIds.Length; i++)
            if (id.Equals(productIds[i]))
                return i;

        return -1;
    }


    public void SendIAPLog(Product product)
    {
        GameServerLogManager.SendInAppLog(product.definition.id, CodelessIAPStoreListener.Instance.GetDollarPrice100Times(product.definition.id), product.receipt);
    }

    private void Update()
    {
        // initializationComplete is polled every frame, and the flag stops PurchaseInit from
        // repeating.
        if (CodelessIAPStoreListener.initializationComplete && purchaseInitComplete == false)
        {
            purchaseInitComplete = true;

            PlayerDataManager.Instance.PurchaseInit();
        }

        if (resultProduct != null)
        {
            AppEventManager.Instance.SendAppeventPurchase(resultProduct);
            SendIAPLog(resultProduct);
            GetPayOut(resultProduct);
            resultProduct = null;
        }
    }
}
