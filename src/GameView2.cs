/*
 * In-game HUD: Start logs a game start, preloads the death video and shows a banner, and OnDestroy
 * hides the banner; each sets Analysis.IsPlaying to match. Update rewrites the coin count, best
 * round, round label and score every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameView2 : View<GameView2>
{
	public Text coinText;

    public Text passCountText;

    public Text bestScoreText;
    public Text scoreText;

    private void OnDestroy()
    {
        base.OnDestroy();

        AppUtils.Instance.HideBanner(AppUtils.game_banner_id);
        LORVOTEC.ShowBanner(false);

        Analysis.IsPlaying = false;
    }

	// Use this for initialization
	void Start () {

        base.Start();

        AppUtils.Instance.UploadStatistic("游戏开始(包括每次重新开始)", AppUtils.OperateType.CLICK);

        Analysis.LogStartGame();//游戏开始事件

        AppUtils.Instance.LoadVideo(AppUtils.death_video_id);

        AppUtils.Instance.LoadBanner(AppUtils.game_banner_id);
        LORVOTEC.ShowBanner(true);

        Analysis.IsPlaying = true;
	}

	// Update is called once per frame
	void Update () {
        coinText.text = GameData.Coin.ToString();

        bestScoreText.text = GameData.BBTMaxRound.ToString();
        // The localized text for "Round {0}" is used as the format, with passRow filling its {0}
        // slot.
        passCountText.text = string.Format(LanguageManager.Get("Round {0}"), GameControl2.Instance.passRow);
        scoreText.text = GameControl2.Instance.score.ToString();
	}

    public void Pause()
    {
        View<GamePauseView2>.GetInstance();
    }
}
