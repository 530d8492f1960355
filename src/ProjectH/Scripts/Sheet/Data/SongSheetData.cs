/*
 * One song row: id, the song json name, Difficulty, TagType, UnlockType, price and an update
 * version, each a serialized private field with a read-write property.
 */
using GoogleSheet.Core.Type;
using System;
using UnityEngine;

[Serializable]
public class SongSheetData
{
    [SerializeField]
    int id;
    public int ID { get => id; set => id = value; }

    [SerializeField]
    string songjsonname;
    public string Songjsonname { get => songjsonname; set => songjsonname = value; }

    [SerializeField]
    Difficulty difficulty;
    public Difficulty DIFFICULTY { get => difficulty; set => difficulty = value; }

    [SerializeField]
    TagType tagtype;
    public TagType TAGTYPE { get => tagtype; set => tagtype = value; }

    [SerializeField]
    UnlockType unlocktype;
    public UnlockType UNLOCKTYPE { get => unlocktype; set => unlocktype = value; }

    [SerializeField]
    int price;
    public int Price { get => price; set => price = value; }

    /// <summary>
    /// Kept as text here; SongData's constructor turns such a string into an int through
    /// GlobalSetting.StringToVersionNumber.
    /// </summary>
    [SerializeField]
    string updateversion;
    public string Updateversion { get => updateversion; set => updateversion = value; }
}
