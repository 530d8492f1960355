/*
 * Places a checker rect at a viewport point: both anchors are set to that point and the offset is
 * zeroed, then the rect is sized.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PopupTutorialBlocker : Popup
{
    [SerializeField] private RectTransform checker;
    public void SetData(Vector2 viewportPos, Vector2 checkerSize)
    {
        checker.anchorMax = viewportPos;
        checker.anchorMin = viewportPos;
        checker.anchoredPosition = Vector2.zero;
        checker.sizeDelta = checkerSize;
    }
}
