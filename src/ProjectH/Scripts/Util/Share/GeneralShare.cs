/*
 * Static sharing entry points taking a title and text, two also a Texture2D; the Android-named
 * pair are private, callable only inside this class.
 */
using UnityEngine;

public class GeneralShare
{
    public static void ShareText(string title, string text)
    {
    }

    public static void ShareImageWithText(string title, string text, Texture2D _textureShareImage)
    {
    }

    private static void ShareAndroidText(string title, string text)
    {
    }

    private static void ShareAndroidImageWithText(string path, string title, string text, Texture2D _textureShareImage)
    {
    }
}
