/*
 * Asset holding tile art: for each tile a normal sprite, a long sprite and a shadow color, plus
 * separate arrays of long sprites and shadow colors for customized tiles.
 */
using System;
using UnityEngine;

[CreateAssetMenu(menuName = "Data/TileDataLink")]
public class TileDataLink : ScriptableObject
{
    public TileImageData[] tileImageData;
    public Sprite[] cutomizeLongTileSprite;
    public Color[] cutomizeShadowColor;
}

[Serializable]
public class TileImageData
{
    public Sprite spriteTileNormal;
    public Sprite spriteTileLong;
    public Color colorShadow;
}
