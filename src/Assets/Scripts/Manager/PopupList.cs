/*
 * Loads a popup prefab from Resources by its type's name.
 */
using UnityEngine;

public class PopupList : MonoSingleton<PopupList>
{
    public GameObject GetPopup(PopupType type)
    {
        return Resources.Load<GameObject>("Prefabs/Popup/" + type.ToString());
    }
}
