/*
 * Restart tile drawn with a sprite for the current mode. A press acts only while no game is
 * playing and only if this is the current tile: it dims the tile and restarts the game. Passing
 * the tile does nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TileReStart : Tile
{
    [SerializeField] Sprite[] difficultySprite;

    public override void Init()
    {
        base.Init();

        canvas.alpha = 1f;
        // difficultySprite needs one entry for each mode type's integer value.
        tileImage.sprite = difficultySprite[(int)MonoSingleton<GameManager>.Instance.currentMode.type];
    }

    public override void MissTile()
    {
    }

    public override void OnPointerDown(PointerEventData pointerEventData)
    {
        if (isClearTile || MonoSingleton<GameManager>.Instance.isPlaying || !MonoSingleton<GameBoardManager>.Instance.IsCurrentTile(this))
            return;

        isClearTile = true;
        canvas.alpha = 0.3f;
        MonoSingleton<GameManager>.Instance.GameReStart();
    }

    public override void SetTileSize(float tileWidth, float tileHeight, float tileLength)
    {
        RectTransform rect = (RectTransform)this.transform;
        float rectOriginWidth = tileImage.transform.GetComponent<RectTransform>().rect.width;

        rect.sizeDelta = new Vector2(tileWidth, tileHeight * tileLength);
        
        // Fonts scale by tileWidth divided by the image's width at the time of the call, applied
        // to each text's current size. Example: width 200 and tileWidth 150 turn size 40 into 30.
        float textFactor = tileWidth / rectOriginWidth;
        Text[] texts = GetComponentsInChildren<Text>();
        for (int i = 0; i < texts.Length; i++)
        {
            texts[i].fontSize = (int)(texts[i].fontSize * textFactor);
        }
    }
}
