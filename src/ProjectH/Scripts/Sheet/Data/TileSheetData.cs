/*
 * One tile row: id, TagType, UnlockType and price, the same unlock and price pair that song and
 * customize item rows carry, each behind a read-write property.
 */
using GoogleSheet.Core.Type;
using System;
using UnityEngine;

[Serializable]
public class TileSheetData
{
    [SerializeField]
    int id;
    public int ID { get => id; set => id = value; }

    [SerializeField]
    TagType tagtype;
    public TagType TAGTYPE { get => tagtype; set => tagtype = value; }

    [SerializeField]
    UnlockType unlocktype;
    public UnlockType UNLOCKTYPE { get => unlocktype; set => unlocktype = value; }

    [SerializeField]
    int price;
    public int Price { get => price; set => price = value; }
}
