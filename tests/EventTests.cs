using System.Linq;
using UnityEngine;
using Xunit;

public class EventTests : EventTest
{
    // Job 10: the chain by level, saved, and rebuilt from the save after a restart.
    [Fact]
    public void ChainIsBuiltSavedAndRebuiltAtTheSavedPosition()
    {
        S.Level = 4;
        S.bgEvent[3] = 8;
        S.isFristEvent = false;
        OpenEvent();
        Host.Run(3);
        Tap(1.5f);
        string[] chain = Chain;
        Save save = SavedFile();
        int[] white = save.whiteEvent.Take(3).ToArray();
        Assert.Equal(7, chain.Length);
        Assert.Equal("Boss(Clone)", chain[6]);
        Assert.Equal(new[] { "MainEvent(Clone)", "Shop(Clone)", "Other(Clone)" }, white.Select(i => chain[i]));
        Assert.All(Enumerable.Range(0, 6).Except(white), i => Assert.Contains(chain[i], new[] { "Hotel(Clone)", "Treasure(Clone)", "Element(Clone)", "Hook(Clone)", "Other(Clone)" }));
        Assert.True(save.isEventOK);
        Assert.Equal(chain, save.whichEvent.Take(7).Select(i => Names[i] + "(Clone)"));
        NoExceptions();

        S.progressEvent = 3;
        PlayerManager.Instance.SaveByJson();
        Host.Reset(saveDir, 2);
        OpenEvent();
        Host.Step();
        Assert.Equal(chain, Chain);
        Assert.Equal(18, ae.transform.position.z);
        Assert.Equal("4", ae.eventSurplusText.text);
        Assert.Equal(!white.Contains(3), ae.triggerCanvasgroup.gameObject.activeSelf);
        NoExceptions();
    }

    // Job 11: rules the first time, the level's text typed (music off), taps move along the chain.
    [Fact]
    public void RulesThenTypedOpeningThenTapsMoveAlong()
    {
        S.bgEvent[0] = 1;
        S.inEvent[0] = 4;
        S.isAudioOpen = false;
        OpenEvent();
        Host.Run(1);
        Assert.Contains("事件玩法", ae.startText.text);
        Assert.False(SavedFile().isFristEvent);
        Tap();
        Assert.Equal(ae.totalStr.Substring(0, 3), ae.startText.text);
        Host.Run(2);
        Assert.StartsWith("起始之地", ae.startText.text);
        Assert.Equal(ae.totalStr, ae.startText.text);
        Assert.True(ae.appearText.gameObject.activeSelf);
        Tap(4.5f);
        Assert.Equal(4, ae.transform.childCount);
        Assert.True(Story.activeSelf);
        Assert.StartsWith("\"总感觉", ae.showText[0].text);
        Tap(1.3f);
        Assert.False(Story.activeSelf);
        Assert.Equal(6, ae.transform.position.z);
        Assert.Equal("3", ae.eventSurplusText.text);
        Assert.True(ae.triggerCanvasgroup.gameObject.activeSelf);
        NoExceptions();
    }

    // Job 12: a shown event opens, a hidden one is skipped or entered, each costs a point; the
    // choice's gain and a loss past zero (to the boss's HP) reach the bar and the save.
    [Fact]
    public void EventsOpenOrAreEnteredOrSkippedAndChoicesChangeTheBar()
    {
        Saved(2, 0, 5, new[] { 0, 4, 5, 1, 8 }, 0, 3);
        S.playerNumber = 3;
        S.talentSkill[2] = true;
        S.Exp = 3;
        Pool(typeof(HookEvent), 2);
        Random.InitState(2);
        OpenEvent();
        Host.Run(2.1f);
        Assert.StartsWith("从古至今", ae.showText[0].text);
        Assert.Equal(new[] { "1", "4" }, new[] { Bar(3).text, Bar(0).text });
        Tap(1.3f);
        Assert.True(ae.triggerCanvasgroup.gameObject.activeSelf);
        Assert.True(ae.talentThridText.gameObject.activeSelf);
        ae.EventClickEnter(false);
        Assert.Equal("3", Bar(0).text);
        Host.Run(1.3f);
        ae.EventClickEnter(true);
        Host.Run(2.1f);
        Assert.Equal("购买", ae.showText[1].text);
        ae.SelectFinEvent(1);
        Assert.Equal(new[] { "2", "3", "5", "2" }, new[] { Bar(3).text, Bar(1).text, Bar(8).text, Bar(0).text });
        Assert.True(Bar(8).transform.parent.gameObject.activeSelf);
        Save s = SavedFile();
        Assert.Equal(new[] { 2, 3, 2, 5 }, new[] { s.inEvent[0], s.inEvent[1], s.inEvent[3], s.inEvent[8] });
        Assert.Equal(3, s.progressEvent);
        NoExceptions();
    }

    // Job 13: the shop: buy a skill for experience, swap it into slot 0, leave, saved; moves on.
    [Fact]
    public void ShopSellsSwapsSavesAndMovesOn()
    {
        OpenShop(100);
        Assert.All(Enumerable.Range(0, 7), i => Assert.NotNull(shop.skillImage[i].sprite));
        Assert.NotNull(shop.onceSkillImage.sprite);
        shop.ShopSkill(4);
        int cost = sprites.skillExp[0];
        string bought = shop.skillImage[4].sprite.name;
        shop.BuyOkSkill();
        Assert.Equal((100 - cost).ToString(), Bar(1).text);
        Assert.False(shop.skillImage[4].gameObject.activeSelf);
        Assert.True(shop.skillImage[7].IsActive());
        shop.StartChangeSkill(4);
        shop.UseSkill(0);
        Assert.Equal(bought, shop.skillImage[0].sprite.name);
        shop.UseSkill(1);
        Assert.Equal("PlayerHpIncrease", shop.skillImage[1].sprite.name);
        Assert.Equal(sprites.skillDescribe[1], shop.skillInfo.text);
        ae.ShopClickClose();
        Host.Run(2.5f);
        Save s = SavedFile();
        Assert.Equal(new[] { sprites.skillNameDictionary[bought], 1, 2, 4, 3 }, s.skill);
        Assert.Equal(new[] { 0, 1, 2, 3 }, s.skillPosition);
        Assert.Equal(100 - cost, s.Exp);
        Assert.Equal(2, s.progressEvent);
        Assert.False(ae.shop.activeSelf);
        Assert.Equal("3", ae.eventSurplusText.text);
        Assert.True(ae.triggerCanvasgroup.gameObject.activeSelf);
        NoExceptions();
    }

    protected void OpenShop(int exp)
    {
        Saved(2, 1, 5, new[] { 0, 1, 2, 3, 8 }, 0, 1);
        S.Exp = exp;
        OpenEvent();
        Host.Run(2.1f);
        Assert.Equal("进入商店", ae.showText[1].text);
        ae.SelectFinEvent(1);
        Host.Run(1.1f);
        Assert.True(ae.shop.activeSelf);
    }

    // Job 14: the last point spent with events left: the panel fades in, a tap ends the trial.
    [Fact]
    public void OutOfPointsShowsThePanelAndATapEndsTheTrial()
    {
        Saved(1, 1, 1, new[] { 0, 2, 3, 8 }, 0, 0);
        OpenEvent();
        Host.Step();
        ae.EventClickEnter(false);
        Assert.True(zero.gameObject.activeSelf);
        CanvasGroup panel = zero.GetComponent<CanvasGroup>();
        Host.Run(0.5f);
        Assert.InRange(panel.alpha, 0.3f, 0.7f);
        Host.Run(0.5f);
        Assert.Equal(1, panel.alpha);
        Tap();
        Assert.Equal("ExpAccount", Host.LoadedScenes.Last());
        Assert.True(account.fail.activeSelf);
        Assert.Equal("10", account.accountText[4].text);
        Save s = SavedFile();
        Assert.Equal(0, s.expGetWay[0]);
        Assert.False(s.isEvent);
        Assert.True(s.isAccoundScene);
        NoExceptions();
    }

    // Job 15: the boss's greeting typed, then Battle with the event state cleared.
    [Fact]
    public void BossGreetingThenBattleWithTheEventStateCleared()
    {
        Saved(2, 4, 1, new[] { 0, 2, 1, 3, 8 }, 0, 2);
        OpenEvent();
        Host.Run(1.2f);
        Assert.Equal("开始容易\n坚持", ae.startText.text.Substring(0, 7));
        Assert.True(ae.startText.text.Length < ae.totalStr.Length);
        Host.Run(1);
        Assert.Equal("开始容易\n坚持不易\n我作为本关的守护者\n你又能给我多大的惊喜？", ae.startText.text);
        Tap();
        Assert.Same(ae.eventAudioClip[1], music.clip);
        Assert.True(music.isPlaying);
        Host.Run(2);
        Assert.Equal("Battle", Host.LoadedScenes.Last());
        Save s = SavedFile();
        Assert.True(s.isBattle);
        Assert.False(s.isEventOK || s.isEvent);
        Assert.Equal(0, s.progressEvent);
        Assert.Equal(0, s.inEvent[0]);
        Assert.All(s.whichEvent, w => Assert.Equal(10, w));
        NoExceptions();
    }

    // Job 16: the saved setting applied on load; the music button plays and pauses the camera's
    // music and saves it.
    [Fact]
    public void MusicButtonSwitchesTheCameraMusicAndSaves()
    {
        Saved(1, 1, 4, new[] { 0, 2, 3, 8 }, 0, 0);
        S.isAudioOpen = false;
        OpenEvent();
        Host.Step();
        Assert.False(music.isPlaying);
        Assert.Equal("music_off", ae.audioImage.sprite.name);
        ae.AudioPlay();
        Assert.True(music.isPlaying);
        Assert.True(SavedFile().isAudioOpen);
        Assert.Equal("music_on", ae.audioImage.sprite.name);
        ae.AudioPlay();
        Assert.False(music.isPlaying);
        Assert.False(SavedFile().isAudioOpen);
        Assert.Equal("music_off", ae.audioImage.sprite.name);
        NoExceptions();
    }
}
