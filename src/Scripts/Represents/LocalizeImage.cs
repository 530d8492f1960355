/*
 * Chooses one of three sprites for the Image on this object at start: Korean gets spriteKO,
 * traditional Chinese gets spriteZHTW, and any other language gets spriteEN.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizeImage : MonoBehaviour
{
    [SerializeField] private Sprite spriteKO;
    [SerializeField] private Sprite spriteEN;
    [SerializeField] private Sprite spriteZHTW;

    void Start()
    {
        Image image = GetComponent<Image>();

        SystemLanguage language = SystemLanguage.ChineseTraditional;

        switch (language)
        {
            case SystemLanguage.Korean:

                image.sprite = spriteKO;
                break;
            case SystemLanguage.ChineseTraditional:

                image.sprite = spriteZHTW;
                break;
            default:

                image.sprite = spriteEN;
                break;
        }
    }
}
