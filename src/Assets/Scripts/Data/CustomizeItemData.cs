/*
 * Describes one customization item and loads its sprite from Resources when constructed, from
 * Customize/{part}_{id}; Hair with id 3 loads "Customize/Hair_3". Whether the item is unlocked is
 * asked of PlayerDataManager on each call.
 */
using UnityEngine;

public class CustomizeItemData : ScrollData
{
    public int id;
    public CustomizePart part;
    public UnlockType unlock;
    public int price;
    public int longTileNum;
    public int sortOrder;
    public Sprite itemSprite;

    public CustomizeItemData(int id, CustomizePart part, UnlockType unlock, int price, int longTileNum, int sortOrder)
    {
        this.id = id;
        this.part = part;
        this.unlock = unlock;
        this.price = price;
        this.longTileNum = longTileNum;
        this.sortOrder = sortOrder;
        itemSprite = Resources.Load<Sprite>("Customize/" + part + "_" + id);
    }

    public bool IsUnlocked()
    {
        return MonoSingleton<PlayerDataManager>.Instance.IsUnlockCustomizeItem(id, part);
    }
}
