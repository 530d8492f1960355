/*
 * Keeps open popups on a stack, builds them from prefabs through the object pool and returns them
 * to the pool on close. Open hides the current top unless the new popup may overlap it, then
 * pushes the new popup and shows it. Close pops the top and, if that popup had hidden the one
 * below, shows that one again. After every push or pop the back-block panel is updated to match
 * the new top, or hidden when the stack is empty.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PopupManager : MonoSingleton<PopupManager>
{
    Stack<Popup> openedPopupList = new Stack<Popup>();

    [SerializeField]
    DynamicCanvasScaler canvasScaler;
    [SerializeField]
    Transform popupParent; // 픽업들의 부모
    [SerializeField]
    Transform backBlockPanel; // 백블로킹 패널
    Material backBlockMaterial;

    public override void Awake()
    {
        base.Awake();

        backBlockMaterial = backBlockPanel.GetComponent<Image>().material;
    }

    public Popup Open(PopupType type, System.Action closeEvent = null)
    {
        SceneControlManager.Instance.currentScene.SetCurrencyLayer();

        GameObject popupPrefab = PopupList.Instance.GetPopup(type);
        Popup popup = ObjectGenerator.Instance.GenerateObject(popupPrefab, popupParent).GetComponent<Popup>();

        popup.type = type;
        popup.closeEvent = closeEvent;

        // Resets a pooled popup's size to its prefab's size, whatever it was when the popup was
        // returned.
        popup.GetComponent<RectTransform>().sizeDelta = popupPrefab.transform.GetComponent<RectTransform>().sizeDelta;

        if (popup.canOverlapPopup == false && openedPopupList.Count > 0)
            openedPopupList.Peek().gameObject.SetActive(false);

        openedPopupList.Push(popup);

        SetBackBlockBlur();

        popup.OnPopupShow();
        popup.PlayOpenAnimation();

        if (popup.isPlayOpenSound)
            SoundManager.Instance.PlaySFX("mcpt_common_click");

        return popup;
    }

    public void CloseAllPopup()
    {
        while (openedPopupList.Count > 0)
            Close();
    }

    public void Close()
    {
        if (openedPopupList.Count == 0)
            return;
        SceneControlManager.Instance.currentScene.SetCurrencyLayer();
        Popup popup = openedPopupList.Pop();

        if (openedPopupList.Count > 0)
        {
            // Only a non-overlapping popup hid the one below when it opened, so only then is that
            // one reactivated and re-animated. The new top is notified either way.
            if (popup.canOverlapPopup == false)
            {
                GetCurrentPopup().gameObject.SetActive(true);
                GetCurrentPopup().PlayOpenAnimation();
            }

            GetCurrentPopup().OnPopupShow();
        }

        ObjectGenerator.Instance.UnActiveObject(popup.gameObject);

        if (popup.isPlayCloseSound)
            SoundManager.Instance.PlaySFX("mcpt_common_click");

        SetBackBlockBlur();
    }

    void SetBackBlockBlur()
    {
        if (openedPopupList.Count == 0)
        {
            backBlockPanel.gameObject.SetActive(false);
        }
        else
        {

            backBlockPanel.gameObject.SetActive(true);
            // The panel's sibling index follows the stack depth: with three popups open it moves
            // to index 2.
            backBlockPanel.transform.SetSiblingIndex(openedPopupList.Count - 1);

            BackBlocking.Instance.SetBackBlock(GetCurrentPopup());
        }
       
    }

    public Popup GetCurrentPopup()
    {
        if (openedPopupList.Count > 0)
            return openedPopupList.Peek();
        else
            return null;
    }

    public PopupType GetCurrentPopupType()
    {
        if (openedPopupList.Count > 0)
            return openedPopupList.Peek().type;
        else
            return PopupType.PopupNone;
    }

    public DynamicCanvasScaler GetCanvasScaler()
    {
        return canvasScaler;
    }

    public void CloseByBackBlock()
    {
        // The top popup's OnPopupClose runs here; this method itself pops nothing.
        if (openedPopupList.Count == 0 || !GetCurrentPopup().useBackBlockClose)
            return;
        
       
        GetCurrentPopup().OnPopupClose();
        
    }


}
