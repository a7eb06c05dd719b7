using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BattleRuleTests : BattleTest
{
    static int SkillLoss => int.Parse("0" + Regex.Match(Find<Text>("Canvas/BossBg/BossSkill").text, @"Hp-(\d)").Groups[1].Value);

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

    // Heals above the saved max (the event's, then hero 4's talent): the HP bar is a fraction of
    // the max the events raised, 8 + 1 + 2 of 9 + 3.
    [Fact]
    public void HealsAddUpUnderTheRaisedMax()
    {
        Open(1, s =>
        {
            s.playerNumber = 4;
            s.talentSkill[3] = true;
            s.PlayerHp = 8;
            s.PlayerHpMax = 9;
            s.inEvent[2] = 3;
            s.inEvent[3] = 1;
        });
        Host.Run(5);
        Assert.Equal("11", Find<Text>("Canvas/Player/PlayerHp/HpText").text);
        Assert.Equal(11, N(0));
        Assert.Equal(11f / 12, b.num.numerSlider[0].value, 3);
        NoExceptions();
    }

    // A heal capped at the max (lowered by the events to 3) ends the low-HP bleed of skill 17.
    [Fact]
    public void AHealToTheMaxEndsTheLowHpBleed()
    {
        Open(1, s =>
        {
            s.PlayerHp = 4;
            s.PlayerHpMax = 5;
            s.inEvent[2] = -2;
            s.inEvent[5] = s.inEvent[6] = 9;
            s.skill = new() { 17, 2, 10, 19 };
        });
        Use(0);
        Assert.Equal(1, N(0));
        Assert.True(b.num.bleedDecreaseImage.gameObject.activeSelf);
        Use(1);
        Host.Run(2);
        Assert.Equal(3, N(0));
        Assert.False(b.num.bleedDecreaseImage.gameObject.activeSelf);
        Assert.Equal(-1, b.num.bleedDecreaseImage.material.GetFloat("_Float0"));
        NoExceptions();
    }

    // The boss's wait shows on the five red slots; skill 8 adds one, to five at most.
    [Fact]
    public void TheBossWaitIsFiveAtMost()
    {
        Host.Reset(saveDir, 5);
        Open(8, s =>
        {
            s.inEvent[5] = 9;
            s.skill = new() { 8, 9, 10, 19 };
        });
        Use(0);
        Assert.Equal(5, b.cg.boss.ActiveTime);
        Transform slots = GameObject.Find("Canvas/BossBg/ActiveTime").transform;
        Assert.Equal(5, Enumerable.Range(0, 5).Count(i => slots.GetChild(i).gameObject.activeSelf));
        WaitInput();
        EndRound();
        Assert.Equal(4, Enumerable.Range(0, 5).Count(i => slots.GetChild(i).gameObject.activeSelf));
        NoExceptions();
    }

    // A tapped buff takes its level's effect once and goes: 3 no element, 4 the boss's wait -1,
    // 5 the element drops, 6 attack -1, 7 boss HP +1; at the cap of 9 the tap adds nothing, so
    // level 3 leaves 9 and level 5 takes 1.
    [Theory]
    [InlineData(3)]
    [InlineData(4)]
    [InlineData(5)]
    [InlineData(6)]
    [InlineData(7)]
    public void TheBuffEffectsByLevel(int level)
    {
        Host.Reset(saveDir, 2);
        Open(level, s =>
        {
            s.inEvent[5] = s.inEvent[6] = s.inEvent[7] = 9;
            s.PlayerHp = s.PlayerHpMax = 99;
        });
        WaitInput();
        int slot = -1;
        for (int r = 0; r < 20 && slot < 0; r++)
        {
            EndRound();
            slot = Buffed.Where(i => Wins(i) && (level == 6) == (Digit(Slot(i).GetChild(1)) == 4)).DefaultIfEmpty(-1).First();
        }
        int e = Digit(Slot(slot).GetChild(1)), before = N(e), time = b.cg.boss.ActiveTime, hp = BossHp;
        Assert.Equal(level == 6 ? 0 : 9, before);
        TapTile(slot);
        Assert.Equal(new[] { 9, 9, 8, 0, 9 }[level - 3], N(e));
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

    // Skills with the music off: the skill-show overlay still goes after its animation.
    [Fact]
    public void TheSkillShowGoesWithTheMusicOff()
    {
        Open(1, s =>
        {
            s.isAudioOpen = false;
            s.inEvent[5] = 4;
            s.skill = new() { 1, 9, 10, 19 };
        });
        Use(0);
        Assert.False(b.skill.skillShowAnimation.gameObject.activeSelf);
        NoExceptions();
    }

    // The same skill shown a second time on one screen (skill 1 again, on the next button) still
    // gets its cost written.
    [Fact]
    public void ASkillShownTwiceStillGetsItsCost()
    {
        Open(1, s => s.skill = new() { 1, 9, 10, 19 });
        b.sprites.SelectPicText(0, 1, true);
        Assert.Equal(4, b.sprites.skillNumber[1]);
        NoExceptions();
    }
}
