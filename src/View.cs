/*
 * Generic base for screens: each T gets a static Info built from the prefab path View/ plus the
 * type name, and Create instantiates that prefab. Awake records the component as Current and
 * parents it to the main canvas; Start pushes Info and the view onto the canvas's history and view
 * stacks; OnDestroy clears Current.
 */
using UnityEngine;

public class View<T> : BaseView where T : class
{
	public static T Current = null;
    protected static string Path = "View/" + typeof(T).Name;
    public static ViewInfo Info = new ViewInfo(Path, Create);

    protected void OnDestroy()
    {
        Current = null;
    }

    protected void Awake()
    {
        base.Awake();
        Current = GetComponent<T>();
        transform.SetParent(MyCanvas.Main.transform, false);
    }

    protected void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            AppUtils.Instance.UploadStatistic("切出游戏", AppUtils.OperateType.CLICK);
            Analysis.LogGameSwitchEvent();//切出游戏事件
        }
    }

    protected void Start()
    {
        MyCanvas.Main.History.Push(Info);
        MyCanvas.Main.Views.Push(this);
    }

    public static T GetInstance()
    {
        Create();
        return Current;
    }

    protected static void Create()
    {
        PrefabManager.New(Path);
    }
}

public class ViewInfo
{
	public string Path;
	private System.Action createMethod;

	public ViewInfo(string path, System.Action create)
	{
		Path = path;
		createMethod = create;
	}

	public void GetInstance()
	{
		if (createMethod != null)
		{
			createMethod();
		}
	}
}
