/*
 * Drives the main menu through Scene, which rebuilds the scene with fresh prefs on each Start, and
 * checks what the menu prints and shows: launch logging, the best score, the daily reward and
 * ball, sound, the way into the game, the rank and shop views, sharing, quitting and the rating
 * reminder. Saved values go in through the prefs callback, which runs before the scene is built,
 * so the menu reads them at startup. The last two tests drive Timer, ViewTransition and
 * CallBackInfo directly, stepping the engine clock to check the order in which callbacks run.
 */
using System;
using System.Globalization;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void LaunchOnAndroidShowsTheMainMenu()
    {
        // BBTMaxScore is set before the build, so bestRound below reads 42 from it.
        Scene.Start(prefs: () => GameData.BBTMaxScore = 42);

        Assert.Contains("Java com.batmobi.StatisticManager.uploadStatistic(程序启动, 2)", Scene.Output);
        Assert.Contains("FB.LogAppEvent Launcher", Scene.Output);
        Assert.Contains("Java com.batmobi.AdController.GetStrategyCfg(", Scene.Output);
        Assert.Contains("AudioSource plays AudioClip/BGM (loop)", Scene.Output);
        Assert.Contains("FB.LogAppEvent GoldNum 0 {getGold=0}", Scene.Output);
        var menu = MainMenuView.Instance;
        Assert.Equal("42", menu.bestRound.text);
        // With no DailyRewardDate saved for today, the reward is offered and the ball stays
        // hidden; the next test covers the reverse.
        Assert.True(menu.rewardGO.activeSelf);
        Assert.False(menu.ballGO.activeSelf);

        // Both animations loop.
        float alpha = menu.tapInfo.alpha, height = menu.ballGO.transform.localPosition.y;
        // In 0.3 seconds of play, both the tap hint's alpha and the ball's height move off the
        // values read just before.
        Scene.Do("wait 0.3");
        Assert.NotEqual(alpha, menu.tapInfo.alpha);
        Assert.NotEqual(height, menu.ballGO.transform.localPosition.y);

        // The coin totals go out once a calendar day.
        Assert.DoesNotContain("GoldNum", Scene.Do("click Shop", "click ReturnLastView"));

        // The day is saved under one device culture and read back under another.
        var culture = CultureInfo.CurrentCulture;
        // The date is written while de-DE is current, and the lambda then switches to en-US before
        // Player.Build reads it. The menu must still see the saved date as today and so send no
        // GoldNum.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        Scene.Start(prefs: () => { Analysis.LastTimeDate = DateTime.Now.Date; CultureInfo.CurrentCulture = new CultureInfo("en-US"); });
        // The test's own culture is restored before asserting, so neither de-DE nor en-US carries
        // into later tests.
        CultureInfo.CurrentCulture = culture;
        Assert.DoesNotContain("GoldNum", Scene.Output);
    }

    [Fact]
    public void TheBallShowsOnceTheDailyRewardIsTaken()
    {
        // Saving today's date as DailyRewardDate marks the reward as taken, which hides the reward
        // and shows the ball.
        Scene.Start(prefs: () => GameData.DailyRewardDate = DateTime.Now.Date);

        Assert.False(MainMenuView.Instance.rewardGO.activeSelf);
        Assert.True(MainMenuView.Instance.ballGO.activeSelf);
    }

    [Fact]
    public void SoundFlipsTheMusicAndTheIcon()
    {
        Scene.Start();

        // Each click flips SoundManager.SoundState. The screen dump shows music volume 0 when
        // sound is off and 0.8 when it is on, and the icon is hidden while muted.
        Assert.Contains("music volume 0", Scene.Do("click Sound", "screen"));
        Assert.False(SoundManager.SoundState);
        Assert.False(MainMenuView.Instance.soundImage.gameObject.activeSelf);
        Assert.Contains("music volume 0.8", Scene.Do("click Sound", "screen"));
        Assert.True(MainMenuView.Instance.soundImage.gameObject.activeSelf);

        // The choice is saved and applies at the next launch.
        Scene.Start(prefs: () => SoundManager.SoundState = false);
        // The trailing newline anchors the match, so a volume of 0.8 cannot satisfy it.
        Assert.Contains("music volume 0\n", Scene.Do("screen"));
    }

    [Fact]
    public void StartGameAndMode2OpenTheGameView()
    {
        Scene.Start();

        Scene.Do("click StartGame");
        Assert.IsType<GameView2>(Scene.Top);
        // GameCount rises by one for each game started, whether from StartGame or from Mode2.
        Assert.Equal(1, GameData.GameCount);

        // Pause and then BackToTitle return to the menu, so that Mode2 can be clicked.
        Scene.Do("click Pause", "click BackToTitle", "click Mode2");
        Assert.IsType<GameView2>(Scene.Top);
        Assert.Equal(2, GameData.GameCount);
    }

    [Fact]
    public void RankAndShopReturnToTheMainMenu()
    {
        Scene.Start();

        foreach (var (open, view) in new[] { ("Rank", typeof(RankView)), ("Shop", typeof(ShopView)) })
        {
            Scene.Do("click " + open);
            Assert.IsType(view, Scene.Top);
            Scene.Do("click ReturnLastView");
            Assert.IsType<MainMenuView>(Scene.Top);
            // On both round trips, coming back must leave the menu's CanvasGroup fully opaque.
            Assert.Equal(1, MainMenuView.Instance.GetComponent<CanvasGroup>().alpha);
        }
    }

    [Fact]
    public void ShareCommentAndEscape()
    {
        Scene.Start();
        bool quit = false;
        Action onQuit = () => quit = true;
        // Escape is expected to quit, which the test sees through Application.quitting. The
        // handler is removed before the assert, so a failure leaves no subscriber behind for later
        // tests.
        Application.quitting += onQuit;

        Assert.Contains("FB.ShareLink https://play.google.com/store/apps/details?id=", Scene.Do("click Share"));
        Assert.Contains("Application.OpenURL " + AppUtils.store_url, Scene.Do("click Comment"));
        Scene.Do("key Escape");
        Application.quitting -= onQuit;
        Assert.True(quit);
    }

    [Fact]
    public void TheRatingReminderOpensFromTheThirdGameUntilRated()
    {
        // After two games, no reminder shows yet.
        Scene.Start(prefs: () => GameData.GameCount = 2);
        Assert.DoesNotContain("ScoreDialog", Scene.Do("screen"));

        // From the third game on, the ScoreDialog opens at launch and logs GP5Star with
        // ScoreDialogCount plus one. Close dismisses it without setting Rated.
        Scene.Start(prefs: () => GameData.GameCount = 3);
        Assert.Contains("FB.LogAppEvent GP5Star 1", Scene.Output);
        Assert.DoesNotContain("ScoreDialog", Scene.Do("click Close", "screen"));
        Assert.False(GameData.Rated);

        // With ScoreDialogCount already 1, the log reads 2. Rate opens the store page and sets
        // Rated, and the last Start shows that this stops the reminder.
        Scene.Start(prefs: () => { GameData.GameCount = 3; GameData.ScoreDialogCount = 1; });
        Assert.Contains("FB.LogAppEvent GP5Star 2", Scene.Output);
        Assert.Contains("Application.OpenURL " + AppUtils.store_url, Scene.Do("click Rate"));
        Assert.True(GameData.Rated);

        Scene.Start(prefs: () => { GameData.GameCount = 3; GameData.Rated = true; });
        Assert.DoesNotContain("GP5Star", Scene.Output);
    }

    [Fact]
    public void CallBackInfoRunsItsCallbacks()
    {
        string log = "";
        var cbi = new CallBackInfo();
        cbi.Add("a", () => log += "1");
        cbi.Add("a", () => log += "2");
        // Run calls every callback under the key in the order they were added; an unknown key does
        // nothing.
        cbi.Run("a");
        cbi.Run("unknown");
        Assert.Equal("12", log);

        string id = CallBackManager.Set(cbi);
        Assert.Same(cbi, CallBackManager.Get(id));
        // The second Get with the same id does not return the info, so an id hands out its
        // CallBackInfo only once.
        Assert.NotSame(cbi, CallBackManager.Get(id));
    }

    [Fact]
    public void TimerAndViewTransitionRunLater()
    {
        Scene.Start();
        string log = "";
        // With no delay given, DelayToDo runs at once; the one with 0.5 seconds waits for the
        // engine clock.
        Timer.DelayToDo(() => log += "now");
        Timer.DelayToDo(() => log += ",later", 0.5f);
        Assert.Equal("now", log);

        ViewTransition.Fade(() => log += ",fade", 0.5f).OnEnd(() => log += ",end");
        // Traced: at 0.6 s only the delayed timer has run, by 0.8 s the fade's action has run, and
        // by 1.1 s OnEnd has run and the overlay is gone.
        Engine.Run(0.6);
        Assert.Equal("now,later", log);
        Engine.Run(0.2);
        Assert.Equal("now,later,fade", log);
        Engine.Run(0.3);
        Assert.Equal("now,later,fade,end", log);
        Assert.True(ViewTransition.Instance == null);

        // Two fades in a row on a fading overlay run the last action once.
        ViewTransition.Fade(() => log += ",a");
        // One step leaves the overlay mid-fade. The next two Fades replace its pending action, so
        // only c runs and a and b never do.
        Engine.Step();
        ViewTransition.Fade(() => log += ",b");
        ViewTransition.Fade(() => log += ",c");
        Engine.Run(1);
        Assert.Equal("now,later,fade,end,c", log);
    }
}
