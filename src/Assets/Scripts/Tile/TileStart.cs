/*
 * Start tile for one game mode. SetStartData stores the mode and sets its label, sprite and speed
 * icon. A press while no game is running starts that mode and asks the board to remove the other
 * start tiles in the row. Missing the tile does nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TileStart : Tile
{
    GameMode mode;
    [SerializeField] Text difficultyText;
    [SerializeField] Text moreFasterText;
    [SerializeField] Image speedIcon;

    [SerializeField] Sprite[] difficultySprite;
    [SerializeField] Sprite[] speedIconSprite;

    public void SetStartData(GameMode mode)
    {
        this.mode = mode;
        // The key is the prefix plus the enum name, for example Game_Mode_Star for ModeType.Star.
        MonoSingleton<LocalizingStringManager>.Instance.SetLangValue(difficultyText, "Game_Mode_" + mode.type.ToString());

        tileImage.sprite = difficultySprite[(int)mode.type];
        speedIcon.sprite = speedIconSprite[(int)mode.type];
        speedIcon.SetNativeSize();

        // Only the Star mode hides the faster-speed text.
        if (mode.type == ModeType.Star)
        {
            moreFasterText.gameObject.SetActive(false);
        }
        else
        {
            moreFasterText.gameObject.SetActive(true);
        }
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
        // mode stays null until SetStartData runs, so SetStartData must be called before any
        // press.
        MonoSingleton<GameManager>.Instance.GameStart(this.mode);
        MonoSingleton<GameBoardManager>.Instance.DeleteOtherSameTypeTile_SameRow(this);
    }

    public override void SetTileSize(float tileWidth, float tileHeight, float tileLength)
    {
        RectTransform rect = (RectTransform)this.transform;
        float rectOriginWidth = tileImage.transform.GetComponent<RectTransform>().rect.width;

        rect.sizeDelta = new Vector2(tileWidth * 2f, tileHeight * tileLength);

        // The image is treated as two cells wide. Example: image width 400 and tileWidth 150 give
        // 150/200 = 0.75, and font size 40 becomes 30 after truncation.
        float textFactor = tileWidth / (rectOriginWidth * 0.5f);
        Text[] texts = GetComponentsInChildren<Text>();
        for (int i = 0; i < texts.Length; i++)
        {
            texts[i].fontSize = (int)(texts[i].fontSize * textFactor);
        }
    }
}
