using System.Linq;
using UnityEngine;
using Xunit;

public class EventRuleTests : EventTest
{
    // The chain's length and fixed (shown) events by level; the rest from the level's pool.
    [Theory]
    [InlineData(1, 1, 4, 1)]
    [InlineData(2, 2, 5, 2)]
    [InlineData(3, 5, 6, 2)]
    [InlineData(7, 11, 8, 3)]
    [InlineData(8, 18, 9, 3)]
    public void ChainLengthAndFixedPositionsByLevel(int level, int bg, int length, int fixedCount)
    {
        S.Level = level;
        S.bgEvent[level - 1] = bg;
        S.inEvent[0] = 9;
        S.isFristEvent = false;
        OpenEvent();
        Host.Run(3);
        Tap(1.5f);
        string[] chain = Chain;
        Save save = SavedFile();
        int[] white = save.whiteEvent.Take(ae.randomTemp.Length).Distinct().ToArray();
        Assert.Equal(length, chain.Length);
        Assert.Equal("Boss(Clone)", chain[length - 1]);
        Assert.Equal(fixedCount, white.Length);
        Assert.Equal(new[] { "MainEvent(Clone)", "Shop(Clone)", "Other(Clone)" }.Take(fixedCount), white.Select(i => chain[i]));
        Assert.All(Enumerable.Range(0, length - 1).Except(white), i => Assert.Contains(chain[i], ae.randomEvent.Select(e => Names[e] + "(Clone)")));
        Assert.Equal(chain, save.whichEvent.Take(length).Select(i => Names[i] + "(Clone)"));
        NoExceptions();
    }

    // Played along a chain: a gain, a loss to exactly zero (row hidden, 0 saved) and past zero (to
    // the boss's HP, text 8), the treasure's snake bite on health; each event costs a point; what a
    // choice not taken would have changed (the pill's 5 experience) never reaches the bar.
    [Fact]
    public void ChoiceGainsAndLossesReachTheBarAndTheSave()
    {
        Saved(3, 0, 9, new[] { 0, 3, 5, 5, 1, 8 }, 0, 4);
        S.Exp = 5;
        Random.InitState(34);
        OpenEvent();
        string Row(int i) => Bar(i).transform.parent.gameObject.activeSelf ? Bar(i).text : "-" + Bar(i).text;
        void Play(string story, int choice)
        {
            if (ae.triggerCanvasgroup.gameObject.activeSelf) ae.EventClickEnter(true);
            Host.Run(2.1f);
            Assert.Contains(story, ae.showText[0].text);
            if (choice > 0) ae.SelectFinEvent(choice);
            Tap(1.3f);
        }
        Play("我问过医生", 0);
        Assert.Equal("1", Row(3));
        Play("铁制的盒子", 1);
        Assert.Equal("-0", Row(3));
        Assert.Equal(0, SavedFile().inEvent[3]);
        Play("大力回血丸", 2);
        Play("捕鼠器", 0);
        Assert.Equal(new[] { "-0", "5", "1", "5" }, new[] { Row(3), Row(1), Row(8), Row(0) });
        Save s = SavedFile();
        Assert.Equal(new[] { 5, 5, 0, 1 }, new[] { s.inEvent[0], s.inEvent[1], s.inEvent[3], s.inEvent[8] });
        Assert.Equal(4, s.progressEvent);
        NoExceptions();
    }
}
