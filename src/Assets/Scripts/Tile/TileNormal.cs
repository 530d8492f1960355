/*
 * Standard single tile that shows either the player's customized character or the selected skin's
 * normal sprite, and makes its touch area larger than its drawn size.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TileNormal : Tile
{
    [SerializeField] RectTransform touchSpace;
    [SerializeField] CustomizeTileUI customizeTile;

    public override void SetImage()
    {
        int selectedTileID = MonoSingleton<PlayerDataManager>.Instance.GetSelectedTileID();
        // IDs at or above customizeTileIdStart are customized tiles. If no data is found, the
        // custom view is still shown but keeps its previous contents.
        if (selectedTileID >= PlayerDataManager.customizeTileIdStart)
        {
            customizeTile.gameObject.SetActive(true);
            tileImage.gameObject.SetActive(false);

            CustomizedTileData data = MonoSingleton<PlayerDataManager>.Instance.GetCustomizedTileData(selectedTileID);
            if (data != null)
            {
                customizeTile.SetData(data);
            }
        }
        else
        {
            customizeTile.gameObject.SetActive(false);
            tileImage.gameObject.SetActive(true);
            tileImage.sprite = MonoSingleton<PlayerDataManager>.Instance.GetSelectedTile().spriteNormal;
        }
    }

    public override void SetTileSize(float tileWidth, float tileHeight, float tileLength)
    {
        base.SetTileSize(tileWidth, tileHeight, tileLength);

        // Extends the hit area by 30% of a tile height past both the top and the bottom. Example:
        // tileHeight 200 adds 60 on each side.
        float touchOffsetY = tileHeight * 0.3f;
        touchSpace.offsetMin = new Vector2(0f, -touchOffsetY);
        touchSpace.offsetMax = new Vector2(0f, touchOffsetY);
    }
}
