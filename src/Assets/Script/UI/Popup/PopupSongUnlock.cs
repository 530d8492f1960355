/*
 * Shows newly unlocked songs by looking up each index in GameDataManager's song list, filling
 * slots in order and hiding slots past the end of the array.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupSongUnlock : Popup
{
    [Header("PopupSongUnlock")]
    [SerializeField] private SongItem[] SongItems;

    public void SetData(int[] unlockedSongList)
    {
        for (int i = 0; i < SongItems.Length; i++)
        {
            if (i >= unlockedSongList.Length)
            {
                SongItems[i].gameObject.SetActive(false);
                continue;
            }
            SongItems[i].gameObject.SetActive(true);
            SongItems[i].SetData(MonoSingleton<GameDataManager>.Instance.songs[unlockedSongList[i]]);
        }
    }
}
