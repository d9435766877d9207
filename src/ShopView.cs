/*
 * Shop screen selling coin packs and a rewarded video that unlocks on a cooldown kept in GameData
 * as RemainHour, RemainMinute and VideoAvailable. On Start and when the app resumes, RemainTime
 * subtracts the minutes since the saved LastDate from the cooldown; while the shop is open, the
 * CountDown coroutine takes off one minute per 60 seconds. LastDate is written when the view is
 * destroyed or the app is paused, so time away is counted on the next visit. Pay buttons build a
 * CallBackInfo keyed by PayResult names and pass it to TJIAP.Purchase.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;
using System;

public class ShopView : View<ShopView> 
{
	private static ShopView instance;
    public ShopThemeItem[] themeItems;

	public Text coinText;

    public GameObject VideoBtn;
    public GameObject VideoImg;
    public GameObject VideoRemainText;

	// 重载页面剩余时间为视频可用还差时间
	int min;
	/// <summary>
	/// Seconds counted toward the current minute by CountDown.
	/// </summary>
	int cnt;


    Tween coinTween;

    public static ShopView Instance
    {
		get
		{
			return instance;
		}
    }
    
    void Awake()
    {
		instance = this;

        base.Awake();
    }

	// Use this for initialization
	void Start () {
		base.Start();

        RemainTime();

        if (GameData.VideoAvailable == 1)
        {
            AppUtils.Instance.LoadVideo(AppUtils.shop_video_id);
        }

        StartCoroutine(CountDown());

        Refresh();
    }

    void OnDestroy()
    {
        base.OnDestroy();

        GameData.LastDate = System.DateTime.Now.Ticks.ToString();
    }

    void OnApplicationPause(bool state)
    {
        if (state)
        {
            GameData.LastDate = System.DateTime.Now.Ticks.ToString();
        }
        else
        {
            RemainTime();
            if (GameData.VideoAvailable == 1)
            {
                AppUtils.Instance.LoadVideo(AppUtils.shop_video_id);
            }
            Refresh();
        }
    }

    void Update()
    {
    }

    public override void Refresh () {
        base.Refresh();

        if(themeItems != null)
        {
            foreach (ShopThemeItem item in themeItems)
            {
                item.Refresh();
            }
        }

		coinText.text = GameData.Coin.ToString();

        // While locked, the button is not interactable and the label is rewritten from the stored
        // hours and minutes.
        if (GameData.VideoAvailable == 1)
        {
            VideoImg.SetActive(true);
            VideoRemainText.SetActive(false);

            VideoBtn.GetComponent<Button>().interactable = true;
        }
        else
        {
            VideoImg.SetActive(false);
            VideoRemainText.SetActive(true);

            VideoBtn.GetComponent<Button>().interactable = false;
            SetTime();
        }
	}

	public void RemainTime()
	{
        // LastDate holds DateTime ticks as a string, written in OnDestroy and on pause.
        long ticks = System.DateTime.Now.Ticks - long.Parse(GameData.LastDate);
        // Whole minutes away, so 90 s away takes off 1 minute.
        min = (int)(ticks / TimeSpan.TicksPerMinute);

        // A cooldown of 3 h 59 m is 239 minutes; after 100 minutes away 139 remain, stored as 2 h
        // 19 m. At zero or below the video becomes available and the stored hours and minutes are
        // left as they were.
        int remainMinutes = GameData.RemainHour * 60 + GameData.RemainMinute - min;
        if (remainMinutes <= 0)
        {
            // 可用
            GameData.VideoAvailable = 1;
        }
        else
        {
            // 计算值有部分误差
            GameData.RemainHour = remainMinutes / 60;
            GameData.RemainMinute = remainMinutes % 60;

            SetTime();
        }
	}

	public void SetTime()
	{
        VideoRemainText.GetComponent<Text>().text = "Remain " + GameData.RemainHour + "h " + GameData.RemainMinute + "m to unlock";
	}

	IEnumerator CountDown()
	{
		while (true)
		{
			if (cnt >= 60)
			{
                // This second already counts toward the next minute.
                cnt = 1;

                // With one minute left the video unlocks instead of decrementing; otherwise
                // minutes count down and borrow an hour at 0, so 2 h 0 m becomes 1 h 59 m.
                if (GameData.RemainHour == 0 && GameData.RemainMinute == 1)
                {
                    GameData.VideoAvailable = 1;
                }
                else if (GameData.RemainMinute > 0)
                {
                    GameData.RemainMinute--;
                }
                else
                {
                    GameData.RemainMinute = 59;
                    GameData.RemainHour--;
                }
				
				Refresh ();
			}
			else
			{
				cnt++;
			}

			yield return new WaitForSeconds(1);
		}
	}

    public override void ReturnLastView()
    {
        ViewTransition.Fade(() =>
        {
			MyCanvas.Main.ReturnRoot();
        });
    }

    public void DoCoin()
	{
		// A running punch is killed and the scale reset first, so quick repeated calls don't stack
		// scale offsets.
		if (coinTween != null) 
		{
			coinTween.Kill();

			coinText.transform.localScale = Vector3.one;
		}

        coinTween = coinText.transform.DOPunchScale(Vector3.one* 0.3f, 0.6f, 10, 1.0f).OnComplete(()=> 
        {

            coinText.transform.localScale = Vector3.one;
        });
	}

    public void AdReward()
    {
        AppUtils.Instance.UploadStatistic("商城广告点击", AppUtils.OperateType.CLICK);

        if (AppUtils.Instance.IsAdPlayable(AppUtils.shop_video_id))
        {
            AppUtils.Instance.UploadStatistic("商城广告可播放", AppUtils.OperateType.CLICK);

            Analysis.LogShopADAvailableEvent();
        }

        AppUtils.Instance.PlayVideo(AppUtils.shop_video_id);
    }

    public void OnReward()
    {
        AppUtils.Instance.UploadStatistic("商城广告成功", AppUtils.OperateType.CLICK);

        Analysis.LogShopADSuccessEvent();

        Analysis.LogShopADClickEvent();

        GameData.ChangeCoin(20);
        GameData.DailyRewardDate = System.DateTime.Now.Date;

        // Restarts the cooldown at 3 h 59 m with the second counter at zero, locking the video
        // until it runs out.
        GameData.RemainHour = 3;
        GameData.RemainMinute = 59;
        GameData.VideoAvailable = 0;
        cnt = 0;

        Refresh();
    }


    public void Pay200()
    {
        CallBackInfo cbi = new CallBackInfo();

        // Pay500 and Pay900 follow the same pattern with larger amounts; the success action adds
        // coins, refreshes the label and adds the pack's price to PurchaseAmount.
        cbi.Add(CallBackManager.PayResult.成功.ToString(), ()=> {

            Debug.Log("支付成功");

            GameData.ChangeCoin(200);
            Refresh();
            GameData.PurchaseAmount += 0.99f;
        });

        cbi.Add(CallBackManager.PayResult.失败.ToString(), () => {

            Debug.Log("支付失败");
        });

        // The PayResult enum names are the keys TJIAP runs on the CallBackInfo passed here.
        TJIAP.Purchase(TJIAP.PurchaseType._200coins, cbi);
    }
    public void Pay500()
    {
        CallBackInfo cbi = new CallBackInfo();

        cbi.Add(CallBackManager.PayResult.成功.ToString(), () => {

            Debug.Log("支付成功");

            GameData.ChangeCoin(500);
            Refresh();
            GameData.PurchaseAmount += 1.99f;
        });

        cbi.Add(CallBackManager.PayResult.失败.ToString(), () => {

            Debug.Log("支付失败");
        });

        TJIAP.Purchase(TJIAP.PurchaseType._500coins, cbi);
    }
    public void Pay900()
    {
        CallBackInfo cbi = new CallBackInfo();

        cbi.Add(CallBackManager.PayResult.成功.ToString(), () => {

            Debug.Log("支付成功");

            GameData.ChangeCoin(900);
            Refresh();
            GameData.PurchaseAmount += 2.99f;
        });

        cbi.Add(CallBackManager.PayResult.失败.ToString(), () => {

            Debug.Log("支付失败");
        });

        TJIAP.Purchase(TJIAP.PurchaseType._900coins, cbi);
    }
}
