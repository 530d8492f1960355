/*
 * Holds a serializable flag recording whether the first-play tutorial was cleared.
 */
using UnityEngine;

[System.Serializable]
public class TutorialCompleteData
{
    public bool clearFirstPlayTutorial;
}
