/*
 * Runs one song session of the tile game as a scene singleton. Init resets per-run counters and
 * backgrounds from the static currentSong. GameStart starts a per-frame loop that moves the board
 * while isPlaying is true. UpgradeTier, AddScore, SongClear, BonusEnd and GameOver update that
 * state as play advances. A clear starts bonus tiles, and BonusEnd then either rebuilds the board
 * for another pass or ends the run, saving data and opening the present-box and result popups.
 * Pausing the app mid-play stops board movement and lays out a restart, and GameReStart resumes
 * from there.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using YCoolSDK.Channel;

public class GameManager : MonoSingleton<GameManager>
{
    /// <summary>
    /// Static, so it outlives scene loads; if it is still null when the scene starts, Start skips
    /// Init.
    /// </summary>
    public static SongData currentSong;
    
    public GameMode currentMode;
    
    public int currentTier = 0;
    /// <summary>
    /// Best tier stored for the song when Init ran; IsPlayedTier compares against this value, not
    /// against tiers reached during the current run.
    /// </summary>
    public int originTier;
    public int currentScore = 0;
    public int collectedJewel;
    /// <summary>
    /// Song clears in this run, raised in SongClear; it limits how many tier steps UpgradeTier
    /// allows and decides when BonusEnd ends the run.
    /// </summary>
    public int songPlayCount;
    public int restartCount;
    public int restartFreeCount;
    public int getPresentBoxCount = 0;
    
    public bool isStartGame = false;
    public bool isPlaying = false;
    public bool isBonusTime = false;
    public bool isEndGame = false;

    [SerializeField] private InGameStateUI ingameStateUI;
    [SerializeField] private Button homeButton;
    [SerializeField] private Image[] backgrounds;
    
    /// <summary>
    /// Handle to the running GameLoop, so it can be stopped before a new one starts or on game
    /// over.
    /// </summary>
    private IEnumerator gameLoopCoroutine;
    
    public void Start()
    {
        if (currentSong == null)
        {
            return;
        }
        
        Init();
    }

    public void Init()
    {
        currentTier = 0;
        currentScore = 0;
        originTier = MonoSingleton<PlayerDataManager>.Instance.GetSongTier(currentSong.id);
        songPlayCount = 0;
        getPresentBoxCount = 0;
        restartCount = 0;
        restartFreeCount = 0;
        collectedJewel = 0;
        currentMode = null;
        
        isStartGame = false;
        isPlaying = false;
        isBonusTime = false;
        isEndGame = false;
        
        ingameStateUI.ResetScore();
        homeButton.gameObject.SetActive(true);
        
        backgrounds[0].gameObject.SetActive(true);
        backgrounds[0].color = Color.white;
        for (int i = 1; i < backgrounds.Length; i++)
        {
            backgrounds[i].gameObject.SetActive(false);                 
        }
        
        MonoSingleton<GameBoardManager>.Instance.SetBoardData(currentSong.song, 4);
    }
    
    public void GameOver(int gameOverRow)
    {
        Utils.Log("GameManager::GameOver");
        if (gameLoopCoroutine != null)
        {
            StopCoroutine(gameLoopCoroutine);
        }
        
        StartCoroutine(GameOverCoroutine(gameOverRow));
    }

    private IEnumerator GameOverCoroutine(int gameOverRow)
    {
        isPlaying = false;
        MonoSingleton<GameBoardManager>.Instance.currentBPM = 0;
        MonoSingleton<SoundManager>.Instance.PlaySFX("C1");
        
        // Vertical offset that centers one tile on screen, so the missed row is shown in the
        // middle.
        float centerY = (Screen.height - MonoSingleton<GameBoardManager>.Instance.GetTileHeight()) / 2;
        yield return StartCoroutine(MonoSingleton<GameBoardManager>.Instance.MoveBoardToRow(gameOverRow, centerY, true));
        
        // Leaves the centered row visible for two seconds before the game-over popup covers it.
        yield return new WaitForSeconds(2);
        
        MonoSingleton<PopupManager>.Instance.Open(PopupType.PopupGameOver, null);
    }
    
    public void SetGameRestart()
    {
        MonoSingleton<AdMobManager>.Instance.ShowInterstitialAd("4");

        MonoSingleton<GameBoardManager>.Instance.RemoveClearedTile();

        // The board is moved back to three rows below the current row, after the cleared tiles are
        // removed and restart tiles are generated.
        int row = MonoSingleton<GameBoardManager>.Instance.GetCurrentRow()-3;
        
        MonoSingleton<GameBoardManager>.Instance.GenerateReStartTile();
        
        StartCoroutine(MonoSingleton<GameBoardManager>.Instance.MoveBoardToRow(row,0, false));
        
        GC.Collect();
    }
    
    public void GameReStart()
    {
        isPlaying = true;
        GameLoopStart();
    }

    public void GameStart(GameMode mode)
    {
        Utils.Log("GameManager::GameStart");
        isPlaying = true;
        isStartGame = true;
        currentMode = mode;
        MonoSingleton<GameBoardManager>.Instance.currentBPM = 0;
        MonoSingleton<GameBoardManager>.Instance.SetGoalBPM(mode.bpm);

        MonoSingleton<PlayerDataManager>.Instance.AddSongPlayCount(currentSong.id);

        MonoSingleton<AppEventManager>.Instance.SendGameStartedAppEvent();
        MonoSingleton<AppEventManager>.Instance.SendAppEventInitialLaunchFunnel(AppEventManager.InitialLaunchFunnelSteps._05TouchedStartTile, "N/A");
        homeButton.gameObject.SetActive(false);

        GameLoopStart();
    }

    public void UpgradeTier(int passedRow)
    {
        // The threshold is indexed by the position within the current step, so the row list is
        // reused for each step; for example, with a step size of 3, tier 4 uses entry 1.
        if (passedRow < currentSong.song.tierUpgradeRowList[currentTier % TierInfo.oneStepTierSize]) // 티어 상승 기준 미달성
        {
            return;
        }
        // Each full step needs one song clear. With a step size of 3 and songPlayCount 0, tiers 0
        // to 2 may still upgrade, so tier 3 is reached, but tier 3 waits until SongClear raises
        // the count to 1.
        if (currentTier / TierInfo.oneStepTierSize > songPlayCount) // 곡 클리어 전까지는 1티어 단계까지
        {
            return;
        }

        currentTier++;
        // Each tier raises the target tempo by the mode's ppq.
        MonoSingleton<GameBoardManager>.Instance.goalBPM += currentMode.ppq;
        
        // ChangeBackground ignores indices outside the array, so tiers past the last background
        // keep the current image.
        StartCoroutine(ChangeBackground(currentTier-1, currentTier));
        // Tiers above the maximum still speed up the board but are neither shown nor saved.
        if (currentTier <= TierInfo.GetMaxTier())
        {
            ingameStateUI.ShowTier(currentTier);
            MonoSingleton<PlayerDataManager>.Instance.SetSongTier(currentSong.id, currentTier);
        }
    }

    public void AddScore(int addScore)
    {
        currentScore += addScore;
        ingameStateUI.SetScore(currentScore);
    }

    public void SongClear()
    {
        songPlayCount++;
        isBonusTime = true;
        
        MonoSingleton<SoundManager>.Instance.PlaySFX("mcpt_ingame_bonus_time_start");
        MonoSingleton<GameBoardManager>.Instance.GenerateBonusTiles();
    }
    
    public void BonusEnd()
    {
        isBonusTime = false;
        
        // With fewer clears than the mode requires, the board is rebuilt for another pass and play
        // continues.
        if (songPlayCount < currentMode.songPlayCount)
        {
            MonoSingleton<GameBoardManager>.Instance.ReStartBoard();
            return;
        }
        
        isPlaying = false;

        MonoSingleton<PlayerDataManager>.Instance.SetSongClear(currentSong.id);
        ShowGameResult();
    }

    public void ShowGameResult()
    {
        isEndGame = true;
                
        MonoSingleton<PlayerDataManager>.Instance.SaveData();
        
        // The interstitial only shows on even session play counts, which is every other result.
        if(MonoSingleton<PlayerDataManager>.Instance.GetSessionPlayCount()%2==0)
        {
            MonoSingleton<AdMobManager>.Instance.ShowInterstitial(InterstitialADPlcacement.Result);
        }
        
        MonoSingleton<AppEventManager>.Instance.SendGameEndedAppEvent(false);
        
        // The present-box popup gets OpenResultPopup as its callback, so the result popup follows
        // it.
        if (getPresentBoxCount > 0)
        {
            PopupOpenPresentBox popupOpenPresentBox 
                = MonoSingleton<PopupManager>.Instance.Open(PopupType.PopupOpenPresentBox, OpenResultPopup) as PopupOpenPresentBox;
            popupOpenPresentBox.SetData(getPresentBoxCount);
            return;
        }
        
        OpenResultPopup();
    }
    
    public void OpenResultPopup()
    {
        PopupGameResult popupGameResult 
            = MonoSingleton<PopupManager>.Instance.Open(PopupType.PopupGameResult, null) as PopupGameResult;
        
        popupGameResult.SetData();
    }
    
    public void ReturnToLobby()
    {       MonoSingleton<SceneControlManager>.Instance.LoadSceneAsync(SceneType.Lobby, LoadingType.Fade_Try_Other, 1);
    }
    
    private void GameLoopStart()
    {
        // Stopping the previous loop first means two loops never move the board twice in one
        // frame.
        if (gameLoopCoroutine != null)
        {
            StopCoroutine(gameLoopCoroutine);
        }

        gameLoopCoroutine = GameLoop();
        StartCoroutine(gameLoopCoroutine);
    }

    
    private IEnumerator GameLoop()
    {
        while (true)
        {
            // The loop keeps running while paused or after game over, and only this flag decides
            // whether the board moves.
            if (isPlaying)
            {
                MonoSingleton<GameBoardManager>.Instance.MoveBoard();
            }
            
            yield return null;
        }
    }
    
    public bool IsPlayedTier(int tier)
    {
        return tier <= originTier;
    }

    
    public bool GetCanPresentBoxCreate(int tier)
    {
        int probability = MonoSingleton<GameDataManager>.Instance.GetPresentBoxProbability(currentSong.difficulty, tier, IsPlayedTier(tier));
        // Integer Range(0, 100) yields 0 to 99, so a probability of 30 passes for 30 of the 100
        // values; 0 never passes and 100 always does.
        return UnityEngine.Random.Range(0, 100) < probability;
    }

    private IEnumerator ChangeBackground(int backgroundOut, int backgroundIn)
    {
        if (backgroundIn < 0 || backgroundOut < 0)
        {
            yield break;
        }

        if (backgroundIn >= backgrounds.Length || backgroundOut >= backgrounds.Length)
        {
            yield break;
        }
        
        backgrounds[backgroundOut].gameObject.SetActive(true);
        backgrounds[backgroundIn].gameObject.SetActive(true);
        backgrounds[backgroundIn].color = new Color(1, 1, 1, 0);
        // Alpha grows by deltaTime each frame, so the fade takes about one second at any frame
        // rate; the outgoing image stays active until the fade ends.
        while (backgrounds[backgroundIn].color.a < 1)
        {
            Color alphaColor = new Color(0, 0, 0, 1 * Time.deltaTime);
            backgrounds[backgroundIn].color += alphaColor;
            yield return null;
        }
        backgrounds[backgroundOut].gameObject.SetActive(false);
    }
    
    
    public void RestartGame()
    {
        Utils.Log("GameManager::RestartGame");
        Init();
    }


    private void OnApplicationPause(bool pause)
    {
        // Pausing mid-play stops board movement and prepares the restart layout; play only resumes
        // through GameReStart.
        if (pause && isPlaying)
        {
            isPlaying = false;
            SetGameRestart();
        }
    }
    
    private void OnApplicationQuit()
    {
        // Reports an abandoned run, passing true, when the game started but no result was shown.
        if (!isEndGame && isStartGame)
        {
            MonoSingleton<AppEventManager>.Instance.SendGameEndedAppEvent(true);
        }
    }
    
    void Update()
    {
        // Escape only works while the home button is visible; Init shows that button and GameStart
        // hides it.
        if (Input.GetKeyDown(KeyCode.Escape) && homeButton.gameObject.activeInHierarchy)
        {
            ReturnToLobby();
        }
    }
    
    public int GetRewardJewelCount()
    {
        // Tier 0 gives 0 jewels, tiers 1 to 5 give 3, 4, 5, 6 and 7, and tier 6 or above gives 9;
        // for example, tier 4 returns 6.
        int tier = currentTier;
        
        if (tier >= 6)
        {
            return 9;
        }
        else if (tier >= 5)
        {
            return 7;
        }
        else if (tier >= 4)
        {
            return 6;
        }
        else if (tier >= 3)
        {
            return 5;
        }
        else if (tier >= 2)
        {
            return 4;
        }
        else if (tier >= 1)
        {
            return 3;
        }
        
        return 0;
    }
}
