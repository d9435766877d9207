/*
 * Reports gameplay and UI events to the Facebook app-events service, and keeps a running play-time
 * total in PlayerPrefs so it persists between launches. Play time is Time.time minus
 * startGameTime, which is set outside this class. Finished segments are added to cacheGameTime,
 * while backupGameTime holds a snapshot of the current segment that CheckBackupGameTime folds into
 * the cache if it was left non-zero. At the end of a run, LogTimeEvent reports the cache plus the
 * live segment under one of two event names, then clears both stored values and the revive flag.
 * The remaining methods each send one named event.
 */
using System;
using System.Globalization;
using UnityEngine;
using System.Collections.Generic;
using Facebook.Unity;

public class Analysis : MonoBehaviour
{
    /// <summary>
    /// 上一次统计的日期
    /// </summary>
    public static DateTime LastTimeDate
    {
        get { return Convert.ToDateTime(PlayerPrefs.GetString("LastTimeDate", "001/1/1 00:00:00"), CultureInfo.InvariantCulture); }
        // Stored and read back in the invariant culture, so a change of device culture still parses.
        set { PlayerPrefs.SetString("LastTimeDate", value.ToString(CultureInfo.InvariantCulture)); }
    }

    /// <summary>
    /// 缓存的游戏时间
    /// </summary>
    public static float cacheGameTime
    {
        get { return PlayerPrefs.GetFloat("cacheGameTime"); }
        set { PlayerPrefs.SetFloat("cacheGameTime", value); }
    }

    /// <summary>
    /// 备份缓存游戏时间
    /// </summary>
    public static float backupGameTime
    {
        get { return PlayerPrefs.GetFloat("backupGameTime"); }
        set { PlayerPrefs.SetFloat("backupGameTime", value); }
    }

    /// <summary>
    /// Read only by LogGameSwitchEvent, so whatever sets it decides when leaving the app counts as
    /// a switch.
    /// </summary>
    public static bool IsPlaying = false;

    /// <summary>
    /// Every elapsed-time calculation here subtracts this, so a stale value would count earlier
    /// time again.
    /// </summary>
    public static float startGameTime;

    /// <summary>
    /// 每天优先调用
    /// </summary>
    public static void LogGoldNumEvent()
    {
        // Compares calendar days only. Because DateTime.Now.Date is stored below, every later call
        // on the same local day sees equality and sends nothing, and the first call on a new day
        // sends both totals once.
        if (DateTime.Now.Date != LastTimeDate)
        {
            LastTimeDate = DateTime.Now.Date;
            int goldNum = GameData.Coin;
            int useGoldNum = GameData.UseCoin;
            Dictionary<string, object> goldParams = new Dictionary<string, object>();
            goldParams["getGold"] = goldNum;
            // The coin count is sent both as the summed event value and as a parameter; the
            // used-coin total is sent the same way as a separate event.
            FB.LogAppEvent("GoldNum", goldNum, goldParams);
            Dictionary<string, object> useGoldParams = new Dictionary<string, object>();
            useGoldParams["useGold"] = useGoldNum;
            FB.LogAppEvent("UseGoldNum", useGoldNum, useGoldParams);

        }
    }

    /// <summary>
    /// 刷新备份游戏时间
    /// </summary>
    public static void UPBackupGameTime()
    {
        // Overwrites rather than adds, so the snapshot is always the whole current segment: with
        // startGameTime 10 and Time.time 70 it stores 60, and a later call at 100 stores 90.
        backupGameTime = Time.time - startGameTime;
    }

    /// <summary>
    /// 检查备份游戏时间
    /// </summary>
    public static void CheckBackupGameTime()
    {
        // A non-zero snapshot is a segment that was never folded into cacheGameTime. Adding it and
        // then zeroing it makes a second call a no-op, so the same seconds cannot be added twice.
        if (backupGameTime != 0)
        {
            cacheGameTime += backupGameTime;
            backupGameTime = 0;
        }
    }

    /// <summary>
    /// 刷新缓存游戏时间
    /// </summary>
    public static void UPCacheGameTime()
    {
        // Banks the live segment and clears the snapshot in the same step; otherwise
        // CheckBackupGameTime would add that segment again.
        cacheGameTime += Time.time - startGameTime;
        backupGameTime = 0;
    }

    /// <summary>
    /// 只能游戏结束调用
    /// </summary>
    public static void LogTimeEvent()
    {
        // IsUseRevive only picks the event name; both branches compute the same time value.
        if (IsUseRevive)
        {
            LogGameTimeReviveEvent();
        }
        else
        {
            LogGameTimeEvent();
        }
        // These resets start the next run from zero. They come after logging because the log
        // methods read cacheGameTime.
        cacheGameTime = 0;
        IsUseRevive = false;
        backupGameTime = 0;
    }

    /// <summary>
    /// 只能游戏结束调用
    /// </summary>
    public static void LogGameTimeEvent()
    {
        // Total run time is the live segment plus the banked segments: start 10, now 70 and cache
        // 30 give 90 seconds.
        float time = Time.time - startGameTime + cacheGameTime;
        Dictionary<string, object> jatinRunParams = new Dictionary<string, object>();
        jatinRunParams["time"] = time;
        FB.LogAppEvent("GameTime", time, jatinRunParams);
    }

    /// <summary>
    /// 复活后游戏结束时调用
    /// </summary>
    public static void LogGameTimeReviveEvent()
    {
        float time = Time.time - startGameTime + cacheGameTime;
        Dictionary<string, object> jatinRunParams = new Dictionary<string, object>();
        jatinRunParams["time"] = time;
        FB.LogAppEvent("GameTimeRevive", time, jatinRunParams);
    }

    /// <summary>
    /// 上一次游戏回合统计
    /// </summary>
    /// <param name="round"></param>
    public static void LogGameOverEvent(int round)
    {
        Dictionary<string, object> jatinRunParams = new Dictionary<string, object>();
        jatinRunParams["round"] = round;
        FB.LogAppEvent("GameOver", round, jatinRunParams);
    }

    /// <summary>
    /// Cleared by LogTimeEvent after each run; nothing in this class sets it true.
    /// </summary>
    public static bool IsUseRevive = false;
    /// <summary>
    ///开始切出游戏
    /// </summary>
    public static void LogGameSwitchEvent()
    {
        if (IsPlaying)
        {
            FB.LogAppEvent("GameSwitch");
        }
    }

    /// <summary>
    /// 游戏引导页面打开次数
    /// </summary>
    /// <param name="num"></param>
    public static void LogShowGuideEvent(int num)
    {
        Dictionary<string, object> jatinRunParams = new Dictionary<string, object>();
        jatinRunParams["openTimes"] = num;
        FB.LogAppEvent("ShowGuide", num, jatinRunParams);
    }

    /// <summary>
    /// 五星好评页面打开次数
    /// </summary>
    /// <param name="num"></param>
    public static void LogGP5StarEvent(int num)
    {
        Dictionary<string, object> jatinRunParams = new Dictionary<string, object>();
        jatinRunParams["openTimes"] = num;
        FB.LogAppEvent("GP5Star", num, jatinRunParams);
    }

    /// <summary>
    /// 分享点击
    /// </summary>
    public static void LogShareClickEvent()
    {
        FB.LogAppEvent("ShareClick");
    }

  


    /// <summary>
    /// 任务点击时
    /// </summary>
    public static void LogTaskClickEvent()
    {
        FB.LogAppEvent("TaskClick");
    }

    /// <summary>
    /// 商城点击时
    /// </summary>
    public static void LogShopClickEvent()
    {
        FB.LogAppEvent("ShopClick");
    }

    /// <summary>
    /// 首页视频广告点击并播放成功
    /// </summary>
    public static void LogMainADSuccessEvent()
    {
        FB.LogAppEvent("MainADSuccess");
    }

    /// <summary>
    /// 首页广告可播放
    /// </summary>
    public static void LogMainADAvailableEvent()
    {
        FB.LogAppEvent("MainADAvaiable");
    }

    /// <summary>
    /// 商城中任意道具点击
    /// </summary>
    public static void LogShopPropClickEvent()
    {
        FB.LogAppEvent("ShopPropClick");
    }


    /// <summary>
    /// 商城道具购买成功
    /// </summary>
    public static void LogShopPropBuySuccessEvent()
    {
        FB.LogAppEvent("ShopPropBuySuccess");
    }  

    /// <summary>
    /// 商城视频广告点击
    /// </summary>
    public static void LogShopADClickEvent()
    {
        FB.LogAppEvent("ShopADClick");
    }

    /// <summary>
    /// 商城视频广告播放成功
    /// </summary>
    public static void LogShopADSuccessEvent()
    {
        FB.LogAppEvent("ShopADSuccess");
    }

    /// <summary>
    /// 商城广告可播放
    /// </summary>
    public static void LogShopADAvailableEvent()
    {
        FB.LogAppEvent("ShopADAvailable");
    }

    /// <summary>
    /// 程序启动
    /// </summary>
    public static void LogLauncher()
    {
        FB.LogAppEvent("Launcher");
    }

    /// <summary>
    ///游戏开始(每次点击游戏start)
    /// </summary>
    public static void LogStartGame()
    {
        FB.LogAppEvent("StartGame");
    }

    /// <summary>
    /// 游戏暂停时
    /// </summary>
    public static void LogPause()
    {
        FB.LogAppEvent("Pause");
    }

    #region 增加需求需要的事件统计
    /// <summary>
    /// 死亡页面广告点击
    /// </summary>
    public static void LogDeathADClick()
    {
        FB.LogAppEvent("DeathADClick");
    }

    /// <summary>
    /// 死亡页面广告成功领取
    /// </summary>
    public static void LogDeathAdSuccess()
    {
        FB.LogAppEvent("DeathAdSuccess");
    }

    /// <summary>
    /// 死亡页面广告可播放
    /// </summary>
    public static void LogDeathAdAvailable()
    {
        FB.LogAppEvent("DeathAdAvailable");
    }

    #endregion
}
