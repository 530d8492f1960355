/*
 * Color swatch button. It tints itself with its color, sends that color to the customize popup
 * when chosen, and shows its selection mark only when given an equal color.
 */
using UnityEngine;
using UnityEngine.UI;

public class BodyColorButton : MonoBehaviour
{
    [SerializeField] Color color;
    [SerializeField] PopupCustomizeTile popupCustomizeTile;
    [SerializeField] Image selectImage;

    private void Start()
    {
        GetComponent<Image>().color = color;
    }

    public void SelectColor()
    {
        popupCustomizeTile.SetBodyColor(color);
    }

    public void SetSelectImage(Color color)
    {
        selectImage.enabled = this.color == color;
    }
}
