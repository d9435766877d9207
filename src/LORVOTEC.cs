using System;
using UnityEngine;

public partial class LORVOTEC : MonoBehaviour
{
    /// <summary>
    /// onHome is never set in this class, so the interstitial only shows if other code of LORVOTEC
    /// sets it.
    /// </summary>
    private bool onHome;
    private static Action ci;
    private static int times = 0;

    // Start is called before the first frame update
    void Start()
    {
        Social.localUser.Authenticate(success => Debug.Log("Authenticate " + success));
        IronSource.Agent.loadInterstitial();

        switch (Application.platform)
        {
            case RuntimePlatform.Android:
                {
                    break;
                }

            case RuntimePlatform.IPhonePlayer:
                {
                    break;
                }
        }
    }

    void OnApplicationPause(bool pause)
    {
        if (pause)
        {

        }
        else
        {
            // Counts every resume since launch, static across instances; third, sixth, ninth
            // resume qualify.
            times++;
            // Both must hold: on the home screen and the resume count a multiple of three.
            if (onHome && times % 3 == 0)
            {
                ShowInterstitial();
            }
        }
    }
}
