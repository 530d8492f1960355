/*
 * Drives the lobby song list, a DynamicScroll of SongData. Switching a tab toggle records its tab
 * type and rebuilds the list for it. When GetSongList returns null or nothing, a localized
 * empty-list message is shown. A static count of tab switches, shared by every instance, shows a
 * lobby interstitial ad once it reaches five and then starts over. On Start the list is built for
 * the current tab and scrolled to GameManager's current song.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public partial class SongListScroll : DynamicScroll<SongData>
{
    [Header("SongListScroll")]
    [SerializeField]
    private LobbySongButton songButtonPrefab;
    [SerializeField]
    private RectTransform willUpdateButtonPrefab;
    [SerializeField]
    private RectTransform crossPromotionObject = default;
    [SerializeField]
    private RectTransform gameShareObject = default;
    [SerializeField]
    private Text textEmptyListDesc;

    private RectTransform RT;
    private SongListTapType currentTapType;
    private SongData[] songDataList;
    /// <summary>
    /// Only ToggleValueChanged raises this count, so the initial build in Start never moves it
    /// toward the ad.
    /// </summary>
    private static int RefreshScrollCount = 0;

    protected override void Start() 
    {
        base.Start();

        RefreshList(currentTapType);

        if(GameManager.currentSong != null)
        {
            MoveScrollByIndex(GameManager.currentSong.id);
        }
    }

    public void ToggleValueChanged(Toggle change)
    {
        if(change.isOn)
        {
            ++RefreshScrollCount;
            // The toggle's GameObject name must match a SongListTapType member name exactly,
            // because Enum.Parse throws otherwise.
            currentTapType = (SongListTapType)System.Enum.Parse(typeof(SongListTapType), change.name);
            MonoSingleton<SoundManager>.Instance.PlaySFX("mcpt_common_click");
            RefreshList(currentTapType);
        }
    }

    public SongListTapType GetCurrentTapType()
    {
        return currentTapType;
    }

    public void RefreshList(SongListTapType tapType)
    { 
        // Skips the rebuild when this object is not in play mode.
        if (!Application.IsPlaying(this))
        {
            return;
        }

        if (RefreshScrollCount >= 5)
        {
            RefreshScrollCount = 0;
            MonoSingleton<AdMobManager>.Instance.ShowInterstitial(InterstitialADPlcacement.LobbyTap);
        }

        // Every branch below hides the cross-promotion and share objects and sets padding_top to
        // 0, so neither the tab nor the promotion flag changes the outcome.
        if (tapType == SongListTapType.Favorite)
        {
            crossPromotionObject.gameObject.SetActive(false);
            gameShareObject.gameObject.SetActive(false);
            padding_top = 0;
        }
        else
        {
            if (!MonoSingleton<FFCrossPromotion>.Instance.IsEnable)
            {
                crossPromotionObject.gameObject.SetActive(false);
                gameShareObject.gameObject.SetActive(false);
                padding_top = 0;
            }
            else
            {
                crossPromotionObject.gameObject.SetActive(false);
                gameShareObject.gameObject.SetActive(false);
                padding_top = 0;
            }
        }


        List<SongData> useSongList = GetSongList(tapType);
        
        if(useSongList == null || useSongList.Count == 0)
        {
            textEmptyListDesc.gameObject.SetActive(true);
            // The key is built from the tab name, so the Favorite tab looks up
            // "Lobby_Tap_Favorite_Empty".
            MonoSingleton<LocalizingStringManager>.Instance.SetLangValue(textEmptyListDesc, string.Format("Lobby_Tap_{0}_Empty", tapType.ToString()));
        }
        else
        {
            textEmptyListDesc.gameObject.SetActive(false);
        }

        // Only the All tab passes the will-update prefab to SetScroll; every other tab passes
        // null.
        if(tapType == SongListTapType.All)
        {
            SetScroll(useSongList, songButtonPrefab, willUpdateButtonPrefab);
        }
        else
        {
            SetScroll(useSongList, songButtonPrefab, null);
        }
    }
}
