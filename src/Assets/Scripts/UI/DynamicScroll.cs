/*
 * Lays out a vertical list by spawning one pooled item per data entry, top to bottom, with an
 * optional extra item after the last. SetScroll first clears the previous items back to
 * ObjectGenerator, then stacks the new ones and sizes content to fit. Items can be refreshed,
 * fetched or scrolled to by index. Index Count refers to the extra item, and snapSelectItem
 * remembers the last index moved to.
 */
using System.Collections.Generic;
using UnityEngine;

public class DynamicScroll<T> : MonoBehaviour where T : ScrollData
{
    [Header("DynamicScroll")]
    [SerializeField] protected RectTransform content;
    public float padding_top = 0;
    public float padding_bottom = 30;
    public float spacing = 10;

    protected int snapSelectItem = 0;
    protected List<DynamicScrollItem<T>> scrollItems = new List<DynamicScrollItem<T>>();
    private RectTransform extraItem;

    protected virtual void Awake()
    {
    }

    protected virtual void Start()
    {
    }

    public void SetScroll(List<T> list, DynamicScrollItem<T> itemPrefab, RectTransform extraPrefab)
    {
        Clear();
        if (list == null)
            return;

        // y is a downward offset from the content top. With padding_top 0, item heights 100 and
        // spacing 10, items sit at 0, 110 and 220, y ends at 330 and content height is 360.
        float y = padding_top;
        for (int i = 0; i < list.Count; i++)
        {
            DynamicScrollItem<T> item = MonoSingleton<ObjectGenerator>.Instance.GenerateObject(itemPrefab.gameObject, content).GetComponent<DynamicScrollItem<T>>();
            y = PlaceItem((RectTransform)item.transform, y);
            scrollItems.Add(item);
            // SetData runs after the item is placed and added, so the index it receives matches
            // its position in scrollItems.
            item.SetData(list[i], i, this);
        }

        if (extraPrefab != null)
        {
            extraItem = MonoSingleton<ObjectGenerator>.Instance.GenerateObject(extraPrefab.gameObject, content).GetComponent<RectTransform>();
            y = PlaceItem(extraItem, y);
        }

        content.sizeDelta = new Vector2(content.sizeDelta.x, y + padding_bottom);
        // The upper bound is list.Count, not Count − 1, so the extra item's index stays valid.
        snapSelectItem = Mathf.Clamp(snapSelectItem, 0, list.Count);
    }

    private float PlaceItem(RectTransform itemRT, float y)
    {
        // Top-stretched anchors and a top pivot make anchoredPosition.y = -y place the item's top
        // edge y below the content top.
        itemRT.anchorMin = new Vector2(0f, 1f);
        itemRT.anchorMax = new Vector2(1f, 1f);
        itemRT.pivot = new Vector2(0.5f, 1f);
        itemRT.anchoredPosition = new Vector2(0f, -y);
        return y + itemRT.sizeDelta.y + spacing;
    }

    public void Clear()
    {
        for (int i = 0; i < scrollItems.Count; i++)
            MonoSingleton<ObjectGenerator>.Instance.UnActiveObject(scrollItems[i].gameObject);
        scrollItems.Clear();

        if (extraItem != null)
            MonoSingleton<ObjectGenerator>.Instance.UnActiveObject(extraItem.gameObject);
        extraItem = null;
    }

    public void RefreshAllItem()
    {
        for (int i = 0; i < scrollItems.Count; i++)
            scrollItems[i].Refresh();
    }

    public void RefreshItem(int index)
    {
        if (index >= 0 && index < scrollItems.Count)
            scrollItems[index].Refresh();
    }

    public DynamicScrollItem<T> GetScrollItemByIndex(int index)
    {
        if (index < 0 || index >= scrollItems.Count)
            return null;
        return scrollItems[index];
    }

    public void MoveScrollByIndex(int index, bool isAnimation = true)
    {
        // index == scrollItems.Count is allowed and targets extraItem; with no extra item it still
        // sets snapSelectItem and snaps without moving.
        if (index < 0 || index > scrollItems.Count)
            return;

        snapSelectItem = index;
        RectTransform target = index < scrollItems.Count ? (RectTransform)scrollItems[index].transform : extraItem;
        if (target != null)
            content.anchoredPosition = new Vector2(content.anchoredPosition.x, -target.anchoredPosition.y - padding_top);
        SnapItem();
    }

    /// <summary>
    /// The base snap only refreshes all items; subclasses may override it.
    /// </summary>
    protected virtual void SnapItem()
    {
        RefreshAllItem();
    }
}
