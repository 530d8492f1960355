/*
 * Turns song JSON into a Song. The header yields Star and Crown game modes from comma-separated
 * BPM pairs, and the last track's notes yield chords and tier-upgrade rows. Entries whose names
 * end in 0 start a chord and pick its tile type from their duration, and the plain note names
 * after them become that chord's notes. GetTilePosList then gives each chord a random column,
 * tracking which columns earlier tiles still hold.
 */
using System.Collections.Generic;
using UnityEngine;

public class SongParser
{
    public static Song ParseSong(string songJson)
    {
        // pattern(this order):
        // ModeType
        // Chordlist(time,keylist)
        // ztierupgradelist 
        Song song = new Song();
        LitJson.JsonData songData = LitJson.JsonMapper.ToObject(songJson);
        SetSongData(song, songData["header"]);
        // Only the last track is read; with no tracks the song keeps an empty chord list.
        int trackCount = songData["tracks"].Count;
        if (songData["tracks"].Count > 0)
        {
            SetTrackData(song, songData["tracks"][trackCount - 1]["notes"]);
        }
        return song;
    }

    private static TileGenerateType GetTileType(string key, float duration)
    {
        // Duration is counted in quarters: 0.25 gives 1 and a Normal-family tile, 0.5 gives 2 and
        // a Long-family one. E0 and C0 map to single tiles, D0 to double and F0 to big; any other
        // key gives None.
        int length = (int)(duration / 0.25f);
        switch (key)
        {
            case "E0":
            case "C0":
                if (length <= 1) return TileGenerateType.Normal;

                return TileGenerateType.Long;
            case "D0":
                if (length <= 1) return TileGenerateType.Normal_Double;

                return TileGenerateType.Long_Double;
            case "F0":
                if (length <= 1) return TileGenerateType.Normal_Big;

                return TileGenerateType.Long_Big;
        }
        return TileGenerateType.None;
    }

    private static bool IsNoteKey(string key)
    {
        // Names ending in -1 or 0 are markers, so either one ends a chord's note run.
        if (key.EndsWith("-1") || key.EndsWith("0")) return false;

        return true;
    }

    private static void SetTrackData(Song song, LitJson.JsonData trackData)
    {
        int i = 0;
        while (i < trackData.Count)
        {
            string key = trackData[i]["name"].ToString();
            float keyDuration = float.Parse(trackData[i]["duration"].ToString());
            float startTime = float.Parse(trackData[i]["time"].ToString());
            // Times become rows at four per second, plus three: a note at 1.0 s starts at row 7,
            // and a 0.75 s duration spans 3 rows.
            int length = (int)Mathf.Round(keyDuration * 4);
            int startRow = (int)Mathf.Round(startTime * 4) + 3;

            TileGenerateType tileGenerateType = GetTileType(key, keyDuration);
            // A -1 marker only records a tier-upgrade row. Entries that are neither this nor a
            // tile marker, including notes with no marker before them, are skipped.
            if (key.EndsWith("-1"))
            {
                i++;
                song.tierUpgradeRowList.Add(startRow);
                continue;
            }
            if (tileGenerateType == TileGenerateType.None)
            {
                i++;
                continue;
            }

            int j = i + 1;
            Chord newChord = new Chord();
            newChord.startTime = startTime;
            newChord.startRow = startRow;
            newChord.length = length;
            newChord.tileGenerateType = tileGenerateType;
            for (; j < trackData.Count; j++)
            {
                string noteKey = trackData[j]["name"].ToString();
                if (!IsNoteKey(noteKey)) break;
                Note newNote = new Note();
                newNote.key = trackData[j]["name"].ToString();
                // Delays are relative to the chord start; TileLong.CreateSoundSpot turns them into
                // spot positions.
                newNote.delay = float.Parse(trackData[j]["time"].ToString()) - startTime;
                newChord.noteList.Add(newNote);
            }
            song.chordList.Add(newChord);
            // The outer walk resumes at the marker that ended the note run, or stops at the end of
            // the list.
            i = j;
        }
    }


    private static void SetSongData(Song song, LitJson.JsonData headerData)
    {
        song.name = headerData["name"].ToString();
        // Slow and fast must each hold two comma-separated integers, first and last BPM, e.g.
        // "100,140"; fewer parts or non-numbers throw.
        string slowSetBpm = headerData["slow"].ToString();
        string fastSetBpm = headerData["fast"].ToString();
        string[] slowBPMs = slowSetBpm.Split(',');
        string[] fastBPMs = fastSetBpm.Split(',');
        int starFirstBPM = int.Parse(slowBPMs[0]);
        int starLastBPM = int.Parse(slowBPMs[1]);
        int crownFirstBPM = int.Parse(fastBPMs[0]);
        int crownLastBPM = int.Parse(fastBPMs[1]);

        song.modeList.Add(ModeType.Star, new GameMode(ModeType.Star, starFirstBPM, starLastBPM, 4, 1));
        song.modeList.Add(ModeType.Crown, new GameMode(ModeType.Crown, crownFirstBPM, crownLastBPM, 4, 2));
    }


    /// <summary>
    /// A placed tile and the columns it holds until its rows end.
    /// </summary>
    private struct TilePosData
    {
        public TileGenerateType tileGenerateType;
        public int row;
        public int col;
        public int length;
    }

    /// <summary>
    /// Chords are handled in list order, and each one's column goes into the result at the same
    /// index. A pick uses the free columns as the previous chord left them. Tiles ending by this
    /// chord's row are released only afterwards, so a column freed at this row can be chosen from
    /// the next chord on.
    /// </summary>
    public static int[] GetTilePosList(List<Chord> chords, int totalLine)
    {
        int[] tilePosList = new int[chords.Count];
        List<TilePosData> tilePosDataList = new List<TilePosData>(); // 타일을 생성한 데이터를 저장하여 생성 가능한 위치를 판단하는데에 사용됩니다.
        List<int> emptyPosList = new List<int>(); // 타일이 생성 가능한 위치들을 나타냅니다.
        for (int i = 0; i < totalLine; i++)
        {
            emptyPosList.Add(i);
        }



        for (int i = 0; i < tilePosList.Length; i++)
        {
            int putTilePos = GetPutTilePos(chords[i].tileGenerateType, emptyPosList, totalLine, chords, i);
            tilePosList[i] = putTilePos;

            TilePosData generateTileData = new TilePosData();
            generateTileData.tileGenerateType = chords[i].tileGenerateType;
            generateTileData.row = chords[i].startRow;
            generateTileData.col = putTilePos;
            generateTileData.length = chords[i].length;

            RemoveTileDataList(tilePosDataList, emptyPosList, chords[i].startRow + 1);
            AddTileDataList(emptyPosList, tilePosDataList, generateTileData);
        }
        return tilePosList;
    }

    private static void RemoveTileDataList(List<TilePosData> tilePosDataList, List<int> emptyPosList, int nowrow)
    {
        for (int i = 0; i < tilePosDataList.Count; i++)
        {
            // A tile at row 7 with length 2 is released for a chord at row 9, since 9 < 10, but
            // not for one at row 8. Double tiles free col and col+2, big ones col and col+1.
            if (tilePosDataList[i].row + tilePosDataList[i].length < nowrow)
            {
                switch (tilePosDataList[i].tileGenerateType)
                {
                    case TileGenerateType.Normal:
                    case TileGenerateType.Long:
                        emptyPosList.Add(tilePosDataList[i].col);
                        break;
                    case TileGenerateType.Normal_Double:
                    case TileGenerateType.Long_Double:
                        emptyPosList.Add(tilePosDataList[i].col);
                        emptyPosList.Add(tilePosDataList[i].col + 2);
                        break;
                    case TileGenerateType.Normal_Big:
                    case TileGenerateType.Long_Big:
                        emptyPosList.Add(tilePosDataList[i].col);
                        emptyPosList.Add(tilePosDataList[i].col + 1);
                        break;
                }
                tilePosDataList.RemoveAt(i);
                // Stepping back after RemoveAt keeps the entry that slid into this index from
                // being skipped.
                i--;
            }
        }
    }

    private static void AddTileDataList(List<int> emptyPosList, List<TilePosData> tilePosDataList, TilePosData addTileData)
    {
        switch (addTileData.tileGenerateType)
        {
            case TileGenerateType.Normal:
            case TileGenerateType.Long:
                // List.Remove drops only the first match and does nothing for an absent column, so
                // a fallback position that overlaps a held column leaves the list unchanged.
                emptyPosList.Remove(addTileData.col);
                break;
            case TileGenerateType.Normal_Double:
            case TileGenerateType.Long_Double:
                emptyPosList.Remove(addTileData.col);
                emptyPosList.Remove(addTileData.col + 2);
                break;
            case TileGenerateType.Normal_Big:
            case TileGenerateType.Long_Big:
                emptyPosList.Remove(addTileData.col);
                emptyPosList.Remove(addTileData.col + 1);
                break;
        }
        tilePosDataList.Add(addTileData);
    }


    private static int GetPutTilePos(TileGenerateType generateType, List<int> emptyPosList, int totalLine, List<Chord> chords, int curIndex)
    {
        if (generateType == TileGenerateType.Normal || generateType == TileGenerateType.Long)
        {
            return emptyPosList[UnityEngine.Random.Range(0, emptyPosList.Count)];
        }
        else if (generateType == TileGenerateType.Normal_Double || generateType == TileGenerateType.Long_Double)
        {
            // Keeps columns c where c+2 is also free. With none, the fallback picks from 0 to
            // totalLine-3 whatever is held, e.g. 0 or 1 for four lanes.
            List<int> availablePosList = new List<int>(emptyPosList);
            for (int i = 0; i < availablePosList.Count; i++)
            {
                if (!emptyPosList.Contains(availablePosList[i] + 2))
                {
                    availablePosList.RemoveAt(i);
                    i--;
                }
            }
            if (availablePosList.Count == 0) return Random.Range(0, totalLine - 2);
            return availablePosList[Random.Range(0, availablePosList.Count)];
        }
        else if (generateType == TileGenerateType.Normal_Big || generateType == TileGenerateType.Long_Big)
        {
            List<int> availablePosList = new List<int>(emptyPosList);
            for (int i = 0; i < availablePosList.Count; i++)
            {
                if (!emptyPosList.Contains(availablePosList[i] + 1))
                {
                    availablePosList.RemoveAt(i);
                    i--;
                }
            }

            // With four lanes, a big tile at column 1 holds 1 and 2 and leaves 0 and 3, which are
            // not adjacent, so column 1 is dropped when the next chord is also big.
            if (totalLine == 4 && curIndex < chords.Count - 1)
            {
                if (chords[curIndex + 1].tileGenerateType == TileGenerateType.Normal_Big
                || chords[curIndex + 1].tileGenerateType == TileGenerateType.Long_Big)
                {
                    availablePosList.Remove(1);
                }
            }

            // The fallback allows only 0 or 2 with four lanes, splitting the board into halves,
            // and otherwise any start from 0 to totalLine-2.
            if (availablePosList.Count == 0)
            {
                if (totalLine == 4)
                {
                    return Random.Range(0, totalLine / 2) * 2;
                }
                else
                {
                    return Random.Range(0, totalLine - 1);
                }
            }
            else
            {
                return availablePosList[Random.Range(0, availablePosList.Count)];
            }

        }

        // Any other type gets -1.
        return -1;
    }
}
