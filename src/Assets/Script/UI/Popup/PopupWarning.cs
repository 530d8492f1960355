/*
 * Shows a localized warning by casting WarningMessageType to an index into warningMessage, so the
 * enum order must match the array order.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupWarning : Popup {

	[Header ("PopupWarning")]
	[SerializeField] private Text textWarning;

	private string[] warningMessage = {"Popup_Warning_Not_Enough_Jewel", "Popup_Warning_Cant_Select_Tile_Jewel", "Popup_Warning_Cant_Select_Tile_AD", "Popup_Warning_Cant_Select_Tile_Puzzle", "Popup_Warning_Cant_Select_Customize_Item" };

	public void SetData(WarningMessageType warningType)
    {
		MonoSingleton<LocalizingStringManager>.Instance.SetLangValue (textWarning, warningMessage [(int)warningType]);
	}
}
