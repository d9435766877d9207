/*
 * Drives the game through the Scene helper and checks which ad, statistics, social and analytics
 * calls show up in the printed output, on Android unless a test passes the iPhone platform. Each
 * test starts with Scene.Start, sometimes seeding saved values through the prefs callback, then
 * issues click, send and pause commands and matches what they print or what they leave in
 * GameData.
 */
using UnityEngine;
using Xunit;

public class AdsTests
{
    [Fact]
    public void TheStrategyAnswerChoosesTheAdService()
    {
        Scene.Start();
        // A true answer skips IronSource initialisation and a false one starts it, and each answer
        // is kept in GameData.StrategyCfg.
        Assert.DoesNotContain("IronSource.init", Scene.Do("send AppUtils OnGetStrategyCfg true"));
        Assert.Equal("true", GameData.StrategyCfg);
        Assert.Contains("IronSource.init", Scene.Do("send AppUtils OnGetStrategyCfg false"));
        Assert.Equal("false", GameData.StrategyCfg);

        // A later launch applies the kept answer without asking.
        Scene.Start(prefs: () => GameData.StrategyCfg = "true");
        Assert.DoesNotContain("GetStrategyCfg(", Scene.Output);
        Assert.DoesNotContain("IronSource.init", Scene.Output);
        Scene.Start(prefs: () => GameData.StrategyCfg = "false");
        Assert.DoesNotContain("GetStrategyCfg(", Scene.Output);
        Assert.Contains("IronSource.init", Scene.Output);
    }

    [Fact]
    public void StatisticsReachTheJavaSideOnAndroidOnly()
    {
        Scene.Start();
        foreach (var type in new[] { AppUtils.OperateType.SHOW, AppUtils.OperateType.OPEN, AppUtils.OperateType.LOGIN, AppUtils.OperateType.DROPOUT, AppUtils.OperateType.REGISTERED })
            AppUtils.Instance.UploadStatistic("code", type);
        // The assertions expect the five types to arrive as codes 1, 5, 9, 10 and 11, with 1 then
        // 5 and 9 then 10 on consecutive lines.
        Assert.Contains("uploadStatistic(code, 1)\nJava com.batmobi.StatisticManager.uploadStatistic(code, 5)", Scene.Output);
        Assert.Contains("uploadStatistic(code, 9)\nJava com.batmobi.StatisticManager.uploadStatistic(code, 10)", Scene.Output);
        Assert.Contains("uploadStatistic(code, 11)", Scene.Output);

        Scene.Start(platform: RuntimePlatform.IPhonePlayer);
        Scene.Do("click Shop");
        Assert.DoesNotContain("uploadStatistic", Scene.Output);
    }

    [Fact]
    public void TheMainMenuVideoPaysThroughTheJavaSide()
    {
        Scene.Start();
        string asked = Scene.Do("click ADReward");
        Assert.Contains("AdController.isAdPlayable(YOUR_MAIN_VIDEO_PLACEMENT_ID)", asked);
        Assert.Contains("AdController.playVideo(YOUR_MAIN_VIDEO_PLACEMENT_ID)", asked);

        Scene.Do("send AppUtils OnVideoStart YOUR_MAIN_VIDEO_PLACEMENT_ID");
        // From a fresh start the paid reward leaves 20 coins, and the menu's reward button is
        // hidden afterwards.
        Assert.Equal(20, GameData.Coin);
        Assert.False(MainMenuView.Instance.rewardGO.activeSelf);
    }

    [Fact]
    public void IronSourcePaysByInstanceNameOncePerSecond()
    {
        Scene.Start(platform: RuntimePlatform.IPhonePlayer);
        Scene.Do("click Shop");
        Assert.Contains("showRewardedVideo shop_video_id", Scene.Do("click AdReward"));
        Assert.Equal(20, GameData.Coin);

        // A second reward within a second is dropped.
        GameData.VideoAvailable = 1;
        // VideoAvailable is set back to 1 so that availability does not hold the second call back;
        // the coins still stay at 20.
        AppUtils.Instance.PlayVideo(AppUtils.shop_video_id);
        Assert.Equal(20, GameData.Coin);

        AppUtils.Instance.PlayVideo("other");
        // An unrecognised name such as other is shown as DefaultRewardedVideo.
        Assert.Contains("showRewardedVideo DefaultRewardedVideo", Scene.Output);
    }

    [Fact]
    public void TwoUnavailableReportsGoBackToTheJavaSide()
    {
        Scene.Start(prefs: () => GameData.StrategyCfg = "false");
        // StrategyCfg false makes this Android run use IronSource for the menu video.
        Assert.Contains("showRewardedVideo main_video_id", Scene.Do("click ADReward"));

        // SetFill(false) is set again before each click; only the second unavailable report sends
        // the request back to the Java AdController.
        IronSource.Agent.SetFill(false);
        Assert.DoesNotContain("Java", Scene.Do("click ADReward"));
        IronSource.Agent.SetFill(false);
        Assert.Contains("AdController.playVideo(YOUR_MAIN_VIDEO_PLACEMENT_ID)", Scene.Do("click ADReward"));
    }

    [Fact]
    public void LeaderboardInterstitialAndShare()
    {
        Scene.Start();
        Assert.Contains("Social: local user signed in", Scene.Output);
        // The board keeps the higher of the two scores, 30, because the stub's ReportScore stores
        // the maximum.
        LORVOTEC.SubmitScore("board", 30);
        LORVOTEC.SubmitScore("board", 20);
        Assert.Contains("Social leaderboards: board 30", Scene.Do("click GameCenter"));

        string cbiRan = "";
        var cbi = new CallBackInfo();
        cbi.Add(CallBackManager.ShareResult.成功.ToString(), () => cbiRan = "成功");
        // Share runs the callback registered under that ShareResult name and raises ShareCount
        // from 0 to 1.
        LORVOTEC.Share(cbi);
        Assert.Equal("成功", cbiRan);
        Assert.Equal(1, GameData.ShareCount);

        LORVOTEC.ShowInterstitial();
        LORVOTEC.ShowInterstitial();
        Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(Scene.Output, "interstitial shown").Count);
    }

    [Fact]
    public void AnalysisReachesFacebookAndGameSwitchOnlyInAGame()
    {
        Scene.Start();
        // On the menu a pause and resume log no GameSwitch; inside a game they log the Facebook
        // event and statistic code 2.
        Assert.DoesNotContain("GameSwitch", Scene.Do("pause", "resume"));
        Scene.Do("click StartGame");
        string away = Scene.Do("pause", "resume");
        Assert.Contains("FB.LogAppEvent GameSwitch", away);
        Assert.Contains("uploadStatistic(切出游戏, 2)", away);

        Analysis.LogShowGuideEvent(3);
        Analysis.LogShopPropBuySuccessEvent();
        // The guide count appears both in the event text and as the openTimes parameter, and the
        // next event follows on the very next line.
        Assert.Contains("FB.LogAppEvent ShowGuide 3 {openTimes=3}\nFB.LogAppEvent ShopPropBuySuccess", Scene.Output);
    }

    [Fact]
    public void TheAdTestScreenMakesItsCalls()
    {
        Scene.Start("TestCase");
        // Starting the TestCase scene alone hides the splash; each button then issues its
        // AdController call, the video ones with the shop video id.
        Assert.Contains("currentActivity.hideSplash()", Scene.Output);
        Assert.Contains("AdController.loadVideo(YOUR_SHOP_VIDEO_PLACEMENT_ID)", Scene.Do("click LoadVedio"));
        Assert.Contains("AdController.playVideo(YOUR_SHOP_VIDEO_PLACEMENT_ID)", Scene.Do("click PlayVedio"));
        Assert.Contains("AdController.loadBanner(YOUR_SHOP_VIDEO_PLACEMENT_ID)", Scene.Do("click loadBanner"));
        Assert.Contains("AdController.loadAdmobAd(", Scene.Do("click LoadAdmobAd"));
        Assert.Contains("AdController.showAdmobAd()", Scene.Do("click ShowAdmobAd"));
    }
}
