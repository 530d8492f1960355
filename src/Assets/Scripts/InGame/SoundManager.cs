/*
 * Plays a one-shot SFX looked up by key in SFXList; a key with no clip plays nothing.
 */
using UnityEngine;

public class SoundManager : MonoSingleton<SoundManager>
{
    [SerializeField] private AudioSource sfxSource;

    public void PlaySFX(string type)
    {
        AudioClip clip = MonoSingleton<SFXList>.Instance.GetSFX(type);
        if (clip != null)
            sfxSource.PlayOneShot(clip);
    }
}
