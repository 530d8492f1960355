/*
 * Plays songs through simulated touches on tile positions. StartSong loads a song and taps the
 * chosen start tile, and CurrentTile finds the next tile to play. Play drives frames and taps
 * until a popup opens. The tests check a full clear and its rewards, tier and crown rules, game
 * over with both kinds of continue, and a tap on an empty spot in a tile row.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests
{
    static void StartSong(GameRun game, int buttonIndex, int startTile)
    {
        game.Click("LobbySongButton#" + buttonIndex, "OnClick");
        game.Wait(3f);
        // Start tiles are sorted by column, so startTile counts from the left.
        game.Tap(game.FindAll<TileStart>().OrderBy(t => t.col).ElementAt(startTile));
    }

    static Tile CurrentTile(GameRun game)
    {
        // The uncleared tile with the lowest row that is neither a bonus tile nor a start tile is
        // the next one to play.
        return game.FindAll<Tile>().Where(t => !t.isClearTile && !t.IsIgnorableTile() && !(t is TileStart))
            .OrderBy(t => t.row).FirstOrDefault();
    }

    /// Taps every tile as it comes down, holding the long ones, until a popup opens or a tile is left to pass.
    static void Play(GameRun game, int tilesToTap = int.MaxValue)
    {
        // Capped at 7200 frames so a stuck game cannot loop forever.
        for (int frame = 0; frame < 60 * 120 && game.TopPopup == null; frame++)
        {
            // Bonus tiles are tapped whenever their centre is on screen between y 0 and 1500.
            foreach (var bonus in game.FindAll<Tile>().Where(t => t.IsIgnorableTile() && !t.isClearTile))
                if (GameRun.Center(bonus).y < 1500 && GameRun.Center(bonus).y > 0) game.Tap(bonus);

            Tile tile = CurrentTile(game);
            // The bottom edge is the centre minus half the height; a tile is played once that edge
            // drops below 1000. After tilesToTap taps, tiles pass untouched.
            if (tile != null && tilesToTap > 0 && GameRun.Center(tile).y - ((RectTransform)tile.transform).worldRect.height / 2 < 1000)
            {
                tilesToTap--;
                Vector2 point = GameRun.Center(tile);
                if (tile is TileLong || tile is TileLongBig)
                {
                    // Long tiles are pressed just inside the lower-left corner, held for half a
                    // second and released at the centre.
                    Engine.Press(((RectTransform)tile.transform).worldRect.min + new Vector2(10, 10));
                    game.Wait(0.5f);
                    Engine.Release(point);
                }
                else
                {
                    HostCommands.Tap(point);
                }
            }
            Engine.Frame();
        }
    }

    [Fact]
    public void SongIsPlayedToItsResult()
    {
        using var game = new GameRun();
        StartSong(game, 0, 0);
        Assert.Single(game.FindAll<TileStart>());
        Assert.True(GameManager.Instance.isPlaying);

        Play(game);
        var gameManager = GameManager.Instance;
        // A present box may open before the result; opening and closing it leaves the result popup
        // on top.
        if (game.TopPopup is PopupOpenPresentBox box)
        {
            game.Click("PopupOpenPresentBox", "TapPresentBox");
            box.OnPopupClose();
        }
        Assert.IsType<PopupGameResult>(game.TopPopup);
        Assert.Equal(3, gameManager.currentTier);
        Assert.Contains(game.Log, l => l == "[sound] A4");
        Assert.True(gameManager.currentScore > GameDataManager.Instance.songs[0].song.chordList.Count);
        Assert.True(gameManager.collectedJewel > 0);
        Assert.Equal(3, PlayerDataManager.Instance.GetSongTier(0));
        Assert.Equal(1, PlayerDataManager.Instance.GetClearSongCount());
        // The balance is at least the in-game and result jewels added together.
        Assert.True(PlayerDataManager.Instance.GetOwnJewel() >= gameManager.collectedJewel + gameManager.GetRewardJewelCount());

        game.Click("PopupGameResult", "GoLobby");
        game.Wait(3f);
        Assert.Equal("Lobby", Engine.activeSceneName);
        game.AssertNoErrors();
    }

    [Fact]
    public void TierRisesPastItsRowAndCrownsOnlyAfterAClear()
    {
        using var game = new GameRun();
        StartSong(game, 0, 1);
        var gameManager = GameManager.Instance;
        var board = GameBoardManager.Instance;
        float goal = board.goalBPM;

        // The first tier row of song 0 is 7, so row 6 leaves tier 0 and row 7 gives tier 1. Each
        // tier raises the goal BPM by the mode's ppq.
        gameManager.UpgradeTier(6);
        Assert.Equal(0, gameManager.currentTier);
        gameManager.UpgradeTier(7);
        Assert.Equal(1, gameManager.currentTier);
        Assert.Equal(goal + gameManager.currentMode.ppq, board.goalBPM);

        gameManager.currentTier = 3;
        gameManager.UpgradeTier(100);
        Assert.Equal(3, gameManager.currentTier);
        // Tier 3 is the cap until the song has been played once; then the crown tier 4 is reached
        // and shown.
        gameManager.songPlayCount = 1;
        gameManager.UpgradeTier(100);
        Assert.Equal(4, gameManager.currentTier);
        Assert.Contains("♛", HostCommands.Screen());
    }

    [Fact]
    public void MissedTileEndsTheGameAndTheRestartTileContinues()
    {
        using var game = new GameRun();
        StartSong(game, 0, 0);
        // Taps three tiles and then lets the next one pass, which ends the game.
        Play(game, 3);
        game.Wait(3f);
        var gameManager = GameManager.Instance;
        Assert.False(gameManager.isPlaying);
        Assert.IsType<PopupGameOver>(game.TopPopup);

        // After the free continue, the restart tile becomes the current tile, and play resumes
        // only when it is tapped.
        game.Click("PopupGameOver", "ContinueFree");
        TileReStart restart = game.Find<TileReStart>();
        Assert.Null(game.TopPopup);
        Assert.False(gameManager.isPlaying);
        Assert.Equal(CurrentTile(game), restart);
        game.Tap(restart);
        Assert.True(gameManager.isPlaying);

        Play(game, 0);
        game.Wait(3f);
        Assert.IsType<PopupGameOver>(game.TopPopup);
        // The free continue is offered once, so the second game over has no free button.
        Assert.Null(game.Find<PopupGameOver>().GetComponentsInChildren<Transform>().FirstOrDefault(t => t.name == "freeContinueButton"));
        int jewels = PlayerDataManager.Instance.GetOwnJewel();
        game.Click("PopupGameOver", "ContinueByJewel");
        Assert.IsType<PopupIAPShop>(game.TopPopup);
        // Without enough jewels, a paid continue opens the shop and charges nothing.
        Assert.Equal(jewels, PlayerDataManager.Instance.GetOwnJewel());
        PopupManager.Instance.Close();

        game.Click("PopupGameOver", "EndGame");
        Assert.IsType<PopupGameResult>(game.TopPopup);
        game.AssertNoErrors();
    }

    [Fact]
    public void TapOnAnEmptySpotOfATileRowEndsTheGame()
    {
        using var game = new GameRun();
        StartSong(game, 0, 0);
        Tile tile = CurrentTile(game);
        Rect rect = ((RectTransform)tile.transform).worldRect;
        // For a tile in column 0, one and a half widths right is the centre of column 1;
        // otherwise, half a width left is the centre of the column on its left.
        float emptyX = tile.col == 0 ? rect.x + rect.width * 1.5f : rect.x - rect.width / 2;
        HostCommands.Tap(new Vector2(emptyX, rect.center.y));

        Assert.False(GameManager.Instance.isPlaying);
        Assert.NotNull(game.Find<TileFail>());
        Assert.False(tile.isClearTile);
        game.Wait(3f);
        Assert.IsType<PopupGameOver>(game.TopPopup);
    }
}
