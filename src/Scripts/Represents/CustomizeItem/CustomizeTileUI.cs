/*
 * Draws a customized tile as stacked images: the body tinted with the tile's color, plus one
 * sprite each for top, bottom, hair, eye and lip. The sprites are taken from GameDataManager's
 * item tables by the ids stored in CustomizedTileData.
 */
using UnityEngine;
using UnityEngine.UI;

public class CustomizeTileUI : MonoBehaviour
{
    [SerializeField]
    private Image imageBody;

    [SerializeField]
    private Image imageBottom;

    [SerializeField]
    private Image imageTop;

    [SerializeField]
    private Image imageHair;

    [SerializeField]
    private Image imageEye;

    [SerializeField]
    private Image imageLip;

    public void SetData(CustomizedTileData customizeData)
    {
        imageBody.color = customizeData.bodyColor;

        // An id of 0 hides that layer, but its sprite is still read from entry 0 of the table. So
        // each table needs an entry at index 0, and every stored id must be within its table's
        // range.
        imageTop.enabled = customizeData.clothTop != 0;
        imageTop.sprite = MonoSingleton<GameDataManager>.Instance.customizeItemTop[customizeData.clothTop].itemSprite;

        imageBottom.enabled = customizeData.clothBottom != 0;
        imageBottom.sprite = MonoSingleton<GameDataManager>.Instance.customizeItemBottom[customizeData.clothBottom].itemSprite;

        imageHair.enabled = customizeData.hair != 0;
        imageHair.sprite = MonoSingleton<GameDataManager>.Instance.customizeItemHair[customizeData.hair].itemSprite;

        imageEye.enabled = customizeData.eye != 0;
        imageEye.sprite = MonoSingleton<GameDataManager>.Instance.customizeItemEye[customizeData.eye].itemSprite;

        imageLip.enabled = customizeData.lip != 0;
        imageLip.sprite = MonoSingleton<GameDataManager>.Instance.customizeItemLip[customizeData.lip].itemSprite;
    }
    
}
