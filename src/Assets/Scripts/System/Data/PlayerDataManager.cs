/*
 * Keeps the player's progress in one PlayerData object that Awake loads from a JSON string in
 * PlayerPrefs and SaveData writes back, after most changes and whenever the app pauses or quits.
 * Collection counts live in key/count lists read and written through GetCount and SetCount, with
 * customize items keyed as part times 10000 plus item id. Unlock checks compare these counts with
 * the price of the tile, song or item held by GameDataManager, and gaining pieces can open a popup
 * when something passes from locked to unlocked. Daily counters reset through CheckDailyReset
 * whenever they are read or raised on a new local calendar day.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One counter in a key/count list; SetCount keeps each key to one entry by updating a found entry
/// instead of adding another.
/// </summary>
[Serializable]
public class CollectData
{
    public int key;
    public int count;
}

[Serializable]
public class PlayerData
{
    public int jewel;
    public int selectedTileID;
    public List<CollectData> tileCollect = new List<CollectData>();
    public List<CollectData> songCollect = new List<CollectData>();
    public List<CollectData> customItemCollect = new List<CollectData>();
    public List<CollectData> songTier = new List<CollectData>();
    public List<CollectData> songPlayCount = new List<CollectData>();
    public List<int> clearSongs = new List<int>();
    public List<int> favoriteSongs = new List<int>();
    /// <summary>
    /// Slot i is addressed by tile id customizeTileIdStart + i, so reordering or removing slots
    /// changes which slot a saved selectedTileID points at.
    /// </summary>
    public List<CustomizedTileData> customizedTiles = new List<CustomizedTileData>();
    /// <summary>
    /// Local date as yyyy-MM-dd of the last daily reset; while empty it never matches today, so the
    /// first daily read resets the counters.
    /// </summary>
    public string dailyDate = "";
    public int dailySpinCount;
    public int dailyRewardAdCount;
    public int shareGameCount;
    /// <summary>
    /// DateTime ticks as a decimal string; empty until SetStarterPackFirstOpenTime runs.
    /// </summary>
    public string starterPackFirstOpenTime = "";
    public bool isRemoveAds;
    public int payCount;
    public bool isAlreadyReview;
    public int openCustomizeCount;
    public TutorialCompleteData tutorialData = new TutorialCompleteData();
}

public class PlayerDataManager : MonoSingleton<PlayerDataManager>
{
    private const string saveKey = "PlayerData";
    /// <summary>
    /// Tile ids at or above this select customized slots, e.g. 10002 is slot index 2; lower ids are
    /// GameDataManager tiles.
    /// </summary>
    public const int customizeTileIdStart = 10000;
    public const int dailyRewardAdMaxCount = 5;

    private PlayerData data;
    /// <summary>
    /// Not part of PlayerData, so it is never saved and starts at 0 on each launch.
    /// </summary>
    private int sessionPlayCount;

    public override void Awake()
    {
        base.Awake();
        LoadData();
    }

    private void LoadData()
    {
        string json = PlayerPrefs.GetString(saveKey, "");
        // An empty or missing string starts a new PlayerData with zero counts and empty lists.
        data = string.IsNullOrEmpty(json) ? new PlayerData() : JsonUtility.FromJson<PlayerData>(json);
    }

    public void SaveData()
    {
        // Writes the whole object at once; PlayerPrefs.Save flushes it to storage right away
        // rather than waiting for the app to exit.
        PlayerPrefs.SetString(saveKey, JsonUtility.ToJson(data));
        PlayerPrefs.Save();
    }

    private void OnApplicationPause(bool pause)
    {
        // A mobile app can be killed while paused without OnApplicationQuit being called, so
        // pausing saves as well.
        if (pause)
            SaveData();
    }

    private void OnApplicationQuit()
    {
        SaveData();
    }

    public TutorialCompleteData GetTutorialData()
    {
        return data.tutorialData;
    }

    /// <summary>
    /// Linear search; a key that was never set counts as 0, e.g. an unseen tile has 0 pieces.
    /// </summary>
    private static int GetCount(List<CollectData> list, int key)
    {
        CollectData item = list.Find(x => x.key == key);
        return item == null ? 0 : item.count;
    }

    /// <summary>
    /// Overwrites rather than adds: callers pass the new total, typically GetCount plus the amount
    /// gained.
    /// </summary>
    private static void SetCount(List<CollectData> list, int key, int count)
    {
        CollectData item = list.Find(x => x.key == key);
        if (item == null)
            list.Add(new CollectData { key = key, count = count });
        else
            item.count = count;
    }

    /// <summary>
    /// Any saved date other than today, earlier or later, zeroes both daily counters and stores
    /// today; the change is only persisted by callers that save afterwards.
    /// </summary>
    private void CheckDailyReset()
    {
        string today = DateTime.Now.ToString("yyyy-MM-dd");
        if (data.dailyDate == today)
            return;

        data.dailyDate = today;
        data.dailySpinCount = 0;
        data.dailyRewardAdCount = 0;
    }

    #region Reward

    /// <summary>
    /// Only jewels, tile pieces and customize items change data; any other RewardType just triggers
    /// the save.
    /// </summary>
    public void GetReward(RewardInfo rewardInfo, EarnedBy earnedBy)
    {
        switch (rewardInfo.reward)
        {
            case RewardType.Jewel:
                data.jewel += rewardInfo.amount;
                break;
            case RewardType.TilePiece:
                GainTileCollect(rewardInfo.extraID, rewardInfo.amount);
                break;
            case RewardType.TileCustomItem:
                // extraID packs part and item as part * 10000 + id, e.g. 20015 gives part 2 and
                // item 15, the same packing used as the key in customItemCollect; this path passes
                // true, so the get popup can appear.
                GainCustomItemCollect(rewardInfo.extraID % 10000, (CustomizePart)(rewardInfo.extraID / 10000), rewardInfo.amount, earnedBy, true);
                break;
        }
        SaveData();
    }

    public int GetOwnJewel()
    {
        return data.jewel;
    }

    public void UseJewel(int amount, ConsumedBy consumedBy)
    {
        // Subtracts without comparing to the balance, so the count goes negative if amount exceeds
        // it.
        data.jewel -= amount;
        SaveData();
    }

    #endregion Reward

    #region Tile

    public int GetTileCollect(int tileId)
    {
        return GetCount(data.tileCollect, tileId);
    }

    public bool IsUnlockedTile(int tileId)
    {
        // The dictionary indexer throws KeyNotFoundException for an id GameDataManager lacks,
        // including custom ids from 10000 up.
        TileData tile = MonoSingleton<GameDataManager>.Instance.tiles[tileId];
        // Unlocked when free or once collected pieces reach the price, e.g. price 5 needs 5
        // pieces.
        return tile.unlock == UnlockType.Free || GetTileCollect(tileId) >= tile.price;
    }

    public void GainTileCollect(int tileId, int amount)
    {
        // Checking before and after the add opens the popup only on the gain that crosses the
        // price: with price 5, going 4 to 6 shows it, 6 to 8 does not.
        bool wasUnlocked = IsUnlockedTile(tileId);
        SetCount(data.tileCollect, tileId, GetTileCollect(tileId) + amount);
        SaveData();

        if (!wasUnlocked && IsUnlockedTile(tileId))
        {
            PopupTileGet popup = MonoSingleton<PopupManager>.Instance.Open(PopupType.PopupTileGet) as PopupTileGet;
            popup.SetData(MonoSingleton<GameDataManager>.Instance.tiles[tileId]);
        }
    }

    /// <summary>
    /// Returns -1 when no puzzle tile is left incomplete; otherwise a uniform pick among the
    /// incomplete ones.
    /// </summary>
    public int GetRandomTilePiece()
    {
        List<int> lockedPuzzleTiles = new List<int>();
        foreach (TileData tile in MonoSingleton<GameDataManager>.Instance.tiles.Values)
        {
            if (tile.unlock == UnlockType.Puzzle && GetTileCollect(tile.id) < tile.price)
                lockedPuzzleTiles.Add(tile.id);
        }

        if (lockedPuzzleTiles.Count == 0)
            return -1;

        return lockedPuzzleTiles[UnityEngine.Random.Range(0, lockedPuzzleTiles.Count)];
    }

    /// <summary>
    /// Ignores the current id and ids that are locked or have no custom slot; otherwise saves, then
    /// refreshes an open tile select popup and, in the lobby, the selected tile icon.
    /// </summary>
    public void SelectTile(int tileId)
    {
        if (data.selectedTileID == tileId)
            return;

        bool isCustomTile = tileId >= customizeTileIdStart;
        if (isCustomTile ? GetCustomizedTileData(tileId) == null : !IsUnlockedTile(tileId))
            return;

        data.selectedTileID = tileId;
        SaveData();

        PopupTileSelect popup = MonoSingleton<PopupManager>.Instance.GetCurrentPopup() as PopupTileSelect;
        if (popup)
        {
            popup.ShowTileName(tileId);
            popup.RefreshList();
        }

        if (MonoSingleton<SceneControlManager>.Instance.currentSceneType == SceneType.Lobby)
            MonoSingleton<LobbyManager>.Instance.SetSelectedTileIcon();
    }

    /// <summary>
    /// Changes the selection with no unlock check, no save and no UI refresh; it is persisted by
    /// the next SaveData.
    /// </summary>
    public void JustChangeSelectedTileID(int tileId)
    {
        data.selectedTileID = tileId;
    }

    public int GetSelectedTileID()
    {
        return data.selectedTileID;
    }

    public TileData GetSelectedTile()
    {
        Dictionary<int, TileData> tiles = MonoSingleton<GameDataManager>.Instance.tiles;
        // Falls back to tile 0 for custom and unknown ids, so GameDataManager needs a tile with id
        // 0 or this throws.
        return tiles.ContainsKey(data.selectedTileID) ? tiles[data.selectedTileID] : tiles[0];
    }

    #endregion Tile

    #region Customize

    /// <summary>
    /// Guarantees at least one slot by adding "Custom 1" on first use; that slot is saved only at
    /// the next SaveData.
    /// </summary>
    public List<CustomizedTileData> GetCustomizedTileDatas()
    {
        if (data.customizedTiles.Count == 0)
            data.customizedTiles.Add(new CustomizedTileData("Custom 1"));

        return data.customizedTiles;
    }

    public CustomizedTileData GetCustomizedTileData(int tileId)
    {
        // e.g. tile id 10001 gives index 1; ids below 10000 or past the last slot give null.
        int index = tileId - customizeTileIdStart;
        List<CustomizedTileData> tiles = GetCustomizedTileDatas();
        return index >= 0 && index < tiles.Count ? tiles[index] : null;
    }

    public void AddCustomizeTileSlot()
    {
        List<CustomizedTileData> tiles = GetCustomizedTileDatas();
        // Names follow the count, e.g. with two slots the new one is "Custom 3".
        tiles.Add(new CustomizedTileData("Custom " + (tiles.Count + 1)));
        SaveData();
    }

    public int GetCollectedCustomizeItem(int id, CustomizePart part)
    {
        return GetCount(data.customItemCollect, (int)part * 10000 + id);
    }

    public bool IsUnlockCustomizeItem(int id, CustomizePart part)
    {
        CustomizeItemData item = MonoSingleton<GameDataManager>.Instance.GetCustomizeItemData(id, part);
        return item.unlock == UnlockType.Free || GetCollectedCustomizeItem(id, part) >= item.price;
    }

    public void GainCustomItemCollect(int id, CustomizePart part, int amount, EarnedBy earnedBy)
    {
        // This overload never shows the get popup.
        GainCustomItemCollect(id, part, amount, earnedBy, false);
    }

    public void GainCustomItemCollect(int id, CustomizePart part, int amount, EarnedBy earnedBy, bool showGetPopup)
    {
        bool wasUnlocked = IsUnlockCustomizeItem(id, part);
        SetCount(data.customItemCollect, (int)part * 10000 + id, GetCollectedCustomizeItem(id, part) + amount);
        SaveData();

        if (showGetPopup && !wasUnlocked && IsUnlockCustomizeItem(id, part))
        {
            PopupCustomizeItemGet popup = MonoSingleton<PopupManager>.Instance.Open(PopupType.PopupCustomizeItemGet) as PopupCustomizeItemGet;
            popup.SetData(MonoSingleton<GameDataManager>.Instance.GetCustomizeItemData(id, part));
        }
    }

    public void AddOpenCustomizeCount()
    {
        data.openCustomizeCount++;
        SaveData();
    }

    public int GetOpenCustomizeCount()
    {
        return data.openCustomizeCount;
    }

    #endregion Customize

    #region Song

    public void GainSongCollect(int songId, int amount)
    {
        SetCount(data.songCollect, songId, GetCount(data.songCollect, songId) + amount);
        SaveData();
    }

    public bool isUnlockedSong(int songId)
    {
        SongData song = MonoSingleton<GameDataManager>.Instance.songs[songId];
        return song.unlock == UnlockType.Free || GetCount(data.songCollect, songId) >= song.price;
    }

    public int GetSongTier(int songId)
    {
        return GetCount(data.songTier, songId);
    }

    public void SetSongTier(int songId, int tier)
    {
        // Keeps only the best tier; an equal or lower tier is ignored, and nothing is saved here.
        if (tier > GetSongTier(songId))
            SetCount(data.songTier, songId, tier);
    }

    public void AddSongPlayCount(int songId)
    {
        // Neither count is saved here; the stored one waits for the next SaveData.
        SetCount(data.songPlayCount, songId, GetCount(data.songPlayCount, songId) + 1);
        sessionPlayCount++;
    }

    public void SetSongClear(int songId)
    {
        // Skips duplicates so GetClearSongCount counts distinct songs.
        if (!data.clearSongs.Contains(songId))
            data.clearSongs.Add(songId);
    }

    public int GetClearSongCount()
    {
        return data.clearSongs.Count;
    }

    public int GetSessionPlayCount()
    {
        return sessionPlayCount;
    }

    public bool IsFavoriteSong(int songId)
    {
        return data.favoriteSongs.Contains(songId);
    }

    public void SetFavoriteSong(int songId, bool isFavorite)
    {
        // Removing first keeps at most one entry per song, whether it is being set or cleared.
        data.favoriteSongs.Remove(songId);
        if (isFavorite)
            data.favoriteSongs.Add(songId);
        SaveData();
    }

    #endregion Song

    #region Daily

    public int GetDailySpinCount()
    {
        CheckDailyReset();
        return data.dailySpinCount;
    }

    public void AddDailySpinCount()
    {
        CheckDailyReset();
        data.dailySpinCount++;
        SaveData();
    }

    public bool CanViewPopupRewardAd()
    {
        CheckDailyReset();
        // True while fewer than 5 ads were viewed today, i.e. counts 0 to 4.
        return data.dailyRewardAdCount < dailyRewardAdMaxCount;
    }

    public void ViewDailyRewardAd()
    {
        CheckDailyReset();
        data.dailyRewardAdCount++;
        SaveData();
        // The button is refreshed after the count rises so it reflects the new daily total.
        MonoSingleton<UIManager>.Instance.SetJewelAdButton();
    }

    public int GetShareGameCount()
    {
        return data.shareGameCount;
    }

    #endregion Daily

    #region Purchase

    public void SetStarterPackFirstOpenTime()
    {
        // Records only the first open; later calls keep the original time.
        if (!string.IsNullOrEmpty(data.starterPackFirstOpenTime))
            return;

        data.starterPackFirstOpenTime = DateTime.Now.Ticks.ToString();
        SaveData();
    }

    public TimeSpan GetStarterPackRemainTime()
    {
        TimeSpan remainTime = MonoSingleton<GameDataManager>.Instance.starterPackRemainTime;
        if (string.IsNullOrEmpty(data.starterPackFirstOpenTime))
            return remainTime;

        // Configured time minus the time since the first open; it turns negative once that time
        // has passed, e.g. a 48h limit with 50h elapsed gives -2h.
        return remainTime - (DateTime.Now - new DateTime(long.Parse(data.starterPackFirstOpenTime)));
    }

    public void RemoveAds()
    {
        data.isRemoveAds = true;
        SaveData();
    }

    public bool IsRemoveAds()
    {
        return data.isRemoveAds;
    }

    public void AddPayCount()
    {
        data.payCount++;
        SaveData();
    }

    public void PurchaseInit()
    {
        UnityEngine.Purchasing.Product noAds = MonoSingleton<IAPManager>.Instance.GetProduct(StoreProductType.NoAds);
        // Only ever sets the ad removal flag from a store receipt; it never clears it.
        if (noAds != null && noAds.hasReceipt)
            RemoveAds();
    }

    public bool IsAlreadyReview()
    {
        return data.isAlreadyReview;
    }

    #endregion Purchase
}
