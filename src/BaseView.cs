/*
 * Base for UI screens. Each view gets a CanvasGroup in Awake, and Show and Hide change its alpha
 * and raycast blocking, so a hidden view stays active but is invisible and unclickable. Navigation
 * goes through MyCanvas.Main, and each instance forwards app pause and resume to IronSource.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


//基类View，所有的UI界面都继承这个类
public class BaseView : MonoBehaviour
{
    CanvasGroup CG;

    protected void Awake()
    {
        CG = gameObject.AddComponent<CanvasGroup>();

    }
    /// <summary>
    /// 返回上一个view
    /// </summary>
    public virtual void ReturnLastView()
    {
        // The pop of one view runs inside the fade callback, so the screen changes during the
        // transition.
        ViewTransition.Fade(() => {
            MyCanvas.Main.ReturnLastView(1);
        });
    }

    /// <summary>
    /// 删除自己
    /// </summary>
    public virtual void Remove()
    {
        MyCanvas.Main.RemoveCurrentView();
    }


    /// <summary>
    /// 切换到此页面时
    /// </summary>
    public virtual void Show()
    {
        CG.alpha = 1;
        CG.blocksRaycasts = true;
    }


    /// <summary>
    /// 当从此页面切换到别的页面时
    /// </summary>
    public virtual void Hide()
    {
        CG.alpha = 0;
        CG.blocksRaycasts = false;
    }


    //刷新UI
    public virtual void Refresh()
    {
    }

    //从程序到后台

    void OnApplicationPause(bool pause)
    {
        //ironsource 必须在生命周期里添加方法
        IronSource.Agent.onApplicationPause(pause);

    }
}
