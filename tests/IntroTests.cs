/*
 * Scn writes a save file directly to persistentDataPath and builds the intro scene. IntroTests
 * uses it to check three things: the intro lines fade in one at a time, a tap opens the scene the
 * save points to, and the options panel appears and records each switch in the file.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Make;

static class Scn
{
    // A save left by an earlier session.
    public static void Saved(Action<Save> f)
    {
        // Fields that f leaves alone keep a new Save's values. The file is written before any
        // scene opens, so the scene reads it when it loads.
        Save s = new Save();
        f(s);
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "Save.json"), LitJson.JsonMapper.ToJson(s));
    }

    // The "Awake" scene: Canvas/AllText lines (hidden), the options under Canvas/GameObject.
    public static BgIntroduction Intro(int lines = 3)
    {
        BgIntroduction bg = null;
        Host.OpenScene("Awake", () =>
        {
            GameObject canvas = Go("Canvas"), all = Go("AllText", canvas), opts = Go("GameObject", canvas, false);
            for (int i = 0; i < lines; i++) Add<CanvasGroup>("Text" + i, all).alpha = 0;
            foreach (string n in new[] { "CameraAdButton", "OpenAdButton", "CloseAdButton" }) Add<Image>(n, opts);
            bg = canvas.AddComponent<BgIntroduction>();
            bg.adGameObejct = opts;
        });
        return bg;
    }

    public static Color Col(string button) => GameObject.Find("Canvas/GameObject/" + button).GetComponent<Image>().color;
}

public class IntroTests : GameTest
{
    // Job 1, no save: the lines fade in one after another; the tap waits for the last one.
    [Fact]
    public void LinesFadeInTurnAndTapWaitsForTheLastWithoutSave()
    {
        BgIntroduction bg = Scn.Intro();
        Host.Run(3);
        Transform all = GameObject.Find("Canvas/AllText").transform;
        float A(int i) => all.GetChild(i).GetComponent<CanvasGroup>().alpha;
        // After 3 s the first line is partway in and the second has not started, so a tap at this
        // point loads nothing.
        Assert.InRange(A(0), 0.5f, 0.7f);
        Assert.Equal(0, A(1));
        bg.SceneSwicth();
        Host.Step();
        Assert.Equal(new[] { "Awake" }, Host.LoadedScenes);
        Host.Run(4);
        Assert.Equal(1, A(0));
        Assert.InRange(A(1), 0.4f, 0.6f);
        Assert.Equal(0, A(2));
        // By 15 s all three lines are fully shown, and the next tap loads Start within 3 s.
        Host.Run(8);
        Assert.Equal(new float[] { 1, 1, 1 }, new[] { A(0), A(1), A(2) });
        bg.SceneSwicth();
        Host.Run(3);
        Assert.Equal(new[] { "Awake", "Start" }, Host.LoadedScenes);
        NoExceptions();
    }

    // Job 1, with a save: the tap opens at once the scene the save names.
    [Theory]
    [InlineData(false, false, false, false, "Start")]
    [InlineData(true, false, false, false, "Start")]
    [InlineData(true, true, false, false, "Event")]
    [InlineData(true, false, false, true, "ExpAccount")]
    public void TapOpensTheSceneTheSaveNames(bool start, bool evt, bool battle, bool account, string scene)
    {
        Scn.Saved(s => { s.isStart = start; s.isEvent = evt; s.isBattle = battle; s.isAccoundScene = account; });
        BgIntroduction bg = Scn.Intro();
        Host.Step();
        bg.SceneSwicth();
        Host.Step();
        Assert.Equal(new[] { "Awake", scene }, Host.LoadedScenes);
        NoExceptions();
    }

    // Job 2: the options show 2 s after the fade, with a save; each switch saves at once.
    [Fact]
    public void OptionsShowAfterTheFadeAndSwitchesSaveAtOnce()
    {
        Scn.Saved(s => s.isAdClose = true);
        BgIntroduction bg = Scn.Intro(1);
        // At 4.6 s the options are still hidden; by 6.6 s they are shown.
        Host.Run(4.6f);
        Assert.False(bg.adGameObejct.activeSelf);
        Host.Run(2);
        Assert.True(bg.adGameObejct.activeSelf);
        Color red = new Color(1, 0, 0, 1), white = new Color(1, 1, 1, 1);
        // Red marks the chosen option: the save holds isAdClose true, so CloseAdButton is red.
        Assert.Equal(red, Scn.Col("CloseAdButton"));
        Assert.Equal(white, Scn.Col("CameraAdButton"));
        bg.AdClose(false);
        Assert.False(SavedFile().isAdClose);
        Assert.Equal(new[] { red, white }, new[] { Scn.Col("OpenAdButton"), Scn.Col("CloseAdButton") });
        // CamerEffectClose flips the setting: the first call turns it off and the button red, and
        // the second call below turns it back on.
        bg.CamerEffectClose();
        Assert.False(SavedFile().isPostProcessingOpen);
        Assert.Equal(red, Scn.Col("CameraAdButton"));
        bg.AdClose(true);
        bg.CamerEffectClose();
        Assert.True(SavedFile().isAdClose && SavedFile().isPostProcessingOpen);
        Assert.Equal(new[] { white, red, white }, new[] { Scn.Col("OpenAdButton"), Scn.Col("CloseAdButton"), Scn.Col("CameraAdButton") });
        NoExceptions();
    }
}
