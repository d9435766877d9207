/// <summary>
/// Holds the custom-code strings passed as the first argument to AppUtils.UploadStatistic, one for
/// each tracked action such as launch, pause, share, shop and ad events. The text itself is what
/// gets sent, so editing a string changes the reported code.
/// </summary>
public class StatisticConstants
{
    public const string APP_LAUNCHER = "程序启动";

    public const string GAME_START = "游戏开始(包括每次重新开始)";

    public const string GAME_PAUSE = "游戏暂停";

    public const string GAME_SWITCH = "切出游戏";

    public const string ONE_MORE_LIFE_CLICK = "One More Life点击";

    public const string REVIVE_SUCCESS = "复活成功";

    public const string SHARE_CLICK = "分享点击";

    public const string TASK_CLICK = "任务点击";

    public const string SHOP_CLICK = "商城点击";

    public const string MAIN_AD_SUCCESS = "首页点击观看视频获取金币";

    public const string SHOP_PROP_CLICK = "商城中任意道具点击";

    public const string SHOP_PROP_BUY_SUCCESS = "商城道具购买成功";

    public const string SHOP_AD_CLICK = "商城广告点击";

    public const string SHOP_AD_SUCCESS = "商城广告成功";

    public const string AD_OBTAIN_AVAILABLE = "获取广告可播放";

    public const string MAIN_AD_AVAILABLE = "首页广告可播放";

    public const string SHOP_AD_AVAILABLE = "商城广告可播放";
}
