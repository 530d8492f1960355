/*
 * Asks LocalizingStringManager to set the font of the Text on this object, once at start.
 */
using UnityEngine;

public class LocalizingFont : MonoBehaviour
{
    void Start()
    {
        MonoSingleton<LocalizingStringManager>.Instance.SetFont(GetComponent<UnityEngine.UI.Text>());
    }

}
