/// <summary>
/// Small data holders: a reward of some kind and amount with an extra id that defaults to -1, an
/// empty ScrollData base class, tier sizes where the maximum tier is twice the step size (6), and a
/// logging wrapper.
/// </summary>
public class RewardInfo
{
    public RewardType reward;
    public int amount;
    public int extraID;

    public RewardInfo(RewardType reward, int amount, int extraID = -1)
    {
        this.reward = reward;
        this.amount = amount;
        this.extraID = extraID;
    }
}

public class ScrollData
{
}

public static class TierInfo
{
    /// <summary>
    /// GameBoardManager places at most this many present boxes per play, numbering their tiers from
    /// songPlayCount times this size.
    /// </summary>
    public static readonly int oneStepTierSize = 3;

    public static int GetMaxTier()
    {
        return oneStepTierSize * 2;
    }
}

public class DebugX
{
    public static void Log(string message)
    {
        UnityEngine.Debug.Log(message);
    }
}
