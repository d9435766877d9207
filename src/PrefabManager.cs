using UnityEngine;

/// <summary>
/// 预制体管理
/// </summary>
public class PrefabManager
{
    /// <summary>
    /// 加载Resources下的预制体并实例化
    /// </summary>
    public static GameObject New(string path)
    {
        return Object.Instantiate(Resources.Load<GameObject>(path));
    }
}
