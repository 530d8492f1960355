/// <summary>
/// Shared enums for difficulty, tags, unlock and reward kinds, customization parts and tabs, tile
/// generation and tile types, modes, scenes, loading screens, jewel earn and spend sources, store
/// products, purchase placements and ad placements.
/// </summary>
public enum Difficulty
{
    Easy,
    Normal,
    Hard,
}

public enum TagType
{
    None,
    New,
    Hot,
}

public enum UnlockType
{
    Free,
    Jewel,
    AD,
    Puzzle,
    Purchase,
}

public enum RewardType
{
    Jewel,
    TilePiece,
    TileCustomItem,
}

public enum CustomizePart
{
    ClothBottom,
    ClothTop,
    Hair,
    Eye,
    Lip,
}

/// <summary>
/// Same order as CustomizePart with Body added at 0, so each tab value is one more than the
/// matching part's value: Hair is 3 here and 2 in CustomizePart.
/// </summary>
public enum customizeItemTapType
{
    Body,
    ClothBottom,
    ClothTop,
    Hair,
    Eye,
    Lip,
}

/// <summary>
/// GameBoardManager makes tiles for Normal, Long and their Double and Big forms; None and Single
/// add nothing there.
/// </summary>
public enum TileGenerateType
{
    None,
    Single,
    Normal,
    Long,
    Normal_Double,
    Long_Double,
    Normal_Big,
    Long_Big,
}

/// <summary>
/// Start, NormalBig and LongBig tiles are two columns wide in GameBoardManager's hit lookup, and
/// the other types are one column wide.
/// </summary>
public enum TileType
{
    Start,
    ReStart,
    Normal,
    NormalBig,
    Long,
    LongBig,
    Bonus,
    PresentBox,
}

public enum ModeType
{
    Star,
    Crown,
}

public enum SceneType
{
    Lobby,
    InGame,
    TestSong,
}

public enum LoadingType
{
    Black,
    ScreenShot,
    JewelShortage,
    SongShortage,
    Fade_Default,
    Fade_Title,
    Fade_Try_Other,
    Tutorial_Game_Play,
}

public enum OpenPopupCustomizeWhere
{
    Lobby,
    TILE_TAP,
    After_Purchase,
}

public enum EarnedBy
{
    BonusTile,
    DailySpin,
    Purchase,
    Share,
    UseJewel,
    AD,
    PresentBox,
    GameResult,
}

public enum ConsumedBy
{
    CustomizeItem,
    CustomizeTileSlot,
    Tile,
    Song,
    Continue,
}

/// <summary>
/// PopupIAPShop maps NoAds through Jewel04 to its product buttons by position, and sends the three
/// summer sets to its package scroll.
/// </summary>
public enum StoreProductType
{
    NoAds,
    Jewel01,
    Jewel02,
    Jewel03,
    Jewel04,
    HairSetSummer,
    TopSetSummer,
    BottomSetSummer,
    StarterPackage,
    PackSongs01,
    PackPuzzles01,
}

public enum PurchasePlacement
{
    ETC,
    Shop,
    CustomParts,
}

public enum MoveTargetAfterBuyPackage
{
    None,
    Customize,
}

public enum AdPlacement
{
    Bonus_Jewel,
    Lobby_Jewel,
    Daily_Spin,
    Custom_Parts,
    Continue,
}

public enum InterstitialADPlcacement
{
    Result,
    LobbyTap,
    CustomToLobby,
}
