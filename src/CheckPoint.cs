/// <summary>
/// The bosses of the levels: 0 is the tutorial's, 1 to 8 the run's.
/// </summary>
public class CheckPoint
{
    public static CenterGame cenGame;

    // Boss HP by level. The tutorial's boss outlasts the tutorial's rounds.
    private static readonly int[] bossHp = { 60, 10, 14, 18, 22, 26, 30, 34, 40 };
    // Boss skills by level, each: rounds to wait (5 at most), player HP lost, each element lost.
    // 因为新手教程就一个技能
    private static readonly int[][][] bossSkill =
    {
        new[] { new[] { 2, 1, 0 } },
        new[] { new[] { 3, 1, 0 }, new[] { 4, 2, 0 } },
        new[] { new[] { 3, 1, 0 }, new[] { 4, 2, 0 }, new[] { 3, 0, 1 } },
        new[] { new[] { 3, 1, 1 }, new[] { 4, 2, 0 }, new[] { 3, 0, 2 } },
        new[] { new[] { 3, 2, 0 }, new[] { 4, 2, 1 }, new[] { 3, 0, 2 } },
        new[] { new[] { 3, 2, 1 }, new[] { 4, 3, 0 }, new[] { 2, 1, 0 } },
        new[] { new[] { 3, 2, 1 }, new[] { 4, 3, 1 }, new[] { 2, 1, 1 } },
        new[] { new[] { 3, 3, 1 }, new[] { 4, 4, 0 }, new[] { 2, 2, 1 } },
        new[] { new[] { 3, 3, 2 }, new[] { 5, 6, 0 }, new[] { 2, 2, 1 } },
    };

    /// <summary>
    /// The boss of the save's level, its HP raised by the event losses (不足则+BOSSHp), which
    /// Numerical.IncreaseEvent clears later.
    /// </summary>
    public Boss BossInstance(Boss boss)
    {
        int level = PlayerManager.Instance.saveLoad.Level;
        // CenterGame passes its own boss, still unset; CenGame passes another.
        bool isCenterGame = cenGame != null && cenGame.boss == boss;
        boss = new Boss(level, bossHp[level] + PlayerManager.Instance.saveLoad.inEvent[8], bossSkill[level]);
        // The boss's introduction, from level 3 (BossHintBuff has no case below that).
        if (isCenterGame && level > 2)
        {
            cenGame.StartCoroutine(cenGame.BossHintBuff(level));
        }
        return boss;
    }
}
