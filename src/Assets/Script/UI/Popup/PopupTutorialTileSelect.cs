/*
 * A tutorial step that shows two starter tiles, selects the one the player picks, reports the
 * choice to the launch funnel and closes.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PopupTutorialTileSelect : Popup
{
    [SerializeField] private int[] tutorialTileIndex = new int[2];

    [Header("PopupTutorialTileSelect")]
    [SerializeField] private Image[] firstSelectTileImage;
    [SerializeField] private Text[] firstSelectTileText;

    public override void OnPopupShow()
    {
        base.OnPopupShow();
        // Only slots 0 and 1 are filled, which matches the two entries tutorialTileIndex is
        // created with.
        if (firstSelectTileImage.Length >= tutorialTileIndex.Length)
        {
            firstSelectTileImage[0].sprite = MonoSingleton<GameDataManager>.Instance.tiles[tutorialTileIndex[0]].spriteNormal;
            firstSelectTileImage[1].sprite = MonoSingleton<GameDataManager>.Instance.tiles[tutorialTileIndex[1]].spriteNormal;
        }

        if(firstSelectTileText.Length >= tutorialTileIndex.Length)
        {
            MonoSingleton<LocalizingStringManager>.Instance.SetTextString(firstSelectTileText[0], MonoSingleton<LocalizingStringManager>.Instance.GetTileName(tutorialTileIndex[0]));
            MonoSingleton<LocalizingStringManager>.Instance.SetTextString(firstSelectTileText[1], MonoSingleton<LocalizingStringManager>.Instance.GetTileName(tutorialTileIndex[1]));
        }
    }

    public void SelectTile(int index)
    {
        // Ignores an index outside tutorialTileIndex or a tile index past the end of the tile
        // list.
        if (index < 0 || index >= tutorialTileIndex.Length 
            || tutorialTileIndex[index] >= MonoSingleton<GameDataManager>.Instance.tiles.Count)
        {
            return;
        }

        // The selected id is set to -1 before SelectTile is called with the chosen tutorial tile.
        MonoSingleton<PlayerDataManager>.Instance.JustChangeSelectedTileID(-1);
        MonoSingleton<PlayerDataManager>.Instance.SelectTile(tutorialTileIndex[index]);

        MonoSingleton<AppEventManager>.Instance.SendAppEventInitialLaunchFunnel(
            AppEventManager.InitialLaunchFunnelSteps._03_2CharacterSelect,
            MonoSingleton<GameDataManager>.Instance.tiles[tutorialTileIndex[index]].nameEn);

        OnPopupClose();
    }
}
