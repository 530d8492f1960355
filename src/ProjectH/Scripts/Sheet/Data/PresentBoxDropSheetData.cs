/*
 * One present box drop row: a Difficulty, an int type and a dropprobability int array.
 */
using GoogleSheet.Core.Type;
using System;
using UnityEngine;

[Serializable]
public class PresentBoxDropSheetData
{
    [SerializeField]
    Difficulty difficulty;
    public Difficulty DIFFICULTY { get => difficulty; set => difficulty = value; }

    [SerializeField]
    int type;
    public int Type { get => type; set => type = value; }

    /// <summary>
    /// Initialized empty, so a fresh instance has a non-null array.
    /// </summary>
    [SerializeField]
    int[] dropprobability = Array.Empty<int>();
    public int[] Dropprobability { get => dropprobability; set => dropprobability = value; }
}
