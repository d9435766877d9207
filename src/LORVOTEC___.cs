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
    }

    #region banner

    public static void ShowRanking(string id)
    {
    }

    public static void SubmitScore(string id, long score)
    {
    }

    public static void ShowBanner(bool show)
    {
    }

    public static void ShowInterstitial(CallBackInfo cbi = null)
    {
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
