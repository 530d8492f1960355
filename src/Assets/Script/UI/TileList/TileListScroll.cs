/*
 * At Start, fills the scroll once with every tile in GameDataManager's tile table, in the
 * dictionary's enumeration order, using one item prefab.
 */
using System.Collections.Generic;
using UnityEngine;

public class TileListScroll : DynamicScroll<TileData>
{
    [Header("TileListScroll")]
    [SerializeField] private TileListItem tileItemPrefab;

    protected override void Start()
    {
        base.Start();
        SetScroll(new List<TileData>(MonoSingleton<GameDataManager>.Instance.tiles.Values), tileItemPrefab, null);
    }
}
