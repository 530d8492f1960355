/*
 * Long tile that has to be held. A press starts the chord and a Touching coroutine, which grows a
 * fill image and advances play time until release or the tile's full length, then scores by hold
 * time. SetData lays sound-spot markers at each distinct note delay, and SetTileSize insets the
 * sound line and scales the text, effect and footprint to the tile width. OnPointerUp stops the
 * chord through the handle stored at press time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class TileLong : Tile
{
    private bool isTouching;
    private int originFontSize;
    private float originTileWidth;
    [SerializeField] private Text textScore;
    [SerializeField] private RectTransform soundLine;
    [SerializeField] private RectTransform touchImage;
    [SerializeField] private GameObject touchEffect;
    [SerializeField] private Animator footPrintStartAnim;
    [SerializeField] private GameObject soundSpotPrefeb;
    [SerializeField] private Sprite defaultImage;

    IEnumerator playChordCoroutine;

    private void Awake()
    {
        originTileWidth = ((RectTransform)tileImage.transform).rect.width;
        originFontSize = textScore.fontSize;
    }

    public override void Init()
    {
        base.Init();
        canvas.alpha = 1f;
        touchImage.sizeDelta = new Vector2(touchImage.sizeDelta.x, 0);
        touchEffect.SetActive(false);
        textScore.gameObject.SetActive(false);
        footPrintStartAnim.SetBool("glowStart", false);
        isTouching = false;
    }

    /// <summary>
    /// A selected ID at or above customizeTileIdStart picks the sprite by the longTileNum of the
    /// customized bottom item, falling back to defaultImage when that index is outside the sprite
    /// array; lower IDs use the selected tile's spriteLong.
    /// </summary>
    public override void SetImage()
    {
        int customizedTileId=MonoSingleton<PlayerDataManager>.Instance.GetSelectedTileID();
        if(customizedTileId >= PlayerDataManager.customizeTileIdStart)
        {
            CustomizedTileData customizedTileData=MonoSingleton<PlayerDataManager>.Instance.GetCustomizedTileData(customizedTileId);
            int updateLongTileId=MonoSingleton<GameDataManager>.Instance.customizeItemBottom[customizedTileData.clothBottom].longTileNum;
            if(updateLongTileId >= 0 && updateLongTileId <MonoSingleton<GameDataManager>.Instance.tileDataLink.cutomizeLongTileSprite.Length)
            {
                tileImage.sprite=MonoSingleton<GameDataManager>.Instance.tileDataLink.cutomizeLongTileSprite[updateLongTileId];
            }else
            {
                tileImage.sprite=defaultImage;
            }
        }else
        {
                tileImage.sprite = MonoSingleton<PlayerDataManager>.Instance.GetSelectedTile().spriteLong;
        }
        

    }

    public override void SetData(List<Note> notes, int col, int row, int length)
    {
        base.SetData(notes, col, row, length);
        CreateSoundSpot();
    }

    private void CreateSoundSpot()
    {
        if(this.noteList == null)
        {
            return;
        }

        for(int i = 0;i<this.noteList.Count;i++)
        {
            //i=0아니라, 바로 전 노트와 값이 다르면.
            if (i<1 || this.noteList[i].delay!=this.noteList[i-1].delay)
            {
                // Notes that share the previous note's delay get no extra spot. The delay in
                // seconds becomes rows at four per second and is then scaled over length-1. With
                // length 5, a delay of 0.5 gives 2 rows and anchor 0.5, the middle of the sound
                // line.
                float fDelay=this.noteList[i].delay * 4f;
                float normalizedDelay = fDelay / (this.length - 1);
                // A note past the last row ends the loop, so the notes after it get no spot
                // either.
                if(fDelay>this.length -1)
                {
                    break;
                }
                RectTransform newPos=MonoSingleton<ObjectGenerator>.Instance.GenerateObject(soundSpotPrefeb, soundLine).GetComponent<RectTransform>();
                newPos.anchorMax = new Vector2(0.5f, normalizedDelay);
                newPos.anchorMin = new Vector2(0.5f, normalizedDelay);
                newPos.anchoredPosition = new Vector2(0, 0);
            }
        }
    }

    private void UnActiveSoundSpot()
    {
        // The index is decremented and incremented on each pass, so it stays 0 and the loop keeps
        // taking the first child until soundLine has none.
        for (int i = 0; i < this.soundLine.transform.childCount; i--, i++)
        {
            MonoSingleton<ObjectGenerator>.Instance.UnActiveObject(this.soundLine.transform.GetChild(i).gameObject);
        }
    }

    public override void OnPointerDown(PointerEventData pointerEventData)
    {
        if (isClearTile)
        {
            return;
        }

        if (!MonoSingleton<GameManager>.Instance.isPlaying)
        {
            return;
        }

        if (!MonoSingleton<GameBoardManager>.Instance.IsCurrentTile(this))
        {
            return;
        }
        // Unlike the base tile, no score is added here; Touching awards it when the hold ends, and
        // isClearTile is set only after the same-row query.
        playChordCoroutine = MonoSingleton<SongPlayManager>.Instance.PlayChord_InGame(noteList);

        StartCoroutine(Touching());
        if (!MonoSingleton<GameBoardManager>.Instance.isNotClearedTileInSameRow(this))
        {
            MonoSingleton<GameManager>.Instance.UpgradeTier(row);
        }
        isClearTile = true;
    }

    public override void OnPointerUp(PointerEventData pointerEventData)
    {
        MonoSingleton<SongPlayManager>.Instance.StopChord(playChordCoroutine);
        isTouching = false;
    }

    private IEnumerator Touching()
    {
        isTouching = true;
        touchEffect.SetActive(true);
        footPrintStartAnim.SetBool("glowStart", true);

        float touchStopLength = tileImage.GetComponent<RectTransform>().rect.height;
        float tileHeight = MonoSingleton<GameBoardManager>.Instance.GetTileHeight();
        // The fill starts at half a row and moves toward the tile image height by at most
        // GetBoardSpeed per frame.
        touchImage.sizeDelta = new Vector2(touchImage.sizeDelta.x, tileHeight * 0.5f);

        float currentPlayTime = 0f;
        // Play time runs at BPM/120 of real time and stops half a row past the last row's start:
        // length 4 gives 0.875, which at 120 BPM is 0.875 s.
        float targetTime = 0.25f * (length - 1) + 0.125f;
        float speedFactor = MonoSingleton<GameBoardManager>.Instance.currentBPM / 120f;
        while (isTouching && currentPlayTime <= targetTime)
        {
            float height = Mathf.MoveTowards(touchImage.sizeDelta.y, touchStopLength, MonoSingleton<GameBoardManager>.Instance.GetBoardSpeed());
            touchImage.sizeDelta = new Vector2(touchImage.sizeDelta.x, height);
            currentPlayTime += Time.deltaTime * speedFactor;
            yield return null;
        }
        isTouching = false;
        // A full hold of length 4 ends just past 0.875, so int(3.5...) + 1 = 4, one point per row;
        // a release right after the press gives 1.
        int rewardScore = (int)(currentPlayTime * 4) + 1; // 오차범위를 넘어가기전 까지 눌렀던 시간으로 보상 점수 계산.
        MonoSingleton<GameManager>.Instance.AddScore(rewardScore);
        textScore.gameObject.SetActive(true);
        textScore.text = string.Format("+{0}", rewardScore);
        UnActiveSoundSpot();
        touchEffect.SetActive(false);
        canvas.alpha = 0.3f;
        yield break;
    }

    public override void SetTileSize(float tileWidth, float tileHeight, float tileLength)
    {
        base.SetTileSize(tileWidth, tileHeight, tileLength);
        // The sound line is inset by half a row at each end, so anchors 0 and 1 fall on the
        // centres of the first and last rows.
        float adjustingHeight = tileHeight * 0.5f;
        soundLine.offsetMin = new Vector2(soundLine.offsetMin.x, adjustingHeight);
        soundLine.offsetMax = new Vector2(soundLine.offsetMax.x, -adjustingHeight);

        // E.g. a tile 150 wide over a base width of 100 gives ratio 1.5, turning font size 20 into
        // 30.
        float ratio = tileWidth / originTileWidth;
        textScore.fontSize = (int)Mathf.Round(originFontSize * ratio);
        touchEffect.transform.localScale = Vector3.one * ratio;

        RectTransform objectRT = (RectTransform)footPrintStartAnim.transform;
        objectRT.anchoredPosition = new Vector2(0f, tileHeight * 0.25f);
        objectRT.localScale = Vector3.one * ratio;
    }
}
