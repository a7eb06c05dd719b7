/*
 * Runs the ExpAccount results screen against a saved battle outcome and checks the numbers it
 * shows, the save it writes and the scene it loads next. Open writes the save, and Reopen rebuilds
 * the scene's objects and runs one frame. Each test then drives the screen through its button
 * handlers, fades and ad calls, reads the save file back and ends with NoExceptions.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Make;

public class AccountTests : GameTest
{
    Account acc;

    // The save the battle left at this level and outcome, then the ExpAccount scene.
    Account Open(int level, int way, bool battle = false, int player = 1)
    {
        // expGetWay is {way, 5 + 5 × level, 6, 1}; for level 2 that is {1, 15, 6, 1}, and the win
        // test expects 15 and 6 as the first two result texts. inEvent[0] starts at 1.
        Scn.Saved(s => { s.Level = level; s.expGetWay = new[] { way, 5 + 5 * level, 6, 1 }; s.isBattle = battle; s.playerNumber = player; s.inEvent[0] = 1; });
        return Reopen();
    }

    Account Reopen()
    {
        // The six accountText entries are split, with index 4 under Fail/Box/Row and the other
        // five under Success, so a loss is read from accountText[4].
        Host.OpenScene("ExpAccount", () =>
        {
            GameObject c = Go("Canvas");
            acc = c.AddComponent<Account>();
            acc.success = Go("Success", c, false);
            acc.fail = Go("Fail", c);
            acc.fail.AddComponent<Animation>();
            GameObject go = Go("GoaheadButton", acc.fail);
            go.AddComponent<Image>();
            Add<Text>("Text", go);
            Go("FailImage", acc.fail);
            Transform row = Go("Row", Add<Image>("Box", acc.fail).gameObject).transform;
            for (int i = 0; i < 6; i++) acc.accountText.Add(Add<Text>("T" + i, i == 4 ? row : acc.success.transform));
            acc.fail.SetActive(false);
            CanvasGroup fin = Add<CanvasGroup>("Fin", c, false);
            acc.finCanvasGroup.Add(fin);
            acc.finPlayerText = Add<Text>("Story", fin.gameObject);
            // The story text carries its own CanvasGroup at alpha 0, so finCanvasGroup holds two
            // groups: the hidden Fin panel and the text inside it.
            CanvasGroup g1 = acc.finPlayerText.gameObject.AddComponent<CanvasGroup>();
            g1.alpha = 0;
            acc.finCanvasGroup.Add(g1);
            for (int i = 0; i < 4; i++) acc.adShowText.Add(Add<Text>("Ad" + i, c, false));
            acc.adButton.Add(Add<Button>("AdButton", acc.success));
            acc.adFailText = Add<Text>("AdFail", c, false);
            acc.finSuccessText = Add<Text>("FinText", c, false);
            acc.accountAudioSource = c.AddComponent<AudioSource>();
            acc.accountAudioClip = new List<AudioClip> { new AudioClip(), new AudioClip() };
            acc.mobShow = Add<MobShow>("MobManager");
        });
        Host.Step();
        return acc;
    }

    // The story panel fades in, a tap, and it fades out to the fail panel.
    static void Fade()
    {
        Host.Run(2.2f);
        Host.Tap(Vector3.zero);
        Host.Run(2.5f);
    }

    void Ad(bool fails)
    {
        // This sets whether the next ad counts as watched, before the click that asks for it.
        Together.TGSDK.NextAdWatched = !fails;
        acc.AdButtonClick();
    }

    static string Next() => Host.LoadedScenes.Last();

    [Fact]
    public void WinPaysExperienceAndActionPointsThenOpensTheNextLevel()
    {
        Account a = Open(2, 1);
        Assert.True(a.success.activeSelf);
        Assert.Equal(new[] { "15", "6", "1", "21", "4+" }, new[] { 0, 1, 2, 3, 5 }.Select(i => a.accountText[i].text));
        a.SuccessButton();
        Host.Step();
        Save s = SavedFile();
        // Level 2 becomes 3, and inEvent[0] goes from 1 to 6.
        Assert.Equal(("Event", 21, 3, 6, true, false), (Next(), s.Exp, s.Level, s.inEvent[0], s.isStart, s.isAccoundScene));
        NoExceptions();
    }

    [Fact]
    public void FightLeftMidwayTellsWhyThenPaysTalentAndGoesBackToStart()
    {
        Account a = Open(3, 0, battle: true);
        GameObject story = a.finPlayerText.transform.parent.gameObject;
        Assert.True(story.activeSelf);
        Assert.Contains("中途退出", a.finPlayerText.text);
        // The fail panel must stay hidden until Fade has taken the story panel away.
        Assert.False(a.fail.activeSelf);
        Fade();
        Assert.True(a.fail.activeSelf && !story.activeSelf);
        Assert.Equal("24", a.accountText[4].text);
        a.FailButton();
        Host.Step();
        Save s = SavedFile();
        Assert.Equal(("Start", 24, false, false, false), (Next(), s.Talent, s.isBattle, s.isStart, s.isAccoundScene));
        NoExceptions();
    }

    [Fact]
    public void FinalWinShowsTheHerosEndingPays100AndMarksTheHero()
    {
        // Player 2's success is read from isSuccessPlayer[1], and Level stays at 8.
        Account a = Open(8, 1, player: 2);
        Assert.StartsWith("“我想让他出现在我面前", a.finPlayerText.text);
        Fade();
        Assert.Equal(("100", "返回菜单"), (a.accountText[4].text, GameObject.Find("Canvas/Fail/GoaheadButton/Text").GetComponent<Text>().text));
        Assert.True(a.finSuccessText.gameObject.activeSelf);
        Assert.False(a.finPlayerText.transform.parent.gameObject.activeSelf);
        a.FailButton();
        Host.Step();
        Save s = SavedFile();
        Assert.Equal(("Start", 100, true, 8), (Next(), s.Talent, s.isSuccessPlayer[1], s.Level));
        NoExceptions();
    }

    [Fact]
    public void AdBonusRaisesTheWinAfterAFailedAdIsReported()
    {
        Account a = Open(2, 1);
        Ad(true);
        Assert.True(a.adFailText.gameObject.activeSelf);
        Assert.Equal("21", a.accountText[3].text);
        Assert.False(SavedFile().isAdWatch);
        Ad(false);
        Assert.False(a.adFailText.gameObject.activeSelf);
        Assert.Equal("29", a.accountText[3].text);
        Assert.True(a.adShowText.Take(3).All(t => t.gameObject.activeSelf));
        Assert.False(a.adButton[0].gameObject.activeSelf);
        Assert.True(SavedFile().isAdWatch);
        a.SuccessButton();
        Host.Step();
        Save s = SavedFile();
        // The test expects AdsShown to be 2, so both the failed and the successful ad are counted.
        Assert.Equal((29, 7, false, 2), (s.Exp, s.inEvent[0], s.isAdWatch, Together.TGSDK.AdsShown));
        NoExceptions();
    }

    // ad: 0 none, 1 watched, 2 watched and then the game closed and reopened on the results.
    [Theory]
    [InlineData(3, 1, false, 0, 26, 7, 0)]
    [InlineData(3, 1, false, 2, 34, 8, 0)]
    [InlineData(3, 0, false, 0, 0, 1, 30)]
    [InlineData(3, 0, false, 1, 0, 1, 42)]
    [InlineData(3, 0, false, 2, 0, 1, 42)]
    [InlineData(0, -1, false, 0, 0, 1, 0)]
    [InlineData(3, -1, false, 0, 0, 1, 24)]
    [InlineData(3, -1, false, 1, 0, 1, 36)]
    [InlineData(3, 0, true, 1, 0, 1, 33)]
    [InlineData(3, 0, true, 2, 0, 1, 33)]
    [InlineData(8, 1, false, 1, 0, 1, 140)]
    [InlineData(8, 1, false, 2, 0, 1, 140)]
    public void RewardsByOutcomeAndAd(int level, int way, bool battle, int ad, int exp, int points, int talent)
    {
        // The columns are level, way, battle and ad, then the expected Exp, inEvent[0] and Talent;
        // for example, row (3, 1, false, 0, 26, 7, 0) is a level 3 win with no ad that expects Exp
        // 26 and 7 points.
        Account a = Open(level, way, battle);
        // A fight left midway and level 8 both open on the story panel, which has to fade out
        // first.
        if (battle || level == 8) Fade();
        if (ad > 0) Ad(false);
        if (ad == 2)
        {
            // With ad 2 the game is relaunched and the scene reopened; each such loss row expects
            // the same Talent as its ad 1 row (42, 33, 140).
            Relaunch();
            a = Reopen();
            if (battle || level == 8) Fade();
        }
        // Only a win below level 8 takes SuccessButton; level 8 and every loss leave through
        // FailButton.
        if (way == 1 && level < 8) a.SuccessButton();
        else a.FailButton();
        Host.Step();
        Save s = SavedFile();
        Assert.Equal((exp, points, talent), (s.Exp, s.inEvent[0], s.Talent));
        if (way == -1 && ad == 0) Assert.Equal(talent.ToString(), a.accountText[4].text);
        NoExceptions();
    }
}
