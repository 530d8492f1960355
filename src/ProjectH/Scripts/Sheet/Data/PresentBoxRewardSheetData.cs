/*
 * One present box reward row, shaped like PresentBoxItemSheetData except the RewardType field is
 * named rewardtype: a percentage plus easy, normal and hard int arrays.
 */
using GoogleSheet.Core.Type;
using System;
using UnityEngine;
[Serializable]
public class PresentBoxRewardSheetData
{
    [SerializeField]
    RewardType rewardtype;
    public RewardType REWARDTYPE { get => rewardtype; set => rewardtype = value; }

    [SerializeField]
    int percentage;
    public int Percentage { get => percentage; set => percentage = value; }

    /// <summary>
    /// Empty-array defaults keep these non-null until reassigned.
    /// </summary>
    [SerializeField]
    int[] easy = Array.Empty<int>();
    public int[] Easy { get => easy; set => easy = value; }

    [SerializeField]
    int[] normal = Array.Empty<int>();
    public int[] Normal { get => normal; set => normal = value; }

    [SerializeField]
    int[] hard = Array.Empty<int>();
    public int[] Hard { get => hard; set => hard = value; }
}
