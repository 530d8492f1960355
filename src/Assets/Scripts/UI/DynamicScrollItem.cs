/*
 * Base for rows of a DynamicScroll: SetData records the row's index and owning scroll, and
 * subclasses override SetData (calling the base) and Refresh to draw their data.
 */
using UnityEngine;

public class DynamicScrollItem<T> : MonoBehaviour where T : ScrollData
{
    [System.NonSerialized] public int index;
    [System.NonSerialized] public DynamicScroll<T> parentScroll;

    public virtual void SetData(T newData, int index, DynamicScroll<T> parentScroll)
    {
        this.index = index;
        this.parentScroll = parentScroll;
    }

    public virtual void Refresh()
    {
    }
}
