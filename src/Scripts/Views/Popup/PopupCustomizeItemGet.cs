/*
 * Popup announcing a newly obtained customize item: SetData plays the unlock sound and shows the
 * item's sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupCustomizeItemGet : Popup
{
    [Header("PopupCustomizeItemGet")]
    [SerializeField]
    private Image imageTile;

    public void SetData(CustomizeItemData itemData)
    {
        MonoSingleton<SoundManager>.Instance.PlaySFX("mcpt_result_popup_unlock_tiles");
        imageTile.sprite = itemData.itemSprite;
    }
}
