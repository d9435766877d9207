/*
 * Draws a column of on-screen buttons, each forwarding one call to the AppUtils singleton to load
 * or show a video, banner or AdMob ad; Start first calls HideSplash on it.
 */
using Facebook.Unity;
using UnityEngine;
using Random = UnityEngine.Random;

public class TestCase : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        AppUtils.Instance.HideSplash();
    }

    /// <summary>
    /// GUI.Button returns true only on the OnGUI pass that handles the click, so each press
    /// triggers its call once.
    /// </summary>
    private void OnGUI()
    {
        GUIStyle style = new GUIStyle();
        // The buttons sit 200 pixels apart, from y=100 to y=900, each 500 by 100.
        style.fontSize = 40;
        if (GUI.Button(new Rect(150, 100, 500, 100), "LoadVedio", style))
        {
            AppUtils.Instance.LoadVideo(AppUtils.shop_video_id);
        }
        if (GUI.Button(new Rect(150, 300, 500, 100), "PlayVedio", style))
        {
            AppUtils.Instance.PlayVideo(AppUtils.shop_video_id);
        }
        if (GUI.Button(new Rect(150, 500, 500, 100), "loadBanner", style))
        {
            AppUtils.Instance.LoadBanner(AppUtils.shop_video_id);
        }
        if (GUI.Button(new Rect(150, 700, 500, 100), "LoadAdmobAd", style))
        {
            AppUtils.Instance.LoadAdmobAd("ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX");
        }
        if (GUI.Button(new Rect(150, 900, 500, 100), "ShowAdmobAd", style))
        {
            AppUtils.Instance.ShowAdmobAd();
        }
    }
}
