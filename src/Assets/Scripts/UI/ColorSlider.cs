/*
 * Maps a color to three sliders and back. Alpha is not kept, so GetColor always returns full
 * opacity, and the sliders need a 0 to 1 range to match color channels.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorSlider : MonoBehaviour
{
    [SerializeField] Slider sliderRed;
    [SerializeField] Slider sliderGreen;
    [SerializeField] Slider sliderBlue;

    public void SetColorSlider(Color color)
    {
        sliderRed.value = color.r;
        sliderGreen.value = color.g;
        sliderBlue.value = color.b;
    }
    public Color GetColor()
    {
        return new Color(sliderRed.value, sliderGreen.value, sliderBlue.value);
    }
}
