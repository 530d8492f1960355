/*
 * Lets the player switch between the standard tile list and the customized tile list with a pair
 * of toggles. Static notice flags can be set from outside and are cleared when the matching list
 * is viewed. SetNotice mirrors the flags onto the notice badges and, in the lobby, refreshes the
 * lobby select button's notice. Tile ids at or above customizeTileIdStart are customized tiles.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PopupTileSelect : Popup
{

    public static bool showCustomTileSelectNotice = false;
    public static bool showTileSelectNotice = false;

    [Header ("PopupTileSelect")]
    [SerializeField] private GameObject customTileSelectNotice;
    [SerializeField] private GameObject tileSelectNotice;
    [SerializeField] private Text textTileName;

    [SerializeField] private TileListScroll tileScroll;
    [SerializeField] private CustomizeTileListScroll customtileScroll;

    [SerializeField] private Toggle tileToggle;
    [SerializeField] private Toggle customTileToggle;

	public void SetData()
    {
        // The selected tile's id picks which list opens, and only that list's notice flag is
        // cleared.
        if (MonoSingleton<PlayerDataManager>.Instance.GetSelectedTileID() >= PlayerDataManager.customizeTileIdStart)
        {
            tileToggle.isOn = false;
            customTileToggle.isOn = true;
			tileScroll.gameObject.SetActive (false);
			customtileScroll.gameObject.SetActive (true);
			showCustomTileSelectNotice = false;
		}
        else
        {
            tileToggle.isOn = true;
            customTileToggle.isOn = false;
			tileScroll.gameObject.SetActive (true);
			customtileScroll.gameObject.SetActive (false);

            showTileSelectNotice = false;
		}
        SetNotice();
	}
    
    private void SetNotice()
    {
        customTileSelectNotice.SetActive(showCustomTileSelectNotice);
        tileSelectNotice.SetActive(showTileSelectNotice);

        if(MonoSingleton<SceneControlManager>.Instance.currentSceneType == SceneType.Lobby)
        {
            MonoSingleton<LobbyManager>.Instance.SetSelectButtonNotice();
        }
    }

	public override void OnPopupClose() {
		base.OnPopupClose ();
	}

    public override void OnPopupShow()
    {
        base.OnPopupShow();
        YCoolSDK.Channel.Utils.Log("PopupTileSelect::OnPopupShow");
        MonoSingleton<AdMobManager>.Instance.ShowInterstitialAd("3");
        ShowTileName(MonoSingleton<PlayerDataManager>.Instance.GetSelectedTileID());
        RefreshList();
        SetNotice();
    }

    public void ChangeScrollType(Toggle toggle)
    {
		// Only the toggle being switched on is handled; a change that turns a toggle off does
		// nothing.
		if (!toggle.isOn)
        {
			return;
		}
		
        // Chooses by GameObject name; any name other than "Tile" opens the custom list.
        if(toggle.name.Equals("Tile"))
        {
			tileScroll.gameObject.SetActive (true);
			customtileScroll.gameObject.SetActive (false);

			tileScroll.RefreshAllItem();
            showTileSelectNotice = false;
		}
        else
        {
			tileScroll.gameObject.SetActive (false);
			customtileScroll.gameObject.SetActive (true);

			customtileScroll.RefreshAllItem();
            showCustomTileSelectNotice = false;
            customTileSelectNotice.SetActive(showCustomTileSelectNotice);
        }
        SetNotice();
		MonoSingleton<SoundManager>.Instance.PlaySFX ("mcpt_common_click");
    }


	public override void SetCurrencyLayer() {
		MonoSingleton<UIManager>.Instance.SetJewelCurrencyLayer (true, true);
	}

    public void ShowTileName(int tileID)
    {
        if(tileID >= PlayerDataManager.customizeTileIdStart)
        {
            // A custom id is mapped by remainder into the customized list, e.g.
            // customizeTileIdStart + 3 reads entry 3.
            MonoSingleton<LocalizingStringManager>.Instance.SetTextString(textTileName, MonoSingleton<PlayerDataManager>.Instance.GetCustomizedTileDatas()[tileID % PlayerDataManager.customizeTileIdStart].tileName);
        }
        else
        {
            MonoSingleton<LocalizingStringManager>.Instance.SetTextString(textTileName, MonoSingleton<GameDataManager>.Instance.tiles[tileID].GetTileName());
        }
    }

    /// <summary>
    /// Refreshes both lists, shown or hidden.
    /// </summary>
    public void RefreshList()
    {
        tileScroll.RefreshAllItem();
        customtileScroll.RefreshList();
	}

    public void OpenPopupCustomizeTile()
    {
        OnPopupClose();
        MonoSingleton<UIManager>.Instance.OpenCustomizePopup(OpenPopupCustomizeWhere.TILE_TAP);
    }
}
