/// <summary>
/// Holds a mode's starting BPM and per-step BPM change in ppq, computed by integer division: 100 to
/// 160 over 4 steps gives 15, remainders drop, and a bpmStepCount of 0 throws
/// DivideByZeroException.
/// </summary>
public class GameMode
{
    public ModeType type;
    public int bpm;
    public int ppq;
    public int songPlayCount;

    public GameMode(ModeType type, int firstBPM, int lastBPM, int bpmStepCount, int songPlayCount)
    {
        this.type = type;
        this.bpm = firstBPM;
        this.ppq = (lastBPM - firstBPM) / bpmStepCount;
        this.songPlayCount = songPlayCount;
    }
}
