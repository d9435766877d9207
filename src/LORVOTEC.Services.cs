using Facebook.Unity;
using System;
using UnityEngine;

#if UNITY_IPHONE
using UnityEngine.iOS;
#endif
using Random = UnityEngine.Random;

public partial class LORVOTEC
{
    public static void Share(CallBackInfo cbi = null)
    {
    if(cbi==null){
            cbi=new CallBackInfo();
        }
        cbi.Add(CallBackManager.ShareResult.成功.ToString(), () =>
         {
             GameData.ShareCount++;
         });
        FB.ShareLink(new Uri(AppUtils.store_url), callback: result =>
        {
            if (result.Cancelled || !string.IsNullOrEmpty(result.Error))
            {
                cbi.Run(CallBackManager.ShareResult.失败.ToString());
            }
            else
            {
                cbi.Run(CallBackManager.ShareResult.成功.ToString());
            }
        });
    }

    #region banner

    public static void ShowRanking(string id)
    {
        Social.ShowLeaderboardUI();
    }

    public static void SubmitScore(string id, long score)
    {
        Social.ReportScore(score, id, success => Debug.Log("ReportScore " + success));
    }

    public static void ShowBanner(bool show)
    {
        if (show)
        {
            IronSource.Agent.loadBanner(IronSourceBannerSize.BANNER, IronSourceBannerPosition.BOTTOM);
        }
        else
        {
            IronSource.Agent.destroyBanner();
        }
    }

    public static void ShowInterstitial(CallBackInfo cbi = null)
    {
        if (IronSource.Agent.isInterstitialReady())
        {
            IronSource.Agent.showInterstitial();
        }
        IronSource.Agent.loadInterstitial();
    }

    public static void ShowRewardedVideo(CallBackInfo cbi)
    {
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
                break;
            case RuntimePlatform.IPhonePlayer:
                break;
            default:
                cbi.Run(CallBackManager.ADResult.发放奖励.ToString());
                break;
        }
    }
    public static void ShowRewardedVideo2(CallBackInfo cbi)
    {
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
                break;
            case RuntimePlatform.IPhonePlayer:
                break;
            default:
                cbi.Run(CallBackManager.ADResult.发放奖励.ToString());
                break;
        }
    }

    #endregion
}
