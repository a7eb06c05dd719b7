/*
 * Builds a save for a level, opens the Battle scene from it, and gives subclasses taps and
 * readings on the BattleScene held in b. Open must run first, because every other helper reads b,
 * and only the scene loader that Open installs assigns it.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Opens the Battle scene for a save and plays it as the player would.
public abstract class BattleTest : GameTest
{
    protected BattleScene b;

    protected Save save => PlayerManager.Instance.saveLoad;

    /// <summary>
    /// setup runs after the defaults, so it can override the level, HP or flags. SaveByJson then
    /// writes the save before the scene opens, so the scene starts from it.
    /// </summary>
    protected BattleScene Open(int level, Action<Save> setup = null, bool board2D = false)
    {
        save.Level = level;
        save.PlayerHp = save.PlayerHpMax = 20;
        save.isBattle = true;
        save.isFristBattle = false;
        setup?.Invoke(save);
        PlayerManager.Instance.SaveByJson();
        Host.SceneLoader = n => { if (n == "Battle") b = BattleScene.Build(board2D); };
        Host.OpenScene("Battle");
        Host.Step();
        return b;
    }

    protected Transform Slot(int i) => b.board.GetChild(i);

    /// <summary>
    /// Parses only the first character of the name, so a name like "2x" gives 2; a name that does
    /// not start with a digit throws.
    /// </summary>
    protected static int Digit(Transform t) => int.Parse(t.name.Substring(0, 1));

    // The tap's result: 0, 1 or -2 win (same or countered type).
    protected bool Wins(int i) => new[] { 0, 1, -2 }.Contains(Digit(Slot(i).GetChild(0)) - Digit(Slot(4).GetChild(0)));

    protected int[] Ring => new[] { 0, 1, 2, 3, 5, 6, 7, 8 };

    protected int N(int i) => int.Parse(b.num.numerText[i].text);

    protected static int BossHp => int.Parse(Find<Text>("Canvas/BossBg/BossHp").text);

    protected static string Hint => Find<Text>("Canvas/HintText").text;

    protected static T Find<T>(string path) => GameObject.Find(path).GetComponent<T>();

    protected static void Tap(Transform t)
    {
        Host.TapWorld(t.position);
        Host.Step();
    }

    protected void TapTile(int i) => Tap(Slot(i).GetChild(1));

    protected void EndRound()
    {
        Tap(Slot(4).GetChild(0));
        Host.Run(2.1f);
    }

    /// <summary>
    /// Steps 0.1 s at a time while b.cg.isStart holds, and returns after max seconds either way,
    /// without failing.
    /// </summary>
    protected void WaitInput(float max = 20)
    {
        for (float t = 0; b.cg.isStart && t < max; t += 0.1f) Host.Run(0.1f);
    }

    // Uses the skill of an equipped slot and waits for its effect.
    protected void Use(int slot)
    {
        b.skill.SelectSkill(slot);
        Host.Run(0.6f);
    }

    protected int[] Buffed => Ring.Where(i => Slot(i).childCount == 3).ToArray();
}
