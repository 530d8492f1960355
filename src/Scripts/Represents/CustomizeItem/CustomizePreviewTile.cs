/*
 * Shows one customized tile in the preview scroll by handing its data to a CustomizeTileUI, and on
 * tap asks the open PopupCustomizeTile to select the tile at this item's scroll index.
 */
using UnityEngine;
using UnityEngine.UI;

public class CustomizePreviewTile : DynamicScrollItem<CustomizedTileData>
{
    private CustomizedTileData customizeData;

    [SerializeField]
    private CustomizeTileUI customizeTileUI;

    public override void SetData(CustomizedTileData newData, int index, DynamicScroll<CustomizedTileData> parentScroll)
    {
        base.SetData(newData, index, parentScroll);
        customizeData = newData;

        Refresh();
    }

    public override void Refresh()
    {
        // Nothing is drawn until SetData has supplied data.
        if (customizeData == null)
            return;

        customizeTileUI.SetData(customizeData);
    }

    public void OnClick()
    {
        PopupCustomizeTile popupCustomizeTile = MonoSingleton<PopupManager>.Instance.GetCurrentPopup() as PopupCustomizeTile;
        if (popupCustomizeTile)
        {
            popupCustomizeTile.SelectTileByIndex(index);
        }
    }

}
