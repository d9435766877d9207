/*
 * Main menu: Start hides the splash, preloads the menu video only when GameData.VideoAvailable is
 * 1, refreshes, and starts two endless tweens, a fading tap hint and a bouncing ball. Refresh ties
 * the sound icon to SoundManager.SoundState, swaps the ball for the reward button when the daily
 * reward is due, and shows the best score. Button handlers open other views through a fade, toggle
 * sound, or play the menu video; OnReward grants 20 coins and marks today as claimed.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;

/// <summary>
/// 主菜单
/// </summary>
public class MainMenuView : View<MainMenuView>
{
    private static MainMenuView instance;

    /// <summary>
    /// 声音图片
    /// </summary>
    public Image soundImage;

    public CanvasGroup tapInfo;

    public GameObject rewardGO;
    public GameObject ballGO;

    /// <summary>
    /// 最高分
    /// </summary>
    public Text bestRound;

    public static MainMenuView Instance
    {
        get
        {
            return instance;
        }
    }
    
    void Awake()
    {
        base.Awake();

		instance = this;
    }

	// Use this for initialization
	void Start () {
		base.Start();

        AppUtils.Instance.HideSplash();

        if (GameData.VideoAvailable == 1)
        {
            AppUtils.Instance.LoadVideo(AppUtils.main_video_id);
        }

		Refresh();

        DOTween.Sequence().Append(tapInfo.DOFade(0.1f, 0.9f)).Append(tapInfo.DOFade(1, 0.9f)).SetLoops(-1);

        // The ball is lowered 50 units first, then jumps back to that lowered spot with a 100-unit
        // arc every 0.7 seconds, so it bounces in place.
        ballGO.transform.localPosition += Vector3.down * 50;
        ballGO.transform.DOLocalJump(ballGO.transform.localPosition, 100f, 1, 0.7f, false).SetLoops(-1);

        // 添加提醒评分
        ScoreGuideUtils.ShowScoreDialog(MyCanvas.Main.transform);

        Analysis.LogGoldNumEvent();
    }

    void Update()
    {
        // Escape is also the Android back key, so back on this menu quits.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    public override void Refresh () {
        base.Refresh();

        if(SoundManager.SoundState)
        {
            soundImage.gameObject.SetActive(true);
        }
        else
        {
            soundImage.gameObject.SetActive(false);
        }

        // The reward is due when today's date is later than the stored claim date: claimed
        // yesterday shows the reward button, claimed today shows the ball.
        if (System.DateTime.Now.Date > GameData.DailyRewardDate)
        {
            rewardGO.SetActive(true);
            ballGO.SetActive(false);
        }
        else
        {
            rewardGO.SetActive(false);
            ballGO.SetActive(true);
        }

        // The label named bestRound shows the best score, not the best round.
        bestRound.text = GameData.BBTMaxScore.ToString();
    }

	public void StartGame()
	{

        ViewTransition.Fade(() =>
        {
            MyCanvas.Main.IntoView(GameView2.Info);
        });

	    // GameCount rises right away, while the new view opens only once the fade covers the
	    // screen.
	    GameData.GameCount++;
    }

    public void Mode2()
    {
        ViewTransition.Fade(() =>
        {
            MyCanvas.Main.IntoView(GameView2.Info);
        });

        GameData.GameCount++;
    }



    /// <summary>
    /// 排行榜
    /// </summary>
    public void Rank()
    {
		AppUtils.Instance.UploadStatistic("任务点击", AppUtils.OperateType.CLICK);
		Analysis.LogTaskClickEvent();

        ViewTransition.Fade(() =>
        {
		    MyCanvas.Main.IntoView(RankView.Info);
		});
    }

    /// <summary>
    /// 商城
    /// </summary>
    public void Shop()
    {
        AppUtils.Instance.UploadStatistic("商城点击", AppUtils.OperateType.CLICK);
        Analysis.LogShopClickEvent();

		ViewTransition.Fade(() =>
		{
			MyCanvas.Main.IntoView(ShopView.Info);  
		});
    }

	public void GameCenter()
	{
        LORVOTEC.ShowRanking("YOUR_LEADERBOARD_ID");
	}

	public void Share()
	{
        // 分享
        AppUtils.Instance.UploadStatistic("分享点击", AppUtils.OperateType.CLICK);
        Analysis.LogShareClickEvent();

        AppUtils.Instance.Share();
	}

    public void Comment()
    {
        Application.OpenURL(AppUtils.store_url);
    }

    /// <summary>
    /// 声音
    /// </summary>
    public void Sound()
    {
        SoundManager.SoundState = !SoundManager.SoundState;

        Refresh();
    }

	public void ADReward()
	{
        if (AppUtils.Instance.IsAdPlayable(AppUtils.main_video_id))
        {
            AppUtils.Instance.UploadStatistic("首页广告可播放", AppUtils.OperateType.CLICK);

            Analysis.LogMainADAvailableEvent();
        }

        AppUtils.Instance.PlayVideo(AppUtils.main_video_id);
	}

	/// <summary>
	/// 观看视频成功
	/// </summary>
	public void OnReward()
	{
        AppUtils.Instance.UploadStatistic("首页点击观看视频获取金币", AppUtils.OperateType.CLICK);

        Analysis.LogMainADSuccessEvent();

        GameData.ChangeCoin(20);

        // Storing today's date makes Refresh hide the reward button until the date changes.
        GameData.DailyRewardDate = System.DateTime.Now.Date;

        Refresh();
    }
}
