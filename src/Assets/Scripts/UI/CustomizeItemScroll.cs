/*
 * Fills a scroll list with customization items for the tab whose toggle was turned on, and tells
 * the customize popup whether to show its color panel. The Body tab shows only the color panel and
 * empties the list. The other tabs list that category's items, with unlocked items first.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class CustomizeItemScroll : DynamicScroll<CustomizeItemData>
{
    [Header("CustomizeItemScroll")]
    [SerializeField] PopupCustomizeTile popupCustomizeTile;
    [SerializeField] CustomizeItemScrollItem customizeItemPrefab;
    [SerializeField] RectTransform willUpdateButton;

    customizeItemTapType currentTapType;

    protected override void Start()
    {
        base.Start();
    }

    public void ToggleValueChanged(Toggle change)
    {
        // Only a toggle turning on does anything, so the toggle being switched off in the same
        // group is ignored.
        if (change.isOn)
        {
            // The toggle's GameObject name must match a customizeItemTapType member name exactly,
            // or Enum.Parse throws.
            currentTapType = (customizeItemTapType)System.Enum.Parse(typeof(customizeItemTapType), change.name);
            MonoSingleton<SoundManager>.Instance.PlaySFX("mcpt_common_click");
            RefreshList(currentTapType);
        }
    }

    public int CustomizeItemSort(CustomizeItemData item1, CustomizeItemData item2)
    {
        if (item1.sortOrder > item2.sortOrder)
        {
            return 0;
        }
        else
        {
            return 1;
        }
    }

    public void RefreshList(customizeItemTapType tapType)
    {
        // Does nothing outside play mode.
        if (!Application.IsPlaying(this))
            return;

        List<CustomizeItemData> list = null;
        switch (tapType)
        {
            // Body leaves list null, so the list is cleared and SetScroll is never called.
            case customizeItemTapType.Body:
                popupCustomizeTile.ShowColorPanel(true);
                Clear();
                break;
            case customizeItemTapType.ClothBottom:
                popupCustomizeTile.ShowColorPanel(false);
                list = MonoSingleton<GameDataManager>.Instance.customizeItemBottom.Values.ToList();
                break;
            case customizeItemTapType.ClothTop:
                popupCustomizeTile.ShowColorPanel(false);
                list = MonoSingleton<GameDataManager>.Instance.customizeItemTop.Values.ToList();
                break;
            case customizeItemTapType.Hair:
                popupCustomizeTile.ShowColorPanel(false);
                list = MonoSingleton<GameDataManager>.Instance.customizeItemHair.Values.ToList();
                break;
            case customizeItemTapType.Eye:
                popupCustomizeTile.ShowColorPanel(false);
                list = MonoSingleton<GameDataManager>.Instance.customizeItemEye.Values.ToList();
                break;
            case customizeItemTapType.Lip:
                popupCustomizeTile.ShowColorPanel(false);
                list = MonoSingleton<GameDataManager>.Instance.customizeItemLip.Values.ToList();
                break;
        }

        if (list != null)
        {
            // In descending order true comes before false, and ties go to the lower sortOrder
            // first. Example: locked A (1), unlocked B (3) and unlocked C (2) are listed as C, B,
            // A.
            SetScroll(list.OrderByDescending((x) => x.IsUnlocked()).ThenBy((x) => x.sortOrder).ToList(), customizeItemPrefab, willUpdateButton);
        }
    }
}
