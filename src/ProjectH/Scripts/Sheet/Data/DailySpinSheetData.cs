/*
 * Holds one daily spin row: spin type, spin number, a RewardType, prob and a reward amount, each a
 * serialized private field with a read-write property.
 */
using GoogleSheet.Core.Type;
using System;
using UnityEngine;

[Serializable]
public class DailySpinSheetData
{
    [SerializeField]
    int spintype;
    public int Spintype { get => spintype; set => spintype = value; }

    [SerializeField]
    int spinno;
    public int Spinno { get => spinno; set => spinno = value; }

    [SerializeField]
    RewardType rewardtype;
    public RewardType REWARDTYPE { get => rewardtype; set => rewardtype = value; }

    /// <summary>
    /// Stored as a float, so fractional values from the sheet are kept.
    /// </summary>
    [SerializeField]
    float prob;
    public float Prob { get => prob; set => prob = value; }

    [SerializeField]
    int rewardamount;
    public int Rewardamount { get => rewardamount; set => rewardamount = value; }
}
