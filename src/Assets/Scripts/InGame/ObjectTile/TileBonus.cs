/*
 * Bonus tile that can be tapped at any time during play, with no current-tile check. A tap grants
 * one Jewel, counts it in collectedJewel, hides the tile and briefly shows the jewel currency.
 * Missing it only marks it cleared, and it returns true from IsIgnorableTile and false from
 * IsSameRowTouchGameOver.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TileBonus : Tile
{
    public override void OnPointerDown(PointerEventData pointerEventData)
    {
        if (isClearTile)
        {
            return;
        }

        if (!MonoSingleton<GameManager>.Instance.isPlaying)
        {
            return;
        }
        isClearTile = true;
        MonoSingleton<SoundManager>.Instance.PlaySFX("mcpt_ingame_bonus_time_tile_get");
        MonoSingleton<PlayerDataManager>.Instance.GetReward(new RewardInfo(RewardType.Jewel, 1, -1), EarnedBy.BonusTile);
        MonoSingleton<GameManager>.Instance.collectedJewel++;

        canvas.alpha = 0f;
        MonoSingleton<UIManager>.Instance.SetJewelCurrencyAwhile(1.0f, true, false);
    }

    public override void MissTile()
    {
        isClearTile = true;
    }

    public override bool IsIgnorableTile()
    {
        return true;
    }

    public override bool IsSameRowTouchGameOver()
    {
        return false;
    }
}
