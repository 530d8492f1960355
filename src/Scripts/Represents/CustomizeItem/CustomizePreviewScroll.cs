/*
 * Scroll of the player's customized tiles, shown as previews inside PopupCustomizeTile. Start
 * fills it from PlayerDataManager during play. Every snap to an item tells the popup to change its
 * selected tile, and GetSelectedIndex reports that index from the base scroll's snap state.
 */
using System.Collections.Generic;
using UnityEngine;

public class CustomizePreviewScroll : DynamicScroll<CustomizedTileData>
{
    [Header("CustomizePreviewScroll")]
    [SerializeField]
    private PopupCustomizeTile popupCustomizeTile;

    [SerializeField]
    private CustomizePreviewTile previewTilePrefab;

    [SerializeField]
    private RectTransform addCustomizeTileSlotButton;

    public void SetPreviewTile(List<CustomizedTileData> tileData)
    {
        // The IsPlaying check keeps the scroll from being built when the component runs outside
        // play mode; the add-slot button is passed in as an extra element of the scroll.
        if (Application.IsPlaying(this))
        {
            SetScroll(MonoSingleton<PlayerDataManager>.Instance.GetCustomizedTileDatas(), previewTilePrefab, addCustomizeTileSlotButton);
        }

    }

    public int GetSelectedIndex()
    {
        return snapSelectItem;
    }

    protected override void SnapItem()
    {
        base.SnapItem();
        popupCustomizeTile.ChangeSelectedTile();
    }

    protected override void Start()
    {
        base.Start();

        if (Application.IsPlaying(this))
        {
            SetPreviewTile(MonoSingleton<PlayerDataManager>.Instance.GetCustomizedTileDatas());
        }
            
    }

}
