/*
 * Asset holding the localisation rows: each row has a key plus one string per language column, and
 * LocalizingStringManager loads it from Resources.
 */
using System;
using UnityEngine;

[CreateAssetMenu(menuName = "Excel2SO/LocalizingSheet")]
public class LocalizingSheet : ScriptableObject
{
  public LocalizingEntry[] dataArray;
}

[Serializable]
public class LocalizingEntry
{
  public string Key;
  public string Kr;
  public string En;
  public string Th;
  public string Vn;
  public string Id;
  public string Pt;
  public string Ko;
  public string Jp;
  public string Zhtw;
}
