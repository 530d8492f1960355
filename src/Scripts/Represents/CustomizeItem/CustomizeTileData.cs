/*
 * Serializable look of one customized tile: a name, a body color, and one item id per clothing or
 * face part, where 0 means the part is empty. Contains checks whether a given item is the one worn
 * on its part, and IsCustomizeNothing reports a tile with no parts set.
 */
using System;
using UnityEngine;

[Serializable]
public class CustomizedTileData : ScrollData
{
    public string tileName;
    public Color bodyColor;
    public int clothBottom;
    public int clothTop;
    public int hair;
    public int eye;
    public int lip;

    public CustomizedTileData(string defaultName)
    {
        // New tiles start with this skin tone and with every part id at 0.
        ColorUtility.TryParseHtmlString("#FDD9C1", out bodyColor);
        tileName = defaultName;
    }

    public bool Contains(CustomizeItemData itemData)
    {
        // -1 stays as the value for parts outside the five listed, so such items match only an
        // item whose id is -1.
        int checkVal = -1;

        switch (itemData.part)
        {
            case CustomizePart.ClothBottom: checkVal = clothBottom; break;
            case CustomizePart.ClothTop: checkVal = clothTop; break;
            case CustomizePart.Hair: checkVal = hair; break;
            case CustomizePart.Eye: checkVal = eye; break;
            case CustomizePart.Lip: checkVal = lip; break;
        }

        return itemData.id == checkVal;
    }

    public bool IsCustomizeNothing()
    {
        if (clothTop != 0 || clothBottom != 0 || hair != 0 || lip != 0 || eye != 0)
            return false;

        return true;
    }
}
