/*
 * Builds the Battle scene's objects in code and sets the references between their components,
 * returning the pieces tests need in one BattleScene. It goes in order through the camera, the
 * CenGame board with its nine cells, the canvas with the boss panel and settings, the skill bar,
 * the player and cue panel, the numbers, the hints and, when asked, a 2D board. Several lists are
 * built once and shared, so the same button, image and text objects are seen by Skill,
 * SelectSprites, CueContext, SkillDescribe and Numerical.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HighlightingSystem;
using UnityEngine;
using UnityEngine.PostProcessing;
using UnityEngine.UI;
using static Make;

// The Battle scene's objects as the scene holds them (jobs.md, scene notes), wired as the
// Inspector would; the 2D board (CenGame) is added on request.
public class BattleScene
{
    public CenterGame cg;
    public Skill skill;
    public SelectSprites sprites;
    public Numerical num;
    public BattleMission mission;
    public CueContext cue;
    public BattleHint hint;
    public CenGame cen2D;
    public Transform board, canvas;
    public List<Text> costs;

    static Text Txt(string name, Transform parent, string s = "0", bool active = true)
    {
        Text t = Add<Text>(name, parent, active);
        t.text = s;
        return t;
    }

    /// <summary>
    /// Prefabs are named index then suffix, so Tiles("c", 3, true) gives 1c, 2c and 3c; only kinds
    /// built with colliders carry a BoxCollider, the one collider kind Physics.Raycast here can
    /// hit.
    /// </summary>
    static List<GameObject> Tiles(string suffix, int n, bool collider) => Enumerable.Range(1, n)
        .Select(i => collider ? Host.Prefab(i + suffix, typeof(BoxCollider), typeof(HighLightShow), typeof(Highlighter)) : Host.Prefab(i + suffix)).ToList();

    static Image Img(string name, Transform parent) => Add<Image>(name, parent);

    public static BattleScene Build(bool board2D = false)
    {
        BattleScene s = new BattleScene();
        GameObject cam = Go("Main Camera");
        cam.AddComponent<Camera>();
        cam.AddComponent<PostProcessingBehaviour>();
        cam.AddComponent<AudioSource>();
        cam.AddComponent<BgAudio>();
        cam.AddComponent<CameraScale>();

        GameObject b = Go("CenGame");
        s.board = b.transform;
        // The nine cells are named 0 to 8 in child order, which the animation list below relies on
        // through GetChild(i).
        for (int i = 0; i < 9; i++) Go(i.ToString(), b.transform);
        CenterGame cg = s.cg = b.AddComponent<CenterGame>();
        cg.prefabsCen = Tiles("c", 3, true);
        cg.prefabsRPS = Tiles("t", 3, false);
        cg.prefabsElement = Tiles("e", 4, true);
        cg.showAnimation = Anim(b, "CenOuto", "CenInto");
        cg.hitGameObjectAnimation = Enumerable.Range(0, 9).Select(i => Anim(b.transform.GetChild(i).gameObject)).ToList();
        cg.battleAudioSource = b.AddComponent<AudioSource>();
        cg.battleAudioClip = Enumerable.Range(0, 13).Select(i => new AudioClip()).ToList();

        Transform canvas = s.canvas = Go("Canvas").transform;
        Transform bossBg = Go("BossBg", canvas).transform;
        Txt("BossHp", bossBg);
        Txt("BossSkill", bossBg, "");
        Transform slots = Go("ActiveTime", bossBg).transform;
        for (int i = 0; i < 5; i++) Img(i.ToString(), slots);
        // SetImage hangs under the Set button and is what cg.setGameObject points at; the mission
        // toggles, the audio toggle and the Back and Surrender buttons all sit inside it.
        Transform setImage = Go("SetImage", Add<Button>("Set", bossBg).transform).transform;
        cg.setGameObject = setImage.gameObject;
        Transform missionT = Go("Mission", setImage).transform;
        foreach (string n in new[] { "MissionOneToggle", "MissionSecondToggle" })
        {
            Toggle t = Add<Toggle>(n, missionT);
            Go("Mark", t.transform);
            Txt("Text", t.transform, "");
        }
        Txt("MissionText", setImage, "");
        cg.audioToggle = Add<Toggle>("Audio", setImage);
        Transform buttons = Go("Buttons", setImage).transform;
        Add<Button>("Back", buttons);
        Add<Button>("Surrender", buttons);
        s.mission = missionT.gameObject.AddComponent<BattleMission>();
        s.mission.expText = Txt("ExpText", missionT, "");

        Transform skillT = Go("Skill", canvas).transform;
        // The button order Left, CenLeft, CenRight, Right fixes the index every list uses, and the
        // images and costs lists follow it one for one.
        List<Button> skillButtons = new[] { "Left", "CenLeft", "CenRight", "Right" }.Select(n => Add<Button>(n, skillT)).ToList();
        List<Image> images = skillButtons.Select(x => x.gameObject.AddComponent<Image>()).ToList();
        s.costs = skillButtons.Select(x => Txt("Number", x.transform)).ToList();
        // Eight buff images start hidden, each with a hidden Count text; CueContext takes the
        // first four images and Numerical the first seven texts.
        List<Image> buffs = Enumerable.Range(0, 8).Select(i => Add<Image>("Buff" + i, skillT, false)).ToList();
        List<Text> buffTexts = buffs.Select(x => Txt("Count", x.transform, "0", false)).ToList();
        s.skill = skillT.gameObject.AddComponent<Skill>();
        s.sprites = skillT.gameObject.AddComponent<SelectSprites>();
        skillT.gameObject.AddComponent<SkillDescribe>().skillNumberText = s.costs;
        s.skill.skillButton = skillButtons;
        // Skill and SelectSprites hold the same list object, not copies.
        s.skill.skillImage = s.sprites.skillImage = images;
        s.skill.allBuffImage = buffs;
        s.skill.allBuffText = buffTexts;
        s.skill.skillShowImage = Img("ShowImage", skillT);
        s.skill.skillShowAnimation = Anim(Go("SkillShow", skillT, false), "ShowSkill");

        Transform player = Go("Player", canvas).transform;
        Text hp = Txt("HpText", Go("PlayerHp", player).transform);
        Add<Button>("CueButton", player);
        CueContext cue = s.cue = Add<CueContext>("Cue", canvas, false);
        cue.gameObject.AddComponent<CanvasGroup>().alpha = 0;
        cue.skillText = Enumerable.Range(0, 16).Select(i => Txt("T" + i, cue.transform, "")).ToList();
        cue.buffImage = buffs.Take(4).ToList();
        cue.skillButton = skillButtons;
        cue.selectSprites = s.sprites;
        cue.centerGame = cg;
        s.skill.cueContext = cue;

        Numerical num = s.num = Add<Numerical>("Numerical", player);
        // Index 0 is the player's HpText made above, followed by N1 to N4, which gives five texts
        // to match the five sliders.
        num.numerText = new[] { hp }.Concat(Enumerable.Range(1, 4).Select(i => Txt("N" + i, num.transform))).ToList();
        num.numerSlider = Enumerable.Range(0, 5).Select(i => Add<Slider>("S" + i, num.transform)).ToList();
        num.addsKillText = buffTexts.Take(7).ToList();
        num.numericalParticle = Enumerable.Range(0, 4).Select(i => Go("P" + i, num.transform, false)).ToList();
        num.bleedDecreaseImage = Img("Bleed", canvas);
        num.bleedEffectImage = Img("BleedEffect", canvas);
        // Each bleed image gets a material with no shader, so GetFloat and SetFloat have a store
        // to use.
        num.bleedDecreaseImage.material = new Material(null);
        num.bleedEffectImage.material = new Material(null);
        num.battleMission = s.mission;

        Anim(Go("BlackImage", canvas), "BlackColor");
        // The hint panel starts hidden at alpha 0, with four hidden child panels.
        GameObject gameHint = Go("GameHint", canvas, false);
        cg.hintCanvasGroup = gameHint.AddComponent<CanvasGroup>();
        cg.hintCanvasGroup.alpha = 0;
        s.hint = gameHint.AddComponent<BattleHint>();
        for (int i = 0; i < 4; i++) Go("Panel" + i, gameHint.transform, false);
        cg.hintTextCanvasGroup = Txt("HintText", canvas, "").gameObject.AddComponent<CanvasGroup>();
        cg.hintButton = Add<Button>("HintButton", canvas);
        // The speed button starts hidden, and its label is a child named Text.
        cg.SpeedButton = Add<Button>("SpeedButton", canvas, false);
        Txt("Text", cg.SpeedButton.transform, "一倍\n速度");

        if (board2D)
        {
            CenGame c2 = s.cen2D = Add<CenGame>("Board2D", canvas);
            // There are fifteen sprites: 1c, 2c and 3c, then each digit of 123 paired with each
            // digit of 1234 in order (11, 12, 13, 14, 21 and so on to 34).
            c2.prsSprites = new[] { "1c", "2c", "3c" }.Concat(from t in "123" from e in "1234" select "" + t + e)
                .Select(n => new Sprite { name = n }).ToList();
            // The nine buttons are B0 to B8; buttonAdd[i] and imageSource[i] belong to the same
            // button, and each button holds hidden BossImage and PlayerImage children.
            for (int i = 0; i < 9; i++)
            {
                Button x = Add<Button>("B" + i, c2.transform);
                c2.buttonAdd.Add(x);
                c2.imageSource.Add(x.gameObject.AddComponent<Image>());
                Add<Image>("BossImage", x.transform, false);
                Add<Image>("PlayerImage", x.transform, false);
            }
        }
        return s;
    }
}
