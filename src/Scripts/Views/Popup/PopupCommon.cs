/*
 * Question popup. SetData shows one of two localized questions and stores the action to run, and
 * UseCallback closes the popup and then runs that action if one is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupCommon : Popup
{
    [Header("PopupCommon")]
    [SerializeField]
    Text textQuestion;

    /// <summary>
    /// Indexed by the QuestionMessageType value, so only enum values 0 and 1 have a message here.
    /// </summary>
    private readonly string[] questionMessage =
        new string[] {
            "Popup_Common_Quit_Game",
            "Popup_Common_Apply_Custom_Tile"};

    System.Action callback;

    public void SetData(QuestionMessageType questionType, System.Action callback)
    {
        MonoSingleton<LocalizingStringManager>.Instance.SetLangValue(textQuestion, questionMessage[(int)questionType]);
        this.callback = callback;
    }

    public void UseCallback()
    {
        OnPopupClose();

        if (callback != null)
            callback();
    }
}
