/*
 * Offers one tile for jewels and shows its sprite and price. Buy either spends the jewels, adds
 * the tile to the collection and selects it, or opens the jewel shop when the balance is too low.
 */
using UnityEngine;

public class PopupTileBuy : Popup
{
    private TileData tileData;

    [Header("PopupTileBuy")]
    [SerializeField] private UnityEngine.UI.Image imageTile;
    [SerializeField] private UnityEngine.UI.Text textPrice;

    public void SetData(TileData tileData)
    {
        this.tileData = tileData;
        imageTile.sprite = tileData.spriteNormal;
        textPrice.text = tileData.price.ToString();
    }

    public override void OnPopupShow()
    {
        base.OnPopupShow();
    }

    public override void SetCurrencyLayer()
    {
        MonoSingleton<UIManager>.Instance.SetJewelCurrencyLayer(true, true);
        MonoSingleton<UIManager>.Instance.SetGetJewelByAdLayer(true);
    }

    public void Buy()
    {
        // A balance equal to the price is enough, e.g. a price of 100 with 100 jewels succeeds.
        if (tileData.price <= MonoSingleton<PlayerDataManager>.Instance.GetOwnJewel())
        {
            OnPopupClose();
            MonoSingleton<PlayerDataManager>.Instance.UseJewel(tileData.price, ConsumedBy.Tile);
            MonoSingleton<PlayerDataManager>.Instance.GainTileCollect(tileData.id, tileData.price);
            MonoSingleton<PlayerDataManager>.Instance.SelectTile(tileData.id);

        }
        else
        {
            // Opens the shop already switched to its Jewel tab.
            MonoSingleton<PopupManager>.Instance.Open(PopupType.PopupIAPShop, null).GetComponent<PopupIAPShop>().ChangeShopType("Jewel");
        }
    }
}
