using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 根画布，管理View的打开和返回
/// </summary>
public class MyCanvas : MonoBehaviour
{
    public static MyCanvas Main;

    /// <summary>
    /// 打开过的View，每个View在Start里压入，和Views一一对应
    /// </summary>
    public Stack<ViewInfo> History = new Stack<ViewInfo>();
    public Stack<BaseView> Views = new Stack<BaseView>();

    void Awake()
    {
        Main = this;
    }

    void Start()
    {
        IntoView(MainMenuView.Info);
    }

    /// <summary>
    /// 隐藏当前View，打开新的View
    /// </summary>
    public void IntoView(ViewInfo info)
    {
        if (Views.Count > 0)
        {
            Views.Peek().Hide();
        }
        info.GetInstance();
    }

    /// <summary>
    /// 删除当前View，显示并刷新下面的View
    /// </summary>
    public void RemoveCurrentView()
    {
        History.Pop();
        Destroy(Views.Pop().gameObject);
        if (Views.Count > 0)
        {
            Views.Peek().Show();
            Views.Peek().Refresh();
        }
    }

    public void ReturnLastView(int n)
    {
        for (int i = 0; i < n; i++)
        {
            RemoveCurrentView();
        }
    }

    /// <summary>
    /// 返回到第一个View
    /// </summary>
    public void ReturnRoot()
    {
        ReturnLastView(Views.Count - 1);
    }
}
