using System.Linq;
using UnityEngine;

/// <summary>
/// 棋盘：7列8行的方块，点击一列向上发射passRow个球，每个球打掉该列最下面方块的一次
/// </summary>
public class GameControl2 : MonoBehaviour
{
    const int Columns = 7;
    const int Rows = 8;

    public static GameControl2 Instance;

    /// <summary>
    /// 上一局结束时的回合、分数、最高连击，结算页面读取
    /// </summary>
    public static int Round;
    public static int Score;
    public static int Combo;

    public int passRow;
    public int score;
    public bool revived;

    int bestCombo;
    bool over;

    /// <summary>
    /// 每个方块剩余次数，0表示没有方块，第0行在最上面
    /// </summary>
    int[,] blocks = new int[Rows, Columns];

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        Analysis.startGameTime = Time.time;

        // 有保存的进度就继续，否则新开一局
        if (GameData.GameProgress != string.Empty)
        {
            int[] values = GameData.GameProgress.Split(',').Select(int.Parse).ToArray();
            passRow = values[0];
            score = values[1];
            bestCombo = values[2];
            revived = values[3] > 0;
            for (int i = 0; i < Rows * Columns; i++)
            {
                blocks[i / Columns, i % Columns] = values[4 + i];
            }
            Analysis.CheckBackupGameTime();
        }
        else
        {
            passRow = 1;
            AddTopRow();
        }
        LogBoard();
    }

    void Update()
    {
        if (Input.GetMouseButtonUp(0) && Time.timeScale > 0 && !over)
        {
            Shoot(Mathf.Clamp((int)(Input.mousePosition.x / Screen.width * Columns), 0, Columns - 1));
        }
    }

    void Shoot(int column)
    {
        SoundManager.Play(SoundManager.SoundType.ball);

        // 本次打碎的方块数就是连击
        int broken = 0;
        for (int ball = 0; ball < passRow; ball++)
        {
            int row = Rows - 1;
            while (row >= 0 && blocks[row, column] == 0)
            {
                row--;
            }
            if (row < 0)
            {
                break;
            }
            score++;
            blocks[row, column]--;
            if (blocks[row, column] == 0)
            {
                broken++;
            }
        }
        bestCombo = Mathf.Max(bestCombo, broken);

        // 所有方块下移一行
        for (int row = Rows - 1; row >= 0; row--)
        {
            for (int col = 0; col < Columns; col++)
            {
                blocks[row, col] = row > 0 ? blocks[row - 1, col] : 0;
            }
        }

        if (Enumerable.Range(0, Columns).Any(col => blocks[Rows - 1, col] > 0))
        {
            GameOver();
        }
        else
        {
            passRow++;
            AddTopRow();
            Save();
            Analysis.UPBackupGameTime();
        }
        LogBoard();
    }

    /// <summary>
    /// 最上面新加一行，随机列上放方块(至少一个)，每个passRow次
    /// </summary>
    void AddTopRow()
    {
        for (int col = 0; col < Columns; col++)
        {
            blocks[0, col] = Random.Range(0, 2) * passRow;
        }
        blocks[0, Random.Range(0, Columns)] = passRow;
    }

    void Save()
    {
        GameData.GameProgress = string.Join(",", new[] { passRow, score, bestCombo, revived ? 1 : 0 }.Concat(blocks.Cast<int>()));
    }

    void GameOver()
    {
        over = true;
        Round = passRow;
        Score = score;
        Combo = bestCombo;
        SoundManager.Play(SoundManager.SoundType.gameOver);
        View<GameSettlementView2>.GetInstance();
    }

    /// <summary>
    /// 复活：清除最下面三行，继续游戏
    /// </summary>
    public void DoRevive()
    {
        revived = true;
        over = false;
        for (int i = (Rows - 3) * Columns; i < Rows * Columns; i++)
        {
            blocks[i / Columns, i % Columns] = 0;
        }
        Save();
        LogBoard();
    }

    /// <summary>
    /// 复活视频播放不了：结束游戏，不能再复活
    /// </summary>
    public void DoOver()
    {
        revived = true;
        GameOver();
    }

    /// <summary>
    /// 没有渲染，棋盘打印到日志
    /// </summary>
    void LogBoard()
    {
        Debug.Log("Board, round " + passRow + ", score " + score + ":\n" + string.Join("\n", Enumerable.Range(0, Rows).Select(row =>
            string.Join(" ", Enumerable.Range(0, Columns).Select(col => blocks[row, col] > 0 ? blocks[row, col].ToString() : ".")))));
    }
}
