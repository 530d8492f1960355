/*
 * Places a goal marker along a Slider. While the slider value is below the goal, the marker shows
 * localized goal text; otherwise it shows completion text. It also takes a sprite and is anchored
 * at the goal's fraction of the slider range. A scale-in tween built once in Start is replayed
 * when the slider value equals the goal exactly.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SliderGoalUI : MonoBehaviour
{
    [SerializeField]
    private Image imageGoal;
    [SerializeField]
    private Text textGoal;

    private Sequence openTweenSequence;
    private RectTransform parentRT;
    private RectTransform RT;

    private void Awake() 
    {
        parentRT = transform.parent.GetComponent<RectTransform>();
        RT = GetComponent<RectTransform>();
    }

    private void Start() 
    {
        openTweenSequence = DOTween.Sequence();
        openTweenSequence.Append(imageGoal.transform.DOScale(0.4f, 0.2f).From().SetEase(Ease.OutBack));
        // With auto-kill off the sequence survives completion, so SetData can replay it with
        // Restart; Start must have run before that call.
        openTweenSequence.SetAutoKill(false);
    }

    public void SetData(Sprite sprite, int goal, Slider slider, string goalKey, string completeKey)
    {
        if (slider.value < goal) 
        {
            MonoSingleton<LocalizingStringManager>.Instance.SetLangValueParam(textGoal, goalKey, goal.ToString());
        }
        else
        {
            MonoSingleton<LocalizingStringManager>.Instance.SetLangValue(textGoal, completeKey);
        }
        imageGoal.sprite = sprite;

        if (slider.value == goal) 
        {
            openTweenSequence.Restart();
        }

        // With min 0, max 200 and goal 50 the anchor x is 0.25. Equal min and max anchors pin the
        // marker to that point, and a zero anchored position removes any offset.
        var anchor = new Vector2((goal - slider.minValue) / (slider.maxValue - slider.minValue), 0.5f);
        RT.anchorMax = anchor;
        RT.anchorMin = anchor;
        RT.anchoredPosition = Vector2.zero;
    }
}
