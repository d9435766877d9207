/*
 * Connects the game to its ad, analytics and sharing services. On Android it calls static methods
 * of native Java classes through JNI; otherwise, or when the server strategy says so, it uses the
 * IronSource SDK. Awake initialises the Facebook SDK, binds the Java objects, then settles AD_MODE
 * from a cached or freshly requested strategy value; OnGetStrategyCfg applies that value and
 * starts IronSource unless it is "true". Ad calls record the current placement and route play
 * requests through whichever path AD_MODE selects. Both paths end in reward handlers that call the
 * shop, main-menu or settlement view for that placement. Instance is set only in Start, so code
 * running before then sees null.
 */
using System;
using UnityEngine;
using Facebook.Unity;

/// <summary>
/// 平台接口管理
/// </summary>
public class AppUtils : MonoBehaviour
{
    private static AppUtils _instance;

    public static AppUtils Instance
    {
        get
        {
            return _instance;
        }
    }

    /// <summary>
    /// 是否是测试环境
    /// </summary>
    private bool isTest = false;

    private const string IRONSOURCE_APP_KEY = "YOUR_IRONSOURCE_APP_KEY";

    //AD_MODE
    bool AD_MODE = true;

    //运营上传type
    public enum OperateType { SHOW = 1, CLICK = 2, OPEN = 5, LOGIN = 9, DROPOUT = 10, REGISTERED = 11 };

    /// <summary>
    /// These three Java handles are created only on Android. Every native call below checks one of
    /// them for null, which makes those calls no-ops on other platforms.
    /// </summary>
    AndroidJavaObject batActivity;
    AndroidJavaClass statisticManager;
    AndroidJavaClass adController;

    //AD_POINT

    public static string shop_video_id = "YOUR_SHOP_VIDEO_PLACEMENT_ID";
    /// <summary>
    /// PlayVideo, OnVideoStart and the failure handlers compare placements against these ids, so
    /// changing one changes which view is rewarded.
    /// </summary>
    public static string death_video_id = "YOUR_DEATH_VIDEO_PLACEMENT_ID";
    public static string main_video_id = "YOUR_MAIN_VIDEO_PLACEMENT_ID";
    public static string game_banner_id = "YOUR_GAME_BANNER_PLACEMENT_ID";

    //商店页面
    public static string store_url = "https://play.google.com/store/apps/details?id=com.melvelin.angryballs";


    //Call from unity
    void Awake()
    {
        FB.Init("YOUR_FACEBOOK_APP_ID");

        if (Application.platform.Equals(RuntimePlatform.Android))
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            batActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
            statisticManager = new AndroidJavaClass("com.batmobi.StatisticManager");
            adController = new AndroidJavaClass("com.batmobi.AdController");
        }

        Debug.Log("StrategyCfg=" + GameData.StrategyCfg);
        // A stored strategy value is applied directly through the same callback, so the server is
        // asked only when the stored value is empty.
        if (GameData.StrategyCfg == string.Empty)
        {
            GetStrategyCfg();
        }
        else
        {
            OnGetStrategyCfg(GameData.StrategyCfg);
        }
    }

    // Use this for initialization
    void Start()
    {
        // Gives the GameObject a fixed name regardless of the scene, so anything that finds or
        // messages it by name reaches this object.
        _instance = this;
        name = "AppUtils";
    }

    // Update is called once per frame
    void Update()
    {

    }

    #region MAIN 

    //立刻加载splash页
    public void HideSplash()
    {
        // Only the Android activity exposes this call; elsewhere it does nothing.
        if (batActivity != null)
        {
            batActivity.Call("hideSplash");
        }
    }

    #endregion


    #region 服务器平台相关接口

    //获取服务器控制状态
    private void GetStrategyCfg()
    {
        Debug.Log("GetStrategyCfg");
        string companyMd5 = "YOUR_COMPANY_KEY";
        int gameId = 43;
        int testOrRelease = 999;
        // testOrRelease is 999 in the test environment and 1 otherwise; isTest is never changed
        // from false, so the release value is always sent.
        if (!isTest)
        {
            testOrRelease = 1;
        }

        // On Android the request goes to the native controller. Without the activity there is no
        // native path, so AD_MODE is turned off and IronSource starts at once.
        if (batActivity != null)
        {
            adController.CallStatic("GetStrategyCfg", companyMd5, testOrRelease, gameId);
        }
        else
        {
            AD_MODE = false;
            InitIronSource();
        }
    }

    //获取服务器状态回调
    public void OnGetStrategyCfg(String state)
    {
        Debug.Log("OnGetStrategyCfg");
        // The value is cached before the check, so the next launch reuses it and skips the
        // request.
        GameData.StrategyCfg = state;
        // Only the exact string "true" selects native ads; any other text, including a different
        // letter case, switches to IronSource.
        if (state.Equals("true"))
        {
            AD_MODE = true;
        }
        else
        {
            AD_MODE = false;
            InitIronSource();
        }
    }

    #endregion


    #region 统计接口

    /// <summary>
    /// 将运营定义的type对应到接口需要的参数
    /// </summary>
    /// <param name="operateType"></param>
    /// <returns></returns>
    private int GetOperateTypeValue(OperateType operateType)
    {

        // Each enum value maps to its own declared number, so CLICK gives 2. A value outside the
        // enum, such as (OperateType)3, falls to the default and is sent as 2.
        switch (operateType)
        {
            case OperateType.SHOW:
                return 1;
            case OperateType.CLICK:
                return 2;
            case OperateType.OPEN:
                return 5;
            case OperateType.LOGIN:
                return 9;
            case OperateType.DROPOUT:
                return 10;
            case OperateType.REGISTERED:
                return 11;
            default:
                return 2;
        }

    }

    /// <summary>
    /// type值参考
    /// SHOW=1,CLICK=2,OPEN=5,LOGIN=9,DROPOUT=10,REGISTERED=11
    /// </summary>
    /// <param name="customCode">运营自定义code,参考已经写好的统计.xlsx中的统计点</param>
    /// <param name="operateType">type</param>
    public void UploadStatistic(string customCode, OperateType operateType)
    {
        // Without the Java class, which means off Android, statistics are dropped without any
        // message.
        if (statisticManager != null)
        {
            statisticManager.CallStatic("uploadStatistic", customCode, GetOperateTypeValue(operateType));
        }
    }

    public void UploadStatistic(string channel, string customCode, string senderId, OperateType operateType, string tabCategory, string remarks, string type)
    {
        if (statisticManager != null)
        {


            // This overload passes its strings through unchanged and converts only the operate
            // type.
            statisticManager.CallStatic("uploadStatistic", channel, customCode, senderId, GetOperateTypeValue(operateType), tabCategory, remarks, type);

        }
    }
    #endregion

    #region 广告接口

    /// <summary>
    /// Holds the last placement passed to LoadVideo. The IronSource availability and show-failure
    /// callbacks receive no placement id, so they act on this value.
    /// </summary>
    public String currentPlacement;
    public void LoadVideo(string placementId)
    {
        // Recorded even when no native load happens, so the IronSource path still knows the
        // placement.
        currentPlacement = placementId;
        if (AD_MODE && batActivity != null)
        {
            adController.CallStatic("loadVideo", placementId);
        }
    }

    public void PlayVideo(string placementId)
    {
        if (AD_MODE && batActivity != null)
        {
            adController.CallStatic("playVideo", placementId);

        }
        else
        {
            Debug.Log("isRewardedVideoAvailable=" + IronSource.Agent.isRewardedVideoAvailable());
            if (IronSource.Agent.isRewardedVideoAvailable())
            {
                // IronSource is shown with a placement name, not the id.
                // RewardedVideoAdRewardedEvent matches these same three names to pick the reward,
                // so an unknown id shows the default placement and that handler grants nothing.
                string instance = "DefaultRewardedVideo";
                if (placementId.Equals(shop_video_id)) {
                    instance = "shop_video_id";
                } 
                else if (placementId.Equals(death_video_id)) {
                    instance = "death_video_id"; 
                }
                else if (placementId.Equals(main_video_id))
                {
                    instance = "main_video_id";
                }
                IronSource.Agent.showRewardedVideo(instance);
            }
            else
            {
                // With no video ready, a death-screen request cannot revive, so the settlement
                // view is told to end the game. The test uses currentPlacement, the last loaded
                // id, not placementId.
                OnLoadVideoFail(placementId);
                if (currentPlacement.Equals (death_video_id)) {
                    GameSettlementView2.Instance.OnOver ();
                }
            }
        }
    }

    public void OnVideoStart(String placementId)
    {
        // On the native path the reward is given when the video starts. Main and shop ids reward
        // through their views, the death id revives, and any other id does nothing.
        if (placementId.Equals(main_video_id))
        {
            //金币奖励
            MainMenuView.Instance.OnReward();
        }
        else if (placementId.Equals(shop_video_id))
        {
            //金币奖励
            ShopView.Instance.OnReward();
        }
        else if (placementId.Equals(death_video_id))
        {
            //复活
            GameSettlementView2.Instance.OnRevive();
        }
    }


    /// <summary>
    /// Empty, but the IronSource availability handler still calls it.
    /// </summary>
    public void OnAdPlayable(String placementId)
    {
        //AD加载成功
    }

    public void OnAdError(String placementId)
    {
        //AD错误
        Debug.Log("OnAdError:" + placementId);
    }

    public void OnLoadVideoFail(String placementId)
    {
        //AD错误
        Debug.Log("OnLoadVideoFail:" + placementId);
    }

    public void LoadBanner(string placementId)
    {
        // Banners exist only on the native path and do not check AD_MODE.
        if (batActivity != null)
        {
            adController.CallStatic("loadBanner", placementId);
        }
        Debug.Log("LoadBanner");
    }


    public void HideBanner(string placementId)
    {
        if (batActivity != null)
        {
            adController.CallStatic("hideBanner", placementId);
        }
        Debug.Log("HideBanner");
    }

    public void Share(){
        // Shares the store page link with a fixed title and description through the Facebook SDK.
        FB.ShareLink(
        new System.Uri(store_url),
        "Bouncy Ball-drop blocks",
        "WOW! I just get unbelievable combos in Bouncy Ball-drop blocks!  Try to challenge!");
    }
    #endregion

    /// <summary>
    /// 初始化IronSource看其他app是否能播放
    /// </summary>
    private void InitIronSource()
    {
        IronSource.Agent.init(IRONSOURCE_APP_KEY);

        IronSource.Agent.setAdaptersDebug(true);
        IronSource.Agent.shouldTrackNetworkState(true);
        IronSource.Agent.validateIntegration();


        #region Rewarded Video Delegates

        // These subscriptions are the only way IronSource results reach this class; the reward and
        // show-failed handlers drive the game views.
        IronSourceEvents.onRewardedVideoAdOpenedEvent += RewardedVideoAdOpenedEvent;
        IronSourceEvents.onRewardedVideoAdClosedEvent += RewardedVideoAdClosedEvent;
        IronSourceEvents.onRewardedVideoAvailabilityChangedEvent += RewardedVideoAvailabilityChangedEvent;
        IronSourceEvents.onRewardedVideoAdStartedEvent += RewardedVideoAdStartedEvent;
        IronSourceEvents.onRewardedVideoAdEndedEvent += RewardedVideoAdEndedEvent;
        IronSourceEvents.onRewardedVideoAdRewardedEvent += RewardedVideoAdRewardedEvent;
        IronSourceEvents.onRewardedVideoAdShowFailedEvent += RewardedVideoAdShowFailedEvent;

        #endregion
    }

    #region Rewarded Video

    /// <summary>
    /// Rewarded video
    /// </summary>
    void RewardedVideoAdOpenedEvent()
    {
        Debug.Log("RewardedVideoAdOpenedEvent");
    }
    /// <summary>
    /// Rewarded video
    /// </summary>
    void RewardedVideoAdClosedEvent()
    {
        Debug.Log("RewardedVideoAdClosedEvent");
    }
    /// <summary>
    /// Holds the previous availability report. It starts true, so a single unavailable report does
    /// not switch ad paths.
    /// </summary>
    bool lastStatus = true;
    /// <summary>
    /// Rewarded video
    /// </summary>
    /// <param name="available"></param>
    void RewardedVideoAvailabilityChangedEvent(bool available)
    {
        if (available) {
            OnAdPlayable (currentPlacement);
        }

        // Two unavailable reports in a row switch to native mode and reload the last placement
        // there. Reports true then false do nothing, but false then false set AD_MODE and call
        // LoadVideo; off Android, LoadVideo only records the placement.
        if (!available&&!lastStatus)
        {
            AD_MODE = true;
            LoadVideo(currentPlacement);
        }
        lastStatus = available;
        Debug.Log("RewardedVideoAvailabilityChangedEvent: available=" + available);
    }
    void RewardedVideoAdStartedEvent()
    {
        Debug.Log("RewardedVideoAdStartedEvent");
    }
    void RewardedVideoAdEndedEvent()
    {
        Debug.Log("RewardedVideoAdEndedEvent");
    }

    long lastTime = 0;
    /// <summary>
    /// Rewards arriving within a second of the last one are dropped as duplicates.
    /// </summary>
    long interval = TimeSpan.TicksPerSecond;
    /// <summary>
    /// Rewarded video
    /// </summary>
    /// <param name="placement"></param>
    void RewardedVideoAdRewardedEvent(IronSourcePlacement placement)
    {
        // DateTime ticks are 100 ns, so interval is 10,000,000 ticks. lastTime starts at 0, which
        // lets the first reward through.
        long nowtime = System.DateTime.Now.Ticks;
        // A reward 0.5 s after the last accepted one (5,000,000 ticks) is ignored. lastTime moves
        // only when a reward is accepted, so ignored events do not extend the window.
        if (placement == null || nowtime - lastTime < interval) 
        {
            return;
        }
        if (placement.getPlacementName().Equals("shop_video_id"))
        {
            //金币奖励
            ShopView.Instance.OnReward();
        }
        else if (placement.getPlacementName().Equals("death_video_id"))
        {
            //复活
            GameSettlementView2.Instance.OnRevive();
        }
        else if (placement.getPlacementName().Equals("main_video_id"))
        {
            //金币奖励
            MainMenuView.Instance.OnReward();
        }
        lastTime = nowtime;
        Debug.Log("RewardedVideoAdRewardedEvent: placement=" + placement.ToString());
    }

    //Indicates that the ad failed to display.
    //@param IronSourceError - An object which represents the reason of showInterstitial failure.
    void RewardedVideoAdShowFailedEvent(IronSourceError error)
    {
        //没有广告回调
        OnAdError(currentPlacement);
        // Same rule as in PlayVideo: a failed death-screen video ends the game instead of
        // reviving.
        if (currentPlacement.Equals(death_video_id))
        {
            GameSettlementView2.Instance.OnOver();
        }
        Debug.Log("RewardedVideoAdShowFailedEvent: error=" + error.ToString());
    }

    #endregion Rewarded Video

    public bool IsAdPlayable(string placementId)
    {
        // Native availability is checked per placement; the IronSource answer covers rewarded
        // video in general and ignores placementId.
        if (AD_MODE && adController != null)
        {
            return adController.CallStatic<bool>("isAdPlayable", placementId);
        }
        else
        {
            return IronSource.Agent.isRewardedVideoAvailable();
        }
    }

    /// <summary>
    /// 加载谷歌视频广告
    /// </summary>
    /// <param name="placementId"></param>
    public void LoadAdmobAd(string placementId)
    {
        // Unlike the video calls, these two skip the AD_MODE check and run whenever the Java class
        // exists.
        if (adController != null)
        {
            adController.CallStatic("loadAdmobAd",placementId);
        }
    }

    public void ShowAdmobAd()
    {
        if (adController != null)
        {
            adController.CallStatic("showAdmobAd");
        }
    }
}
