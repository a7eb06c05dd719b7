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
        S.inEvent[0] = 9;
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

        Relaunch();
        S.progressEvent = 3;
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

    // Job 12: a shown event opens, a hidden one is skipped or entered, each costs a point; hero 3's
    // hint shows on a hidden Element only; the choice's gain and a loss past zero (to the boss's
    // HP) reach the bar and the save.
    [Fact]
    public void EventsOpenOrAreEnteredOrSkippedAndChoicesChangeTheBar()
    {
        Saved(2, 0, 5, new[] { 0, 4, 5, 1, 8 }, 0, 3);
        S.playerNumber = 3;
        S.talentSkill[2] = true;
        S.Exp = 3;
        Random.InitState(4);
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
        Assert.False(ae.talentThridText.gameObject.activeSelf);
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

    // Job 13: after a restart the shop opens with the bar's experience; a skill bought and swapped
    // into an equipped slot keeps its text; one the rest cannot pay is refused; an item (10
    // experience, health +1) bought; leaving saves and moves on.
    [Fact]
    public void ShopSellsSwapsSavesAndMovesOn()
    {
        Saved(2, 1, 5, new[] { 0, 5, 1, 2, 8 }, 0, 2);
        S.Exp = 60;
        Random.InitState(9);
        OpenEvent();
        Host.Step();
        ae.EventClickEnter(true);
        Host.Run(2.1f);
        ae.SelectFinEvent(1);
        Assert.Equal("55", Bar(1).text);
        Relaunch();
        OpenEvent();
        Host.Run(2.1f);
        Assert.Equal("进入商店", ae.showText[1].text);
        ae.SelectFinEvent(1);
        Host.Run(1.1f);
        Assert.All(Enumerable.Range(0, 7), i => Assert.NotNull(shop.skillImage[i].sprite));
        Assert.NotNull(shop.onceSkillImage.sprite);
        string first = sprites.skillDescribe[0], text = sprites.skillDescribe[6], bought = shop.skillImage[6].sprite.name;
        int cost = sprites.skillExp[2];
        shop.ShopSkill(6);
        shop.BuyOkSkill();
        Assert.Equal((55 - cost).ToString(), Bar(1).text);
        Assert.False(shop.skillImage[6].gameObject.activeSelf);
        Assert.True(shop.skillImage[7].IsActive());
        shop.StartChangeSkill(4);
        shop.UseSkill(0);
        shop.UseSkill(0);
        Assert.Equal(bought, shop.skillImage[0].sprite.name);
        Assert.Equal(text, shop.skillInfo.text);
        shop.StartChangeSkill(4);
        shop.UseSkill(1);
        shop.UseSkill(1);
        Assert.Equal(first, shop.skillInfo.text);
        shop.ShopSkill(4);
        shop.BuyOkSkill();
        Assert.Equal("经验值不够：" + sprites.skillExp[0] + "\n无法购买成功", shop.skillInfo.text);
        Assert.True(shop.skillImage[4].gameObject.activeSelf);
        shop.BuyOnceSkill();
        shop.BuyOkSkill();
        Assert.Equal(new[] { (45 - cost).ToString(), "2" }, new[] { Bar(1).text, Bar(3).text });
        ae.ShopClickClose();
        Host.Run(2.5f);
        Save s = SavedFile();
        Assert.Equal(new[] { sprites.skillNameDictionary[bought], 3, 2, 4, 1 }, s.skill);
        Assert.Equal(new[] { 0, 1, 2, 3 }, s.skillPosition);
        Assert.Equal(45 - cost, s.Exp);
        Assert.Equal(3, s.progressEvent);
        Assert.False(ae.shop.activeSelf);
        Assert.Equal("2", ae.eventSurplusText.text);
        Assert.True(ae.triggerCanvasgroup.gameObject.activeSelf);
        NoExceptions();
    }

    // Job 14: the last point spent with events left: the panel fades in and no further event opens
    // under it, nor after a reload; a tap ends the trial.
    [Fact]
    public void OutOfPointsShowsThePanelAndATapEndsTheTrial()
    {
        Saved(1, 1, 1, new[] { 0, 2, 3, 8 }, 0, 0);
        OpenEvent();
        Host.Step();
        ae.EventClickEnter(false);
        Assert.True(zero.gameObject.activeSelf);
        Host.Run(0.5f);
        Assert.InRange(zero.GetComponent<CanvasGroup>().alpha, 0.3f, 0.7f);
        Host.Run(1.5f);
        Assert.False(ae.triggerCanvasgroup.gameObject.activeSelf);
        Relaunch();
        OpenEvent();
        Host.Run(1);
        Assert.Equal(1, zero.GetComponent<CanvasGroup>().alpha);
        Assert.False(ae.triggerCanvasgroup.gameObject.activeSelf);
        Tap();
        Assert.Equal("ExpAccount", Host.LoadedScenes.Last());
        Assert.True(account.fail.activeSelf);
        Assert.Equal("10", account.accountText[4].text);
        Save s = SavedFile();
        Assert.Equal(new[] { 0, 2 }, new[] { s.inEvent[0], s.progressEvent });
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
