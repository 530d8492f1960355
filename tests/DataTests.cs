/*
 * Checks that the shipped sheets and song charts load through the managers with the expected
 * values. The first test pins concrete entries from the song, tile, spin and customize data, and
 * from song 0's chart and modes. The second replays every song's chart under 50 seeds and checks
 * the columns SongParser.GetTilePosList picks on a 4-column board.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class DataTests
{
    [Fact]
    public void ShippedDataLoadsThroughTheManagers()
    {
        using var game = new GameRun();
        var data = GameDataManager.Instance;

        Assert.Equal(new[] { 0, 1, 2, 3, 4 }, data.songs.Keys.OrderBy(x => x));
        Assert.Equal("一闪一闪亮晶晶", LocalizingStringManager.Instance.GetSongName(0));
        Assert.Equal("Rose", data.tiles[1].nameEn);
        Assert.Equal(UnlockType.Free, data.tiles[4].unlock);
        Assert.Equal(8, data.dailySpinData.Length);
        // The spin slot probabilities are percentages that add up to exactly 100.
        Assert.Equal(100f, data.dailySpinData.Sum(x => x.Prob));
        Assert.Equal(UnlockType.Jewel, data.GetCustomizeItemData(2, CustomizePart.ClothBottom).unlock);

        Song song = data.songs[0].song;
        Assert.Equal(new List<int> { 7, 12, 16 }, song.tierUpgradeRowList);
        Chord first = song.chordList[0];
        // Compares start row, length and generate type at once as a tuple.
        Assert.Equal((3, 1, TileGenerateType.Normal), (first.startRow, first.length, first.tileGenerateType));
        Assert.Equal("C4", first.noteList.Single().key);
        Chord longChord = song.chordList[6];
        Assert.Equal((9, 2, TileGenerateType.Long), (longChord.startRow, longChord.length, longChord.tileGenerateType));
        // The long chord carries two notes, the second delayed by 0.25.
        Assert.Equal(new[] { 0f, 0.25f }, longChord.noteList.Select(n => n.delay));
        Assert.Equal(TileGenerateType.Normal_Double, song.chordList[8].tileGenerateType);
        Assert.Equal(TileGenerateType.Normal_Big, song.chordList[12].tileGenerateType);

        GameMode star = song.modeList[ModeType.Star], crown = song.modeList[ModeType.Crown];
        Assert.Equal((100, 10, 1), (star.bpm, star.ppq, star.songPlayCount));
        Assert.Equal((140, 15, 2), (crown.bpm, crown.ppq, crown.songPlayCount));
        game.AssertNoErrors();
    }

    [Fact]
    public void TilePositionsKeepThePlacementRules()
    {
        using var game = new GameRun();
        foreach (SongData songData in GameDataManager.Instance.songs.Values)
        {
            List<Chord> chords = songData.song.chordList;
            for (int seed = 0; seed < 50; seed++)
            {
                // Reseeding makes each placement run repeatable for its seed.
                UnityEngine.Random.InitState(seed);
                int[] cols = SongParser.GetTilePosList(chords, 4);
                for (int i = 0; i < chords.Count; i++)
                {
                    TileGenerateType type = chords[i].tileGenerateType;
                    // Big tiles span two columns, so they may start at column 0 to 2; others at 0
                    // to 3.
                    int width = type == TileGenerateType.Normal_Big || type == TileGenerateType.Long_Big ? 2 : 1;
                    Assert.InRange(cols[i], 0, 4 - width);
                    // Double tiles also fill the column two to the right, so they may start only
                    // at 0 or 1.
                    if (type == TileGenerateType.Normal_Double || type == TileGenerateType.Long_Double)
                        Assert.InRange(cols[i] + 2, 0, 3);
                    // A single-width tile after a Normal tile must not reuse that tile's column.
                    if (i > 0 && width == 1 && chords[i - 1].tileGenerateType == TileGenerateType.Normal)
                        Assert.NotEqual(cols[i - 1], cols[i]);
                }
            }
        }
    }
}
