/*
 * ScriptableObject tables, each holding one array of row data for songs, tiles, present-box drops
 * and rewards, popular songs, daily spins and customize items. CreateAssetMenu lists each one
 * under Excel2SO in Unity's Assets/Create menu so the assets can be created in the editor.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Excel2SO/SongSheet")]
public class SongSheet : ScriptableObject
{
    public SongSheetData[] dataArray;
}

[CreateAssetMenu(menuName = "Excel2SO/TileSheet")]
public class TileSheet : ScriptableObject
{
    public TileSheetData[] dataArray;
}

[CreateAssetMenu(menuName = "Excel2SO/PresentBoxDropSheet")]
public class PresentBoxDropSheet : ScriptableObject
{
    public PresentBoxDropSheetData[] dataArray;
}

[CreateAssetMenu(menuName = "Excel2SO/PresentBoxRewardSheet")]
public class PresentBoxRewardSheet : ScriptableObject
{
    public PresentBoxRewardSheetData[] dataArray;
}

[CreateAssetMenu(menuName = "Excel2SO/PopularSongSheet")]
public class PopularSongSheet : ScriptableObject
{
    public PopularSongSheetData[] dataArray;
}

[CreateAssetMenu(menuName = "Excel2SO/DailySpinSheet")]
public class DailySpinSheet : ScriptableObject
{
    public DailySpinSheetData[] dataArray;
}

[CreateAssetMenu(menuName = "Excel2SO/CustomizeItemSheet")]
public class CustomizeItemSheet : ScriptableObject
{
    public CustomizeItemSheetData[] dataArray;
}
