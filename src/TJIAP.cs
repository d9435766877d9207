/*
 * Maps coin packs to store product ids and starts purchases. GetPID returns an id only on Android
 * and an empty string elsewhere. Purchase does nothing on iPhone or Android; on any other
 * platform, such as the editor, it runs the success callback at once, so the shop's success path
 * runs without a store. Restore does nothing on any platform.
 */
using UnityEngine;
using UnityEngine.UI;

public class TJIAP : MonoBehaviour
{
    /// <summary>
    /// 支付界面支持的枚举
    /// </summary>
    public enum PurchaseType
    {
        _200coins,
        _500coins,
        _900coins,
    }

    /// <summary>
    /// 获取product_id
    /// </summary>
    /// <param name="pt"></param>
    /// <returns></returns>
    public static string GetPID(PurchaseType pt)
    {
        switch (Application.platform)
        {
            case RuntimePlatform.IPhonePlayer:
                break;
            case RuntimePlatform.Android:
                {
                    switch (pt)
                    {
                        case PurchaseType._200coins:
                            return "bbtan.200conis";
                        case PurchaseType._500coins:
                            return "bbtan.500conis";
                        case PurchaseType._900coins:
                            return "bbtan.900conis";
                    }
                }
                break;
        }
        // Reached on iPhone, on other platforms, and for any pack not listed in the inner switch.
        return string.Empty;
    }


    /// <summary>
    /// 支付
    /// </summary>
    /// <param name="pt"></param>
    /// <param name="cbi"></param>
    public static void Purchase(PurchaseType pt, CallBackInfo cbi)
    {
        switch (Application.platform)
        {
            case RuntimePlatform.IPhonePlayer:
                break;
            case RuntimePlatform.Android:
                break;
            default:
                {
                    // 测试⽤的
                    cbi.Run(CallBackManager.PayResult.成功.ToString());
                }
                break;
        }
    }

    /// <summary>
    /// 恢复商品购买
    /// </summary>
    /// <param name="cbi"></param>
    public static void Restore(CallBackInfo cbi)
    {
        switch (Application.platform)
        {
            case RuntimePlatform.IPhonePlayer:
                break;
            case RuntimePlatform.Android:
                break;
        }
    }
}
