/*
 * Copies a TileData's normal sprite and shadow color onto the two images; it must be called again
 * to show a different tile.
 */
using UnityEngine;
using UnityEngine.UI;

public class TileIcon : MonoBehaviour
{
    [SerializeField] private Image imageTile;
    [SerializeField] private Image imageShadow;

    public void SetIcon(TileData tileData)
    {
        imageTile.sprite = tileData.spriteNormal;
        imageShadow.color = tileData.colorShadow;
    }
}
