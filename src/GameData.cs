using System;
using UnityEngine;

/// <summary>
/// 游戏数据，全部保存在PlayerPrefs里
/// </summary>
public class GameData
{
    /// <summary>
    /// 金币
    /// </summary>
    public static int Coin
    {
        get { return PlayerPrefs.GetInt("Coin"); }
        set { PlayerPrefs.SetInt("Coin", value); }
    }

    /// <summary>
    /// 累计花费的金币
    /// </summary>
    public static int UseCoin
    {
        get { return PlayerPrefs.GetInt("UseCoin"); }
        set { PlayerPrefs.SetInt("UseCoin", value); }
    }

    /// <summary>
    /// 改变金币，花费(n小于0)计入UseCoin
    /// </summary>
    public static void ChangeCoin(int n)
    {
        Coin += n;
        if (n < 0)
        {
            UseCoin -= n;
        }
    }

    /// <summary>
    /// 最高回合
    /// </summary>
    public static int BBTMaxRound
    {
        get { return PlayerPrefs.GetInt("BBTMaxRound"); }
        set { PlayerPrefs.SetInt("BBTMaxRound", value); }
    }

    /// <summary>
    /// 最高分
    /// </summary>
    public static int BBTMaxScore
    {
        get { return PlayerPrefs.GetInt("BBTMaxScore"); }
        set { PlayerPrefs.SetInt("BBTMaxScore", value); }
    }

    /// <summary>
    /// 最高连击
    /// </summary>
    public static int BBTMaxCombo
    {
        get { return PlayerPrefs.GetInt("BBTMaxCombo"); }
        set { PlayerPrefs.SetInt("BBTMaxCombo", value); }
    }

    /// <summary>
    /// 开始游戏的次数
    /// </summary>
    public static int GameCount
    {
        get { return PlayerPrefs.GetInt("GameCount"); }
        set { PlayerPrefs.SetInt("GameCount", value); }
    }

    /// <summary>
    /// 分享次数
    /// </summary>
    public static int ShareCount
    {
        get { return PlayerPrefs.GetInt("ShareCount"); }
        set { PlayerPrefs.SetInt("ShareCount", value); }
    }

    /// <summary>
    /// 累计充值金额
    /// </summary>
    public static float PurchaseAmount
    {
        get { return PlayerPrefs.GetFloat("PurchaseAmount"); }
        set { PlayerPrefs.SetFloat("PurchaseAmount", value); }
    }

    /// <summary>
    /// 服务器控制状态，空表示还没获取
    /// </summary>
    public static string StrategyCfg
    {
        get { return PlayerPrefs.GetString("StrategyCfg", string.Empty); }
        set { PlayerPrefs.SetString("StrategyCfg", value); }
    }

    /// <summary>
    /// 商城视频是否可用，1可用
    /// </summary>
    public static int VideoAvailable
    {
        get { return PlayerPrefs.GetInt("VideoAvailable", 1); }
        set { PlayerPrefs.SetInt("VideoAvailable", value); }
    }

    /// <summary>
    /// 商城视频解锁还差的小时
    /// </summary>
    public static int RemainHour
    {
        get { return PlayerPrefs.GetInt("RemainHour"); }
        set { PlayerPrefs.SetInt("RemainHour", value); }
    }

    /// <summary>
    /// 商城视频解锁还差的分钟
    /// </summary>
    public static int RemainMinute
    {
        get { return PlayerPrefs.GetInt("RemainMinute"); }
        set { PlayerPrefs.SetInt("RemainMinute", value); }
    }

    /// <summary>
    /// 上次离开商城的时间(Ticks)
    /// </summary>
    public static string LastDate
    {
        get { return PlayerPrefs.GetString("LastDate", "0"); }
        set { PlayerPrefs.SetString("LastDate", value); }
    }

    /// <summary>
    /// 上次领取首页奖励的日期
    /// </summary>
    public static DateTime DailyRewardDate
    {
        get { return new DateTime(long.Parse(PlayerPrefs.GetString("DailyRewardDate", "0"))); }
        set { PlayerPrefs.SetString("DailyRewardDate", value.Ticks.ToString()); }
    }

    /// <summary>
    /// 评分对话框打开次数
    /// </summary>
    public static int ScoreDialogCount
    {
        get { return PlayerPrefs.GetInt("ScoreDialogCount"); }
        set { PlayerPrefs.SetInt("ScoreDialogCount", value); }
    }

    /// <summary>
    /// 是否已经去评分
    /// </summary>
    public static bool Rated
    {
        get { return PlayerPrefs.GetInt("Rated") > 0; }
        set { PlayerPrefs.SetInt("Rated", value ? 1 : 0); }
    }

    /// <summary>
    /// 保存的游戏进度，空表示没有
    /// </summary>
    public static string GameProgress
    {
        get { return PlayerPrefs.GetString("GameProgress", string.Empty); }
        set { PlayerPrefs.SetString("GameProgress", value); }
    }

    /// <summary>
    /// 清除游戏进度
    /// </summary>
    public static void ClearGameProgress()
    {
        PlayerPrefs.DeleteKey("GameProgress");
    }
}
