/*
 * Scroll item for one regular tile. Each Refresh shows the icon, localized name, lock state and
 * selected mark, read from TileData and PlayerDataManager. Clicking an unlocked tile selects it. A
 * locked tile opens a popup chosen by its unlock type: the buy popup for jewel tiles and a warning
 * for the others.
 */
using UnityEngine;
using UnityEngine.UI;

public class TileListItem : DynamicScrollItem<TileData>
{
    private TileData tileData;

    [SerializeField] private TileIcon tileIcon;
    [SerializeField] private Text textTileName;
    [SerializeField] private LockUI lockUI;
    [SerializeField] private GameObject selectedMark;

    public override void SetData(TileData newData, int index, DynamicScroll<TileData> parentScroll)
    {
        base.SetData(newData, index, parentScroll);
        tileData = newData;

        Refresh();
    }

    public override void Refresh()
    {
        if (tileData == null)
            return;

        tileIcon.SetIcon(tileData);
        MonoSingleton<LocalizingStringManager>.Instance.SetTextString(textTileName, tileData.GetTileName());
        lockUI.SetLockUI(tileData.unlock, MonoSingleton<PlayerDataManager>.Instance.GetTileCollect(tileData.id), tileData.price);
        // Selection here is compared by tile id, whereas custom slots compare by list index.
        selectedMark.SetActive(MonoSingleton<PlayerDataManager>.Instance.GetSelectedTileID() == tileData.id);
    }

    public void OnClick()
    {
        MonoSingleton<SoundManager>.Instance.PlaySFX("mcpt_common_click");

        if (MonoSingleton<PlayerDataManager>.Instance.IsUnlockedTile(tileData.id))
        {
            MonoSingleton<PlayerDataManager>.Instance.SelectTile(tileData.id);
            return;
        }

        // Free and Purchase fall into the default branch and show the jewel warning.
        switch (tileData.unlock)
        {
            case UnlockType.Jewel:
                (MonoSingleton<PopupManager>.Instance.Open(PopupType.PopupTileBuy) as PopupTileBuy).SetData(tileData);
                break;
            case UnlockType.AD:
                (MonoSingleton<PopupManager>.Instance.Open(PopupType.PopupWarning) as PopupWarning).SetData(WarningMessageType.Cant_Select_Tile_AD);
                break;
            case UnlockType.Puzzle:
                (MonoSingleton<PopupManager>.Instance.Open(PopupType.PopupWarning) as PopupWarning).SetData(WarningMessageType.Cant_Select_Tile_Puzzle);
                break;
            default:
                (MonoSingleton<PopupManager>.Instance.Open(PopupType.PopupWarning) as PopupWarning).SetData(WarningMessageType.Cant_Select_Tile_Jewel);
                break;
        }
    }
}
