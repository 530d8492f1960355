/*
 * One popular song row: weeks plus rank and rankfluctuation int arrays.
 */
using GoogleSheet.Core.Type;
using System;
using UnityEngine;

[Serializable]
public class PopularSongSheetData
{
    [SerializeField]
    int weeks;
    public int Weeks { get => weeks; set => weeks = value; }

    /// <summary>
    /// Starts as an empty array, so reads are non-null unless null is assigned.
    /// </summary>
    [SerializeField]
    int[] rank = Array.Empty<int>();
    public int[] Rank { get => rank; set => rank = value; }

    [SerializeField]
    int[] rankfluctuation = Array.Empty<int>();
    public int[] Rankfluctuation { get => rankfluctuation; set => rankfluctuation = value; }
}
