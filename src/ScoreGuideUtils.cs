using UnityEngine;

/// <summary>
/// 评分提醒：开始过3局游戏后，直到玩家去评分，主菜单打开时弹出评分对话框
/// </summary>
public class ScoreGuideUtils : MonoBehaviour
{
    public static void ShowScoreDialog(Transform parent)
    {
        if (GameData.GameCount < 3 || GameData.Rated)
        {
            return;
        }

        GameData.ScoreDialogCount++;
        Analysis.LogGP5StarEvent(GameData.ScoreDialogCount);

        PrefabManager.New("ScoreDialog").transform.SetParent(parent, false);
    }

    /// <summary>
    /// 去评分，以后不再提醒
    /// </summary>
    public void Rate()
    {
        Application.OpenURL(AppUtils.store_url);
        GameData.Rated = true;
        Close();
    }

    public void Close()
    {
        Destroy(gameObject);
    }
}
