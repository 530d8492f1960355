/*
 * Fills the song slots in order with the updated songs and hides the slots past the end of the
 * list. Songs beyond the number of slots are not shown.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PopupShowUpdatedSongs : Popup
{
    [Header("PopupShowUpdatedSongs")]
    [SerializeField] private SongItem[] updatedSongItems;

    public void SetData(List<SongData> updatedSongs)
    {
        for(int i = 0; i < updatedSongItems.Length; i++)
        {
            if(i >= updatedSongs.Count)
            {
                updatedSongItems[i].gameObject.SetActive(false);
                continue;
            }
            updatedSongItems[i].gameObject.SetActive(true);
            updatedSongItems[i].SetData(updatedSongs[i]);
        }
    }
}
