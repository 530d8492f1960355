/*
 * Singleton backdrop image that takes its tint from a popup and forwards clicks to
 * PopupManager.CloseByBackBlock.
 */
using UnityEngine.UI;

public class BackBlocking : MonoSingleton<BackBlocking>
{
    Image image;

    public override void Awake()
    {
        base.Awake();

        image = GetComponent<Image>();
    }

    public void SetBackBlock(Popup popup)
    {
        image.color = popup.colorBackBlock;
    }

    public void OnClickBackBlock()
    {
        PopupManager.Instance.CloseByBackBlock();
    }
}
