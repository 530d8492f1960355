/*
 * Standalone failure marker that, once started, blinks its image four times, 0.2 s visible then
 * 0.2 s transparent, and ends transparent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TileFail : MonoBehaviour
{
    [SerializeField] private Image tileImage;
    private Color originColor;
    // Start is called before the first frame update
    void Start()
    {
        // The coroutine waits 0.2 s before its first read, so originColor is already stored when
        // it is used.
        StartCoroutine(FailAnimation());
        originColor = tileImage.color;
    }

    private IEnumerator FailAnimation()
    {
        Color invisibleColor = new Color(1f, 1f, 1f, 0f);
        for (int i = 0; i < 4; i++)
        {
            yield return new WaitForSeconds(0.2f);
            tileImage.color = originColor;
            yield return new WaitForSeconds(0.2f);
            tileImage.color = invisibleColor;
        }
        yield break;
    }
}
