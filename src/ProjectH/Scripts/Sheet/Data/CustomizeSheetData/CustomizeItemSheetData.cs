/*
 * Holds one customize item row: id, CustomizePart, UnlockType, price, longtile and sort, each a
 * Unity-serialized private field behind a public read-write property.
 */
using GoogleSheet.Core.Type;
using System;
using UnityEngine;

[Serializable]
public class CustomizeItemSheetData
{
    /// <summary>
    /// SerializeField lets Unity store the private field, while other code goes through the
    /// property beside it.
    /// </summary>
    [SerializeField]
    int id;
    public int Id { get => id; set => id = value; }

    [SerializeField]
    CustomizePart customizepart;
    public CustomizePart CUSTOMIZEPART { get => customizepart; set => customizepart = value; }

    [SerializeField]
    UnlockType unlocktype;
    public UnlockType UNLOCKTYPE { get => unlocktype; set => unlocktype = value; }

    [SerializeField]
    int price;
    public int Price { get => price; set => price = value; }

    [SerializeField]
    int longtile;
    public int Longtile { get => longtile; set => longtile = value; }

    [SerializeField]
    int sort;
    public int Sort { get => sort; set => sort = value; }
}
