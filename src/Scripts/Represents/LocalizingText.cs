/*
 * Fills the attached Text with the localized string for key at start. Localizing can be called
 * again later to reapply the string.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class LocalizingText : MonoBehaviour
{
    private Text localizingText;

    public string key;

    void Awake()
    {
        // Cached in Awake so the Text is ready before Start or any outside call to Localizing.
        localizingText = GetComponent<Text>();
    }
    void Start()
    {
        Localizing();
    }

    public void Localizing()
    {
        MonoSingleton<LocalizingStringManager>.Instance.SetLangValue(localizingText, key);
    }
}
