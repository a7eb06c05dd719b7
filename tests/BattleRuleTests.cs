using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BattleRuleTests : BattleTest
{
    static string Hint => Find<Text>("Canvas/HintText").text;

    static int SkillLoss => int.Parse("0" + Regex.Match(Find<Text>("Canvas/BossBg/BossSkill").text, @"Hp-(\d)").Groups[1].Value);

    // The cost of the skill on each button shows under that button (SkillDescribe).
    [Fact]
    public void SkillCostsShowUnderTheirButtons()
    {
        Open(1, s =>
        {
            s.skill = new() { 1, 15, 21, 8 };
            s.skillPosition = new[] { 3, 1, 2, 0 };
        });
        Assert.Equal(new[] { "6", "5", "3", "4" }, b.costs.Select(t => t.text));
        Assert.Equal(b.sprites.skillNumber.Select(n => n.ToString()), b.costs.Select(t => t.text));
        NoExceptions();
    }

    // Same type or the type it counters (森林->房屋->岩石->森林) wins; the third type fails.
    [Fact]
    public void TheTypeCycleOfATap()
    {
        Open(1);
        Assert.Contains(Ring, Wins);
        Assert.Contains(Ring, i => !Wins(i));
        foreach (int i in Ring)
        {
            int e = Digit(Slot(i).GetChild(1)), before = N(e), combo = b.cg.doubleHit[0];
            bool wins = Wins(i);
            TapTile(i);
            Assert.Equal(wins ? Math.Min(before + 1, 9) : before, N(e));
            Assert.Equal(wins ? combo + 1 : combo, b.cg.doubleHit[0]);
            if (!wins) Assert.Equal("攻略本地块失败，无法获取元素", Hint);
        }
        NoExceptions();
    }

    // A skill pays its cost when the element reaches it, and below it only says so.
    [Theory]
    [InlineData(1, 1, 4, 0, null)]
    [InlineData(1, 1, 3, 3, "因草元素不足4点,故无法使用此技能！")]
    [InlineData(16, 2, 7, 7, "因火元素不足8点,故无法使用此技能！")]
    [InlineData(29, 3, 5, 5, "因水元素不足6点,故无法使用此技能！")]
    public void ASkillsCostAndItsShortOfCostHint(int id, int e, int have, int left, string hint)
    {
        Open(1, s =>
        {
            s.skill = new() { id, 9, 10, 19 };
            s.inEvent[4 + e] = have;
        });
        b.skill.SelectSkill(0);
        Assert.Equal(left, N(e));
        Assert.Equal(hint ?? "", Hint);
        NoExceptions();
    }

    // The boss's skill takes the defence (hero 1's talent: 2) before the HP.
    [Fact]
    public void DefenceIsTakenBeforeHp()
    {
        Open(1, s => s.talentSkill[0] = true);
        int dealt = 0;
        for (int r = 0; r < 20 && N(0) == 20; r++)
        {
            int loss = b.cg.boss.ActiveTime == 1 ? SkillLoss : 0;
            EndRound();
            dealt += loss;
            Assert.Equal(Math.Max(2 - dealt, 0), b.num.addSkill[0]);
            Assert.Equal(20 - Math.Max(dealt - 2, 0), N(0));
        }
        Assert.True(dealt > 2);
        Assert.False(b.skill.allBuffImage[0].gameObject.activeSelf);
        NoExceptions();
    }

    // The one revive (isLife off, as DeadToLife leaves it) brings HP back to 12; skill 17 drops HP
    // to 1, and while its lucky draw holds (to the round's end) a deadly hit leaves 1.
    [Fact]
    public void TheReviveAndDontDie()
    {
        Open(1, s =>
        {
            s.PlayerHp = 2;
            s.inEvent[6] = 9;
            s.skill = new() { 14, 17, 13, 19 };
        });
        b.num.isLife = false;
        Use(0);
        Assert.Equal(12, N(0));
        Assert.True(b.num.isLife);
        Use(1);
        Assert.Equal(1, N(0));
        Assert.Equal(Hint == "成功触发本回合内最低保留1滴血效果！", b.num.isNotDead);
        b.num.isNotDead = true;
        Use(2);
        Assert.Equal(1, N(0));
        EndRound();
        Assert.True(save.isBattle);
        Use(2);
        Assert.False(save.isBattle);
        NoExceptions();
    }

    // The boss's wait shows on the five red slots; skill 8 adds one, to five at most.
    [Fact]
    public void TheBossWaitIsFiveAtMost()
    {
        for (int seed = 0; seed < 50 && b?.cg.boss.ActiveTime != 5; seed++)
        {
            UnityEngine.Random.InitState(seed);
            Open(8, s =>
            {
                s.inEvent[5] = 9;
                s.skill = new() { 8, 9, 10, 19 };
            });
        }
        Use(0);
        Assert.Equal(5, b.cg.boss.ActiveTime);
        Transform slots = GameObject.Find("Canvas/BossBg/ActiveTime").transform;
        Assert.Equal(5, Enumerable.Range(0, 5).Count(i => slots.GetChild(i).gameObject.activeSelf));
        WaitInput();
        EndRound();
        Assert.Equal(4, Enumerable.Range(0, 5).Count(i => slots.GetChild(i).gameObject.activeSelf));
        NoExceptions();
    }

    // The boss's introduction blocks input from level 3 only.
    [Theory]
    [InlineData(2, false)]
    [InlineData(8, true)]
    public void TheBossIntroductionFromLevel3(int level, bool blocked)
    {
        Open(level);
        Assert.Equal(blocked, b.cg.isStart);
        WaitInput();
        Assert.False(b.cg.isStart);
        NoExceptions();
    }

    // A tapped buff takes its level's effect once and goes: 3 no element, 4 the boss's wait -1,
    // 5 the element drops, 6 attack -1, 7 boss HP +1.
    [Theory]
    [InlineData(3)]
    [InlineData(4)]
    [InlineData(5)]
    [InlineData(6)]
    [InlineData(7)]
    public void TheBuffEffectsByLevel(int level)
    {
        Open(level, s =>
        {
            s.inEvent[5] = s.inEvent[6] = s.inEvent[7] = 5;
            s.PlayerHp = s.PlayerHpMax = 99;
        });
        WaitInput();
        int slot = -1;
        for (int r = 0; r < 20 && slot < 0; r++)
        {
            EndRound();
            slot = Buffed.Where(i => Wins(i) && (level != 6 || Digit(Slot(i).GetChild(1)) == 4)).DefaultIfEmpty(-1).First();
        }
        int e = Digit(Slot(slot).GetChild(1)), before = N(e), time = b.cg.boss.ActiveTime, hp = BossHp;
        TapTile(slot);
        Assert.Equal(new[] { before, before + 1, Math.Max(before - 1, 0), before, before + 1 }[level - 3], N(e));
        Assert.Equal(time - (level == 4 ? 1 : 0), b.cg.boss.ActiveTime);
        Assert.Equal(hp + (level == 7 ? 1 : 0), BossHp);
        Assert.Equal(2, Slot(slot).childCount);
        Assert.DoesNotContain(slot, b.cg.boss.rangeNumberList);
        Host.Run(1.1f);
        EndRound();
        Assert.All(Ring, i => Assert.True(Slot(i).childCount >= 2));
        NoExceptions();
    }

    // A buff lasts one round, also after skill 23 takes one off or skill 29 takes all: the next
    // round's end deals a full board, and the boss's list names only the buffs on it.
    [Theory]
    [InlineData(0)]
    [InlineData(23)]
    [InlineData(29)]
    public void BuffsLastOneRound(int id)
    {
        Open(6, s =>
        {
            s.inEvent[7] = 9;
            s.skill = new() { Math.Max(id, 9), 1, 10, 19 };
        });
        WaitInput();
        EndRound();
        int[] buffed = Buffed;
        Assert.Equal(2, buffed.Length);
        if (id > 0) Use(0);
        if (id == 23) TapTile(buffed[0]);
        Assert.Equal(id == 0 ? 2 : id == 23 ? 1 : 0, Buffed.Length);
        Assert.Equal(Buffed, b.cg.boss.rangeNumberList.OrderBy(x => x));
        bool skillRound = b.cg.boss.ActiveTime == 1;
        EndRound();
        Assert.All(Ring, i => Assert.True(Slot(i).childCount >= 2));
        Assert.Equal(skillRound ? 0 : 2, Buffed.Length);
        Assert.Equal(Buffed, b.cg.boss.rangeNumberList.OrderBy(x => x));
        Assert.All(b.cg.boss.bossBuffTemp, v => Assert.Equal(10, v));
        NoExceptions();
    }
}
