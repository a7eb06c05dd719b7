using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BattleTests : BattleTest
{
    Toggle MissionToggle(int i) => b.mission.transform.GetChild(i).GetComponent<Toggle>();

    int TapWinners()
    {
        int[] winners = Ring.Where(i => Slot(i).childCount > 1 && Wins(i)).ToArray();
        foreach (int i in winners) TapTile(i);
        Host.Run(1.1f);
        return winners.Length;
    }

    // Job 17: the level's boss with the event losses, the board, the event gains and the talent
    // (hero 1's defence, after four buff skills), the costs under the buttons, the missions, the
    // boss's introduction.
    [Fact]
    public void SettingUpTheBattle()
    {
        Open(3, s =>
        {
            s.inEvent[8] = 4;
            s.inEvent[5] = 2;
            s.talentSkill[0] = true;
            s.skill = new() { 3, 5, 17, 18 };
            s.skillPosition = new[] { 3, 1, 2, 0 };
        });
        Assert.Equal(22, BossHp);
        Assert.All(SavedFile().inEvent.Skip(1), v => Assert.Equal(0, v));
        Assert.All(Ring, i => Assert.Equal(2, Slot(i).childCount));
        Assert.Equal(1, Slot(4).childCount);
        Assert.Equal(2, N(1));
        Assert.Equal(2, b.num.addSkill[0]);
        Assert.Contains(b.skill.allBuffImage, x => x.IsActive() && x.sprite.name == "defence");
        Assert.Equal(new[] { "4", "4", "3", "3" }, b.costs.Select(t => t.text));
        Assert.NotEqual("", MissionToggle(0).transform.GetChild(1).GetComponent<Text>().text);
        Assert.True(b.cg.isStart);
        Host.Run(1.1f);
        Assert.Equal("现在开始加大难度,你准备好了吗？", Hint);
        WaitInput();
        Assert.False(b.cg.isStart);
        Assert.Contains("不增加元素", b.cg.battleStartStringHint);
        NoExceptions();
    }

    // Job 18: the same type or the one it counters (森林->房屋->岩石->森林) wins its element and the
    // combo, and the tile goes; the third type fails with a hint. Level 2 has no introduction
    // holding the taps.
    [Fact]
    public void TappingATile()
    {
        Open(2);
        int[] won = Ring.Where(Wins).ToArray();
        Assert.NotEmpty(won);
        Assert.NotEqual(8, won.Length);
        foreach (int i in Ring)
        {
            int e = Digit(Slot(i).GetChild(1)), before = N(e), combo = b.cg.doubleHit[0];
            TapTile(i);
            Assert.Equal(won.Contains(i) ? Math.Min(before + 1, 9) : before, N(e));
            Assert.Equal(won.Contains(i) ? combo + 1 : combo, b.cg.doubleHit[0]);
            Assert.True(Slot(i).GetChild(1).GetComponent<HighlightingSystem.Highlighter>().isOn);
            if (!won.Contains(i)) Assert.Equal("攻略本地块失败，无法获取元素", Hint);
        }
        Host.Run(1.1f);
        Assert.All(Ring, i => Assert.Equal(won.Contains(i) ? 0 : 2, Slot(i).childCount));
        NoExceptions();
    }

    // Job 19: the round's end: the attack and the addAttack buff hit the boss, the boss's round
    // (countdown, two buffs at level 6, its skill on the player), a new board.
    [Fact]
    public void EndingARound()
    {
        Open(6, s =>
        {
            s.inEvent[4] = 3;
            s.inEvent[6] = 9;
            s.skill = new() { 18, 1, 2, 3 };
        });
        WaitInput();
        Use(0);
        Assert.Equal(3, b.num.addSkill[2]);
        int wait = b.cg.boss.ActiveTime;
        EndRound();
        Assert.Equal(27, BossHp);
        Assert.Equal(2, b.num.addSkill[2]);
        Assert.Equal(wait - 1, b.cg.boss.ActiveTime);
        Assert.Equal(2, Buffed.Length);
        Assert.Equal(Buffed, b.cg.boss.rangeNumberList.OrderBy(x => x));
        Assert.All(Ring, i => Assert.True(Slot(i).childCount >= 2));
        while (b.cg.boss.ActiveTime > 1) EndRound();
        int hp = N(0), loss = int.Parse(Regex.Match(Find<Text>("Canvas/BossBg/BossSkill").text, @"Hp-(\d)").Groups[1].Value);
        EndRound();
        Assert.Equal(hp - loss, N(0));
        Assert.True(b.cg.boss.ActiveTime > 1);
        NoExceptions();
    }

    string State() => string.Join(",", N(0), BossHp, b.cg.boss.ActiveTime, N(1), N(2), N(3), N(4), string.Join("", b.num.addSkill),
        b.cg.elementMulti, b.cg.numerTemp, b.cg.isClick, b.skill.allBuffImage.Count(x => x.gameObject.activeSelf),
        string.Join("", Enumerable.Range(0, 9).Select(i => Slot(i).childCount + ":" + (Slot(i).childCount > 0 ? Slot(i).GetChild(0).GetHashCode() : 0))));

    // Job 20: every skill id pays its cost, then takes effect; the tile skills wait for a tile.
    [Fact]
    public void EverySkill()
    {
        int[] ids = { 1, 2, 3, 4, 5, 6, 7, 8, 11, 12, 13, 14, 15, 16, 17, 18, 21, 22, 23, 24, 25, 26, 27, 28, 29 };
        int[] paid = { 4, 8, 3, 5, 3, 3, 5, 5, 5, 8, 1, 4, 5, 8, 3, 3, 3, 2, 2, 4, 5, 6, 1, 6, 6 };
        for (int k = 0; k < 40; k++)
        {
            int id = k < 25 ? ids[k] : k + 6, e = id < 30 ? id / 10 + 1 : (id - 31) % 3 + 1;
            Open(4, s =>
            {
                s.skill = new() { id, 9, 10, 19 };
                s.inEvent[4 + e] = 9;
                s.PlayerHp = 10;
            });
            WaitInput();
            EndRound();
            b.skill.SelectSkill(0);
            Assert.Equal(9 - (k < 25 ? paid[k] : 3), N(e));
            string state = State();
            Host.Run(0.6f);
            Assert.NotEqual(state, State());
            if (id > 20 && id < 25)
            {
                Assert.Equal(id - 21, b.cg.skillClick);
                TapTile(0);
                Assert.False(b.cg.isClick);
            }
            Host.Run(0.6f);
            NoExceptions();
        }
    }

    // Job 21: beating the boss; the round's combo of 6, a new best, counts once (6 x 1).
    [Fact]
    public void BeatingTheBoss()
    {
        Open(1, s =>
        {
            s.inEvent[4] = 9;
            s.inEvent[6] = 9;
            s.skill = new() { 16, 9, 10, 19 };
        });
        Use(0);
        Assert.Equal(6, BossHp);
        Assert.Equal(6, TapWinners());
        EndRound();
        Save saved = SavedFile();
        Assert.Equal(new[] { 1, 10, 6 }, saved.expGetWay.Take(3));
        Assert.False(saved.isBattle);
        Assert.Equal("ExpAccount", Host.LoadedScenes.Last());
        Assert.Contains(b.cg.battleAudioClip[11], b.cg.battleAudioSource.oneShots);
        NoExceptions();
    }

    // Job 22: skill 17 drops HP to 1, and when its draw (40%) wins, a deadly hit leaves 1 until
    // the round's end; then dying: the fade, then ExpAccount as a loss.
    [Theory]
    [InlineData(2, true)]
    [InlineData(1, false)]
    public void Dying(int seed, bool holds)
    {
        Host.Reset(saveDir, seed);
        Open(1, s =>
        {
            s.PlayerHp = 5;
            s.inEvent[6] = 9;
            s.skill = new() { 17, 13, 10, 19 };
        });
        Use(0);
        Assert.Equal(1, N(0));
        Assert.Equal(holds ? "成功触发本回合内最低保留1滴血效果！" : "概率抽奖中...失败，触发本技能失败！", Hint);
        if (holds)
        {
            Use(1);
            Assert.Equal(1, N(0));
            Assert.True(SavedFile().isBattle);
            EndRound();
        }
        Animation black = Find<Animation>("Canvas/BlackImage");
        b.skill.SelectSkill(1);
        Host.Run(0.55f);
        Assert.Equal("BlackColor", black.played.Last());
        Assert.Equal(0, SavedFile().expGetWay[0]);
        Assert.False(SavedFile().isBattle);
        Host.Run(0.6f);
        Assert.Equal("ExpAccount", Host.LoadedScenes.Last());
        NoExceptions();
    }

    // Job 23: the missions tick once each and count.
    [Fact]
    public void Missions()
    {
        Open(1, s => s.inEvent[5] = s.inEvent[6] = s.inEvent[7] = 9);
        Assert.True(MissionToggle(0).isOn);
        Assert.Equal(1, SavedFile().expGetWay[3]);
        for (int r = 0; r < 10 && !MissionToggle(1).isOn; r++)
        {
            TapWinners();
            EndRound();
        }
        Assert.True(MissionToggle(1).isOn);
        TapWinners();
        EndRound();
        Assert.Equal(2, SavedFile().expGetWay[3]);
        NoExceptions();
    }

    // Job 24: the settings (Escape), music, surrender.
    [Fact]
    public void SettingsMusicAndSurrender()
    {
        Open(1);
        AudioSource music = Find<AudioSource>("Main Camera");
        Host.PressKey(KeyCode.Escape);
        Host.Step();
        Assert.True(b.cg.setGameObject.activeSelf);
        Assert.True(b.cg.isStart);
        b.cg.audioToggle.isOn = false;
        b.cg.AudioPlay();
        Assert.False(SavedFile().isAudioOpen);
        Assert.False(music.isPlaying);
        b.cg.SetButton(false);
        Assert.False(b.cg.setGameObject.activeSelf);
        Assert.False(b.cg.isStart);
        b.cg.SurrenderButton();
        Host.Step();
        Assert.Equal(-1, SavedFile().expGetWay[0]);
        Assert.Equal("ExpAccount", Host.LoadedScenes.Last());
        NoExceptions();
    }

    // Job 25: the hint panels, then the cue curtain with the skill and buff texts.
    [Fact]
    public void HintPanelsAndCue()
    {
        Open(1, s =>
        {
            s.skill = new() { 1, 15, 21, 31 };
            s.talentSkill[0] = true;
        });
        b.cg.hintButton.onClick.Invoke();
        Host.Run(1);
        Assert.True(b.hint.transform.GetChild(0).gameObject.activeSelf);
        b.hint.StartHint();
        Assert.True(Slot(4).GetChild(0).GetComponent<HighlightingSystem.Highlighter>().isOn);
        for (int i = 0; i < 3; i++) b.hint.StartHint();
        Host.Run(1);
        Assert.False(b.hint.gameObject.activeSelf);
        Assert.False(b.cg.isStart);

        b.cue.ClickCue();
        Host.Run(1);
        Assert.True(b.cg.isStart);
        Assert.Equal("玩家Hp+1\n消耗4草元素", b.cue.skillText[3].text);
        Assert.True(b.cue.skillText[4].gameObject.activeSelf);
        Assert.Equal("优先抵挡扣血", b.cue.skillText[4].text);
        b.cue.ClickCue();
        Host.Run(1);
        Assert.False(b.cue.gameObject.activeSelf);
        Assert.False(b.cg.isStart);
        NoExceptions();
    }

    // Jobs 26, 27: a first battle goes to the tutorial, which leaves the run's event gains and
    // experience alone; its first board lacks a type and is dealt again (the seed), it is played
    // through, and the level 1 battle after it gets them.
    [Fact]
    public void AFirstBattleGoesThroughTheTutorial()
    {
        Host.Reset(saveDir, 20);
        Open(1, s =>
        {
            s.isFristBattle = true;
            s.inEvent[1] = 12;
            s.inEvent[4] = 2;
            s.inEvent[5] = 3;
            s.inEvent[8] = 4;
        });
        Host.Step();
        Assert.Equal(new[] { "Battle", "Battle" }, Host.LoadedScenes);
        Assert.False(SavedFile().isFristBattle);
        Assert.Equal(3, SavedFile().inEvent[5]);
        Assert.Contains("CenOuto", b.cg.showAnimation.played);
        // At double speed: the same types, the countered types, then the rounds; the boss shows
        // its skill, then uses it and draws it again; surrender is locked.
        b.cg.SpeedButtonClick();
        Assert.Equal("两倍\n速度", b.cg.SpeedButton.transform.GetChild(0).GetComponent<Text>().text);
        WaitInput(60);
        Assert.Equal(1, SavedFile().Level);
        foreach (int[] d in new[] { new[] { 0 }, new[] { 1, -2 } })
        {
            foreach (int i in Ring.Where(i => Slot(i).childCount > 1 && d.Contains(Digit(Slot(i).GetChild(0)) - Digit(Slot(4).GetChild(0))))) TapTile(i);
            Host.Run(1.5f);
            WaitInput(60);
        }
        Assert.True(b.cg.isTotal[1]);
        bool locked = false;
        for (int r = 0; r < 7; r++)
        {
            if (r < 6) Assert.Equal(r < 4 ? "" : "玩家Hp-1\n等待2回合", Find<Text>("Canvas/BossBg/BossSkill").text);
            if (r == 6) Assert.Equal(19, N(0));
            Tap(Slot(4).GetChild(0));
            Host.Run(2.1f);
            if (r < 6) WaitInput(60);
            if (!b.cg.setGameObject.activeSelf) continue;
            locked = !b.cg.setGameObject.transform.GetChild(3).GetChild(1).GetComponent<Button>().interactable;
            b.cg.SetButton(false);
        }
        Assert.True(locked);
        Host.Step();
        Assert.Equal("Battle", Host.LoadedScenes.Last());
        Assert.Equal("欢迎回来现在正式开始游戏啦！", Hint);
        Assert.Equal(14, BossHp);
        Assert.Equal(new[] { 3, 0, 0, 2 }, new[] { N(1), N(2), N(3), N(4) });
        Assert.Equal(1, SavedFile().Level);
        Assert.Equal(12, SavedFile().Exp);
        NoExceptions();
    }

    // Job 36: the 2D board: the centre tap (the boss's round and the attack's damage), a ring tap
    // one type ahead wins its element, another does not.
    [Fact]
    public void TheTwoDimensionalBoard()
    {
        Open(1, s => s.inEvent[4] = 3, true);
        CenGame c = b.cen2D;
        int D(int i, int k) => c.imageSource[i].sprite.name[k] - '0';
        bool Ahead(int i) => new[] { 1, -2 }.Contains(D(i, 0) - D(0, 0));
        int wait = c.boss.ActiveTime;
        c.buttonAdd[0].onClick.Invoke();
        Assert.Equal(7, BossHp);
        Assert.Equal(wait - 1, c.boss.ActiveTime);
        Assert.Equal(0, N(4));
        int w = Enumerable.Range(1, 8).First(Ahead), l = Enumerable.Range(1, 8).First(i => !Ahead(i));
        int e = D(w, 1), before = N(e);
        c.buttonAdd[w].onClick.Invoke();
        Assert.Equal(before + 1, N(e));
        e = D(l, 1);
        before = N(e);
        c.buttonAdd[l].onClick.Invoke();
        Assert.Equal(before, N(e));
        NoExceptions();
    }
}
