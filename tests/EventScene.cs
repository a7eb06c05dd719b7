/*
 * Builds by hand the objects that the Event scene's AllEvent, IncreaseEffect, Shop and
 * SelectSprites expect, so tests can drive an event chain from a prepared save. It also builds the
 * ExpAccount scene's Account when that scene is loaded. Saved fills the save before OpenEvent
 * runs, and Relaunch installs the loader that reacts to ExpAccount. The protected fields are set
 * by these builders and read by the subclasses' tests.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.PostProcessing;
using UnityEngine.UI;
using static Make;

// The Event scene's objects as the scene holds them, and a minimal ExpAccount scene.
public abstract class EventTest : GameTest
{
    /// <summary>
    /// This order is also the order of ae.prefabsEvent, so prefabsEvent[i] is the prefab named
    /// Names[i], each with its Animator disabled and a Model child.
    /// </summary>
    protected static readonly string[] Names = { "MainEvent", "Shop", "Hotel", "Treasure", "Element", "Hook", "Other", "RPS", "Boss" };
    protected AllEvent ae;
    protected IncreaseEffect bar;
    protected Shop shop;
    protected SelectSprites sprites;
    protected ActiveZero zero;
    protected AudioSource music;
    protected Account account;
    protected Save S => PlayerManager.Instance.saveLoad;
    protected Text Bar(int i) => bar.increaseText[i];
    protected GameObject Story => ae.showText[0].transform.parent.gameObject;
    protected string[] Chain => Enumerable.Range(0, ae.transform.childCount).Select(i => ae.transform.GetChild(i).name).ToArray();

    /// <summary>
    /// Any other scene name builds nothing, so only ExpAccount gets objects from this loader.
    /// </summary>
    void Load(string n) { if (n == "ExpAccount") BuildAccount(); }

    protected override void Relaunch()
    {
        // The loader is set after the base call, so it is the one in place when the next scene
        // loads.
        base.Relaunch();
        Host.SceneLoader = Load;
    }

    static List<AudioClip> Sounds(int n) => Enumerable.Range(0, n).Select(_ => new AudioClip()).ToList();

    // A save with a chain under way, as an earlier session left it.
    protected void Saved(int level, int progress, int points, int[] chain, params int[] white)
    {
        Save s = S;
        s.Level = level;
        s.isFristEvent = false;
        s.isEventOK = true;
        s.progressEvent = progress;
        s.inEvent[0] = points;
        // Both arrays are copied into the save's arrays starting at index 0; entries past their
        // length keep whatever the save already held.
        chain.CopyTo(s.whichEvent, 0);
        white.CopyTo(s.whiteEvent, 0);
    }

    protected void Tap(float then = 0.1f)
    {
        Host.Tap(Vector3.zero);
        Host.Run(then);
    }

    protected void OpenEvent() => Host.OpenScene("Event", () =>
    {
        GameObject cam = new GameObject("Main Camera");
        cam.AddComponent<Camera>();
        music = cam.AddComponent<AudioSource>();
        music.Play(); // Play On Awake
        cam.AddComponent<BgAudio>();
        cam.AddComponent<PostProcessingBehaviour>();
        new GameObject("AudioManager").AddComponent<AudioManager>();
        Transform canvas = new GameObject("Canvas").transform;
        bar = Add<IncreaseEffect>("BgTop", Go("Top", canvas).transform);
        for (int i = 0; i < 10; i++)
        {
            // Text i sits in a parent named R plus i, except for i = 1, whose parent is Exp and
            // whose text is ExpText. Only indices 0, 1 and 9 get true as the third argument, and
            // every text starts at "0".
            bar.increaseText.Add(Add<Text>(i == 1 ? "ExpText" : "T", Add<Text>(i == 1 ? "Exp" : "R" + i, bar.transform, i < 2 || i == 9).transform));
            bar.increaseText[i].text = "0";
        }
        bar.rectTransform = (RectTransform)bar.transform;
        bar.audioRectTransform = (RectTransform)Go("AudioRect", canvas).transform;
        bar.eventSurplusTransform = (RectTransform)Go("SurplusRect", canvas).transform;
        ae = Add<AllEvent>("AllEvent", null);
        ae.increaseEffect = bar;
        bar.allEvent = ae;
        ae.moveAnimation = Anim(ae.gameObject, "EventMove4", "EventMove5", "EventMove6", "EventMove7", "EventMove8", "EventMove9");
        ae.eventAudioSource = music;
        ae.eventAudioClip = Sounds(6);
        ae.eventSurplusText = Add<Text>("Surplus", canvas);
        ae.audioImage = Add<Image>("Audio", canvas);
        CanvasGroup start = Add<CanvasGroup>("Start", canvas);
        start.alpha = 0;
        ae.startText = Add<Text>("StartText", start.transform);
        ae.appearText = Add<Text>("Appear", canvas, false);
        Transform story = Go("Story", canvas, false).transform;
        // showText[0] is the story line, and showText[k + 1] is the label of showButton[k], so
        // choice 2's label is showText[3].
        ae.showText.Add(Add<Text>("Text", story));
        for (int k = 0; k < 3; k++)
        {
            ae.showButton.Add(Add<Button>("Choice" + k, story, false));
            ae.showText.Add(Add<Text>("Text", ae.showButton[k].transform));
        }
        ae.triggerCanvasgroup = Add<CanvasGroup>("Trigger", canvas, false);
        ae.blackClickButton = Add<Button>("Enter", ae.triggerCanvasgroup.transform);
        ae.talentThridText = Add<Text>("Talent", ae.triggerCanvasgroup.transform, false);
        ae.blackImage = Add<Image>("BlackImage", canvas);
        ae.blackImage.enabled = false;
        Anim(ae.blackImage.gameObject, "BlackColor");
        CanvasGroup panel = Add<CanvasGroup>("Zero", canvas, false);
        panel.alpha = 0;
        zero = ae.activeZero = panel.gameObject.AddComponent<ActiveZero>();
        ae.shop = Go("Shop", canvas, false);
        shop = ae.shop.AddComponent<Shop>();
        sprites = ae.shop.AddComponent<SelectSprites>();
        Transform equip = Go("Equip", ae.shop.transform).transform, offer = Go("Offer", ae.shop.transform).transform;
        GameObject owned = Go("Owned", ae.shop.transform, false);
        shop.buyOkSkill.Add(owned);
        for (int i = 0; i < 10; i++)
        {
            // Images 0–3 go under Equip, 4–6 under Offer and 7–9 under Owned. shop and sprites
            // both list the same ten Image objects.
            Image im = Add<Image>("S" + i, i < 4 ? equip : i < 7 ? offer : owned.transform, i < 7);
            shop.skillImage.Add(im);
            sprites.skillImage.Add(im);
            // As a result, buyOkSkill holds the Owned object at index 0 and images 7, 8 and 9 at
            // indices 1 to 3.
            if (i > 6) shop.buyOkSkill.Add(im.gameObject);
        }
        shop.skillInfo = Add<Text>("Info", ae.shop.transform);
        shop.skillInfo.gameObject.AddComponent<CanvasGroup>();
        shop.buyskill = Add<Button>("Buy", ae.shop.transform, false);
        shop.BuyFullSkill = Go("Full", ae.shop.transform, false);
        shop.shopOkAudioClip = Sounds(5);
        shop.exitButton = Add<Button>("Exit", ae.shop.transform);
        shop.onceSkillImage = Add<Image>("Once", ae.shop.transform);
        foreach (string n in Names)
        {
            GameObject p = Host.Prefab(n, typeof(Animator));
            p.GetComponent<Animator>().enabled = false;
            Go("Model", p.transform);
            ae.prefabsEvent.Add(p);
        }
    });

    void BuildAccount()
    {
        account = new GameObject("Canvas").AddComponent<Account>();
        // Five result texts, a hidden Fail object and two clips make up the account screen's
        // objects.
        for (int i = 0; i < 5; i++) account.accountText.Add(Add<Text>("A" + i, account.transform));
        account.fail = Go("Fail", account.transform, false);
        account.accountAudioSource = account.gameObject.AddComponent<AudioSource>();
        account.accountAudioClip = Sounds(2);
    }
}
