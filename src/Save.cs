/*
 * Holds the persisted progress and settings that PlayerManager writes and reads as JSON through
 * LitJson's JsonMapper. Plain fields hold flags and arrays. The properties check values on
 * assignment: most store an out-of-range value at the nearest bound, Level falls back to 1, and
 * PlayerHpMax ignores negatives.
 */
using System.Collections.Generic;

public class Save
{
    #region 注释
    // 各种数据存栏
    //Hp：人物血量； Exp：经验：Talend：天赋点；

    // exp ： 技能颜色属性指数
    // expGetWay ：经验获取方式
    // playerNumber：人物编号
    // skill:  技能图片编号
    // skillPosition :技能组合位置
    // playerHp：人物血量
    // playerHpMax :人物血量最大值
    // isBattle : 当前状态判断是否在战斗
    // isEvent ： 判断上一次游戏状态
    // level ：关卡序号
    // isAudioOpen ： 判断音效是否开启
    // isFristEvent: 是否完成过关卡引导
    // isFristBattle：是否完成过战斗引导
    // talentSkill : 天赋技能开启状态
    // isSuccessPlayer :  是否完成过游戏的人物
    #endregion


    #region 变量定义
    public bool isAdClose;
    public bool isAudioOpen = true; // 音乐开关
    public bool isFristEvent = true;//是否完成过关卡引导
    public bool isFristBattle = true;//是否完成过战斗引导
    public bool isStart;
    public bool isEvent;
    public bool isBattle;
    public bool isAccoundScene;
    public bool isAdWatch;
    public bool[] isReward = new bool[3];
    public bool isPostProcessingOpen = true;
    /// <summary>
    /// 1-based character number; Numerical indexes talentSkill with playerNumber - 1.
    /// </summary>
    public int playerNumber = 1;
    public List<int> skill = new List<int>() { 4, 1, 2, 3 };
    public int[] skillPosition = { 3, 1, 2, 0 };
    public int[] expGetWay = new int[4];
    /// <summary>
    /// One entry per character; PlayerManager.InistanceSave copies four entries back after a reset.
    /// </summary>
    public bool[] talentSkill = new bool[4];  //天赋技能开启状态
    public bool[] isSuccessPlayer = new bool[4];
    public bool isEventOK;
    public int[] bgEvent = new int[8];
    public int[] whichEvent = new int[] { 10, 10, 10, 10, 10, 10, 10, 10, 10, 10 };
    public int[] whiteEvent = new int[] { 10, 10, 10, 10 };
    public int progressEvent;
    // 事件占位
    public int[] inEvent = new int[9];
    #endregion


    #region exp属性 
    private int playerHp;
    public int PlayerHp
    {
        get
        {
            return playerHp;
        }
        set
        {
            // Clamps to 0..20.
            if (value > -1 && value < 21)
            {
                playerHp = value;
            }
            else
            {
                if (value < 0)
                {
                    playerHp = 0;
                }
                else
                {
                    playerHp = 20;
                }
            }
        }
    }

    private int playerHpMax;
    public int PlayerHpMax
    {
        get
        {
            return playerHpMax;
        }
        // A negative value is ignored and the previous max kept; for example, setting -3 leaves it
        // unchanged.
        set
        {
            if (value > -1)
            {
                playerHpMax = value;
            }
        }
    }

    private int exp;
    public int Exp
    {
        get
        {
            return exp;
        }
        // Clamped to 0..666: 700 stores 666 and -5 stores 0.
        set
        {
            if (value > 666)
            {
                exp = 666;
            }
            else
            {
                if (value > -1)
                {
                    exp = value;
                }
                else
                {
                    exp = 0;
                }
            }
        }
    }

    /// <summary>
    /// Starts at 1, so a fresh Save begins at level 1 rather than at the tutorial.
    /// </summary>
    private int level = 1;
    public int Level
    {
        get
        {
            return level;
        }
        set
        {
            // 0 (the tutorial) to 9; any other value stores 1.
            if (value > -1 && value < 10)
            {
                level = value;
            }
            else
            {
                level = 1;
            }
        }
    }

    private int talent;
    public int Talent
    {
        get
        {
            return talent;
        }
        // Clamped to 0..666 the same way as Exp.
        set
        {
            if (value > 666)
            {
                talent = 666;
            }
            else
            {
                if (value > -1)
                {
                    talent = value;
                }
                else
                {
                    talent = 0;
                }
            }
        }
    }
    #endregion 
}
