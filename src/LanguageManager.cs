using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 多语言，key就是英文
/// </summary>
public class LanguageManager
{
    static Dictionary<string, string> Chinese = new Dictionary<string, string>
    {
        { "Round {0}", "第{0}回合" },
    };

    /// <summary>
    /// 设备语言有翻译时返回翻译，否则返回key
    /// </summary>
    public static string Get(string key)
    {
        string text;
        bool chinese = Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseSimplified;
        if (chinese && Chinese.TryGetValue(key, out text))
        {
            return text;
        }
        return key;
    }
}
