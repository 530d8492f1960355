/*
 * Holds one localization row: a key plus one string per language column (en, ko, jp, zhtw, vn, id,
 * pt, th), all serialized private fields with read-write properties.
 */
using GoogleSheet.Core.Type;
using System;
using UnityEngine;

[Serializable]
public class LocalizingSheetData
{
    /// <summary>
    /// These strings have no initializer, so an instance built in code holds null in each until it
    /// is assigned or deserialized.
    /// </summary>
    [SerializeField]
    string key;
    public string Key { get => key; set => key = value; }

    [SerializeField]
    string en;
    public string En { get => en; set => en = value; }

    [SerializeField]
    string ko;
    public string Ko { get => ko; set => ko = value; }

    [SerializeField]
    string jp;
    public string Jp { get => jp; set => jp = value; }

    [SerializeField]
    string zhtw;
    public string Zhtw { get => zhtw; set => zhtw = value; }

    [SerializeField]
    string vn;
    public string Vn { get => vn; set => vn = value; }

    [SerializeField]
    string id;
    public string Id { get => id; set => id = value; }

    [SerializeField]
    string pt;
    public string Pt { get => pt; set => pt = value; }

    [SerializeField]
    string th;
    public string Th { get => th; set => th = value; }
}
