/*
 * Drives the end-of-run screen: Start clears saved progress, raises the stored best round, score
 * and combo to this run's values where higher, shows the bests, and counts the current values up
 * from zero over 1.2 seconds. If GameControl2 reports no revive yet, a pulsing revive panel with a
 * five-second countdown replaces the restart and home buttons. When the countdown runs out or
 * Revive is pressed, the component is disabled so FixedUpdate stops. OnRevive and OnOver remove
 * this view and tell GameControl2 to revive or to end the game.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class GameSettlementView2 : View<GameSettlementView2>
{

    private static GameSettlementView2 instance = null;
    public static GameSettlementView2 Instance
    {
		get
		{ 
			return instance;
		}
    }

	public Text coinText;
	public Text scoreText;
	public Text bestText;

    public Text currentRound;
    public Text currentScore;
    public Text currentCombo;

    public Text bestRound;
    public Text bestScore;
    public Text bestCombo;
    public Text reviveTimeText;

    public GameObject scoreNew;
    public GameObject roundNew;
    public GameObject comboNew;
    public GameObject reviveGO;

    public CanvasGroup tapInfo;

	public GameObject restartBtn;
	public GameObject homeBtn;

    public Image soundImage;


    private Tweener scoreTween;
    private Tweener roundTween;
    private Tweener comboTween;
    private Sequence reviveTween;

    static int times = 0;


    float waitReviveTime = 5f;

    /// <summary>
    /// Each tween holds closures over this object's UI fields, so killing them here stops updates
    /// after destruction.
    /// </summary>
    void OnDestroy()
    {
        if (scoreTween != null)
        {
            scoreTween.Kill();
        }
        if (roundTween != null)
        {
            roundTween.Kill();
        }
        if (comboTween != null)
        {
            comboTween.Kill();
        }
        if (reviveTween != null)
        {
            reviveTween.Kill();
        }
	}
 

    void Awake()
    {
        instance = this;

        base.Awake();
    }


	// Use this for initialization
	void Start () {

        // 先清除游戏进度
        GameData.ClearGameProgress();

        base.Start();


        // Bests are raised before Refresh so the best labels already include this run; a stored
        // best score of 40 and a run score of 55 shows 55.
        if(GameData.BBTMaxRound < GameControl2.Round)
        {
            GameData.BBTMaxRound = GameControl2.Round;
        }

        if (GameData.BBTMaxScore < GameControl2.Score)
        {
            GameData.BBTMaxScore = GameControl2.Score;
        }

        if (GameData.BBTMaxCombo < GameControl2.Combo)
        {
            GameData.BBTMaxCombo = GameControl2.Combo;
        }

        Refresh();


        int t_currentScore = 0;
        // Each counter tweens a local int from 0 to the run's value and writes it to the label on
        // every update, so a score of 120 shows rising numbers for 1.2 seconds and ends at 120.
        scoreTween = DOTween.To(() => t_currentScore, x => t_currentScore = x, GameControl2.Score, 1.2f).OnUpdate(() => {
            currentScore.text = "" + t_currentScore;
        });

        int t_currentRound = 0;
        roundTween = DOTween.To(() => t_currentRound, (x) => t_currentRound = x, GameControl2.Round, 1.2f).OnUpdate(() => {
            currentRound.text = "" + t_currentRound;
        });

        int t_currentCombo = 0;
        comboTween = DOTween.To(() => t_currentCombo, (x) => t_currentCombo = x, GameControl2.Combo, 1.2f).OnUpdate(() => {
            currentCombo.text = "" + t_currentCombo;
        });

        if (GameControl2.Instance.revived)
        {
            reviveGO.SetActive(false);
            restartBtn.SetActive(true);
            homeBtn.SetActive(true);
        }
        else
        {
            homeBtn.SetActive(false);
            reviveGO.SetActive(true);
            restartBtn.SetActive(false);
        }

        // Starting at 0.95 makes the looping sequence swing to 1.05 and back, 0.3 seconds each
        // way; SetLoops(-1) repeats it until OnDestroy kills it.
        reviveGO.transform.localScale = Vector3.one* 0.95f;
        reviveTween = DOTween.Sequence().Append(reviveGO.transform.DOScale(Vector3.one * 1.05f, 0.3f)).Append(reviveGO.transform.DOScale(Vector3.one * 0.95f, 0.3f)).SetLoops(-1);

        LORVOTEC.SubmitScore("YOUR_LEADERBOARD_ID", GameData.BBTMaxScore);
    }

    void FixedUpdate()
    {
        if (reviveGO.activeSelf)
        {
            // Counts down in fixed steps from 5 seconds; the label formats with no decimals, so
            // 4.6 seconds left is shown as 5.
            waitReviveTime -= Time.fixedDeltaTime;
            if (waitReviveTime > 0)
            {
                reviveTimeText.text = waitReviveTime.ToString("0");
            }
            else
            {
                // When time runs out, disabling the component stops further FixedUpdate calls and
                // the screen falls back to the restart and home buttons.
                enabled = false;

                reviveGO.SetActive(false);
                restartBtn.SetActive(true);
                homeBtn.SetActive(true);
            }
        }
    }

    public override void Refresh () {
        base.Refresh();

        bestRound.text = GameData.BBTMaxRound.ToString();
        bestScore.text = GameData.BBTMaxScore.ToString();
        bestCombo.text = GameData.BBTMaxCombo.ToString();
    }

	public void Home()
	{
        // The static counter lives across instances of this view, so every third press of Home
        // shows an interstitial.
        times++;

        ViewTransition.Fade(() =>
         {
             MyCanvas.Main.ReturnRoot();
         });

        if (times % 3 == 0)
        {
            LORVOTEC.ShowInterstitial(null);
        }

        Analysis.LogGameOverEvent(GameControl2.Instance.passRow); //游戏结束事件
        Analysis.LogTimeEvent();//耗时事件
	}

	public void Replay()
	{
		// Returns to the root view and then opens a new game view while the fade covers the
		// screen.
		ViewTransition.Fade(() =>
		{
            MyCanvas.Main.ReturnRoot();
            MyCanvas.Main.IntoView(GameView2.Info);
		});

        // 清除游戏进度
        GameData.ClearGameProgress();

        Analysis.LogGameOverEvent(GameControl2.Instance.passRow); //游戏结束事件
        Analysis.LogTimeEvent();//耗时事件
    }




    public void Shop()
    {
        ViewTransition.Fade(() =>
         {
             View<ShopView>.Create();
         });
    }

    public void Share()
    {
        // 苹果新审核规则，使用原生分享
        LORVOTEC.Share(null);
    }

    public void AdReward()
    {
        // 弹出广告
        AppUtils.Instance.PlayVideo(AppUtils.death_video_id);
    }

    public void OnReward()
    {
        GameData.ChangeCoin(20);
        Refresh();
    }

    public void GameCenter()
    {
        LORVOTEC.ShowRanking("YOUR_LEADERBOARD_ID");
    }

    /// <summary>
    /// 开关声音
    /// </summary>
    public void Sound()
    {
        SoundManager.SoundState = !SoundManager.SoundState;

        Refresh();
    }

    public void OnRevive()
    {
        Analysis.IsUseRevive = true;

        // 复活成功（需要统计）
        AppUtils.Instance.UploadStatistic("复活成功", AppUtils.OperateType.CLICK);

        Analysis.LogDeathAdSuccess();
        // 移除结算页面，复活
        MyCanvas.Main.RemoveCurrentView();
        Debug.Log("OnRevive" + GameControl2.Instance);
        GameControl2.Instance.DoRevive();
    }

    public void OnOver()
    {
        // 移除结算页面，不复活
        MyCanvas.Main.RemoveCurrentView();
        GameControl2.Instance.DoOver();
    }

    public void Revive()
    {
        // 点击（需要统计）
        AppUtils.Instance.UploadStatistic("One More Life点击", AppUtils.OperateType.CLICK);

        Analysis.LogDeathADClick();

        // Disabling stops the countdown in FixedUpdate, so the revive panel does not time out
        // while the video is offered.
        enabled = false;

        // Availability is only logged; PlayVideo is called either way.
        if (AppUtils.Instance.IsAdPlayable(AppUtils.death_video_id))
        {
            AppUtils.Instance.UploadStatistic("获取广告可播放", AppUtils.OperateType.CLICK);
            Analysis.LogDeathAdAvailable();
        }

        AppUtils.Instance.PlayVideo(AppUtils.death_video_id);
    }
}
