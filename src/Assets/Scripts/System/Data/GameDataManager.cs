/*
 * Loads fixed game tables from sheet assets under Resources once, during Awake, and keeps them in
 * public dictionaries and arrays that the rest of the game reads. Song rows each pull a JSON chart
 * from Resources and parse it, and they take their display name from LocalizingStringManager, so
 * that singleton must be usable when this Awake runs. Customize items are split into one
 * dictionary per body part, and each part is seeded with a free item 0. The other methods look up
 * these tables or derive values from them, such as reward codes and present box drop chances.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using BandWagon.Supports;

public class GameDataManager : MonoSingleton<GameDataManager>
{
    //customizing
    public Dictionary<int, CustomizeItemData> customizeItemBottom = new Dictionary<int, CustomizeItemData>();
    public Dictionary<int, CustomizeItemData> customizeItemTop = new Dictionary<int, CustomizeItemData>();
    public Dictionary<int, CustomizeItemData> customizeItemHair = new Dictionary<int, CustomizeItemData>();
    public Dictionary<int, CustomizeItemData> customizeItemEye = new Dictionary<int, CustomizeItemData>();
    public Dictionary<int, CustomizeItemData> customizeItemLip = new Dictionary<int, CustomizeItemData>();

    //daily spin
    public DailySpinSheetData[] dailySpinData;

    //gameplay
    public Dictionary<int, SongData> songs = new Dictionary<int, SongData>();
    public PresentBoxDropSheetData[] presentBoxDropData;
    public PopularSongSheetData[] popularSongData;

    //gameplay: tile
    public Dictionary<int, TileData> tiles = new Dictionary<int, TileData>();
    public TileDataLink tileDataLink;

    //reward
    public Dictionary<RewardType, PresentBoxRewardSheetData> presentBoxRewards = new Dictionary<RewardType, PresentBoxRewardSheetData>();

    //Purchase
    public int customizeSlotOpenJewelCost = 200;

    //fixed ui
    public TimeSpan starterPackRemainTime = new TimeSpan(48, 0, 0);

    public override void Awake()
    {
        base.Awake();
        GetSongData();
        GetTileData();

        GetPresentBoxDropData();
        GetPresentBoxRewardData();
        GetPopularSongData();
        GetDailySpinData();
        GetCustomizeItemData();
    }

    private void GetCustomizeItemData()
    {
        // The default item 0 is added before the sheet rows are read. A sheet row with Id 0, or a
        // repeated id within one part, makes Dictionary.Add throw an ArgumentException.
        customizeItemBottom.Add(0, new CustomizeItemData(0, CustomizePart.ClothBottom, UnlockType.Free, 0, 0, -1));
        customizeItemTop.Add(0, new CustomizeItemData(0, CustomizePart.ClothTop, UnlockType.Free, 0, 0, -1));
        customizeItemHair.Add(0, new CustomizeItemData(0, CustomizePart.Hair, UnlockType.Free, 0, 0, -1));
        customizeItemEye.Add(0, new CustomizeItemData(0, CustomizePart.Eye, UnlockType.Free, 0, 0, -1));
        customizeItemLip.Add(0, new CustomizeItemData(0, CustomizePart.Lip, UnlockType.Free, 0, 0, -1));

        CustomizeItemSheet customizeItemSheet = Resources.Load<CustomizeItemSheet>("Sheets/CustomizeItemSheet");
        // Without the sheet, each part keeps only its default item 0.
        if (customizeItemSheet == null)
        {
            return;
        }

        for(int i = 0; i < customizeItemSheet.dataArray.Length; i++)
        {
            CustomizeItemData data = new CustomizeItemData(customizeItemSheet.dataArray[i].Id,
                customizeItemSheet.dataArray[i].CUSTOMIZEPART, customizeItemSheet.dataArray[i].UNLOCKTYPE,
                customizeItemSheet.dataArray[i].Price, customizeItemSheet.dataArray[i].Longtile, customizeItemSheet.dataArray[i].Sort);
            // A row whose part matches none of these five cases is built but not stored.
            switch (customizeItemSheet.dataArray[i].CUSTOMIZEPART)
            {
                case CustomizePart.ClothBottom:
                    customizeItemBottom.Add(data.id, data);
                    break;
                case CustomizePart.ClothTop:
                    customizeItemTop.Add(data.id, data);
                    break;
                case CustomizePart.Hair:
                    customizeItemHair.Add(data.id, data);
                    break;
                case CustomizePart.Eye:
                    customizeItemEye.Add(data.id, data);
                    break;
                case CustomizePart.Lip:
                    customizeItemLip.Add(data.id, data);
                    break;
            }
        }
    }

    /// <summary>
    /// The indexers throw KeyNotFoundException for an unknown id. Null is returned only for a part
    /// outside the five handled cases.
    /// </summary>
    public CustomizeItemData GetCustomizeItemData(int id, CustomizePart part)
    {
        switch (part)
        {
            case CustomizePart.ClothBottom:
                return customizeItemBottom[id];
            case CustomizePart.ClothTop:
                return customizeItemTop[id];
            case CustomizePart.Hair:
                return customizeItemHair[id];
            case CustomizePart.Eye:
                return customizeItemEye[id];
            case CustomizePart.Lip:
                return customizeItemLip[id];
        }
        return null;
    }

    private void GetDailySpinData()
    {
        DailySpinSheet sheet = Resources.Load<DailySpinSheet>("Sheets/DailySpinSheet");
        // The field refers to the sheet's own array instance, so changes to either are seen by
        // both.
        dailySpinData = sheet.dataArray;
    }

    private void GetPopularSongData()
    {
        PopularSongSheet sheet = Resources.Load<PopularSongSheet>("Sheets/PopularSongSheet");
        popularSongData = sheet.dataArray;
    }

    private void GetPresentBoxRewardData()
    {
        PresentBoxRewardSheet sheet = Resources.Load<PresentBoxRewardSheet>("Sheets/PresentBoxRewardSheet");
        for (int i = 0; i < sheet.dataArray.Length; i++)
        {
            // Each reward type may appear once, because a repeated type makes Add throw.
            presentBoxRewards.Add(sheet.dataArray[i].REWARDTYPE, sheet.dataArray[i]);
        }
    }

    private void GetPresentBoxDropData()
    {
        PresentBoxDropSheet sheet = Resources.Load<PresentBoxDropSheet>("Sheets/PresentBoxDropSheet");
        presentBoxDropData = sheet.dataArray;
    }

    private void GetTileData()
    {
        TileSheet sheet = Resources.Load<TileSheet>("Sheets/TileSheet");
        if (sheet == null)
        {
            return;
        }

        for (int i = 0; i < sheet.dataArray.Length; i++)
        {
            TileData item = new TileData(sheet.dataArray[i].ID, sheet.dataArray[i].UNLOCKTYPE, sheet.dataArray[i].Price, sheet.dataArray[i].TAGTYPE);
            // Tile ids must be unique across the sheet for the same reason.
            tiles.Add(item.id, item);
        }
    }

    private void GetSongData()
    {
        SongSheet sheet = Resources.Load<SongSheet>("Sheets/SongSheet");
        if (sheet == null)
        {
            return;
        }

        for (int i = 0; i < sheet.dataArray.Length; i++)
        {
            // Songjsonname names a TextAsset under JSON/. Rows whose chart is missing are skipped,
            // so songs can hold fewer entries than the sheet has rows.
            Song song = GetSong(sheet.dataArray[i].Songjsonname);
            if (song != null)
            {
                // The display name is looked up by the sheet row ID, not by the chart file name.
                string songName = MonoSingleton<LocalizingStringManager>.Instance.GetSongInfo(sheet.dataArray[i].ID);
                SongData item = new SongData(song, sheet.dataArray[i].ID, songName,
                    sheet.dataArray[i].DIFFICULTY, sheet.dataArray[i].TAGTYPE, sheet.dataArray[i].UNLOCKTYPE, sheet.dataArray[i].Price, sheet.dataArray[i].Updateversion);
                songs.Add(item.id, item);
            }
        }
    }

    public RewardInfo ConvertCustomizeItemReward(CustomizeItemData itemData, int amount)
    {
        // Part and id are packed into one int as part * 10000 + id. For example, a part with enum
        // value 2 and id 15 gives 20015. Decoding this relies on ids staying below 10000.
        return new RewardInfo(RewardType.TileCustomItem, amount, (int)itemData.part * 10000 + itemData.id);
    }

    private Song GetSong(string songName)
    {
        TextAsset textAsset = Resources.Load<TextAsset>("JSON/" + songName);
        if (textAsset != null)
        {
            return SongParser.ParseSong(textAsset.text);
        }
        return null;
    }

    public int GetPresentBoxProbability(Difficulty difficulty, int tier, bool isPlayedTier)
    {
        // The sheet's Type column tells rows apart: 1 for a tier already played, 0 otherwise.
        int presentBoxType = isPlayedTier ? 1 : 0;
        int tierIndex;
        // Tiers are bucketed as 0–2 → 0, 3–4 → 1, 5 → 2 and 6 or more → 3. For example, tier 4
        // gives index 1, and negative tiers fall into index 0.
        if (tier >= 6)
        {
            tierIndex = 3;
        }
        else if (tier >= 5)
        {
            tierIndex = 2;
        }
        else if (tier >= 3)
        {
            tierIndex = 1;
        }
        else
        {
            tierIndex = 0;
        }
        
        // The first row matching both difficulty and type is used. Its Dropprobability array needs
        // at least four entries for index 3.
        for (int i = 0; i < presentBoxDropData.Length; i++)
        {
            if (presentBoxDropData[i].DIFFICULTY == difficulty && presentBoxDropData[i].Type == presentBoxType)
            {
                return presentBoxDropData[i].Dropprobability[tierIndex];
            }
        }
        // A difficulty and type pair with no matching row yields a probability of 0.
        return 0;
    }
}
