/*
 * Builds the song list shown for a tab from GameDataManager's song table and caches it in
 * songDataList. The All tab keeps songs whose updateVersion is not above the running app's version
 * number, and Favorite keeps the player's favorites. Popular follows the rank order of the
 * popular-song sheet with the largest Weeks value. GetRankChange reads that same latest sheet to
 * report a song's rank movement.
 */
using System.Collections.Generic;
using UnityEngine;

public enum SongListTapType
{
    All,
    Popular,
    Favorite,
}

public partial class SongListScroll
{
    public List<SongData> GetSongList(SongListTapType tapType)
    {
        List<SongData> result = new List<SongData>();
        Dictionary<int, SongData> songs = MonoSingleton<GameDataManager>.Instance.songs;

        switch (tapType)
        {
            case SongListTapType.All:
                foreach (SongData song in songs.Values)
                {
                    if (song.updateVersion <= GlobalSetting.versionNumber)
                        result.Add(song);
                }
                break;
            case SongListTapType.Favorite:
                foreach (SongData song in songs.Values)
                {
                    if (MonoSingleton<PlayerDataManager>.Instance.IsFavoriteSong(song.id))
                        result.Add(song);
                }
                break;
            case SongListTapType.Popular:
                PopularSongSheetData popular = GetLatestPopularSongData();
                if (popular == null)
                    break;
                // Rank ids with no entry in the song table are skipped, so the result can be
                // shorter than the rank list.
                for (int i = 0; i < popular.Rank.Length; i++)
                {
                    if (songs.ContainsKey(popular.Rank[i]))
                        result.Add(songs[popular.Rank[i]]);
                }
                break;
        }

        // songDataList is replaced on every call, even with an empty array when no popular sheet
        // exists.
        songDataList = result.ToArray();
        return result;
    }

    public int GetRankChange(int songId)
    {
        PopularSongSheetData popular = GetLatestPopularSongData();
        if (popular == null)
            return 0;

        // A song missing from the rank list, or ranked past the end of Rankfluctuation, reports a
        // change of 0.
        int rank = System.Array.IndexOf(popular.Rank, songId);
        return rank >= 0 && rank < popular.Rankfluctuation.Length ? popular.Rankfluctuation[rank] : 0;
    }

    private PopularSongSheetData GetLatestPopularSongData()
    {
        PopularSongSheetData latest = null;
        foreach (PopularSongSheetData data in MonoSingleton<GameDataManager>.Instance.popularSongData)
        {
            // Only a strictly larger Weeks replaces the current pick, so ties keep the earlier
            // sheet. An empty collection returns null.
            if (latest == null || data.Weeks > latest.Weeks)
                latest = data;
        }
        return latest;
    }
}
