/*
 * Base tile for the tapping board. Each tile is placed and sized from grid coordinates and resets
 * itself through Init. On a press it checks with GameManager and GameBoardManager, then plays its
 * notes, scores and may raise the tier. A missed tile ends the game and blinks. Subclasses change
 * this through the virtual press, miss, size and flag methods, and SetData gives a tile, new or
 * reused, its notes and grid place.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Tile : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    [HideInInspector] public List<Note> noteList;
    [HideInInspector] public TileType type;
    [HideInInspector] public bool isClearTile; // 클리어를 하였으면 true
    [HideInInspector] public bool isUpgradeTile;
    [HideInInspector] public int col;
    [HideInInspector] public int row;
    [HideInInspector] public int length; // 하나의 타일 길이는 1입니다.

    [SerializeField] protected Image tileImage;
    [SerializeField] protected CanvasGroup canvas;

    public virtual void Start()
    {
        Init();
    }

    public virtual void Init()
    {
        SetImage();
        isClearTile = false;
        canvas.alpha = 1f;
    }

    public virtual void SetData(List<Note> notes, int col, int row, int length)
    {
        // Init runs first so a reused tile comes back opaque and uncleared before it takes its new
        // notes and place.
        Init();
        noteList = notes;
        this.row = row;
        this.col = col;
        this.length = length;
    }

    public virtual void SetImage()
    {
    }

    /// <summary>
    /// A press counts only during play, on an uncleared tile that GameBoardManager reports as the
    /// current one. A success dims the tile to 0.3, scores 1 and calls UpgradeTier when
    /// isNotClearedTileInSameRow returns false.
    /// </summary>
    public virtual void OnPointerDown(PointerEventData pointerEventData)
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

        if(noteList!=null)
        {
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

    public virtual void OnPointerUp(PointerEventData pointerEventData)
    {
    }

    /// <summary>
    /// Ends the game at this tile's row only for an uncleared tile during play, then blinks it.
    /// </summary>
    public virtual void MissTile()
    {
        if (isClearTile || !MonoSingleton<GameManager>.Instance.isPlaying)
        {
            return;
        }
        MonoSingleton<GameManager>.Instance.GameOver(row);

        StartCoroutine(GameOverTileAnimation());
    }

    public virtual int GetTileLength()
    {
        return length;
    }

    /// <summary>
    /// Height spans tileLength rows, e.g. tileHeight 200 and tileLength 3 give 600.
    /// </summary>
    public virtual void SetTileSize(float tileWidth, float tileHeight, float tileLength)
    {
        ((RectTransform)this.transform).sizeDelta = new Vector2(tileWidth, tileHeight * tileLength);
    }
    public virtual void SetTilePosition(float tileWidth, float tileHeight, int col, int row)
    {
        this.transform.localPosition = new Vector2(tileWidth * col, tileHeight * row);
    }

    public virtual bool IsSameRowTouchGameOver()
    {
        return true;
    }

    public virtual bool IsIgnorableTile()
    {
        return false;
    }

    public virtual IEnumerator GameOverTileAnimation()
    {

        // Four cycles of 0.2 s hidden then 0.2 s shown, about 1.6 s in all, ending fully visible.
        for (int i = 0; i < 4; i++)
        {
            yield return new WaitForSeconds(0.2f);
            canvas.alpha = 0f;
            yield return new WaitForSeconds(0.2f);
            canvas.alpha = 1f;
        }
        yield break;
    }
}
