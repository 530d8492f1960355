/*
 * Shows a newly unlocked tile's sprite and plays the unlock sound when its data is set.
 */
using UnityEngine;


public class PopupTileGet : Popup {

    [Header ("PopupTileGet")]
    [SerializeField] private UnityEngine.UI.Image imageTile;

    public void SetData(TileData tileData)
    {
        MonoSingleton<SoundManager>.Instance.PlaySFX("mcpt_result_popup_unlock_tiles");
        imageTile.sprite = tileData.spriteNormal;
    }

    public override void OnPopupClose()
    {
        base.OnPopupClose ();
    }
}
