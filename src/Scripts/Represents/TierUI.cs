/*
 * Draws a tier as one star per tier up to TierInfo.oneStepTierSize and, above that, one crown per
 * tier past that size; tier 0 shows an empty string, and a negative tier makes the string
 * constructor throw.
 */
using UnityEngine;
using UnityEngine.UI;

public class TierUI : MonoBehaviour
{
    [SerializeField] private Text textTier;

    public void ShowTier(int tier)
    {
        if (tier <= TierInfo.oneStepTierSize)
            textTier.text = new string('★', tier);
        else
            textTier.text = new string('♛', tier - TierInfo.oneStepTierSize);
    }
}
