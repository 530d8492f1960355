/*
 * Shows a song's localized name in a label, looking the name up by the song's id through
 * LocalizingStringManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class SongItem : MonoBehaviour
{
    [SerializeField]
    private Text textSongName;

    public void SetData(SongData songData)
    {
        string songName = MonoSingleton<LocalizingStringManager>.Instance.GetSongName(songData.id);
        MonoSingleton<LocalizingStringManager>.Instance.SetTextString(textSongName, songName);
    }
}
