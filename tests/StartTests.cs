/*
 * Builds the Start scene's objects by hand and drives StartMove and SelectRole as the menu buttons
 * would. It covers the panel fades, redeem codes, the talent panel and its price, starting a run
 * for each hero, the tutorial, the first-launch reset and the ad button. Every test opens the
 * scene through OpenStart, which rebuilds it and so sets sm and sr anew. The assertions read both
 * the live save S and the file through SavedFile.
 */
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Scn;
using static Make;

public class StartTests : GameTest
{
    StartMove sm;
    SelectRole sr;
    Save S => PlayerManager.Instance.saveLoad;
    CanvasGroup P(int i) => sm.canvasGroup[i];
    Text Content => GameObject.Find("Canvas/TalentImage/ContentText").GetComponent<Text>();
    GameObject Buy => sr.talentCanvasGroup.transform.Find("Button/BuyButton").gameObject;

    // The "Start" scene: camera (CameraScale, audio), Canvas (StartMove, SelectRole) with its
    // panels, the talent panel, the redeem field, the badges; MobManager (MobShow).
    void BuildStart()
    {
        GameObject cam = Go("Main Camera"), canvas = Go("Canvas");
        cam.AddComponent<CameraScale>();
        sm = canvas.AddComponent<StartMove>();
        sr = canvas.AddComponent<SelectRole>();
        sm.cameraAudioSource = cam.AddComponent<AudioSource>();
        sm.startAudioClip = Enumerable.Range(0, 8).Select(i => new AudioClip()).ToList();
        // Five panels, all hidden and not blocking clicks. The tests read them through P(i): 0 is
        // the menu, 1 the hero panel, 3 help and 4 settings.
        for (int i = 0; i < 5; i++)
        {
            CanvasGroup g = Add<CanvasGroup>("Panel" + i, canvas);
            g.alpha = 0;
            g.blocksRaycasts = false;
            sm.canvasGroup.Add(g);
        }
        for (int i = 0; i < 4; i++) sm.successImageList.Add(Add<Image>("Badge" + i, canvas, false));
        sm.talentText = Add<Text>("Talent", canvas);
        sm.inputField = Add<InputField>("Input", canvas);
        sm.inputFieldText = Add<Text>("InputHint", canvas, false);
        sm.LoadCanvasGroup = Add<CanvasGroup>("Load", canvas);
        sr.talentCanvasGroup = Add<CanvasGroup>("TalentImage", canvas);
        Add<Button>("BuyButton", Go("Button", sr.talentCanvasGroup.gameObject));
        Add<Text>("ContentText", sr.talentCanvasGroup.gameObject);
        Add<MobShow>("MobManager");
    }

    void OpenStart(bool launched = true)
    {
        // Setting SaveData marks the game as launched before. Without it, as in OpenStart(false),
        // the Start scene resets the starting values once and sets the key.
        if (launched) ObscuredPrefs.SetInt("SaveData", 1);
        Host.OpenScene("Start", BuildStart);
        Host.Step();
    }

    // Job 3: panel 0 after 1.6 s, the hero panel and back (button, Escape), help, settings.
    [Fact]
    public void MenuPanelsFadeInAndSwitch()
    {
        OpenStart();
        // At 1.6 s panel 0 is still transparent; a second later it is fully shown and blocks
        // clicks.
        Host.Run(1.6f);
        Assert.Equal(0, P(0).alpha);
        Host.Run(1);
        Assert.True(P(0).alpha == 1 && P(0).blocksRaycasts);
        sm.ClickStartL();
        Host.Run(1);
        Assert.True(P(0).alpha == 0 && P(1).alpha == 1 && P(1).blocksRaycasts && sm.selectProgress == 1);
        sm.ClickStartR();
        Host.Run(1);
        Assert.True(P(0).alpha == 1 && P(1).alpha == 0 && sm.selectProgress == 0);
        sm.ClickStartL();
        Host.Run(1);
        // Pressing Escape on the hero panel returns to panel 0, just as ClickStartR does.
        Host.PressKey(KeyCode.Escape);
        Host.Run(1);
        Assert.True(P(0).alpha == 1 && P(1).alpha == 0 && sm.selectProgress == 0);
        sm.ClickHelp();
        Host.Run(1);
        Assert.True(P(3).alpha > 0.95f && P(3).blocksRaycasts);
        Host.Tap(Vector3.zero);
        Host.Run(1);
        Assert.True(P(3).alpha == 0 && !P(3).blocksRaycasts);
        sm.ClickSet(true);
        Host.Run(1);
        Assert.True(P(4).alpha == 1 && P(4).blocksRaycasts);
        sm.ClickSet(false);
        Host.Run(1);
        Assert.True(P(4).alpha == 0 && !P(4).blocksRaycasts);
        NoExceptions();
    }

    // Job 4 and its branches: each code once; after a new run (RoleSelect) a second use is refused.
    [Theory]
    [InlineData("WFCP", 0, 40)]
    [InlineData("Pocket", 1, 50)]
    [InlineData("Twelve", 2, 60)]
    public void RedeemCodeOnce(string code, int slot, int gain)
    {
        Saved(s => s.Talent = 5);
        OpenStart();
        sm.inputField.text = code;
        sm.InputFieldOK();
        Assert.True(sm.inputFieldText.gameObject.activeSelf);
        Assert.Equal($"兑换成功，获得{gain}点天赋值！", sm.inputFieldText.text);
        // Example: WFCP with 5 talent shows 45 and marks isReward[0].
        Assert.Equal((5 + gain).ToString(), sm.talentText.text);
        Assert.True(SavedFile().Talent == 5 + gain && SavedFile().isReward[slot]);
        sr.TalentOpen(2);
        // Starting a run keeps isReward, so after reopening the scene the code is still refused
        // and the talent stays at 5 + gain.
        sr.RoleSelect();
        Host.Step();
        OpenStart();
        sm.inputField.text = code;
        sm.InputFieldOK();
        Assert.Equal("你已经成功兑换此兑换码\n不能再次兑换了", sm.inputFieldText.text);
        Assert.True(S.Talent == 5 + gain && SavedFile().isReward[slot]);
        NoExceptions();
    }

    // Job 4's branches: an empty field and an unknown code say so and give nothing.
    [Theory]
    [InlineData("", "你并没有填写兑换码\n请点击上方输入框填写兑换码！")]
    [InlineData("wfcp", "兑换失败，没有这个兑换码")]
    public void RedeemRefused(string code, string hint)
    {
        OpenStart();
        sm.inputField.text = code;
        sm.InputFieldOK();
        Assert.Equal(hint, sm.inputFieldText.text);
        Assert.True(S.Talent == 0 && !S.isReward.Any(r => r));
        NoExceptions();
    }

    // Job 5: the hero's text, the buy button only while locked; the panel closes.
    [Fact]
    public void TalentPanelOpensWithTextAndButtonAndCloses()
    {
        Saved(s => s.talentSkill[2] = true);
        OpenStart();
        Host.Run(1);
        Assert.False(sr.talentCanvasGroup.gameObject.activeSelf);
        // TalentOpen(n) goes with talentSkill[n - 1]. Hero 3's talent is owned here, so opening 2
        // shows the buy button and opening 3 hides it.
        sr.TalentOpen(2);
        Host.Run(1);
        Assert.Equal(1, sr.talentCanvasGroup.alpha);
        Assert.StartsWith("所属幻界:妖精族公主", Content.text);
        Assert.EndsWith("消耗100点天赋值即可激活", Content.text);
        Assert.True(Buy.activeSelf);
        // Opening another hero while the panel is open replaces the text at once, without closing
        // the panel first.
        sr.TalentOpen(3);
        Assert.EndsWith("有50%的概率感应到元素事件\n", Content.text);
        Assert.False(Buy.activeSelf);
        sr.TalentClose();
        Host.Run(1);
        Assert.False(sr.talentCanvasGroup.gameObject.activeSelf);
        NoExceptions();
    }

    // The talent price: 100 buys the hero's talent, 99 is refused.
    [Theory]
    [InlineData(100, true)]
    [InlineData(99, false)]
    public void TalentCostsOneHundred(int talent, bool bought)
    {
        Saved(s => s.Talent = talent);
        OpenStart();
        sr.TalentOpen(4);
        // With 100, the price brings talent to 0 and talentSkill[3] is set and saved; with 99,
        // nothing changes and the button stays.
        sr.TalentActive();
        Assert.Equal(bought ? "成功激活天赋技能" : "抱歉，你的天赋值不足100点，无法激活天赋技能", Content.text);
        Assert.Equal(bought ? 0 : 99, S.Talent);
        Assert.Equal(bought, S.talentSkill[3]);
        Assert.Equal(!bought, Buy.activeSelf);
        if (bought) Assert.True(SavedFile().talentSkill[3] && SavedFile().Talent == 0 && sm.talentText.text == "0");
        NoExceptions();
    }

    // Job 6: a new run for each hero keeps what carries over, then the Event scene.
    [Theory]
    [InlineData(1, 4, 5, 6, new[] { 6, 17, 31, 3 }, new[] { 6, 17, 33, 3 })]
    [InlineData(2, 8, 8, 5, new[] { 15, 31, 13, 27 }, new[] { 15, 33, 13, 27 })]
    [InlineData(3, 10, 10, 7, new[] { 21, 17, 1, 27 }, new[] { 22, 17, 1, 27 })]
    [InlineData(4, 8, 9, 5, new[] { 1, 43, 13, 31 }, new[] { 1, 45, 13, 42 })]
    public void RoleSelectStartsARun(int hero, int hp, int max, int points, int[] lo, int[] hi)
    {
        // The values set here are ones a new run must either carry over or reset; the assertions
        // below check them against the saved file.
        Saved(s => { s.Talent = 30; s.Level = 5; s.inEvent[8] = 9; s.isAudioOpen = s.isFristEvent = s.isPostProcessingOpen = false;
            s.talentSkill[1] = s.isSuccessPlayer[3] = s.isAdClose = true; });
        OpenStart();
        sr.TalentOpen(hero);
        sr.RoleSelect();
        Host.Step();
        Assert.Equal("Event", Host.LoadedScenes.Last());
        Save s = SavedFile();
        Assert.True(s.Talent == 30 && !s.isAudioOpen && !s.isFristEvent && s.isFristBattle && s.talentSkill[1] && s.isSuccessPlayer[3] && s.isAdClose && !s.isPostProcessingOpen);
        // Level returns to 1, Exp and inEvent[8] return to 0, isStart and isFristBattle become
        // true, and playerNumber is the chosen hero.
        Assert.True(s.inEvent[8] == 0 && s.isStart && s.Level == 1 && s.Exp == 0 && s.playerNumber == hero);
        Assert.Equal(new[] { hp, max, points }, new[] { s.PlayerHp, s.PlayerHpMax, s.inEvent[0] });
        // Each of the four skills must fall within its hero's range; for example, hero 3's third
        // skill is exactly 1.
        Assert.All(Enumerable.Range(0, 4), i => Assert.InRange(s.skill[i], lo[i], hi[i]));
        Assert.Equal(new[] { 0, 1, 2, 3 }, s.skillPosition);
        Assert.True(s.bgEvent[0] == 1 && s.bgEvent[7] == 18);
        // bgEvent[1..6] map to groups by (v - 2) / 3, with 17 put in group 5; for example, 8 gives
        // 2. Once sorted, the groups must read 0 to 5, so each of the six groups appears once, in
        // any order.
        Assert.Equal(new[] { 0, 1, 2, 3, 4, 5 }, s.bgEvent.Skip(1).Take(6).Select(v => v == 17 ? 5 : (v - 2) / 3).OrderBy(b => b));
        NoExceptions();
    }

    // Job 7: the tutorial's level 0 save, then the Battle scene.
    [Fact]
    public void TutorialSavesLevelZeroAndOpensBattle()
    {
        OpenStart();
        sr.TutorialButton();
        Host.Step();
        Assert.Equal(new[] { "Start", "Battle" }, Host.LoadedScenes);
        Save s = SavedFile();
        // The tutorial fixes hero 1 with 12 of 12 HP and 5 points, three fixed skills and a fourth
        // skill from 31 to 33.
        Assert.True(s.Level == 0 && s.PlayerHp == 12 && s.PlayerHpMax == 12 && s.inEvent[0] == 5 && s.playerNumber == 1);
        Assert.Equal(new[] { 1, 15, 21 }, s.skill.Take(3));
        Assert.InRange(s.skill[3], 31, 33);
        Assert.True(s.bgEvent[0] == 1 && s.bgEvent[7] == 18);
        NoExceptions();
    }

    // Job 8: the first launch resets the starting values once; talent and badges shown.
    [Fact]
    public void FirstLaunchResetsOnceAndShowsTalentAndBadges()
    {
        Saved(s => { s.Talent = 70; s.Exp = 9; s.inEvent[0] = 4; s.isSuccessPlayer[2] = true; });
        // There is no SaveData key yet, so the reset zeros Talent, Exp and inEvent[0] but keeps
        // the badges in isSuccessPlayer.
        OpenStart(false);
        Save f = SavedFile();
        Assert.True(f.Talent == 0 && f.Exp == 0 && f.inEvent[0] == 0 && f.isSuccessPlayer[2]);
        Assert.True(ObscuredPrefs.HasKey("SaveData"));
        Assert.Equal("0", sm.talentText.text);
        Assert.Equal(new[] { false, false, true, false }, sm.successImageList.Select(i => i.gameObject.activeSelf));
        sm.inputField.text = "WFCP";
        sm.InputFieldOK();
        // The key now exists, so reopening does not reset again and the 40 from WFCP stays.
        OpenStart(false);
        Assert.True(S.Talent == 40 && sm.talentText.text == "40");
        NoExceptions();
    }

    // Job 9: the menu's ad button shows an ad, unless ads were switched off in the intro.
    [Theory]
    [InlineData(false, 1)]
    [InlineData(true, 0)]
    public void AdButtonShowsAnAdUnlessSwitchedOff(bool off, int shown)
    {
        Saved(s => { });
        ObscuredPrefs.SetInt("SaveData", 1);
        // Every scene the loader is asked for gets the Start objects, so sm exists after the intro
        // switches scenes.
        Host.SceneLoader = n => BuildStart();
        BgIntroduction bg = Intro(1);
        // By 7 s the intro's options are shown, so the ad switch can be set before the tap.
        Host.Run(7);
        bg.AdClose(off);
        bg.SceneSwicth();
        Host.Run(3);
        Assert.Equal(new[] { "Awake", "Start" }, Host.LoadedScenes);
        sm.ClickSportL();
        // AdsShown counts ads shown: 1 with ads on, and 0 when the intro switched them off.
        Assert.Equal(shown, Together.TGSDK.AdsShown);
        NoExceptions();
    }
}
