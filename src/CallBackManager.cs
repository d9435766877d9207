/*
 * Keeps callback sets that can be parked under a string id and fetched later: Set stores a
 * CallBackInfo in one static table and returns its id, and Get looks it up and by default removes
 * it. CallBackInfo maps string keys, in this code the ToString of one of the result enums, to
 * delegates that Add chains and Run invokes.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 回调管理器
/// </summary>
public class CallBackManager : MonoBehaviour
{
    /// <summary>
    /// 管理器，以类、键值对存储回调
    /// </summary>
    static Hashtable CallBacks = new Hashtable();

    /// <summary>
    /// 设置Cbi
    /// </summary>
    /// <param name="cbi">CallBackInfo</param>
    /// <returns>cbi的唯一Id</returns>
    public static string Set(CallBackInfo cbi)
    {
        if (cbi == null)
        {
            cbi = new CallBackInfo();
        }

        // The id comes from the object's hash code, so storing the same instance twice reuses one
        // entry.
        string id = "id" + cbi.GetHashCode();

        CallBacks[id] = cbi;

        return id;
    }
    /// <summary>
    /// 获取canBackFinfo，默认获取并从字典中移除
    /// </summary>
    /// <param name="key"></param>
    /// <param name="clear"></param>
    /// <returns></returns>
    public static CallBackInfo Get(string key, bool clear = true)
    {
        CallBackInfo cbi = (CallBackInfo)CallBacks[key];

        if (clear)
        {
            CallBacks.Remove(key);
        }

        // An unknown or already removed key yields an empty CallBackInfo, so callers can Run on it
        // without a null check.
        if (cbi == null)
        {
            cbi = new CallBackInfo();
        }

        return cbi;
    }

    /// <summary>
    /// 商品支付枚举值
    /// </summary>
    public enum PayResult
    {
        成功,
        失败,
        错误,
    }

    /// <summary>
    /// 广告枚举
    /// </summary>
    public enum ADResult
    {
        点击,
        关闭,
        开始展示,
        展示结束,
        没有广告,
        发放奖励,
        不发奖励,
    }

    public enum ShareResult
    {
        成功,
        失败
    }

    /// <summary>
    /// 恢复商品购买
    /// </summary>
    public enum RestoreResult
    {
        成功,
        失败,
    }
}

/// <summary>
/// 回调，键对值，字典类，可以同时挂多把锁Add()，也可以挂一把锁Set()
/// </summary>
public class CallBackInfo
{

    Hashtable callbacks = new Hashtable();

    public CallBackInfo()
    {

    }

    public void Set(string key, System.Action value)
    {
        callbacks[key] = value;
    }

    public System.Action Get(string key)
    {
        return (System.Action)callbacks[key];
    }

    public void Add(string key, System.Action value)
    {
        // Delegate addition chains the new action after any existing one; on an empty key Get
        // returns null, and null plus value is just value.
        Set(key, Get(key) + value);
    }

    public void Run(string key)
    {
        System.Action a = (System.Action)callbacks[key];
        if (a != null)
        {
            a();
        }
    }
}
