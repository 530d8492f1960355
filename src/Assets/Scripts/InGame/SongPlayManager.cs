/*
 * Plays a chord as timed SFX on a coroutine. Each note's delay is an offset from the chord start
 * that scales with the board BPM, using 120 BPM as the reference speed. PlayChord_InGame returns
 * the running enumerator, and that handle is what StopChord needs to cut the chord short.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SongPlayManager : MonoSingleton<SongPlayManager>
{
    public IEnumerator PlayChord_InGame(List<Note> notes)
    {
        IEnumerator chordCoroutine = PlayChordCoroutine(notes);
        StartCoroutine(chordCoroutine);
        return chordCoroutine;
    }

    public void StopChord(IEnumerator chordCoroutine)
    {
        if (chordCoroutine != null)
            StopCoroutine(chordCoroutine);
    }

    private IEnumerator PlayChordCoroutine(List<Note> notes)
    {
        if (notes == null)
            yield break;

        float playedDelay = 0f;
        for (int i = 0; i < notes.Count; i++)
        {
            // The ratio is re-read for each note, so a BPM change mid-chord affects later notes.
            // BPM is floored at 1. At 240 BPM the ratio is 2, so a note 0.5 after the last played
            // one waits 0.25 s.
            float ratio = Mathf.Max(1f, MonoSingleton<GameBoardManager>.Instance.currentBPM) / 120f;
            float wait = (notes[i].delay - playedDelay) / ratio;
            // Notes whose delay does not exceed the last waited delay play in the same frame,
            // which sounds them together.
            if (wait > 0f)
            {
                yield return new WaitForSeconds(wait);
                playedDelay = notes[i].delay;
            }
            MonoSingleton<SoundManager>.Instance.PlaySFX(notes[i].key);
        }
    }
}
