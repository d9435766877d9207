/*
 * Rank screen whose back action fades and returns to the root view.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankView : View<RankView>
{
    private void OnDestroy()
    {
        base.OnDestroy();
    }

    // Use this for initialization
    void Start()
    {
        base.Start();
    }

    public override void ReturnLastView()
    {
        ViewTransition.Fade(() =>
        {
            MyCanvas.Main.ReturnRoot();
        });
    }
}
