/*
 * After a package purchase, loads the package prefab named by the product id from
 * Resources/Prefabs/Packages and shows it; MoveTarget acts on the stored target.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class PopupPackageBuyComplete : Popup {
	private MoveTargetAfterBuyPackage moveTarget;

	[SerializeField] private Transform contentParent;




	public void SetData(Product product, MoveTargetAfterBuyPackage target) {
		moveTarget = target;
		// Earlier children are handed back to ObjectGenerator so only the new item stays shown.
		for (int i = 0; i < contentParent.childCount; i++) {
			MonoSingleton<ObjectGenerator>.Instance.UnActiveObject (contentParent.GetChild (i).gameObject);
		}
		GameObject packageItem = (GameObject)Resources.Load ("Prefabs/Packages/" + product.definition.id);
		MonoSingleton<ObjectGenerator>.Instance.GenerateObject (packageItem, contentParent);
	}

	public void MoveTarget() {
		MoveTargetAfterBuyPackage moveTarget = this.moveTarget;

		// Only Customize has an action; other targets do nothing.
		switch (moveTarget) {
		case MoveTargetAfterBuyPackage.Customize:
			MonoSingleton<PopupManager>.Instance.CloseAllPopup ();
			MonoSingleton<UIManager>.Instance.OpenCustomizePopup (OpenPopupCustomizeWhere.After_Purchase);
			break;
		}
	}
}
