/*
 * Shows a rank movement as an unsigned number plus an up or down arrow sprite taken from the
 * UIManager's sprite links, and hides both when the rank did not change.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankChangeUI : MonoBehaviour
{
    [SerializeField]
    private Text textRankChange;
    [SerializeField]
    private Image imageRankChange;

    public void SetRankChange(int deltaChange)
    {
        if(deltaChange == 0)
        {
            textRankChange.gameObject.SetActive(false);
            imageRankChange.gameObject.SetActive(false);
            return;
        }

        textRankChange.gameObject.SetActive(true);
        imageRankChange.gameObject.SetActive(true);

        // The sign is carried only by the sprite, so a delta of -3 displays "3" with the rankDown
        // sprite.
        textRankChange.text = Mathf.Abs(deltaChange).ToString();
        if(deltaChange > 0)
        {
            imageRankChange.sprite = MonoSingleton<UIManager>.Instance.UISpriteLink.rankUp;
        }
        else 
        {
            imageRankChange.sprite = MonoSingleton<UIManager>.Instance.UISpriteLink.rankDown;
        }
    }
}
