/*
 * Plays runs through the Scene helper and checks the game screen, scoring, pausing, game over,
 * revive and the settlement screen's buttons. Scene.Progress builds a saved run from round, score,
 * best combo and a revived flag, then blocks as row, column and hit count, and Scene.Block reads a
 * cell back. A tap's number picks the column to shoot, 0.99 being the last one; after each shot
 * the blocks move down a row, so a block reaching row 7 ends the run.
 */
using UnityEngine;
using Xunit;

public class GameTests
{
    /// <summary>
    /// Seeds the saved run through prefs and opens the game screen with it.
    /// </summary>
    static void StartWith(string progress, RuntimePlatform platform = RuntimePlatform.Android)
    {
        Scene.Start(platform: platform, prefs: () => GameData.GameProgress = progress);
        Scene.Do("click StartGame");
    }

    /// <summary>A run whose next shot up the empty last column drops a block into the bottom row.</summary>
    static void StartAtGameOver(bool revived = false, RuntimePlatform platform = RuntimePlatform.Android)
    {
        // After the shot the blocks sit in rows 4 to 7, and the one in row 7 ends the run.
        StartWith(Scene.Progress(4, 10, 2, revived, (3, 0, 1), (4, 0, 1), (5, 0, 1), (6, 0, 1)), platform);
        Scene.Do("tap 0.99");
    }

    [Fact]
    public void PlayShowsTheRunAsYouShoot()
    {
        Scene.Start(prefs: () => { GameData.Coin = 7; GameData.BBTMaxRound = 3; });
        string opened = Scene.Do("click StartGame");
        Assert.Contains("uploadStatistic(游戏开始(包括每次重新开始), 2)", opened);
        Assert.Contains("FB.LogAppEvent StartGame", opened);
        Assert.Contains("AdController.loadBanner(YOUR_GAME_BANNER_PLACEMENT_ID)", opened);
        Assert.Contains("IronSource banner BANNER at BOTTOM", opened);
        var view = GameView2.Current;
        // bestScoreText shows BBTMaxRound, 3, not a score.
        Assert.Equal(new[] { "7", "3", "Round 1", "0" }, new[] { view.coinText.text, view.bestScoreText.text, view.passCountText.text, view.scoreText.text });

        Assert.Contains("AudioClip/ball", Scene.Do("tap 0.5"));
        // One tap plays a round: the round text goes from 1 to 2 and the score text follows the
        // controller's score.
        Assert.Equal("Round 2", view.passCountText.text);
        Assert.Equal(GameControl2.Instance.score.ToString(), view.scoreText.text);

        string closed = Scene.Do("click Pause", "click BackToTitle");
        Assert.Contains("AdController.hideBanner(YOUR_GAME_BANNER_PLACEMENT_ID)", closed);
        Assert.Contains("IronSource banner destroyed", closed);
    }

    [Fact]
    public void RoundTextFollowsTheDeviceLanguage()
    {
        Application.systemLanguage = SystemLanguage.ChineseSimplified;
        Assert.Equal("第{0}回合", LanguageManager.Get("Round {0}"));
        // Pause comes back as its own key even under Chinese.
        Assert.Equal("Pause", LanguageManager.Get("Pause"));
        // Set back to English so later checks of round texts read English.
        Application.systemLanguage = SystemLanguage.English;
        Assert.Equal("Round {0}", LanguageManager.Get("Round {0}"));
    }

    [Fact]
    public void AShotHitsTheLowestBlocksOfItsColumn()
    {
        // Two of the three balls break a block each; the third finds none left.
        StartWith(Scene.Progress(3, 5, 1, false, (2, 3, 1), (1, 3, 1), (0, 4, 9)));
        Scene.Do("tap 0.5");
        // Saved as round 4, score 5 + 2 = 7, combo 2, not revived; after the shift the block from
        // (0, 4) sits untouched at (1, 4).
        Assert.Equal("4,7,2,0", GameData.GameProgress.Substring(0, 7));
        Assert.Equal(0, Scene.Block(2, 3) + Scene.Block(3, 3));
        Assert.Equal(9, Scene.Block(1, 4));

        // Four balls take four hits off the lowest block, breaking none; the best combo stays.
        Scene.Do("tap 0.65");
        // Four hits make 7 + 4 = 11 and wear the block from 9 to 5 as it moves down to (2, 4).
        Assert.Equal("5,11,2,0", GameData.GameProgress.Substring(0, 8));
        Assert.Equal(5, Scene.Block(2, 4));
        Assert.Equal(11, GameControl2.Instance.score);
    }

    [Fact]
    public void PauseStopsTimeAndBackToTitleKeepsTheRun()
    {
        Scene.Start();
        Scene.Do("click StartGame", "tap 0.5");
        Assert.Contains("FB.LogAppEvent Pause", Scene.Do("click Pause"));
        // A time scale of 0 makes the next tap change nothing.
        Assert.Equal(0, Time.timeScale);
        int score = GameControl2.Instance.score;
        Scene.Do("tap 0.5");
        Assert.Equal(score, GameControl2.Instance.score);

        Scene.Do("click Resume");
        Assert.Equal(1, Time.timeScale);
        Assert.IsType<GameView2>(Scene.Top);

        Scene.Do("click Pause", "click BackToTitle");
        Assert.IsType<MainMenuView>(Scene.Top);
        // Leaving through BackToTitle restores the time scale to 1 and caches the played time.
        Assert.Equal(1, Time.timeScale);
        Assert.True(Analysis.cacheGameTime > 0);

        Scene.Do("click StartGame");
        // The saved run resumes at round 2 with the same score.
        Assert.Equal(2, GameControl2.Instance.passRow);
        Assert.Equal(score, GameControl2.Instance.score);
    }

    [Fact]
    public void GameOverStoresBestsAndOffersARevive()
    {
        Scene.Start(prefs: () => GameData.BBTMaxScore = 50);
        GameData.GameProgress = Scene.Progress(4, 10, 2, false, (6, 0, 1));
        string over = Scene.Do("click StartGame", "tap 0.99");
        Assert.Contains("AudioClip/gameOver", over);
        // The reported score is the best, 50, not this run's 10; the round and combo become new
        // bests and the saved run is cleared.
        Assert.Contains("Social.ReportScore 50 to YOUR_LEADERBOARD_ID", over);
        Assert.Equal((4, 10, 2), (GameControl2.Round, GameControl2.Score, GameControl2.Combo));
        Assert.Equal((4, 50, 2), (GameData.BBTMaxRound, GameData.BBTMaxScore, GameData.BBTMaxCombo));
        Assert.Equal("", GameData.GameProgress);

        var screen = GameSettlementView2.Instance;
        // The shown score starts below 10 while revive is offered, Home is refused, and after that
        // the texts show the final round, score and combo.
        Assert.True(int.Parse(screen.currentScore.text) < 10);
        Assert.Contains("Home: the button is off", Scene.Do("click Home"));
        Assert.Equal(new[] { "4", "10", "2" }, new[] { screen.currentRound.text, screen.currentScore.text, screen.currentCombo.text });
        Assert.True(screen.reviveGO.activeSelf);
        Assert.False(screen.homeBtn.activeSelf || screen.restartBtn.activeSelf);

        // After three seconds the revive offer lapses and the Home and Restart buttons appear.
        Scene.Do("wait 3");
        Assert.False(screen.reviveGO.activeSelf);
        Assert.True(screen.homeBtn.activeSelf && screen.restartBtn.activeSelf);
    }

    [Fact]
    public void AReviveClearsTheLowestRowsOnce()
    {
        StartAtGameOver();
        Scene.Do("send AppUtils OnVideoStart YOUR_DEATH_VIDEO_PLACEMENT_ID");

        Assert.IsType<GameView2>(Scene.Top);
        Assert.True(GameControl2.Instance.revived);
        // The revive empties rows 5 to 7 and keeps the block in row 4.
        Assert.Equal(1, Scene.Block(4, 0));
        Assert.Equal(0, Scene.Block(5, 0) + Scene.Block(6, 0) + Scene.Block(7, 0));

        // The run goes on, and the next game over offers no revive.
        Scene.Do("tap 0.99", "tap 0.99", "tap 0.99");
        Assert.IsType<GameSettlementView2>(Scene.Top);
        Assert.False(GameSettlementView2.Instance.reviveGO.activeSelf);
        Assert.True(GameSettlementView2.Instance.homeBtn.activeSelf);
    }

    [Fact]
    public void ReviveThroughIronSourceOrOverWithoutAVideo()
    {
        StartAtGameOver(platform: RuntimePlatform.IPhonePlayer);
        // On iPhone the revive video goes through IronSource's death video id and resumes the run.
        Assert.Contains("IronSource.showRewardedVideo death_video_id", Scene.Do("click Revive"));
        Assert.IsType<GameView2>(Scene.Top);

        StartAtGameOver(platform: RuntimePlatform.IPhonePlayer);
        // With no fill the run ends at once: revived is still set, the offer is hidden and Home
        // appears.
        IronSource.Agent.SetFill(false);
        Scene.Do("click Revive");
        Assert.IsType<GameSettlementView2>(Scene.Top);
        Assert.True(GameControl2.Instance.revived);
        Assert.True(GameSettlementView2.Instance.homeBtn.activeSelf);
        Assert.False(GameSettlementView2.Instance.reviveGO.activeSelf);
    }

    [Fact]
    public void HomeLogsTheRunAndShowsAnInterstitialEveryThirdTrip()
    {
        string trips = "";
        for (int i = 0; i < 3; i++)
        {
            // revived: true skips the revive offer so Home works at once; over three trips exactly
            // one interstitial is expected.
            StartAtGameOver(revived: true);
            string home = Scene.Do("click Home");
            Assert.Contains("FB.LogAppEvent GameOver 4 {round=4}", home);
            Assert.Contains("FB.LogAppEvent GameTime ", home);
            Assert.IsType<MainMenuView>(Scene.Top);
            trips += home;
        }
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(trips, "interstitial shown"));

        StartAtGameOver();
        // A run revived by video logs GameTimeRevive when it ends and goes home.
        Scene.Do("send AppUtils OnVideoStart YOUR_DEATH_VIDEO_PLACEMENT_ID", "tap 0.99", "tap 0.99", "tap 0.99");
        Assert.Contains("FB.LogAppEvent GameTimeRevive ", Scene.Do("click Home"));
    }

    [Fact]
    public void ReplayStartsANewRun()
    {
        StartAtGameOver(revived: true);
        Scene.Do("click Replay");

        Assert.IsType<GameView2>(Scene.Top);
        // Replay starts from round 1 with score 0, not from the saved run.
        Assert.Equal(1, GameControl2.Instance.passRow);
        Assert.Equal(0, GameControl2.Instance.score);
    }

    [Fact]
    public void TheGameOverScreenButtonsWorkAsOnTheMenu()
    {
        StartAtGameOver();
        // The board shows this run's 10, and Share, Sound and Shop act as on the main menu.
        Assert.Contains("Social leaderboards: YOUR_LEADERBOARD_ID 10", Scene.Do("click GameCenter"));
        Scene.Do("click Share");
        Assert.Equal(1, GameData.ShareCount);
        Scene.Do("click Sound");
        Assert.False(SoundManager.SoundState);
        Scene.Do("click Shop");
        Assert.IsType<ShopView>(Scene.Top);
    }
}
