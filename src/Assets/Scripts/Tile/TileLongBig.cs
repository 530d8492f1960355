/*
 * Drives a wide hold tile. SetData places dots along a line, one for each distinct note time; a
 * valid press starts a chord and the Touching coroutine, and releasing the finger ends both.
 * Touching grows the touched area while the tile is held, then scores by how long the hold lasted,
 * hides the dots and dims the tile. Init undoes that end state so the object can be used again,
 * and SetTileSize rescales the tile against the width and font size read once in Awake.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TileLongBig : Tile
{
    bool isTouching = false;
    int originFontSize;
    float originTileWidth;

    [SerializeField] Text textScore;
    [SerializeField] RectTransform soundLine;
    [SerializeField] RectTransform touchImage;
    [SerializeField] GameObject touchEffect;
    [SerializeField] Animator footPrintStartAnim;
    [SerializeField] GameObject soundSpotPrefeb;
    [SerializeField] Sprite defaultImage;

    private IEnumerator playChordCoroutine;

    /// <summary>
    /// These are read before SetTileSize changes them, so every resize scales from the prefab's own
    /// size rather than from the last resize.
    /// </summary>
    void Awake()
    {
        originTileWidth = tileImage.transform.GetComponent<RectTransform>().rect.width;
        originFontSize = textScore.fontSize;
    }

    public override void Init()
    {
        base.Init();

        // Reverses the end state Touching leaves behind: full opacity, no touched height, and the
        // effect and score text hidden.
        canvas.alpha = 1f;
        touchImage.sizeDelta = new Vector2(touchImage.sizeDelta.x, 0f);
        touchEffect.SetActive(false);
        textScore.gameObject.SetActive(false);
        footPrintStartAnim.SetBool("glowStart", false);
        isTouching = false;
    }

    public override void SetImage()
    {
        int selectedTileID = MonoSingleton<PlayerDataManager>.Instance.GetSelectedTileID();
        if (selectedTileID >= PlayerDataManager.customizeTileIdStart)
        {
            CustomizedTileData customizedTileData = MonoSingleton<PlayerDataManager>.Instance.GetCustomizedTileData(selectedTileID);
            int longTileNum = MonoSingleton<GameDataManager>.Instance.customizeItemBottom[customizedTileData.clothBottom].longTileNum;
            if (longTileNum < 0 || longTileNum >= MonoSingleton<GameDataManager>.Instance.tileDataLink.cutomizeLongTileSprite.Length)
            {
                this.tileImage.sprite = defaultImage;
            }
            else
            {
                this.tileImage.sprite = MonoSingleton<GameDataManager>.Instance.tileDataLink.cutomizeLongTileSprite[longTileNum];
            }
        }
        else
        {
            this.tileImage.sprite = MonoSingleton<PlayerDataManager>.Instance.GetSelectedTile().spriteLong;
        }
    }

    public override void SetData(System.Collections.Generic.List<Note> notes, int col, int row, int length)
    {
        base.SetData(notes, col, row, length);

        CreateSoundSpot();
    }

    void CreateSoundSpot()
    {
        if (noteList == null) return;

        // A note with the same delay as the previous note adds no dot. Each dot sits at delay*4
        // units along the line, as a fraction of length - 1. Example: length 3 and delay 0.25 give
        // spotAxisY 1 and anchor 0.5, the middle of the line; delay 0.75 gives 3, which is past 2,
        // so the loop stops and no later note gets a dot.
        for (int i = 0; i < noteList.Count; i++)
        {
            if (i >= 1)
            {
                if (noteList[i].delay == noteList[i - 1].delay)
                    continue;
            }

            float spotAxisY = noteList[i].delay * 4f;
            float anchor = spotAxisY / (this.length - 1);

            if (spotAxisY > this.length - 1)
                break;

            RectTransform soundSpot = MonoSingleton<ObjectGenerator>.Instance.GenerateObject(soundSpotPrefeb, soundLine).GetComponent<RectTransform>();
            soundSpot.anchorMax = new Vector2(0.5f, anchor);
            soundSpot.anchorMin = new Vector2(0.5f, anchor);
            soundSpot.anchoredPosition = new Vector2(0f, 0f);
        }
    }

    void UnActiveSoundSpot()
    {
        for (int i = 0; i < soundLine.transform.childCount; i--, i++)
        {
            MonoSingleton<ObjectGenerator>.Instance.UnActiveObject(soundLine.transform.GetChild(i).gameObject);
        }
    }

    public override void OnPointerDown(PointerEventData pointerEventData)
    {
        if (isClearTile || !MonoSingleton<GameManager>.Instance.isPlaying || !MonoSingleton<GameBoardManager>.Instance.IsCurrentTile(this))
            return;

        // The chord's enumerator is kept so that OnPointerUp can pass it to StopChord.
        playChordCoroutine = MonoSingleton<SongPlayManager>.Instance.PlayChord_InGame(noteList);
        StartCoroutine(Touching());

        // The row's tier goes up only when isNotClearedTileInSameRow returns false for this tile.
        if (!MonoSingleton<GameBoardManager>.Instance.isNotClearedTileInSameRow(this))
        {
            MonoSingleton<GameManager>.Instance.UpgradeTier(this.row);
        }

        isClearTile = true;
    }

    public override void OnPointerUp(PointerEventData pointerEventData)
    {
        MonoSingleton<SongPlayManager>.Instance.StopChord(playChordCoroutine);
        // Clearing the flag ends the Touching loop on its next frame, and that frame scores the
        // hold.
        isTouching = false;
    }

    IEnumerator Touching()
    {
        isTouching = true;
        touchEffect.SetActive(true);
        footPrintStartAnim.SetBool("glowStart", true);

        float touchImageOriginHeight = tileImage.GetComponent<RectTransform>().rect.height;
        float tileHeight = MonoSingleton<GameBoardManager>.Instance.GetTileHeight();
        // The touched area starts at half a tile height, and each frame it moves toward the tile
        // image's height by the board speed.
        touchImage.sizeDelta = new Vector2(touchImage.sizeDelta.x, tileHeight * 0.5f);

        float fullTouchTime = 0f;
        // This is the hold limit in beat-scaled time. fullTouchTime advances at real time
        // multiplied by BPM/120, so at 120 BPM it counts plain seconds. Example: length 3 gives
        // 0.625.
        float touchTime = 0.25f * (this.length - 1) + 0.125f;
        float speedFactor = MonoSingleton<GameBoardManager>.Instance.currentBPM / 120f;

        while (isTouching && fullTouchTime <= touchTime)
        {
            float width = Mathf.MoveTowards(touchImage.sizeDelta.y, touchImageOriginHeight, MonoSingleton<GameBoardManager>.Instance.GetBoardSpeed());
            touchImage.sizeDelta = new Vector2(touchImage.sizeDelta.x, width);

            fullTouchTime += Time.deltaTime * speedFactor;
            yield return null;
        }
        isTouching = false;


        // The score is one point per 0.25 of held time, plus one. Example: a full hold on length 3
        // exits just above 0.625; 2.5 and a bit truncates to 2, giving a score of 3. A release at
        // 0.1 gives 1.
        int score = ((int)(fullTouchTime * 4) + 1);
        MonoSingleton<GameManager>.Instance.AddScore(score);
        textScore.gameObject.SetActive(true);
        textScore.text = string.Format("+{0}", score);
        UnActiveSoundSpot();
        touchEffect.SetActive(false);
        canvas.alpha = 0.3f;
        yield break;
    }

    public override void SetTileSize(float tileWidth, float tileHeight, float tileLength)
    {
        this.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(tileWidth * 2f, tileHeight * tileLength);

        // Insetting by half a tile at each end makes the line length - 1 cells long, which matches
        // the divisor in CreateSoundSpot, and puts its ends at the centers of the first and last
        // cells.
        float line_PosY = tileHeight * 0.5f;
        soundLine.offsetMin = new Vector2(soundLine.offsetMin.x, line_PosY);
        soundLine.offsetMax = new Vector2(soundLine.offsetMax.x, -line_PosY);

        // Example: an original width of 200 and a tileWidth of 150 give a factor of 1.5, turning
        // font size 40 into 60; the effect and footprint scale by the same factor.
        float fontFactor = tileWidth / originTileWidth * 2f;
        textScore.fontSize = (int)Mathf.Round(originFontSize * fontFactor);
        touchEffect.transform.localScale = Vector3.one * fontFactor;

        RectTransform footPrintAnimRect = (RectTransform)footPrintStartAnim.transform;
        footPrintAnimRect.anchoredPosition = new Vector2(0f, tileHeight * 0.25f);
        footPrintAnimRect.localScale = Vector3.one * fontFactor;
    }
}
