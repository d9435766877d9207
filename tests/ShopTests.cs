/*
 * Opens the shop from the main menu on a freshly built scene and checks coins, theme buttons, the
 * rewarded video and the coin packs. Locked puts the video into its locked state through prefs:
 * the hours and minutes left, plus LastDate, the close time set minutesAway in the past. Opening
 * the shop then takes the time away off the lock. The countdown, pause and resume, and purchase
 * tests read GameData and the shop's widgets, and the last test runs the coin-text punch animation
 * on the engine clock.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests
{
    static ShopView Open(Action prefs = null, RuntimePlatform platform = RuntimePlatform.Android)
    {
        Scene.Start(platform: platform, prefs: prefs);
        Scene.Do("click Shop");
        return ShopView.Instance;
    }

    static void Locked(int hours, int minutes, double minutesAway)
    {
        // VideoAvailable 0 marks the video as locked; LastDate is stored as a tick count in text.
        GameData.VideoAvailable = 0;
        GameData.RemainHour = hours;
        GameData.RemainMinute = minutes;
        GameData.LastDate = DateTime.Now.AddMinutes(-minutesAway).Ticks.ToString();
    }

    static bool VideoOn(ShopView shop) { return shop.VideoBtn.GetComponent<Button>().interactable; }

    [Fact]
    public void OpenShowsCoinsThemesAndTheVideo()
    {
        // With 300 coins, only the first theme button is enabled, and the unlocked video is loaded
        // and its button turned on.
        var shop = Open(() => GameData.Coin = 300);
        Assert.Contains("AdController.loadVideo(YOUR_SHOP_VIDEO_PLACEMENT_ID)", Scene.Output);
        Assert.Equal("300", shop.coinText.text);
        Assert.True(VideoOn(shop) && shop.VideoImg.activeSelf);
        Assert.True(shop.themeItems[0].GetComponent<Button>().interactable);
        Assert.False(shop.themeItems[1].GetComponent<Button>().interactable);

        // A fresh 2h 5m lock with no time away means no video load, and both the button and its
        // image are off.
        shop = Open(() => Locked(2, 5, 0));
        Assert.DoesNotContain("loadVideo(YOUR_SHOP", Scene.Output);
        Assert.False(VideoOn(shop) || shop.VideoImg.activeSelf);
        Assert.Equal("Remain 2h 5m to unlock", shop.VideoRemainText.GetComponent<Text>().text);
    }

    [Fact]
    public void TheVideoRewardGivesCoinsAndLocksTheVideo()
    {
        var shop = Open();
        // The reward arrives with the video-start message for the shop placement: 20 coins, and
        // the lock then reads 3h 59m.
        Assert.Contains("AdController.playVideo(YOUR_SHOP_VIDEO_PLACEMENT_ID)", Scene.Do("click AdReward"));
        Scene.Do("send AppUtils OnVideoStart YOUR_SHOP_VIDEO_PLACEMENT_ID");

        Assert.Equal(20, GameData.Coin);
        Assert.Equal("20", shop.coinText.text);
        Assert.False(VideoOn(shop));
        Assert.Equal("Remain 3h 59m to unlock", shop.VideoRemainText.GetComponent<Text>().text);
        Assert.Contains("the button is off", Scene.Do("click AdReward"));
    }

    [Fact]
    public void TimeAwayIsTakenOffTheLock()
    {
        // Traced: 3h 59m is 239 minutes. The 30.5 minutes away count as 30 whole minutes, which
        // leaves 209, shown as 3h 29m.
        Open(() => Locked(3, 59, 30.5));
        Assert.Equal((3, 29), (GameData.RemainHour, GameData.RemainMinute));

        // Time away equal to the lock unlocks the video and loads it.
        Open(() => Locked(0, 30, 30));
        Assert.Equal(1, GameData.VideoAvailable);
        Assert.Contains("AdController.loadVideo(YOUR_SHOP_VIDEO_PLACEMENT_ID)", Scene.Output);

        // Away while paused: the close time is saved on pause and taken off on resume.
        var shop = Open(() => Locked(1, 0, 0));
        Scene.Do("pause");
        // LastDate is moved back while the game is paused, so resuming takes 20 minutes off 60 and
        // leaves 40.
        GameData.LastDate = DateTime.Now.AddMinutes(-20).Ticks.ToString();
        Scene.Do("resume");
        Assert.Equal("Remain 0h 40m to unlock", shop.VideoRemainText.GetComponent<Text>().text);
        Scene.Do("pause");
        GameData.LastDate = DateTime.Now.AddMinutes(-40).Ticks.ToString();
        Assert.Contains("AdController.loadVideo(YOUR_SHOP_VIDEO_PLACEMENT_ID)", Scene.Do("resume"));
    }

    [Fact]
    public void TheCountDownTakesAMinuteEachMinute()
    {
        Open(() => Locked(1, 0, 0));
        // Each 60 seconds of play takes one minute off, borrowing from the hours, so 1h 0m becomes
        // 0h 59m.
        Scene.Do("wait 60");
        Assert.Equal((0, 59), (GameData.RemainHour, GameData.RemainMinute));
        Scene.Do("wait 60");
        Assert.Equal((0, 58), (GameData.RemainHour, GameData.RemainMinute));

        var shop = Open(() => Locked(0, 1, 0));
        // Reaching zero unlocks the video and turns the button back on without reopening the shop.
        Scene.Do("wait 60");
        Assert.Equal(1, GameData.VideoAvailable);
        Assert.True(VideoOn(shop));
    }

    [Fact]
    public void CoinPacksPayOnlyWhenTheStoreConfirms()
    {
        Open();
        // On Android the clicks only start purchases, so nothing is credited until the store
        // confirms.
        Scene.Do("click Pay200", "click Pay500", "click Pay900");
        Assert.Equal(0, GameData.Coin);
        Assert.Equal(0, GameData.PurchaseAmount);
        Assert.Equal("bbtan.500conis", TJIAP.GetPID(TJIAP.PurchaseType._500coins));

        var shop = Open(platform: RuntimePlatform.WindowsEditor);
        // In the editor, purchases complete at once: the two packs add up to 1100 coins and 3.98
        // in PurchaseAmount.
        Scene.Do("click Pay200", "click Pay900");
        Assert.Equal(1100, GameData.Coin);
        Assert.Equal("1100", shop.coinText.text);
        Assert.Equal(3.98f, GameData.PurchaseAmount, 3);
    }

    [Fact]
    public void DoCoinRestartsThePunchCleanly()
    {
        var shop = Open();
        shop.DoCoin();
        Engine.Run(0.1);
        Assert.NotEqual(1, shop.coinText.transform.localScale.x);
        // A second DoCoin mid-punch puts the scale straight back to 1 before restarting, and the
        // new punch also ends at 1.
        shop.DoCoin();
        Assert.Equal(1, shop.coinText.transform.localScale.x);
        Engine.Run(0.7);
        Assert.Equal(1, shop.coinText.transform.localScale.x);
    }
}
