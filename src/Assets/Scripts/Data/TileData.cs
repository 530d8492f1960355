/*
 * Holds one tile skin's catalog entry: its id, unlock rule, price and tag, the sprites and shadow
 * color fetched from the game data manager when it is built, and names looked up through the
 * localizer.
 */
using UnityEngine;

public class TileData : ScrollData
{
    public int id;
    public string nameEn;
    public UnlockType unlock;
    public int price;
    public TagType tag;

    public Sprite spriteNormal;
    public Sprite spriteLong;
    public Color colorShadow;

    public TileData(int id, UnlockType unlock, int price, TagType tag)
    {
        this.id = id;
        this.nameEn = MonoSingleton<LocalizingStringManager>.Instance.GetTileEnglishName(id);
        Debug.Log("方块" + MonoSingleton<LocalizingStringManager>.Instance.GetTileEnglishName(id));
        this.unlock = unlock;
        // An AD unlock is stored as Free, so nothing reading unlock afterwards sees AD.
        if(unlock == UnlockType.AD)
        {
            this.unlock = UnlockType.Free;
        }
        this.price = price;
        this.tag = tag;

        // tileImageData must have an entry at index id for all three lookups.
        spriteNormal = MonoSingleton<GameDataManager>.Instance.tileDataLink.tileImageData[id].spriteTileNormal;
        spriteLong = MonoSingleton<GameDataManager>.Instance.tileDataLink.tileImageData[id].spriteTileLong;
        colorShadow = MonoSingleton<GameDataManager>.Instance.tileDataLink.tileImageData[id].colorShadow;
    }

    public string GetTileName()
    {
        // The localizer is queried on each call, unlike nameEn, which is read once in the
        // constructor.
        return MonoSingleton<LocalizingStringManager>.Instance.GetTileName(id);
    }
}
