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

    // Job 17: the level's boss with the event losses, the board, the event gains and the talent,
    // the missions, the boss's introduction.
    [Fact]
    public void SettingUpTheBattle()
    {
        Open(3, s =>
        {
            s.inEvent[8] = 4;
            s.inEvent[5] = 2;
            s.talentSkill[0] = true;
        });
        Assert.Equal(22, BossHp);
        Assert.All(SavedFile().inEvent.Skip(1), v => Assert.Equal(0, v));
        Assert.All(Ring, i => Assert.Equal(2, Slot(i).childCount));
        Assert.Equal(1, Slot(4).childCount);
        Assert.Equal(2, N(1));
        Assert.Equal(2, b.num.addSkill[0]);
        Assert.NotEmpty(Find<Text>("Canvas/Skill/Left/Number").text);
        Assert.NotEqual("", MissionToggle(0).transform.GetChild(1).GetComponent<Text>().text);
        Assert.True(b.cg.isStart);
        Host.Run(1.1f);
        Assert.Equal("现在开始加大难度,你准备好了吗？", Find<Text>("Canvas/HintText").text);
        WaitInput();
        Assert.False(b.cg.isStart);
        Assert.Contains("不增加元素", b.cg.battleStartStringHint);
        NoExceptions();
    }

    // Job 18: a winning tap takes the element and the combo, then the tile goes.
    [Fact]
    public void TappingATile()
    {
        Open(1);
        int i = Ring.First(Wins), e = Digit(Slot(i).GetChild(1));
        TapTile(i);
        Assert.Equal(1, N(e));
        Assert.Equal(1, b.cg.doubleHit[0]);
        Assert.True(Slot(i).GetChild(1).GetComponent<HighlightingSystem.Highlighter>().isOn);
        Host.Run(1.1f);
        Assert.Equal(0, Slot(i).childCount);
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

    // Job 21: beating the boss.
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
        TapWinners();
        EndRound();
        Save saved = SavedFile();
        Assert.Equal(new[] { 1, 10, b.cg.doubleHit[1] * b.cg.doubleHit[2] }, saved.expGetWay.Take(3));
        Assert.False(saved.isBattle);
        Assert.Equal("ExpAccount", Host.LoadedScenes.Last());
        Assert.Contains(b.cg.battleAudioClip[11], b.cg.battleAudioSource.oneShots);
        NoExceptions();
    }

    // Job 22: dying: the fade, then ExpAccount as a loss.
    [Fact]
    public void Dying()
    {
        Open(1, s =>
        {
            s.PlayerHp = 2;
            s.inEvent[6] = 9;
            s.skill = new() { 14, 9, 10, 19 };
        });
        Animation black = Find<Animation>("Canvas/BlackImage");
        b.skill.SelectSkill(0);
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
        Assert.False(SavedFile().isFristBattle);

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

    bool surrenderLocked;

    // Plays the tutorial through at double speed: the same types, the countered types, then the
    // rounds; the boss shows its skill, then uses it and draws it again.
    void PlayTutorial()
    {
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
        for (int r = 0; r < 7; r++)
        {
            if (r < 6) Assert.Equal(r < 4 ? "" : "玩家Hp-1\n等待2回合", Find<Text>("Canvas/BossBg/BossSkill").text);
            if (r == 6) Assert.Equal(19, N(0));
            Tap(Slot(4).GetChild(0));
            Host.Run(2.1f);
            if (r < 6) WaitInput(60);
            if (!b.cg.setGameObject.activeSelf) continue;
            surrenderLocked = !b.cg.setGameObject.transform.GetChild(3).GetChild(1).GetComponent<Button>().interactable;
            b.cg.SetButton(false);
        }
    }

    // Job 26: the tutorial battle from the tutorial button's save; it ends at Start.
    [Fact]
    public void Tutorial()
    {
        Open(0);
        PlayTutorial();
        Assert.False(surrenderLocked);
        Assert.Equal("Start", Host.LoadedScenes.Last());
        Assert.False(SavedFile().isFristBattle);
        NoExceptions();
    }

    // Job 27: a first battle goes to the tutorial, and on from it to the level 1 battle.
    [Fact]
    public void AFirstBattleGoesToTheTutorial()
    {
        Open(3, s => s.isFristBattle = true);
        Host.Step();
        Assert.Equal(new[] { "Battle", "Battle" }, Host.LoadedScenes);
        Assert.False(SavedFile().isFristBattle);
        PlayTutorial();
        Assert.True(surrenderLocked);
        Host.Step();
        Assert.Equal("Battle", Host.LoadedScenes.Last());
        Assert.Equal(1, SavedFile().Level);
        Assert.Equal("欢迎回来现在正式开始游戏啦！", Find<Text>("Canvas/HintText").text);
        NoExceptions();
    }

    // Job 36: the 2D board: the centre tap (new tiles, the boss's round and damage, timed
    // effects), a ring tap, a skill's tile tap.
    [Fact]
    public void TheTwoDimensionalBoard()
    {
        Open(1, s => s.inEvent[4] = 3, true);
        CenGame c = b.cen2D;
        int D(int i, int k) => c.imageSource[i].sprite.name[k] - '0';
        bool Ahead(int i) => new[] { 1, -2 }.Contains(D(i, 0) - D(0, 0));
        int wait = c.boss.ActiveTime;
        // A timed boss mark (nothing in the game makes one yet) lasts one more centre tap.
        c.effectBoss.Add(2);
        c.bossImage[2].gameObject.SetActive(true);
        c.buttonAdd[0].onClick.Invoke();
        Assert.Equal(7, BossHp);
        Assert.Equal(wait - 1, c.boss.ActiveTime);
        Assert.Equal(0, N(4));
        Assert.True(c.bossImage[2].gameObject.activeSelf);
        c.buttonAdd[0].onClick.Invoke();
        Assert.False(c.bossImage[2].gameObject.activeSelf);
        int w = Enumerable.Range(1, 8).First(Ahead), l = Enumerable.Range(1, 8).First(i => !Ahead(i));
        int e = D(w, 1), before = N(e);
        c.buttonAdd[w].onClick.Invoke();
        Assert.Equal(before + 1, N(e));
        e = D(l, 1);
        before = N(e);
        c.buttonAdd[l].onClick.Invoke();
        Assert.Equal(before, N(e));
        c.isClick = true;
        c.skillClick = 2;
        c.buttonAdd[l].onClick.Invoke();
        Assert.Equal(before + 1, N(e));
        Assert.False(c.isClick);
        NoExceptions();
    }
}
