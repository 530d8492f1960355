/*
 * Builds and scrolls the tile board. Tiles sit on a grid of lineCount columns and rows a quarter
 * of the board height tall, under tileParent, which slides down by boardOffset. SetBoardData lays
 * out one start tile per game mode, then the chart from the song's chords plus present boxes;
 * ReStartBoard rebuilds only the chart. Each MoveBoard call advances by Time.deltaTime: it eases
 * BPM toward the goal, misses tiles that scrolled past, and reports song clear or bonus end to
 * GameManager. A touch on a row holding a tile whose IsSameRowTouchGameOver is true spawns a fail
 * marker and calls GameOver.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class GameBoardManager : MonoSingleton<GameBoardManager>, IPointerDownHandler
{
    [Header("GameBoardManager")]
    [SerializeField] private RectTransform tileParent;
    [SerializeField] private TileNormal tileNormalPrefab;
    [SerializeField] private TileLong tileLongPrefab;
    [SerializeField] private TileNormalBig tileNormalBigPrefab;
    [SerializeField] private TileLongBig tileLongBigPrefab;
    [SerializeField] private TileStart tileStartPrefab;
    [SerializeField] private TileReStart tileReStartPrefab;
    [SerializeField] private TileBonus tileBonusPrefab;
    [SerializeField] private TilePresentBox tilePresentBoxPrefab;
    [SerializeField] private TileFail tileFailPrefab;

    public float currentBPM;
    public float goalBPM;

    /// <summary>
    /// Tile height is always the board height divided by this count.
    /// </summary>
    private const int visibleRowCount = 4;
    private const int bonusRowCount = 8;
    /// <summary>
    /// currentBPM moves toward goalBPM by at most this much per second.
    /// </summary>
    private const float bpmAcceleration = 120f;

    private Song song;
    private int lineCount = 4;
    /// <summary>
    /// Distance scrolled, in tileParent units. A tile at row r sits at y = r * tileHeight, so it
    /// has scrolled past once its end row times tileHeight is at or below this value.
    /// </summary>
    private float boardOffset;
    private int chartEndRow;
    /// <summary>
    /// Holds -1 whenever no bonus end is pending.
    /// </summary>
    private int bonusEndRow;
    private bool isChartCleared;
    /// <summary>
    /// tiles holds every spawned tile, including start, present box, bonus and restart tiles.
    /// chartTiles holds only the chord tiles that decide song clear, and failTiles holds the fail
    /// markers.
    /// </summary>
    private List<Tile> tiles = new List<Tile>();
    private List<Tile> chartTiles = new List<Tile>();
    private List<GameObject> failTiles = new List<GameObject>();

    private RectTransform boardRT { get { return (RectTransform)transform; } }

    public float GetTileWidth()
    {
        return boardRT.rect.width / lineCount;
    }

    public float GetTileHeight()
    {
        return boardRT.rect.height / visibleRowCount;
    }

    public float GetBoardSpeed()
    {
        // At 120 BPM the board moves four tile heights per second. For example, tile height 200 at
        // 60 FPS gives 200*4*1/60, about 13.3 units per frame. Speed scales linearly with
        // currentBPM and is 0 at 0 BPM.
        return GetTileHeight() * 4f * (currentBPM / 120f) * Time.deltaTime;
    }

    public void SetGoalBPM(int bpm)
    {
        goalBPM = bpm;
    }

    /// <summary>
    /// Resets both BPM values to 0, so the board stays still until SetGoalBPM is called.
    /// </summary>
    public void SetBoardData(Song song, int lineCount)
    {
        this.song = song;
        this.lineCount = lineCount;
        currentBPM = 0;
        goalBPM = 0;

        ClearBoard();

        int col = 0;
        foreach (GameMode mode in song.modeList.Values)
        {
            // Start tiles go in row 1 at columns 0, 2, 4 and so on, one per mode in modeList
            // order; each is two columns wide, hence the step of 2.
            TileStart tileStart = (TileStart)GenerateTile(tileStartPrefab, TileType.Start, null, col, 1, 1);
            tileStart.SetStartData(mode);
            col += 2;
        }

        GenerateChart();
    }

    public void ReStartBoard()
    {
        ClearBoard();
        GenerateChart();
    }

    /// <summary>
    /// Returns all tiles and fail markers to ObjectGenerator and resets offset, bonus and clear
    /// state. This must run before regeneration, because GetTileAt searches the tiles list.
    /// </summary>
    private void ClearBoard()
    {
        for (int i = 0; i < tiles.Count; i++)
            MonoSingleton<ObjectGenerator>.Instance.UnActiveObject(tiles[i].gameObject);
        for (int i = 0; i < failTiles.Count; i++)
            MonoSingleton<ObjectGenerator>.Instance.UnActiveObject(failTiles[i]);

        tiles.Clear();
        chartTiles.Clear();
        failTiles.Clear();
        boardOffset = 0;
        bonusEndRow = -1;
        isChartCleared = false;
        tileParent.anchoredPosition = Vector2.zero;
    }

    private void GenerateChart()
    {
        // tilePosList is indexed by chord and gives each chord's column.
        int[] tilePosList = SongParser.GetTilePosList(song.chordList, lineCount);
        chartEndRow = 0;

        for (int i = 0; i < song.chordList.Count; i++)
        {
            Chord chord = song.chordList[i];
            // Long tiles get at least length 1. Normal and big tiles always use length 1, but
            // chartEndRow still adds the chord's length.
            int length = Mathf.Max(1, chord.length);
            int col = tilePosList[i];

            switch (chord.tileGenerateType)
            {
                case TileGenerateType.Normal:
                    chartTiles.Add(GenerateTile(tileNormalPrefab, TileType.Normal, chord.noteList, col, chord.startRow, 1));
                    break;
                case TileGenerateType.Long:
                    chartTiles.Add(GenerateTile(tileLongPrefab, TileType.Long, chord.noteList, col, chord.startRow, length));
                    break;
                case TileGenerateType.Normal_Double:
                    chartTiles.Add(GenerateTile(tileNormalPrefab, TileType.Normal, chord.noteList, col, chord.startRow, 1));
                    // The second tile of a double pair sits two columns to the right and carries
                    // no notes.
                    chartTiles.Add(GenerateTile(tileNormalPrefab, TileType.Normal, null, col + 2, chord.startRow, 1));
                    break;
                case TileGenerateType.Long_Double:
                    chartTiles.Add(GenerateTile(tileLongPrefab, TileType.Long, chord.noteList, col, chord.startRow, length));
                    chartTiles.Add(GenerateTile(tileLongPrefab, TileType.Long, null, col + 2, chord.startRow, length));
                    break;
                case TileGenerateType.Normal_Big:
                    chartTiles.Add(GenerateTile(tileNormalBigPrefab, TileType.NormalBig, chord.noteList, col, chord.startRow, 1));
                    break;
                case TileGenerateType.Long_Big:
                    chartTiles.Add(GenerateTile(tileLongBigPrefab, TileType.LongBig, chord.noteList, col, chord.startRow, length));
                    break;
                default:
                    // Any other generate type adds no tile and leaves chartEndRow unchanged.
                    continue;
            }
            chartEndRow = Mathf.Max(chartEndRow, chord.startRow + length);
        }

        GeneratePresentBoxes();
    }

    private void GeneratePresentBoxes()
    {
        // Tiers are numbered by play count: a play count of 2 gives tiers 7, 8 and 9 for the three
        // upgrade rows.
        int playedTier = MonoSingleton<GameManager>.Instance.songPlayCount * TierInfo.oneStepTierSize;
        for (int i = 0; i < song.tierUpgradeRowList.Count && i < TierInfo.oneStepTierSize; i++)
        {
            int row = song.tierUpgradeRowList[i];
            int col = GetEmptyColumn(row);
            // Uses the first empty column, so this must run after the chart tiles exist. A full
            // row, or a tier GameManager refuses, gets no box.
            if (col < 0 || !MonoSingleton<GameManager>.Instance.GetCanPresentBoxCreate(playedTier + i + 1))
                continue;

            GenerateTile(tilePresentBoxPrefab, TileType.PresentBox, null, col, row, 1);
        }
    }

    private int GetEmptyColumn(int row)
    {
        for (int col = 0; col < lineCount; col++)
        {
            if (GetTileAt(col, row) == null)
                return col;
        }
        return -1;
    }

    private Tile GetTileAt(int col, int row)
    {
        // Searches newest first, so where tiles overlap the most recently generated one wins. A
        // tile covers length rows, at least one, and is two columns wide for big and start tiles.
        for (int i = tiles.Count - 1; i >= 0; i--)
        {
            Tile tile = tiles[i];
            int width = tile.type == TileType.NormalBig || tile.type == TileType.LongBig || tile.type == TileType.Start ? 2 : 1;
            if (row >= tile.row && row < tile.row + Mathf.Max(1, tile.length) && col >= tile.col && col < tile.col + width)
                return tile;
        }
        return null;
    }

    private Tile GenerateTile(Tile prefab, TileType type, List<Note> notes, int col, int row, int length)
    {
        // Pooled objects are reset with anchors and pivot at the bottom-left corner, so tile
        // positions are measured from tileParent's bottom-left.
        Tile tile = MonoSingleton<ObjectGenerator>.Instance.GenerateObject(prefab.gameObject, tileParent).GetComponent<Tile>();
        RectTransform tileRT = (RectTransform)tile.transform;
        tileRT.anchorMin = Vector2.zero;
        tileRT.anchorMax = Vector2.zero;
        tileRT.pivot = Vector2.zero;

        tile.type = type;
        tile.SetData(notes, col, row, length);
        tile.SetTileSize(GetTileWidth(), GetTileHeight(), length);
        tile.SetTilePosition(GetTileWidth(), GetTileHeight(), col, row);
        tiles.Add(tile);
        return tile;
    }

    public void MoveBoard()
    {
        // At 60 FPS BPM moves by 2 per frame, so going from 0 to 120 takes one second.
        currentBPM = Mathf.MoveTowards(currentBPM, goalBPM, bpmAcceleration * Time.deltaTime);
        boardOffset += GetBoardSpeed();
        tileParent.anchoredPosition = new Vector2(0f, -boardOffset);

        float tileHeight = GetTileHeight();
        // Iterates over a copy because MissTile may change the tiles list. Play stopping on a miss
        // ends the loop, so no later tile is missed in the same call.
        foreach (Tile tile in tiles.ToArray())
        {
            // A tile is missed once its last row has fully scrolled past. A tile at row 3 with
            // length 2 and tile height 100 is missed when boardOffset reaches 500.
            if (!tile.isClearTile && (tile.row + Mathf.Max(1, tile.length)) * tileHeight <= boardOffset)
            {
                tile.MissTile();
                if (!MonoSingleton<GameManager>.Instance.isPlaying)
                    return;
            }
        }

        GameManager gameManager = MonoSingleton<GameManager>.Instance;
        // Song clear fires once, when every chart tile is cleared and no bonus is running. With no
        // chart tiles, TrueForAll is true and it fires on the first call.
        if (!isChartCleared && !gameManager.isBonusTime && chartTiles.TrueForAll(x => x.isClearTile))
        {
            isChartCleared = true;
            gameManager.SongClear();
        }
        else if (gameManager.isBonusTime && bonusEndRow >= 0 && bonusEndRow * tileHeight <= boardOffset)
        {
            // The bonus ends when the board has scrolled past the last bonus row. bonusEndRow is
            // reset first, so BonusEnd is called only once.
            bonusEndRow = -1;
            gameManager.BonusEnd();
        }
    }

    public void GenerateBonusTiles()
    {
        // Bonus rows start just above the visible area. Offset 450 with tile height 100 rounds up
        // to row 5, plus 4 gives row 9, and eight rows follow with one tile each in a random
        // column.
        int startRow = Mathf.CeilToInt(boardOffset / GetTileHeight()) + visibleRowCount;
        for (int i = 0; i < bonusRowCount; i++)
            GenerateTile(tileBonusPrefab, TileType.Bonus, null, Random.Range(0, lineCount), startRow + i, 1);

        bonusEndRow = startRow + bonusRowCount;
    }

    public IEnumerator MoveBoardToRow(int row, float y, bool isSmooth)
    {
        // Scrolls so the given row sits y units above the bottom of the board. The smooth path
        // lerps over 0.5 seconds, one step per coroutine frame, and then snaps to the exact
        // target.
        float targetOffset = row * GetTileHeight() - y;

        if (isSmooth)
        {
            float startOffset = boardOffset;
            float time = 0f;
            while (time < 0.5f)
            {
                time += Time.deltaTime;
                boardOffset = Mathf.Lerp(startOffset, targetOffset, time / 0.5f);
                tileParent.anchoredPosition = new Vector2(0f, -boardOffset);
                yield return null;
            }
        }

        boardOffset = targetOffset;
        tileParent.anchoredPosition = new Vector2(0f, -boardOffset);
    }

    /// <summary>
    /// Picks the lowest row among tiles that are neither cleared nor ignorable; ties keep the
    /// earliest tile in the list. Returns null when none remain.
    /// </summary>
    private Tile GetCurrentTile()
    {
        Tile current = null;
        for (int i = 0; i < tiles.Count; i++)
        {
            Tile tile = tiles[i];
            if (tile.isClearTile || tile.IsIgnorableTile())
                continue;
            if (current == null || tile.row < current.row)
                current = tile;
        }
        return current;
    }

    public int GetCurrentRow()
    {
        Tile current = GetCurrentTile();
        // With no pending tile, falls back to the row at the bottom of the view.
        return current == null ? Mathf.FloorToInt(boardOffset / GetTileHeight()) : current.row;
    }

    public bool IsCurrentTile(Tile tile)
    {
        Tile current = GetCurrentTile();
        // Compares rows only, so any tile sharing the current tile's row counts as current.
        return current != null && current.row == tile.row;
    }

    public bool isNotClearedTileInSameRow(Tile tile)
    {
        for (int i = 0; i < tiles.Count; i++)
        {
            if (tiles[i] != tile && tiles[i].row == tile.row && !tiles[i].isClearTile && !tiles[i].IsIgnorableTile())
                return true;
        }
        return false;
    }

    public void DeleteOtherSameTypeTile_SameRow(Tile tile)
    {
        // Each other tile of the same type in that row is removed from tiles and returned to the
        // pool.
        foreach (Tile other in tiles.ToArray())
        {
            if (other != tile && other.row == tile.row && other.type == tile.type)
            {
                tiles.Remove(other);
                MonoSingleton<ObjectGenerator>.Instance.UnActiveObject(other.gameObject);
            }
        }
    }

    /// <summary>
    /// Pools the cleared tiles and every fail marker. chartTiles keeps its references, so the
    /// song-clear check still sees cleared chart tiles.
    /// </summary>
    public void RemoveClearedTile()
    {
        foreach (Tile tile in tiles.ToArray())
        {
            if (tile.isClearTile)
            {
                tiles.Remove(tile);
                MonoSingleton<ObjectGenerator>.Instance.UnActiveObject(tile.gameObject);
            }
        }
        for (int i = 0; i < failTiles.Count; i++)
            MonoSingleton<ObjectGenerator>.Instance.UnActiveObject(failTiles[i]);
        failTiles.Clear();
    }

    public void GenerateReStartTile()
    {
        Tile current = GetCurrentTile();
        // The restart tile goes one row below the current row, in the current tile's column, or in
        // column 0 when no tile is pending.
        int row = GetCurrentRow() - 1;
        int col = current == null ? 0 : current.col;
        GenerateTile(tileReStartPrefab, TileType.ReStart, null, col, row, 1);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (!MonoSingleton<GameManager>.Instance.isPlaying)
            return;

        // Converts the press to board-local space, then subtracts rect.min so (0,0) is the board's
        // bottom-left corner. Adding boardOffset turns the height into a board row: with tile
        // height 100, offset 250 and a touch 80 units up, the row is floor(330/100) = 3.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(boardRT, eventData.position, eventData.pressEventCamera, out Vector2 localPos);
        Vector2 boardPos = localPos - boardRT.rect.min;
        int row = Mathf.FloorToInt((boardPos.y + boardOffset) / GetTileHeight());
        int col = Mathf.FloorToInt(boardPos.x / GetTileWidth());

        bool isGameOverRow = false;
        foreach (Tile tile in tiles)
        {
            // Only active tiles that span the touched row and whose IsSameRowTouchGameOver returns
            // true make the touch end the game.
            if (tile.gameObject.activeSelf && row >= tile.row && row < tile.row + Mathf.Max(1, tile.length) && tile.IsSameRowTouchGameOver())
                isGameOverRow = true;
        }

        if (!isGameOverRow)
            return;

        // The fail marker is one tile in size, placed at the touched cell in tileParent space so
        // it scrolls with the board. It is kept in failTiles for later pooling.
        RectTransform failRT = MonoSingleton<ObjectGenerator>.Instance.GenerateObject(tileFailPrefab.gameObject, tileParent).GetComponent<RectTransform>();
        failRT.anchorMin = Vector2.zero;
        failRT.anchorMax = Vector2.zero;
        failRT.pivot = Vector2.zero;
        failRT.sizeDelta = new Vector2(GetTileWidth(), GetTileHeight());
        failRT.localPosition = new Vector2(GetTileWidth() * col, GetTileHeight() * row);
        failTiles.Add(failRT.gameObject);

        MonoSingleton<GameManager>.Instance.GameOver(row);
    }
}
