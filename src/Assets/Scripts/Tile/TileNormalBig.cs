/*
 * Two-cell-wide tile that is cleared with a single press. It takes its look and shadow color from
 * the selected or customized skin. A valid press plays its notes, scores one point, dims the tile
 * and raises the row tier when the row check allows. SetTileSize and SetTilePosition here do not
 * call the base versions.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TileNormalBig : Tile
{
    [SerializeField] CustomizeTileUI customizeTile;
    [SerializeField] Image imageShadow;
    [SerializeField] RectTransform touchSpace;

    public override void Init()
    {
        base.Init();

        canvas.alpha = 1f;
    }

    public override void SetImage()
    {
        int selectedTileID = MonoSingleton<PlayerDataManager>.Instance.GetSelectedTileID();
        if (selectedTileID >= PlayerDataManager.customizeTileIdStart)
        {
            customizeTile.gameObject.SetActive(true);
            tileImage.gameObject.SetActive(false);

            CustomizedTileData data = MonoSingleton<PlayerDataManager>.Instance.GetCustomizedTileData(selectedTileID);
            if (data != null)
            {
                customizeTile.SetData(data);
                // For customized tiles, the shadow color is chosen by the top-cloth index.
                imageShadow.color = MonoSingleton<GameDataManager>.Instance.tileDataLink.cutomizeShadowColor[data.clothTop];
            }
        }
        else
        {
            customizeTile.gameObject.SetActive(false);
            tileImage.gameObject.SetActive(true);
            TileData data = MonoSingleton<PlayerDataManager>.Instance.GetSelectedTile();
            tileImage.sprite = data.spriteNormal;
            imageShadow.color = data.colorShadow;
        }
        
    }

    public override void OnPointerDown(PointerEventData pointerEventData)
    {
        if (isClearTile || !MonoSingleton<GameManager>.Instance.isPlaying || !MonoSingleton<GameBoardManager>.Instance.IsCurrentTile(this))
            return;

        if (noteList != null)
        {
            // The returned chord enumerator is not kept here, so this class never stops the chord.
            MonoSingleton<SongPlayManager>.Instance.PlayChord_InGame(noteList);
        }
        canvas.alpha = 0.3f;
        isClearTile = true;
        MonoSingleton<GameManager>.Instance.AddScore(1);

        if (!MonoSingleton<GameBoardManager>.Instance.isNotClearedTileInSameRow(this))
        {
            MonoSingleton<GameManager>.Instance.UpgradeTier(this.row);
        }
    }

    public override void SetTileSize(float tileWidth, float tileHeight, float tileLength)
    {
        RectTransform rect = (RectTransform)this.transform;

        // Example: tileWidth 100, tileHeight 150 and length 1 give a 200 by 150 tile whose image
        // and custom views are 200 by 300, twice the tile's height.
        rect.sizeDelta = new Vector2(tileWidth * 2f, tileHeight * tileLength);
        ((RectTransform)tileImage.transform).sizeDelta = new Vector2(rect.sizeDelta.x, rect.sizeDelta.y * 2);
        ((RectTransform)customizeTile.transform).sizeDelta = new Vector2(rect.sizeDelta.x, rect.sizeDelta.y * 2);

        // The hit area reaches 30% of a tile height beyond both edges.
        float touchOffsetY = tileHeight * 0.3f;
        touchSpace.offsetMin = new Vector2(0, -touchOffsetY);
        touchSpace.offsetMax = new Vector2(0, touchOffsetY);
    }

    public override void SetTilePosition(float tileWidth, float tileHeight, int col, int row)
    {
        // Places the tile at its column and row multiplied by the cell size, with no further
        // offset.
        this.transform.localPosition = new Vector2(tileWidth * col, tileHeight * row);
    }
}
