/*
 * Checks shared game services one at a time: the anti-cheat counters over a saved file, the object
 * pool's recycle and hand-back by name, the audio manager across scene loads, the role panel, and
 * the camera, fade, highlight and click-blocking components built into a scene. Each test sets up
 * its own save or scene and ends with NoExceptions.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using HighlightingSystem;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Make;

public class CommonTests : GameTest
{
    [Fact]
    public void AntiCheatCountsTrueFlagsAndSumsNumbersAndStoresBoth()
    {
        Scn.Saved(s => { s.isStart = s.isBattle = s.isReward[1] = s.talentSkill[3] = true; s.Talent = 40; s.inEvent[0] = 5; });
        AntiCheat ac = new AntiCheat();
        ac.SaveBoolProperty();
        ac.SaveIntProperty();
        // Four flags are set true above, hence 4; 197 includes Talent 40 and inEvent[0] 5, and the
        // rest comes from the integers a new Save starts with.
        Assert.Equal((4, 197), (ac.GetBoolProperty(), ac.GetIntProperty()));
        Assert.True(ObscuredPrefs.HasKey("SaveBool") && ObscuredPrefs.HasKey("SaveInt"));
        NoExceptions();
    }

    [Fact]
    public void ObjectPoolKeepsRecycledObjectsByNameAndHandsThemBack()
    {
        ObjectPool pool = ObjectPool.Instance;
        GameObject tile = Go("PoolTile");
        BoxCollider col = tile.AddComponent<BoxCollider>();
        col.enabled = false;
        // Recycling deactivates the object and moves it under an object named Pool. GetObj hands
        // back that same instance, active again and with its collider re-enabled, even though col
        // was disabled before.
        pool.RecycleObj(tile);
        Assert.False(tile.activeSelf);
        Assert.Equal("Pool", tile.transform.parent.name);
        Assert.Same(tile, pool.GetObj("PoolTile"));
        Assert.True(tile.activeSelf && col.enabled);
        // The one pooled object is already handed out, so a second request for that name gets
        // null, as does a name that was never pooled.
        Assert.Null(pool.GetObj("PoolTile"));
        Assert.Null(pool.GetObj("Missing"));
        pool.RecycleObj(tile);
        pool.RemovePoolInstance();
        Assert.Null(pool.GetObj("PoolTile"));
        NoExceptions();
    }

    // A scene load takes the pool's parent and its pooled objects: none is handed back after it.
    [Fact]
    public void ObjectPoolHandsBackNothingThatASceneLoadTook()
    {
        ObjectPool.Instance.RecycleObj(Go("PoolTile"));
        Host.OpenScene("Battle", () => { });
        Assert.Null(ObjectPool.Instance.GetObj("PoolTile"));
        NoExceptions();
    }

    // Job 16: the manager that a scene without one (Battle) creates is kept, and switches the
    // music of the next scene's camera.
    [Fact]
    public void MusicSwitchReachesTheCameraOfTheNextScene()
    {
        AudioSource music = null;
        // Each call opens Battle with a fresh camera whose music is playing, so music ends up
        // pointing at the latest scene's source.
        void Battle() => Host.OpenScene("Battle", () => { GameObject cam = Go("Main Camera"); music = cam.AddComponent<AudioSource>(); cam.AddComponent<BgAudio>(); music.Play(); });
        Battle();
        Host.Step();
        AudioManager.Instance.AudioPlay(true);
        Battle();
        Host.Step();
        // Switching off after the second load must stop the second camera's music and write
        // isAudioOpen false to the saved file.
        AudioManager.Instance.AudioPlay(false);
        Assert.False(music.isPlaying);
        Assert.False(SavedFile().isAudioOpen);
        NoExceptions();
    }

    [Fact]
    public void RolePanelShowsTheSaveAndStartLevelOpensBattle()
    {
        Scn.Saved(s => { s.PlayerHp = 12; s.Exp = 30; s.Level = 4; });
        Role role = null;
        Host.OpenScene("Event", () =>
        {
            role = Go("Role").AddComponent<Role>();
            role.elementText = new[] { Go("Hp").AddComponent<Text>(), Go("Exp").AddComponent<Text>() };
            role.levelText = Go("Level").AddComponent<Text>();
        });
        Host.Step();
        Assert.Equal(("12", "30", "第4关卡"), (role.elementText[0].text, role.elementText[1].text, role.levelText.text));
        role.StartLevel();
        Host.Step();
        Assert.Equal(new[] { "Event", "Battle" }, Host.LoadedScenes);
        NoExceptions();
    }

    [Fact]
    public void CameraFadeHighlightAndRpsBlock()
    {
        Screen.height = 2400;
        Camera cam = null;
        SceneFadeInOut fade = null;
        HighLightShow hs = null;
        PreventClick pc = null;
        Host.OpenScene("Event", () =>
        {
            GameObject c = Go("Main Camera");
            cam = c.AddComponent<Camera>();
            c.AddComponent<CameraScale>();
            fade = c.AddComponent<SceneFadeInOut>();
            fade.ma = new Material(Shader.Find("MyShader/BlackScreen"));
            fade.ma.SetFloat("_Radius", 1.5f);
            GameObject slot = Go("3");
            pc = slot.AddComponent<PreventClick>();
            Go("2", slot.transform);
            GameObject ele = Go("3", slot.transform);
            ele.AddComponent<BoxCollider>();
            ele.AddComponent<Highlighter>();
            hs = ele.AddComponent<HighLightShow>();
        });
        Host.Step();
        // With Screen.height at 2400, the field of view must be 75, compared to three decimal
        // places.
        Assert.Equal(75, cam.fieldOfView, 3);
        fade.StartCoroutine(fade.ChangeEffect());
        // The radius starts at 1.5. After 1 s it is within 0.3..0.7 with rendering off, and after
        // 3 more seconds it is above 1.5 again with rendering on.
        Host.Run(1);
        Assert.False(fade.isRender);
        Assert.InRange(fade.ma.GetFloat("_Radius"), 0.3f, 0.7f);
        Host.Run(3);
        Assert.True(fade.isRender);
        Assert.True(fade.ma.GetFloat("_Radius") > 1.5f);
        Highlighter h = hs.GetComponent<Highlighter>();
        hs.HightLight();
        Assert.True(h.isOn);
        Assert.Equal(Color.blue, h.color);
        Host.Run(1);
        Assert.False(h.isOn);
        // The PreventClick sits on the slot named 3 and disables the collider of that slot's child
        // also named 3.
        pc.ClickRpsSuccess();
        Assert.False(hs.GetComponent<BoxCollider>().enabled);
        NoExceptions();
    }
}
