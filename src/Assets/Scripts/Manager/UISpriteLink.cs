/*
 * Editor-created data asset that holds a set of shared UI sprites.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Data/UISpriteLink")]
public class UISpriteLink : ScriptableObject
{
    public Sprite rankUp;
    public Sprite rankDown;
    public Sprite jewel;
    public Sprite[] unlockImage;
}
