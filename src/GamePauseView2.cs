/*
 * Pause screen. Start logs the pause and sets Time.timeScale to 0, and OnDestroy restores it to 1,
 * so removing the view resumes play. BackToTitle first banks elapsed play time in Analysis, then
 * fades to the root view.
 */
using UnityEngine;

public class GamePauseView2 : View<GamePauseView2>
{
    void OnDestroy()
    {
        base.OnDestroy();

        Time.timeScale = 1;
    }

    // Use this for initialization
    void Start()
    {
        base.Start();

        AppUtils.Instance.UploadStatistic(StatisticConstants.GAME_PAUSE, AppUtils.OperateType.CLICK);
        Analysis.LogPause();
        Time.timeScale = 0;
    }

    // Update is called once per frame
    void Update()
    {


    }

    public void BackToTitle()
    {
        Analysis.UPCacheGameTime();
        ViewTransition.Fade(() =>
        {
            MyCanvas.Main.ReturnRoot();
        });
    }

    public void Resume()
    {
        MyCanvas.Main.RemoveCurrentView();
    }
}
