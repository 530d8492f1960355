/*
 * Vertical list of the player's customized tiles, built from CustomTileSelectButton prefabs. Start
 * takes the tile list from PlayerDataManager, then RefreshList sets the bottom padding and
 * rebuilds the scroll. An extra bottom block is shown only when the player has a single tile with
 * no parts chosen.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CustomizeTileListScroll : DynamicScroll<CustomizedTileData>
{
    [Header("CustomizeTileListScroll")]
    [SerializeField]
    private CustomTileSelectButton customTileButtonPrefab;

    [SerializeField] private RectTransform bottomContent;

    private List<CustomizedTileData> customTileDataList;

    protected override void Awake()
    {
        base.Awake();
    }

    public void SetBottomPadding()
    {
        // Before Start has loaded the list there is nothing to check, so the padding is left as it
        // is.
        if (customTileDataList == null)
            return;

        // Example: one tile with all part ids at 0 and a bottomContent 200 units tall gives
        // padding_bottom 230. Two tiles, or one tile that has a part set, hide the block and leave
        // the padding at 30.
        bool showBottomContent = customTileDataList.Count == 1 && customTileDataList[0].IsCustomizeNothing();

        if (showBottomContent)
        {
            bottomContent.gameObject.SetActive(true);
            padding_bottom = 30 + bottomContent.rect.height;
        }
        else
        {
            bottomContent.gameObject.SetActive(false);
            padding_bottom = 30;
        }
    }
    protected override void Start()
    {
        base.Start();

        customTileDataList = MonoSingleton<PlayerDataManager>.Instance.GetCustomizedTileDatas();
        SetBottomPadding();
        RefreshList();
    }

    public void RefreshList()
    {
        SetBottomPadding();

        SetScroll(customTileDataList, customTileButtonPrefab, null);
    }
}
