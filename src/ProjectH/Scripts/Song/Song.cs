/*
 * A Song maps ModeType to GameMode and holds tier upgrade rows and chords; each Chord holds a list
 * of Notes.
 */
using System.Collections.Generic;

public class Note
{
    public string key;
    public float delay;
}

public class Chord
{
    /// <summary>
    /// A new Chord is Single, starting at time 0, row 0, length 0.
    /// </summary>
    public TileGenerateType tileGenerateType = TileGenerateType.Single;

    public float startTime = 0.0f;
    public int startRow = 0;
    public int length = 0;

    public List<Note> noteList = new();
}

public class Song
{
    public string name;
    public Dictionary<ModeType, GameMode> modeList = new();
    public List<int> tierUpgradeRowList = new();
    public List<Chord> chordList = new();
}
