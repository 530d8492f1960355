/*
 * Bonus gift tile. Any press during play counts one gift, sends an app event and hides the tile,
 * with no current-tile check. A box that is passed without a press is only marked cleared.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TilePresentBox : Tile
{
    public override void Init()
    {
        base.Init();

        canvas.alpha = 1f;
    }

    public override void OnPointerDown(PointerEventData pointerEventData)
    {
        if (isClearTile || !MonoSingleton<GameManager>.Instance.isPlaying)
            return;

        isClearTile = true;
        MonoSingleton<GameManager>.Instance.getPresentBoxCount += 1;
        MonoSingleton<AppEventManager>.Instance.SendGiftBoxEarnedAppEvent();
        canvas.alpha = 0f;
    }

    public override void MissTile()
    {
        isClearTile = true;
    }

    public override bool IsIgnorableTile()
    {
        return true;
    }

    public override bool IsSameRowTouchGameOver()
    {
        return false;
    }

    public override void SetTileSize(float tileWidth, float tileHeight, float tileLength)
    {
        // The width fills one cell and the height keeps the sprite's aspect ratio. Example: a 100
        // by 150 sprite at tileWidth 120 gets height 180.
        this.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(tileWidth, tileWidth * (tileImage.sprite.rect.height / tileImage.sprite.rect.width));
    }
}
