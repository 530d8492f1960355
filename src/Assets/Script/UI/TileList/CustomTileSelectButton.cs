/*
 * Scroll item for one customized tile slot. It draws the tile preview and localized name, and
 * marks the slot selected when the player's selected tile id equals customizeTileIdStart plus the
 * item's index. Clicking selects that id, so custom slot ids follow list position, not the data.
 */
using UnityEngine;
using UnityEngine.UI;

public class CustomTileSelectButton : DynamicScrollItem<CustomizedTileData>
{
    private CustomizedTileData customizedTileData;

    [SerializeField] private CustomizeTileUI customizeTileUI;
    [SerializeField] private Text textTileName;
    [SerializeField] private GameObject selectedMark;

    public override void SetData(CustomizedTileData newData, int index, DynamicScroll<CustomizedTileData> parentScroll)
    {
        base.SetData(newData, index, parentScroll);
        customizedTileData = newData;

        Refresh();
    }

    public override void Refresh()
    {
        if (customizedTileData == null)
            return;

        customizeTileUI.SetData(customizedTileData);
        MonoSingleton<LocalizingStringManager>.Instance.SetTextString(textTileName, customizedTileData.tileName);
        selectedMark.SetActive(MonoSingleton<PlayerDataManager>.Instance.GetSelectedTileID() == PlayerDataManager.customizeTileIdStart + index);
    }

    public void OnClick()
    {
        MonoSingleton<SoundManager>.Instance.PlaySFX("mcpt_common_click");
        MonoSingleton<PlayerDataManager>.Instance.SelectTile(PlayerDataManager.customizeTileIdStart + index);
    }
}
