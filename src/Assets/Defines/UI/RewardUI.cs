/*
 * Fills one reward slot from a RewardInfo. A jewel reward shows the UIManager's jewel sprite. A
 * tile-piece reward shows the tile icon for the GameDataManager tile at index extraID. Both of
 * these set the count label to "x" followed by the amount.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardUI : MonoBehaviour
{
    [SerializeField]
    private Text textRewardCount;
    [SerializeField]
    private Image itemIcon;
    [SerializeField]
    private TileIcon tileIcon;

    public void SetRewardUI(RewardInfo rewardInfo)
    {
        switch(rewardInfo.reward)
        {
            case RewardType.Jewel:
                tileIcon.gameObject.SetActive(false);
                itemIcon.gameObject.SetActive(true);

                itemIcon.sprite = MonoSingleton<UIManager>.Instance.UISpriteLink.jewel;
                // Resizes the image to the jewel sprite's own pixel size.
                itemIcon.SetNativeSize();
                textRewardCount.text = $"x{rewardInfo.amount}";

                break;
            
            case RewardType.TilePiece:
                tileIcon.gameObject.SetActive(true);
                itemIcon.gameObject.SetActive(false);
                
                tileIcon.SetIcon(MonoSingleton<GameDataManager>.Instance.tiles[rewardInfo.extraID]);
                textRewardCount.text = $"x{rewardInfo.amount}";

                break;
            // Both icons are hidden and the count text keeps whatever it last showed. A RewardType
            // with no case here leaves the slot unchanged.
            case RewardType.TileCustomItem:
                tileIcon.gameObject.SetActive(false);
                itemIcon.gameObject.SetActive(false);

                break;
        }    
    }
}
