using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Make;

public class AccountTests : GameTest
{
    Account acc;

    static Text T(Transform p, string n, bool on = true)
    {
        GameObject g = new GameObject(n);
        g.transform.parent = p;
        g.SetActive(on);
        return g.AddComponent<Text>();
    }

    // The ExpAccount scene, opened after a battle left the save at this level and outcome.
    Account Open(int level, int way, bool battle = false, int player = 1, bool adWatched = false)
    {
        Save s = PlayerManager.Instance.saveLoad;
        s.Level = level;
        s.expGetWay = new[] { way, 5 + 5 * level, 6, 1 };
        s.isBattle = battle;
        s.playerNumber = player;
        s.isAdWatch = adWatched;
        s.inEvent[0] = 1;
        Host.OpenScene("ExpAccount", () =>
        {
            GameObject c = new GameObject("Canvas");
            Transform ct = c.transform;
            acc = c.AddComponent<Account>();
            acc.success = Go("Success", ct, false);
            acc.fail = Go("Fail", ct);
            Transform f = acc.fail.transform;
            acc.fail.AddComponent<Animation>();
            GameObject go = Go("GoaheadButton", f);
            go.AddComponent<Image>();
            T(go.transform, "Text");
            Go("FailImage", f);
            GameObject box = Go("Box", f);
            box.AddComponent<Image>();
            Transform row = Go("Row", box.transform).transform;
            for (int i = 0; i < 6; i++) acc.accountText.Add(T(i == 4 ? row : acc.success.transform, "T" + i));
            acc.fail.SetActive(false);
            GameObject fin = Go("Fin", ct, false);
            acc.finCanvasGroup.Add(fin.AddComponent<CanvasGroup>());
            acc.finPlayerText = T(fin.transform, "Story");
            CanvasGroup g1 = acc.finPlayerText.gameObject.AddComponent<CanvasGroup>();
            g1.alpha = 0;
            acc.finCanvasGroup.Add(g1);
            for (int i = 0; i < 4; i++) acc.adShowText.Add(T(ct, "Ad" + i, false));
            acc.adButton.Add(Go("AdButton", acc.success.transform).AddComponent<Button>());
            acc.adFailText = T(ct, "AdFail", false);
            acc.finSuccessText = T(ct, "FinText", false);
            acc.accountAudioSource = c.AddComponent<AudioSource>();
            acc.accountAudioClip = new List<AudioClip> { new AudioClip(), new AudioClip() };
            acc.mobShow = Go("MobManager", null).AddComponent<MobShow>();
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
        Together.TGSDK.NextAdFails = fails;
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
        Assert.False(a.fail.activeSelf);
        Fade();
        Assert.True(a.fail.activeSelf);
        Assert.False(story.activeSelf);
        a.FailButton();
        Host.Step();
        Save s = SavedFile();
        Assert.Equal(("Start", 24, false, false, false), (Next(), s.Talent, s.isBattle, s.isStart, s.isAccoundScene));
        NoExceptions();
    }

    [Fact]
    public void FinalWinShowsTheHerosEndingPays100AndMarksTheHero()
    {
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
        Ad(false);
        Assert.False(a.adFailText.gameObject.activeSelf);
        Assert.Equal("29", a.accountText[3].text);
        Assert.True(a.adShowText.Take(3).All(t => t.gameObject.activeSelf));
        Assert.False(a.adButton[0].gameObject.activeSelf);
        Assert.True(SavedFile().isAdWatch);
        a.SuccessButton();
        Host.Step();
        Save s = SavedFile();
        Assert.Equal((29, 7, false, 2), (s.Exp, s.inEvent[0], s.isAdWatch, Together.TGSDK.AdsShown));
        NoExceptions();
    }

    // ad: 0 none, 1 watched, 2 failed, 3 watched before the scene was reopened.
    [Theory]
    [InlineData(3, 1, false, 0, 26, 7, 0)]
    [InlineData(3, 1, false, 1, 34, 8, 0)]
    [InlineData(3, 1, false, 3, 34, 8, 0)]
    [InlineData(3, 0, false, 0, 0, 1, 30)]
    [InlineData(3, 0, false, 1, 0, 1, 42)]
    [InlineData(3, 0, false, 2, 0, 1, 30)]
    [InlineData(3, 0, false, 3, 0, 1, 42)]
    [InlineData(1, -1, false, 0, 0, 1, 4)]
    [InlineData(3, -1, false, 0, 0, 1, 24)]
    [InlineData(3, -1, false, 1, 0, 1, 36)]
    [InlineData(3, 0, true, 0, 0, 1, 24)]
    [InlineData(3, 0, true, 1, 0, 1, 33)]
    [InlineData(3, 0, true, 3, 0, 1, 33)]
    [InlineData(8, 1, false, 0, 0, 1, 100)]
    [InlineData(8, 1, false, 1, 0, 1, 140)]
    [InlineData(8, 1, false, 3, 0, 1, 140)]
    public void RewardsByOutcomeAndAd(int level, int way, bool battle, int ad, int exp, int points, int talent)
    {
        Account a = Open(level, way, battle, adWatched: ad == 3);
        if (battle || level == 8) Fade();
        if (ad == 1 || ad == 2) Ad(ad == 2);
        if (way == 1 && level < 8) a.SuccessButton();
        else a.FailButton();
        Host.Step();
        Save s = SavedFile();
        Assert.Equal((exp, points, talent, ad == 2), (s.Exp, s.inEvent[0], s.Talent, a.adFailText.gameObject.activeSelf));
        NoExceptions();
    }
}
