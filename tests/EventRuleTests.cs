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
    [InlineData(5, 6, 7, 3)]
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

    // A reload with no points left shows the zero-points panel at once; with points it does not.
    [Fact]
    public void ReloadWithOrWithoutPoints()
    {
        foreach (int points in new[] { 0, 2 })
        {
            Saved(1, 2, points, new[] { 0, 2, 3, 8 }, 0, 0);
            OpenEvent();
            Host.Run(1);
            Assert.Equal(points == 0, zero.gameObject.activeSelf);
            Assert.Equal(points == 0 ? 1 : 0, zero.GetComponent<CanvasGroup>().alpha);
            Assert.Equal(12, ae.transform.position.z);
            Assert.True(ae.triggerCanvasgroup.gameObject.activeSelf);
        }
        NoExceptions();
    }

    // A choice's gain, a loss, a loss to zero (row hidden, 0 saved) and past zero (to the boss's
    // HP, text 8), with one, two and three choices; each event costs a point; what a choice not
    // taken would have changed never reaches the bar.
    [Fact]
    public void ChoiceGainsAndLossesReachTheBarAndTheSave()
    {
        Saved(3, 1, 9, new[] { 0, 3, 2, 7, 1, 8 }, 0, 4);
        S.inEvent[3] = 2;
        S.Exp = 5;
        OpenEvent();
        Host.Step();
        void Choose(System.Type story, string clone, int which, int choice)
        {
            Pool(story, which);
            ae.EventClick(clone);
            if (choice > 0) ae.SelectFinEvent(choice);
        }
        string Row(int i) => Bar(i).transform.parent.gameObject.activeSelf ? Bar(i).text : "-" + Bar(i).text;

        Choose(typeof(TreasureEvent), "Treasure(Clone)", 3, 1);
        Assert.Equal(new[] { "1", "-0", "8" }, new[] { Row(3), Row(8), Row(0) });
        Choose(typeof(TreasureEvent), "Treasure(Clone)", 3, 1);
        Assert.Equal(new[] { "-0", "-0" }, new[] { Row(3), Row(8) });
        Assert.Equal(0, SavedFile().inEvent[3]);
        Choose(typeof(TreasureEvent), "Treasure(Clone)", 3, 1);
        Assert.Equal(new[] { "-0", "1" }, new[] { Row(3), Row(8) });
        Choose(typeof(HotelEvent), "Hotel(Clone)", 1, 0);
        Assert.Equal("6", Row(0));
        Choose(typeof(RPSEvent), "RPS(Clone)", 2, 3);
        Assert.StartsWith("你选择出了布", ae.showText[0].text);
        Assert.Equal(new[] { "2", "5" }, new[] { Row(8), Row(0) });
        Choose(typeof(ElementEvent), "Element(Clone)", 2, 2);
        Choose(typeof(HotelEvent), "Hotel(Clone)", 0, 0);
        Assert.Equal(new[] { "1", "5", "2", "3" }, new[] { Row(3), Row(1), Row(8), Row(0) });
        Assert.DoesNotContain(Enumerable.Range(4, 4), i => Bar(i).text != "0");
        Save s = SavedFile();
        Assert.Equal(new[] { 3, 5, 1, 2 }, new[] { s.inEvent[0], s.inEvent[1], s.inEvent[3], s.inEvent[8] });
        Assert.Equal(8, s.progressEvent);
        NoExceptions();
    }

    // The shop refuses a skill or an item that costs more experience than there is.
    [Fact]
    public void ShopRefusesWhatExperienceCannotPay()
    {
        Saved(2, 1, 5, new[] { 0, 1, 2, 3, 8 }, 0, 1);
        S.Exp = 0;
        OpenEvent();
        Host.Run(2.1f);
        ae.SelectFinEvent(1);
        Host.Run(1.1f);
        shop.ShopSkill(5);
        int cost = sprites.skillExp[1];
        S.Exp = cost - 1;
        shop.BuyOkSkill();
        Assert.Equal("经验值不够：" + cost + "\n无法购买成功", shop.skillInfo.text);
        Assert.True(shop.skillImage[5].gameObject.activeSelf);
        Assert.False(shop.skillImage[7].IsActive());
        S.Exp = cost;
        shop.BuyOkSkill();
        Assert.True(shop.skillImage[7].IsActive());
        shop.BuyOnceSkill();
        S.Exp = shop.onceSkillFee - 1;
        shop.BuyOkSkill();
        Assert.Equal("经验值不够：" + shop.onceSkillFee + "\n无法购买成功", shop.skillInfo.text);
        Assert.True(shop.onceSkillImage.gameObject.activeSelf);
        S.Exp = shop.onceSkillFee;
        shop.BuyOkSkill();
        Assert.False(shop.onceSkillImage.gameObject.activeSelf);
        Assert.Equal(0, SavedFile().Exp);
        Assert.Equal("0", Bar(1).text);
        NoExceptions();
    }
}
