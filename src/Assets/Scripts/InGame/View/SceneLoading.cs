/*
 * Coroutines that fade one of four panels, chosen by LoadingType, in or out. FadeOut raises the
 * panel's alpha to 1 and leaves it showing; FadeIn sets alpha to 1, lowers it to 0, then hides the
 * panel.
 */
using System.Collections;
using UnityEngine;

public class SceneLoading : MonoBehaviour
{
    [SerializeField] private CanvasGroup defaultPanel;
    [SerializeField] private CanvasGroup titlePanel;
    [SerializeField] private CanvasGroup tryOtherPanel;
    [SerializeField] private CanvasGroup tutorialGamePlayPanel;

    /// <summary>
    /// Alpha moves by deltaTime / 0.5 each frame, so a full fade takes about half a second; at 60
    /// fps each step is about 0.033.
    /// </summary>
    private float fadeDuration = 0.5f;

    public IEnumerator FadeOut(LoadingType type)
    {
        CanvasGroup canvasGroup = null;
        switch (type)
        {
            case LoadingType.Fade_Default:
                canvasGroup = defaultPanel;
                break;

            case LoadingType.Fade_Title:
                canvasGroup = titlePanel;
                break;

            case LoadingType.Fade_Try_Other:
                canvasGroup = tryOtherPanel;
                break;

            case LoadingType.Tutorial_Game_Play:
                canvasGroup = tutorialGamePlayPanel;
                break;
        }

        // Types matched by no case, or an unassigned panel, end the coroutine with nothing
        // changed.
        if (canvasGroup == null) { yield break; }
        canvasGroup.gameObject.SetActive(true);

        // The title panel starts fully opaque, so the loop below exits at once and it simply
        // appears.
        if (type == LoadingType.Fade_Title)
            canvasGroup.alpha = 1f;
        else
            canvasGroup.alpha = 0f;

        while (canvasGroup.alpha < 1f)
        {
            canvasGroup.alpha = Mathf.MoveTowards(canvasGroup.alpha, 1f, Time.deltaTime / fadeDuration);
            yield return null;
        }
    }

    public IEnumerator FadeIn(LoadingType type)
    {
        CanvasGroup canvasGroup = null;
        switch (type)
        {
            case LoadingType.Fade_Default:
                canvasGroup = defaultPanel;
                break;

            case LoadingType.Fade_Title:
                canvasGroup = titlePanel;
                break;

            case LoadingType.Fade_Try_Other:
                canvasGroup = tryOtherPanel;
                break;

            case LoadingType.Tutorial_Game_Play:
                canvasGroup = tutorialGamePlayPanel;
                break;
        }

        if (canvasGroup == null) { yield break; }
        canvasGroup.gameObject.SetActive(true);
        canvasGroup.alpha = 1f;

        while (canvasGroup.alpha > 0f)
        {
            canvasGroup.alpha = Mathf.MoveTowards(canvasGroup.alpha, 0f, Time.deltaTime / fadeDuration);
            yield return null;
        }
        // Deactivating only after alpha reaches 0 keeps the panel visible for the whole fade.
        canvasGroup.gameObject.SetActive(false);
    }
}
