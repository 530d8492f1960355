/*
 * Shows how a locked item can be unlocked: a price, a progress count or a go-to-shop label, plus
 * an icon for the unlock type. The whole object hides itself for free items, or when the collected
 * value has reached the price.
 */
using UnityEngine;
using UnityEngine.UI;

public class LockUI : MonoBehaviour
{
    [SerializeField]
    private Text textPrice;

    [SerializeField]
    private Image imageLockType;

    [SerializeField]
    private Image imageBackground;

    public void SetLockUI(UnlockType unlock, int value, int price)
    {
        // Example: an AD item that needs 3 views and has 3 collected is hidden; with 1 collected
        // it shows "1 / 3".
        if (unlock == UnlockType.Free || value >= price)
        {
            gameObject.SetActive(false);
            return;
        }
        else
        {
            gameObject.SetActive(true);
        }

        switch (unlock)
        {
            case UnlockType.Jewel:
                textPrice.text = price.ToString();
                break;
            case UnlockType.Puzzle:
                textPrice.text = string.Format("{0} / {1}", value, price);
                break;
            case UnlockType.AD:
                textPrice.text = string.Format("{0} / {1}", value, price);
                break;
            case UnlockType.Purchase:
                MonoSingleton<LocalizingStringManager>.Instance.SetLangValue(textPrice, "LockUI_Go_To_Shop");
                break;
        }

        // The icon is picked by the unlock type's enum value, so unlockImage needs an entry for
        // every type that reaches this line. SetNativeSize then resizes the Image to fit the
        // sprite.
        imageLockType.sprite = MonoSingleton<UIManager>.Instance.UISpriteLink.unlockImage[(int)unlock];
        imageLockType.SetNativeSize();
    }
}
