/*
 * One present box item row: a RewardType, a percentage, and separate easy, normal and hard int
 * arrays, each a serialized field with a read-write property.
 */
using GoogleSheet.Core.Type;
using System;
using UnityEngine;

[Serializable]
public class PresentBoxItemSheetData
{
    [SerializeField]
    RewardType reward;
    public RewardType REWARD { get => reward; set => reward = value; }

    [SerializeField]
    int percentage;
    public int Percentage { get => percentage; set => percentage = value; }

    /// <summary>
    /// Each array starts empty rather than null, so length checks work on an instance built in
    /// code.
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
