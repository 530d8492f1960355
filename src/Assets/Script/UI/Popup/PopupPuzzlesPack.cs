/*
 * Holds a completed purchase until the next Update, which processes it, closes the popup and
 * clears it so it is processed only once.
 */
using UnityEngine.Purchasing;

public class PopupPuzzlesPack : Popup {
    private Product resultProduct;
    public void PurchaseComplete(Product product)
    {
        resultProduct = product;
    }

    private void Update()
    {
        if (resultProduct != null)
        {
            MonoSingleton<IAPManager>.Instance.PurchaseProcess(resultProduct);
            OnPopupClose();
            resultProduct = null;
        }
    }

}
