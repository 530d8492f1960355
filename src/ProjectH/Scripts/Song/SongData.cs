/// <summary>
/// Scroll list entry pairing a Song with its sheet metadata. The constructor copies each argument,
/// but an AD unlock is stored as Free with price 0 whatever price was passed, and the update
/// version string is converted to an int by GlobalSetting.StringToVersionNumber.
/// </summary>
public class SongData : ScrollData
{
    public Song song;

    public int id;
    public string infoKey;
    public Difficulty difficulty;
    public TagType tag;
    public UnlockType unlock;
    public int price;
    public int updateVersion;

    public SongData(Song song, int id, string infoKey, Difficulty difficulty, TagType tag, UnlockType unlock, int price, string updateVersionString)
    {
        this.song = song;
        this.id = id;
        this.infoKey = infoKey;
        this.difficulty = difficulty;
        this.tag = tag;
        this.unlock = unlock;
        this.price = price;
        if (unlock == UnlockType.AD)
        {
            this.unlock = UnlockType.Free;
            this.price = 0;
        }
        this.updateVersion = GlobalSetting.StringToVersionNumber(updateVersionString);
    }
}
