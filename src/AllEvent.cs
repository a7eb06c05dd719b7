/*
 * Runs a level's event stage. It builds or restores a chain of event objects spaced 6 units apart,
 * fades in an intro text typed one character per physics step, and then walks the player through
 * the chain one slot at a time until a final fade loads the Battle scene. Start picks a fresh
 * chain (EventProportion, then InstanceEvent once the intro fades) or a saved one (InstanceSave).
 * Each slot goes TriggerEvent → EventClick → SelectStory, and the player's click or choice leads
 * to SaveProgress, StepDecrease and NextEvent, which slides the chain forward and triggers the
 * next index. Flags read in Update and LateUpdate hand control between these coroutines, and the
 * save in PlayerManager is written as the stage goes so a restart can resume.
 */
using System;
using System.Collections.Generic;
using System.Text;
using LitJson;
using UnityEngine;
using UnityEngine.PostProcessing;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;
public class AllEvent : MonoBehaviour
{
    /// <summary>
    /// Indexed by the codes SaveProgress(List) writes and InstanceSave reads: 0 MainEvent, 1 Shop,
    /// 2 Hotel, 3 Treasure, 4 Element, 5 Hook, 6 Other, 7 RPS, 8 Boss. The list order must match
    /// those prefab names, or a restored chain comes back with different events.
    /// </summary>
    public List<GameObject> prefabsEvent = new List<GameObject>();

    /// <summary>
    /// Pool of prefabsEvent indices for ordinary slots, set by EventProportion. Repeats act as
    /// weights, so { 3, 3, 6, 6, 6 } draws 3 two times in five and 6 three times in five.
    /// </summary>
    public int[] randomEvent;

    public Text startText;

    public CanvasGroup startCanvasgroup;

    public bool isCanvasGroup = true;

    /// <summary>
    /// Full intro text. FixedUpdate types it into startText through totalSb, with updateTotal as
    /// the next character index.
    /// </summary>
    public string totalStr = string.Empty;

    public StringBuilder totalSb = new StringBuilder();

    public List<Text> showText = new List<Text>();

    public List<Button> showButton = new List<Button>();

    /// <summary>
    /// Start fills it with 8 builders. SelectStory reads entry 0 as the main text and entry 1 as a
    /// marker ("0", "2" or "3"). The even entries 2, 4 and 6 are choice labels, and the odd entry
    /// after each (3, 5, 7) holds that choice's result.
    /// </summary>
    public List<StringBuilder> storyStringBuilder = new List<StringBuilder>(8);

    public CanvasGroup triggerCanvasgroup;

    /// <summary>
    /// While false, the next finished story calls increaseEffect.IncreaseShow once and sets it back
    /// to true.
    /// </summary>
    public bool isReward = true;

    /// <summary>
    /// Chain slots holding white events, sorted ascending. Its length (2 or 3) comes from
    /// EventLevel, and InstanceEvent depends on the ascending order.
    /// </summary>
    public int[] randomTemp;

    /// <summary>
    /// Switches SelectFinEvent to shop handling: choice 1 opens the shop and any other choice
    /// leaves it.
    /// </summary>
    public bool isShop;

    /// <summary>
    /// Two story openers per background, set by EventProportion; static, so one copy is shared.
    /// </summary>
    public static string[] startStory;

    /// <summary>
    /// Set to false to fade out the intro panel; Update sets it back to true once alpha drops below
    /// 0.1.
    /// </summary>
    private bool isHidder = true;

    /// <summary>
    /// False while a finished story waits for the click that closes it and moves on.
    /// </summary>
    private bool isFinEvent = true;

    /// <summary>
    /// InstanceEvent sets it false so the next Update starts EventMove; EventMove resets it at
    /// once, so it starts only once.
    /// </summary>
    private bool isStart = true;

    /// <summary>
    /// False while LateUpdate slides the chain toward the current slot.
    /// </summary>
    private bool isNextEvent = true;

    public IncreaseEffect increaseEffect;

    private bool isAudioPlay = false;

    /// <summary>
    /// Chain length including the final boss slot, set by EventLevel from the level number.
    /// </summary>
    public int numberEvent;

    public GameObject shop;

    public ActiveZero activeZero;

    public Image audioImage;

    /// <summary>
    /// Blocks the click handlers in Update. It is set while the zero-points panel is up or a step
    /// is already under way, and NextEvent clears it.
    /// </summary>
    public bool isFinClick;

    public Animation moveAnimation;

    /// <summary>
    /// Index of the current slot. It is also the child index under this transform and the target z
    /// divided by 6 in LateUpdate.
    /// </summary>
    public int timeEvent;

    private EventMain eventMain;

    public Image blackImage;

    public Text eventSurplusText;

    /// <summary>
    /// True when the intro panel may type or fade. FixedUpdate holds it false while characters are
    /// still being appended.
    /// </summary>
    private bool canTween;

    /// <summary>
    /// Set while the one-time tutorial text is shown; the next click clears it and starts typing
    /// the intro.
    /// </summary>
    private bool isFristEvent;

    public Text appearText;

    public AudioSource eventAudioSource;

    public List<AudioClip> eventAudioClip;

    /// <summary>
    /// Index into totalStr of the next character to append.
    /// </summary>
    private int updateTotal;

    /// <summary>
    /// Lets FixedUpdate append characters; Update raises it whenever startText is shorter than
    /// totalStr.
    /// </summary>
    private bool isOpenUpdate;

    public Text talentThridText;

    [Range(0, 30)]
    public int speed;

    public Button blackClickButton;

    void Start()
    {
        // Eight builders, covering indices 0 to 7, which SelectStory and SelectFinEvent read.
        for (int i = 0; i < 8; i++)
        {
            storyStringBuilder.Add(new StringBuilder());
        }
        // Marks the save as inside an event stage and writes it before anything else runs.
        PlayerManager.Instance.saveLoad.isEvent = true;
        PlayerManager.Instance.SaveByJson();
        if (!PlayerManager.Instance.saveLoad.isPostProcessingOpen)
        {
            GameObject.Find("Main Camera").GetComponent<PostProcessingBehaviour>().enabled = false;
        }
        EventMain.i = 0;
        AudioJudge();
        //世界观语言
        startStory = new string[2] { string.Empty, string.Empty };
        // EventLevel must run before either branch below, because it sets numberEvent and the size
        // of randomTemp, which the fresh build and the restore both use.
        EventLevel();
        increaseEffect.StepReward();
        // The panel fades through the CanvasGroup on startText's parent, not through the text
        // itself.
        startCanvasgroup = startText.transform.parent.GetComponent<CanvasGroup>();
        // No saved chain: Update fades the intro panel in through CanvasGroupShow while
        // isCanvasGroup is false, and EventProportion loads this background's texts and pool. The
        // chain itself is built only after the intro fades out. A saved chain is rebuilt directly
        // and skips the intro.
        if (!PlayerManager.Instance.saveLoad.isEventOK)
        {
            isCanvasGroup = false;
            EventProportion();
        }
        else
        {
            InstanceSave();
        }
    }

    void Update()
    {

        // Intro panel cycle. While startText is shorter than totalStr, typing runs. Once it is
        // complete, a click or SomeSecondNext clears isHidder, and the block below fades the panel
        // out.
        if (canTween)
        {
            if (startText.text.Length >= totalStr.Length)
            {
                //点击全显示
                if (Input.GetMouseButtonDown(0) && !isFinClick)
                {
                    isHidder = false;
                    isAudioPlay = false;
                }
                // The appearText line shows only while timeEvent is 0, after the text has finished
                // typing.
                if (timeEvent == 0 && !appearText.gameObject.activeSelf) { appearText.gameObject.SetActive(true); }
            }
            else
            {
                // Typing starts whether or not the sound is on; only the typing sound needs audio.
                isOpenUpdate = true;
                if (PlayerManager.Instance.saveLoad.isAudioOpen && !isAudioPlay)
                {
                    isAudioPlay = true;
                    eventAudioSource.PlayOneShot(eventAudioClip[0]);
                }
            }
            if (!isHidder)
            {
                // The boss music is switched in once, not restarted each frame of the fade.
                if (timeEvent + 1 == numberEvent && PlayerManager.Instance.saveLoad.isAudioOpen && eventAudioSource.clip != eventAudioClip[1])
                {
                    eventAudioSource.Pause();
                    eventAudioSource.clip = eventAudioClip[1];
                    eventAudioSource.Play();
                }
                // Alpha drops by Time.deltaTime, so a panel at 1 needs about 0.9 s to pass below
                // 0.1.
                startCanvasgroup.alpha -= Time.deltaTime;
                if (startCanvasgroup.alpha < 0.1f)
                {
                    appearText.gameObject.SetActive(false);
                    isHidder = true;
                    //重置
                    TextTweenFinish();
                    startText.text = String.Empty;
                    startCanvasgroup.gameObject.SetActive(false);
                    // When timeEvent + 1 equals numberEvent, the fade ends the stage and loads the
                    // battle; otherwise the chain is built and shown now.
                    if (timeEvent + 1 != numberEvent) { StartCoroutine(InstanceEvent()); }
                    else
                    {
                        StartCoroutine(StartLoadScene());
                    }
                }
            }
        }
        //文字结束后的点击
        if (!isFinEvent && Input.GetMouseButtonDown(0) && !isFinClick)
        {
            // Closes the story panel. isFinClick stops a second click from starting another
            // NextEvent before this one clears it.
            showText[0].transform.parent.gameObject.SetActive(false);
            isFinEvent = true;
            isFinClick = true;
            StartCoroutine(NextEvent(false));
        }
        if (!isCanvasGroup)
        {
            CanvasGroupShow(startCanvasgroup);
        }
        if (!isStart)
        {
            StartCoroutine(EventMove());
        }
        // Tutorial shown by FristGameShow: the first click replaces it with the typed intro.
        if (isFristEvent && Input.GetMouseButtonDown(0))
        {
            isFristEvent = false;
            startText.text = string.Empty;
            canTween = true;
        }
    }
    void LateUpdate()
    {
        // Slides at 5 units per second toward z = 6 × timeEvent, which offsets the children's
        // spawn spacing of 6. One step of 6 takes 1.2 s, the same wait NextEvent uses before
        // triggering. The else branch snaps off any overshoot.
        if (!isNextEvent)
        {
            if (transform.position.z < timeEvent * 6)
            {
                transform.position += new Vector3(0.0f, 0.0f, Time.deltaTime * 5);
            }
            else
            {
                transform.position = new Vector3(0.0f, 0.0f, 6 * timeEvent);
                isNextEvent = true;
            }
        }
    }
    void FixedUpdate()
    {
        if (isOpenUpdate)
        {
            // One character per fixed step, so the typing follows the physics rate, not the frame
            // rate. With a 0.02 s step, a 100-character intro takes about 2 s.
            if (startText.text.Length < totalStr.Length)
            {
                canTween = false;
                // Appends to totalSb and copies the whole builder, so startText holds the first
                // updateTotal + 1 characters.
                startText.text = totalSb.Append(totalStr[updateTotal]).ToString();
                updateTotal++;
            }
            else
            {
                canTween = true;
                isOpenUpdate = false;
            }
        }
    }

    /// <summary>
    /// Opens the slot at whichEvent. A slot listed in randomTemp is a white event and plays at
    /// once. Any other slot before the last shows the trigger panel, where the player enters or
    /// skips through EventClickEnter. The last slot goes straight to EventClick. The child looked
    /// up is timeEvent, which every caller here passes as whichEvent.
    /// </summary>
    public void TriggerEvent(int whichEvent)
    {
        // Once the zero-points panel is up, no further event opens under it.
        if (activeZero.gameObject.activeSelf) return;
        int i = 0;
        //每三关随机触发事件
        foreach (int w in randomTemp)
        {
            if (w == whichEvent)
            {
                StartCoroutine(EventEnterWhite());
                break;
            }
            i++;
        }
        //白之试炼
        if (randomTemp.Length == i)
        {
            if (whichEvent < numberEvent - 1)
            {
                triggerCanvasgroup.gameObject.SetActive(true);
                triggerCanvasgroup.alpha = 1;
                // With player 3 and talentSkill[2], Random.Range(0, 2) returns 0 or 1, so
                // talentThridText appears for about half of the hidden Element slots.
                if(PlayerManager.Instance.saveLoad.playerNumber == 3 && PlayerManager.Instance.saveLoad.talentSkill[2])
                {
                   
                    talentThridText.gameObject.SetActive(false);
                    int ran = UnityEngine.Random.Range(0, 2);
                    if(ran == 1 && transform.GetChild(timeEvent).name == "Element(Clone)")
                    {
                        talentThridText.gameObject.SetActive(true);
                    }

                }
            }
            else
            {
                // The last slot has no trigger panel and opens directly.
                EventClick(transform.GetChild(timeEvent).name);
            }

        }
    }

    /// <summary>
    /// Handles the answer from the trigger panel. Entering disables blackClickButton until
    /// EventEnterBlack finishes, so a second press cannot start another entry. Skipping still
    /// counts the slot: progress is saved with an increment, an action point is spent, and
    /// timeEvent advances before NextEvent so the chain slides past it.
    /// </summary>
    public void EventClickEnter(bool isEnter)
    {
        if (isEnter)
        {
            blackClickButton.interactable = false;
            if (PlayerManager.Instance.saveLoad.isAudioOpen)
            {
                eventAudioSource.PlayOneShot(eventAudioClip[4], 1f);
            }
            StartCoroutine(EventEnterBlack());

        }
        else
        {
            if (PlayerManager.Instance.saveLoad.isAudioOpen)
            {
                eventAudioSource.PlayOneShot(eventAudioClip[5], 1f);
            }
            SaveProgress(true);
            StepDecrease();
            triggerCanvasgroup.alpha = 0;
            timeEvent++;
            StartCoroutine(NextEvent(false));
            triggerCanvasgroup.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Enables the slot's Animator and opens the event 2 s later (1.2 s, a sound, then 0.8 s).
    /// </summary>
    IEnumerator EventEnterWhite()
    {
        transform.GetChild(timeEvent).GetComponent<Animator>().enabled = true;
        yield return new WaitForSeconds(1.2f);
        if (PlayerManager.Instance.saveLoad.isAudioOpen)
        {
            eventAudioSource.PlayOneShot(eventAudioClip[2]);
        }
        yield return new WaitForSeconds(0.8f);
        EventClick(transform.GetChild(timeEvent).name);
    }   
    /// <summary>
    /// Same timing as EventEnterWhite, but it hides the trigger panel by alpha first. After the
    /// event opens, it deactivates the panel and re-enables blackClickButton.
    /// </summary>
    IEnumerator EventEnterBlack()
    {
        triggerCanvasgroup.alpha = 0;
        transform.GetChild(timeEvent).GetComponent<Animator>().enabled = true;
 
        yield return new WaitForSeconds(1.2f);
        if (PlayerManager.Instance.saveLoad.isAudioOpen)
        {
            eventAudioSource.PlayOneShot(eventAudioClip[2]);
        }
        yield return new WaitForSeconds(0.8f);
        EventClick(transform.GetChild(timeEvent).name);
        triggerCanvasgroup.gameObject.SetActive(false);
        blackClickButton.interactable = true;
    }
    /// <summary>
    /// Shows the current event's story from storyStringBuilder. Marker "0" means no choice: the
    /// story ends here, so the reward, progress save and action point are applied at once, and
    /// isFinEvent lets the next click move on. Markers "2" and "3" show two or three choice buttons
    /// and leave that work to SelectFinEvent. Any other marker only sets the main text.
    /// </summary>
    public void SelectStory()
    {
        showText[0].text = storyStringBuilder[0].ToString();
        if (storyStringBuilder[1].ToString() == "0")
        {
            isFinEvent = false;
            if (!isReward)
            {
                increaseEffect.IncreaseShow(0);
                isReward = true;
            }
            SaveProgress(true);
            StepDecrease();
        }
        //选择事件
        else if (storyStringBuilder[1].ToString() == "2")
        {
            showButton[0].gameObject.SetActive(true);
            showButton[1].gameObject.SetActive(true);
            showText[1].text = storyStringBuilder[2].ToString();
            showText[2].text = storyStringBuilder[4].ToString();
        }
        else if (storyStringBuilder[1].ToString() == "3")
        {
            showButton[0].gameObject.SetActive(true);
            showButton[1].gameObject.SetActive(true);
            showButton[2].gameObject.SetActive(true);
            showText[1].text = storyStringBuilder[2].ToString();
            showText[2].text = storyStringBuilder[4].ToString();
            showText[3].text = storyStringBuilder[6].ToString();
        }
    }
    //选择事件的选择后触发
    public void SelectFinEvent(int i)
    {
        // Choice i (1 to 3) shows storyStringBuilder[2 * i + 1], the entry after its label. For
        // example, choice 2 shows entry 5 under label 4 and passes reward index 1. In a shop,
        // choice 1 opens it and any other choice leaves. Either way progress and an action point
        // are spent here, and the shop path continues through ShopOpenOrClose instead of a click.
        if (!isShop)
        {
            showText[0].text = storyStringBuilder[2 * i + 1].ToString();
            showText[1].transform.parent.gameObject.SetActive(false);
            showText[2].transform.parent.gameObject.SetActive(false);
            showText[3].transform.parent.gameObject.SetActive(false);
            isFinEvent = false;
            if (!isReward)
            {
                increaseEffect.IncreaseShow(i - 1);
                isReward = true;
            }
            SaveProgress(true);
            StepDecrease();
        }
        else
        {
            if (i == 1)
            {
                StartCoroutine(ShopOpenOrClose(true));
                if (PlayerManager.Instance.saveLoad.isAudioOpen)
                {
                    eventAudioSource.PlayOneShot(eventAudioClip[3], 1f);
                }
            }
            else
            {
                if (PlayerManager.Instance.saveLoad.isAudioOpen)
                {
                    eventAudioSource.PlayOneShot(eventAudioClip[5], 1f);
                }
                StartCoroutine(NextEvent(false));
                showText[0].transform.parent.gameObject.SetActive(false);
            }
            SaveProgress(true);
            StepDecrease();
            showButton[0].gameObject.SetActive(false);
            showButton[1].gameObject.SetActive(false);
            // Cleared so the next event's choices go through the story branch.
            isShop = false;
        }
    }

    /// <summary>
    /// Advances to the slot at timeEvent. The remaining counter drops by one unless isFrist is set,
    /// which EventMove does for the first slot. Past index 0, it saves without a progress
    /// increment, starts the LateUpdate slide and waits 1.2 s, the time the 6-unit slide takes at 5
    /// per second, before triggering.
    /// </summary>
    IEnumerator NextEvent(bool isFrist)
    {

        // Clears the click lock so the next story can be closed.
        isFinClick = false;
        if (!isFrist)
        {
            // The counter text is parsed back, so it must always hold an integer.
            eventSurplusText.text = (int.Parse(eventSurplusText.text) - 1).ToString();
        }
        if (timeEvent != 0)
        {
            SaveProgress(false);
            isNextEvent = false;
            yield return new WaitForSeconds(1.2f);
        }
        TriggerEvent(timeEvent);
    }
    /// <summary>
    /// Fades back to the chain. The skill data save runs at once, before the fade ends.
    /// </summary>
    public void ShopClickClose()
    {
        StartCoroutine(ShopOpenOrClose(false));
        shop.GetComponent<Shop>().SaveSkillData();

    }
    /// <summary>
    /// Plays BlackColor on the black image, waits the clip's length, then swaps the shop in or out
    /// under it. Closing also hides the story panel and calls NextEvent, which is how the shop
    /// event ends.
    /// </summary>
    IEnumerator ShopOpenOrClose(bool isShopOpen)
    {
        Animation blackAnimation = GameObject.Find("Canvas/BlackImage").GetComponent<Animation>();
        blackImage.GetComponent<Image>().enabled = true;
        blackAnimation.Play("BlackColor");
        yield return new WaitForSeconds(blackAnimation.GetClip("BlackColor").length);
        if (isShopOpen)
        {
            blackImage.GetComponent<Image>().enabled = false;
            shop.SetActive(true);
        }
        else
        {
            shop.SetActive(false);
            showText[0].transform.parent.gameObject.SetActive(false);
            blackImage.GetComponent<Image>().enabled = false;
            StartCoroutine(NextEvent(false));
        }

    }
    /// <summary>
    /// Sets the sound icon to match the saved audio flag.
    /// </summary>
    public void AudioJudge()
    {
        if (!PlayerManager.Instance.saveLoad.isAudioOpen)
        {
            audioImage.sprite = Resources.Load<Sprite>("Ui/music_off");
        }
        else
        {
            audioImage.sprite = Resources.Load<Sprite>("Ui/music_on");
        }
    }
    /// <summary>
    /// Toggle: sets the icon opposite to the current saved flag and passes the new state to
    /// AudioManager; the flag itself is not written here.
    /// </summary>
    public void AudioPlay()
    {
        if (!PlayerManager.Instance.saveLoad.isAudioOpen)
        {
            audioImage.sprite = Resources.Load<Sprite>("Ui/music_on");
            AudioManager.Instance.AudioPlay(true);
        }
        else
        {
            audioImage.sprite = Resources.Load<Sprite>("Ui/music_off");
            AudioManager.Instance.AudioPlay(false);
        }
    }
    /// <summary>
    /// Spends one action point. The bar text at index 0 holds the live value, which is copied to
    /// inEvent[0] and saved. Reaching 0 opens the zero-points panel and locks clicks, except when
    /// the counter shows 1. For example, 1 point with 3 events left becomes 0 and the panel opens.
    /// </summary>
    public void StepDecrease()
    {
        int actionPoints = int.Parse(increaseEffect.increaseText[0].text) - 1;
        increaseEffect.increaseText[0].text = actionPoints.ToString();
        PlayerManager.Instance.saveLoad.inEvent[0] = actionPoints;
        PlayerManager.Instance.SaveByJson();
        if (actionPoints < 1 && int.Parse(eventSurplusText.text) != 1)
        {

            activeZero.gameObject.SetActive(true);
            activeZero.isShowText = false;
            isFinClick = true;

        }
    }
    /// <summary>
    /// Fades in by Time.deltaTime per call. Above 0.9 it snaps to 1 and starts the text once, since
    /// setting isCanvasGroup stops the calls from Update.
    /// </summary>
    public void CanvasGroupShow(CanvasGroup canvasGroup)
    {
        canvasGroup.alpha += Time.deltaTime;
        if (canvasGroup.alpha > 0.9)
        {
            canvasGroup.alpha = 1;

            BeginTextShow();
            isCanvasGroup = true;
        }
    }
    /// <summary>
    /// Runs after the fade-in and starts typing totalStr. On the first event stage ever, it shows
    /// the tutorial instead, clearing and saving the first-time flag so the tutorial appears once.
    /// </summary>
    public void BeginTextShow()
    {

        if (!PlayerManager.Instance.saveLoad.isFristEvent)
        {
            startText.text = string.Empty;
            canTween = true;
        }
        else
        {
            isFristEvent = true;
            PlayerManager.Instance.saveLoad.isFristEvent = false;
            PlayerManager.Instance.SaveByJson();
            FristGameShow();
        }

    }
    /// <summary>
    /// Resets the typing state for the next text. Update clears startText right after this, so the
    /// full text set here does not stay on screen.
    /// </summary>
    private void TextTweenFinish()
    {
        canTween = false;
        startText.text = totalStr;
        totalSb.Remove(0, totalSb.Length);
        totalStr = string.Empty;
        updateTotal = 0;
    }
    /// <summary>
    /// Loads the intro text, prefab pool, type list and story openers for the level's background,
    /// read from bgEvent at Level - 1. Backgrounds 2–4 and 8–10 share one set. Pool numbers are
    /// prefabsEvent codes; background 6 draws only code 7. A background outside 1–18 leaves every
    /// field unchanged.
    /// </summary>
    public void EventProportion()
    {
        switch (PlayerManager.Instance.saveLoad.bgEvent[PlayerManager.Instance.saveLoad.Level - 1])
        {
            case 1:
                totalStr = "起始之地\n\n这段试炼的开始\n每个人都携带着一份信念\n愿不久的将来\n这份信念将会依靠自己双手成为现实";
                randomEvent = new int[5] { 3, 3, 6, 6, 6 };
                appearText.text = "本关概率出现事件类型：宝箱,支线";
                startStory[0] = "在繁华的大街上，";
                startStory[1] = "在幽静的小巷里，";
                break;
            case 2:
            case 3:
            case 4:
                totalStr = "放松自我\n\n也许是不习惯吧，在经历首次试炼后\n你身心疲惫的来到了一个老旧的村庄\n此时此刻的你只希望能\n找到一个休息的地方补个觉";
                randomEvent = new int[4] { 2, 3, 5, 6 };
                appearText.text = "本关概率出现事件类型：旅店,宝箱,陷阱,支线";
                startStory[0] = "在老村庄的小巷里，";
                startStory[1] = "在老村庄的旅店里，";
                break;
            case 5:
                totalStr = "出门靠朋友\n\n前方的村庄闪耀着五颜六色\n一位老伯伯走到你的面前说到\n欢迎来到元素之村,进来坐坐吧";
                randomEvent = new int[6] { 2, 4, 4, 4, 5, 6 };
                appearText.text = "本关概率出现事件类型：旅店,元素,陷阱,支线";
                startStory[0] = "在元素村的元素坛周围，";
                startStory[1] = "在元素村的元素之殿里，";
                break;
            case 6:
                totalStr = "人生需运气\n\n咦！前面视乎在举办着什么活动\n打听一番后\n才知道是石头剪刀布比赛\n是时候体现运气的时候了,上吧！\n(注：相同算失败)";
                randomEvent = new int[1] { 7 };
                appearText.text = "本关全出现事件类型：RPS";
                startStory[0] = "在比赛的场地上，";
                startStory[1] = "在比赛的场地上，";
                break;
            case 7:
                totalStr = "直面困境\n\n天色渐渐地暗淡下来\n幸好你找到了一个(强盗)部落\n但是经过你身旁的人都看似凶神恶煞\n你心中默念着，希望都是友善的人";
                randomEvent = new int[6] { 2, 3, 3, 5, 5, 6 };
                appearText.text = "本关概率出现事件类型：旅店,宝箱,陷阱,支线";
                startStory[0] = "在部落的某个拐角处，";
                startStory[1] = "在部落的储存仓附近，";
                break;
            case 8:
            case 9:
            case 10:
                totalStr = "迷茫的人生\n\n经过了上一次的试炼\n你一直在外面徘徊者\n一直在想着终点何时能到来,愿望何时能变为现实";
                randomEvent = new int[5] { 2, 3, 4, 5, 6 };
                appearText.text = "本关概率出现事件类型：旅店,宝箱,元素,陷阱,支线";
                startStory[0] = "在郊外的小溪旁，";
                startStory[1] = "在郊外的草丛里，";
                break;
            case 11:
                totalStr = "天掉馅饼\n\n战斗过后,Boss留下了一张藏宝图\n人生大起大落,总有好运的时候\n看着藏宝图上终点巨大宝箱的图案\n莫名的笑了起来";
                randomEvent = new int[7] { 3, 3, 3, 5, 5, 5, 6 };
                appearText.text = "本关概率出现事件类型:宝箱,陷阱,支线";
                startStory[0] = "根据藏宝图的提示，";
                startStory[1] = "在藏宝图的行径中，";
                break;
            case 12:
                totalStr = "求生欲望\n\n啊~啊~啊~只见地面在破裂\n咚的一声,你掉入了地下\n或许是上一场激烈的试炼让地面松弛了\n我要尽快逃出去,说不准会被困在里面";
                randomEvent = new int[6] { 3, 4, 5, 5, 5, 6 };
                appearText.text = "本关概率出现事件类型：宝箱,元素,陷阱,支线";
                startStory[0] = "在地下的某个拐角处，";
                startStory[1] = "在地下的某个洞窟里，";
                break;
            case 13:
                totalStr = "充实自我\n\n出现在我的面前,是一个漆黑的洞穴\n我在犹豫着是否进入\n人生本是一场冒险,不要碌碌而为一辈子\n于是你点了火把走进了洞穴";
                randomEvent = new int[5] { 2, 3, 4, 5, 6 };
                appearText.text = "本关概率出现事件类型：旅店,宝箱,元素,陷阱,支线";
                startStory[0] = "在洞穴的某个洞窟里，";
                startStory[1] = "在通往出口的路途中，";
                break;
            case 14:
                totalStr = "享受自我\n\n望着一望无际的大海\n下一趟的旅程将在海的另一边\n买好票,上了船,享受海景啦";
                randomEvent = new int[5] { 2, 3, 4, 5, 6 };
                appearText.text = "本关概率出现事件类型：旅店,宝箱,元素,陷阱,支线";
                startStory[0] = "在轮船的走廊上，";
                startStory[1] = "在轮船的船头上，";
                break;
            case 15:
                totalStr = "知人不知面\n\n望着一望无际的大海\n你看到一艘轮船\n船长愿意免费搭你一程,你开心地上了船\n殊不知,你竟上了一艘海盗船";
                randomEvent = new int[7] { 2, 3, 3, 5, 5, 5, 6 };
                appearText.text = "本关概率出现事件类型：旅店,宝箱,陷阱,支线";
                startStory[0] = "在海盗船上的藏宝房外，";
                startStory[1] = "在海盗船上的休息室里，";
                break;
            case 16:
                totalStr = "依靠自我\n\n视野周旋河面四周\n始终看不到船的踪影\n出门在外,最终还是要靠自己的双腿\n只好走那条通天大桥了";
                randomEvent = new int[3] { 3, 4, 5 };
                appearText.text = "本关概率出现事件类型：宝箱,元素,陷阱";
                startStory[0] = "在桥上的某个桥段上，";
                startStory[1] = "在走向桥尾端的路上，";
                break;
            case 17:
                totalStr = "认知自我\n\n经过上一次的战斗\n你清楚的认识到自己的不足\n席地而坐,开始修炼\n为了迎接下一次战斗";
                randomEvent = new int[5] { 3, 4, 4, 4, 6 };
                appearText.text = "本关概率出现事件类型：宝箱,元素,支线";
                startStory[0] = "在修炼的时候，";
                startStory[1] = "你倚在树干上休息时，";
                break;
            case 18:
                totalStr = "爬上山顶\n一段试炼的开始\n终会迎来试炼的结束\n是否成功,在此一搏\n你相信着自己会获得最终胜利";
                randomEvent = new int[5] { 2, 3, 4, 5, 6 };
                appearText.text = "本关概率出现事件类型：旅店,宝箱,元素,陷阱,支线";
                startStory[0] = "在走向成功的道路上，";
                startStory[1] = "在走上顶峰的道路上，";
                break;
        }

    }
    /// <summary>
    /// Maps Level to chain length and white-slot count: 1→4, 2→5, 3→6, 4–5→7, 6–7→8, 8→9, with 2
    /// white slots up to level 3 and 3 after. The counter shows events left; for example, Level 4
    /// with progressEvent 2 shows 5. Any other level leaves numberEvent and randomTemp as they
    /// were.
    /// </summary>
    public void EventLevel()
    {
        switch (PlayerManager.Instance.saveLoad.Level)
        {
            case 1:
                numberEvent = 4;
                randomTemp = new int[2];
                eventSurplusText.text = (numberEvent - PlayerManager.Instance.saveLoad.progressEvent).ToString();
                break;
            case 2:
                numberEvent = 5;
                randomTemp = new int[2];
                eventSurplusText.text = (numberEvent - PlayerManager.Instance.saveLoad.progressEvent).ToString();
                break;
            case 3:
                numberEvent = 6;
                randomTemp = new int[2];
                eventSurplusText.text = (numberEvent - PlayerManager.Instance.saveLoad.progressEvent).ToString();
                break;
            case 4:
            case 5:
                numberEvent = 7;
                randomTemp = new int[3];
                eventSurplusText.text = (numberEvent - PlayerManager.Instance.saveLoad.progressEvent).ToString();
                break;
            case 6:
            case 7:
                numberEvent = 8;
                randomTemp = new int[3];
                eventSurplusText.text = (numberEvent - PlayerManager.Instance.saveLoad.progressEvent).ToString();
                break;
            case 8:
                numberEvent = 9;
                randomTemp = new int[3];
                eventSurplusText.text = (numberEvent - PlayerManager.Instance.saveLoad.progressEvent).ToString();
                break;
        }
    }

    //本质是一样的，只是需要文本事件单独用一个
    public void EventClick(string eventName)
    {
        // Moves timeEvent past the opened slot first, so NextEvent later triggers the following
        // one. Names end in (Clone) because the objects come from Instantiate. The boss case
        // undoes the increment and hides the story panel, so the boss stays current and shows no
        // story.
        timeEvent++;
        showText[0].transform.parent.gameObject.SetActive(true);
        switch (eventName)
        {
            case "Element(Clone)":
                eventMain = new ElementEvent();
                SelectStory();

                break;
            case "Hook(Clone)":
                eventMain = new HookEvent();
                SelectStory();
                break;
            case "Hotel(Clone)":
                eventMain = new HotelEvent();
                SelectStory();
                break;
            case "Shop(Clone)":
                eventMain = new ShopEvent();
                SelectStory();
                break;
            case "Treasure(Clone)":
                eventMain = new TreasureEvent();
                SelectStory();
                break;
            case "Other(Clone)":
                eventMain = new OtherEvent();
                SelectStory();
                break;
            case "MainEvent(Clone)":
                eventMain = new MainEvent();
                SelectStory();
                break;
            case "Boss(Clone)":
                timeEvent--;
                showText[0].transform.parent.gameObject.SetActive(false);
                eventMain = new BossEvent();
                break;
            case "RPS(Clone)":
                eventMain = new RPSEvent();
                SelectStory();
                break;
        }

    }
    /// <summary>
    /// Builds a new chain of numberEvent - 1 ordinary slots, then the boss (code 8). Walking the
    /// slots in order, the j-th white slot in randomTemp gets MainEvent (0), Shop (1) or, with 3
    /// white slots, Other (6), and every other slot draws from randomEvent. Example: numberEvent 5
    /// and randomTemp { 1, 3 } give random, MainEvent, random, Shop, Boss. The chain is saved
    /// before it is spawned.
    /// </summary>
    IEnumerator InstanceEvent()
    {
        RandomMaxEvent(randomTemp);
        List<GameObject> chain = new List<GameObject>();
        int j = 0;

        for (int i = 0; i < numberEvent - 1; i++)
        {
            if (j < randomTemp.Length)
            {
                if (i == randomTemp[j])
                {
                    if (j == 0)
                    {
                        chain.Add(prefabsEvent[0]);
                    }
                    if (j == 1)
                    {
                        chain.Add(prefabsEvent[1]);
                    }
                    if (randomTemp.Length >= 3 && j == 2)
                    {
                        chain.Add(prefabsEvent[6]);
                    }
                    j++;
                }
                else
                {
                    // Random.Range with int arguments excludes the maximum, so every pool entry
                    // can be drawn and the index stays in range.
                    chain.Add(prefabsEvent[randomEvent[UnityEngine.Random.Range(0, randomEvent.Length)]]);
                }
            }
            else
            {
                chain.Add(prefabsEvent[randomEvent[UnityEngine.Random.Range(0, randomEvent.Length)]]);
            }
        }
        chain.Add(prefabsEvent[8]);
        SaveProgress(chain);
        for (int i = 0; i < numberEvent; i++)
        {
            GameObject element = Instantiate(chain[i], new Vector3(0, 0, -(6 * i)), new Quaternion(0, 0, -180, 0));
            element.transform.parent = this.transform;
        }
        j = 0;
        // The last child, built from code 8, is turned 180° on z, and its first child is shrunk to
        // half size.
        transform.GetChild(numberEvent - 1).transform.Rotate(new Vector3(0, 0, 180));
        transform.GetChild(numberEvent - 1).GetChild(0).transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        // isStart drops only after a 0.2 s pause; Update then starts EventMove.
        yield return new WaitForSeconds(0.2f);
        isStart = false;
    }
    //每三关白色事件，随机两个 ，必定胜利才能继续
    public void RandomMaxEvent(int[] randomTemp)
    {
        // Candidates are slots 0 to numberEvent - 2, every slot but the boss, and each pick is
        // removed from them. Level 1 fixes slot 0 and makes no second pick, so entry 1 keeps the 0
        // from EventLevel's new array. Chains longer than 6 take a third pick. The swap loop sorts
        // ascending, which InstanceEvent needs, and the result is saved to whiteEvent.
        List<int> candidates = new List<int> { };
        for (int i = 0; i < numberEvent - 1; i++)
        {
            candidates.Add(i);
        }
        if (PlayerManager.Instance.saveLoad.Level == 1)
        {
            randomTemp[0] = candidates[0];
        }
        else
        {
            randomTemp[0] = candidates[UnityEngine.Random.Range(0, candidates.Count)];
        }
        candidates.Remove(randomTemp[0]);
        if (PlayerManager.Instance.saveLoad.Level != 1)
        {
            randomTemp[1] = candidates[UnityEngine.Random.Range(0, candidates.Count)];
            candidates.Remove(randomTemp[1]);
        }
        if (numberEvent > 6)
        {
            if (numberEvent == 7 || numberEvent == 8)
            {
                randomTemp[2] = candidates[UnityEngine.Random.Range(0, candidates.Count)];
            }
            else if (numberEvent == 9)
            {
                randomTemp[2] = candidates[UnityEngine.Random.Range(0, candidates.Count)];
            }
        }
        for (int i = 0; i < randomTemp.Length - 1; i++)
        {
            for (int j = i + 1; j < randomTemp.Length; j++)
            {
                if (randomTemp[i] > randomTemp[j])
                {
                    int temp = randomTemp[i];
                    randomTemp[i] = randomTemp[j];
                    randomTemp[j] = temp;
                }
            }
        }
        SaveWhiteEvent(randomTemp);
    }
    /// <summary>
    /// Ends the stage: it counts the last slot as progress, spends its action point and wipes the
    /// event save so the next visit builds a new chain, then fades and loads Battle.
    /// </summary>
    IEnumerator StartLoadScene()
    {
        Animation blackAnimation = GameObject.Find("Canvas/BlackImage").GetComponent<Animation>();
        blackImage.GetComponent<Image>().enabled = true;
        SaveProgress(true);
        StepDecrease();
        SaveEventDelete();
        PlayerManager.Instance.SaveByJson();
        blackAnimation.Play("BlackColor");
        yield return new WaitForSeconds(blackAnimation.GetClip("BlackColor").length);
        SceneManager.LoadScene("Battle");
    }
    //事件实例化
    public void InstanceSave()
    {
        // Restores the bar: entries 0 and 1 always, entries 2–8 only when nonzero (their rows stay
        // hidden otherwise), and entry 9 from PlayerHp rather than inEvent.
        increaseEffect.increaseText[0].text = PlayerManager.Instance.saveLoad.inEvent[0].ToString();
        increaseEffect.increaseText[1].text = PlayerManager.Instance.saveLoad.inEvent[1].ToString();
        for (int i = 2; i < 9; i++)
        {
            if (PlayerManager.Instance.saveLoad.inEvent[i] != 0)
            {
                increaseEffect.increaseText[i].transform.parent.gameObject.SetActive(true);
                increaseEffect.increaseText[i].text = PlayerManager.Instance.saveLoad.inEvent[i].ToString();
            }
        }
        increaseEffect.increaseText[9].text = PlayerManager.Instance.saveLoad.PlayerHp.ToString();
        increaseEffect.IncreaseHeight();
        // Respawns the saved chain from its codes, then places the parent at progress × 6 directly
        // instead of sliding.
        for (int i = 0; i < numberEvent; i++)
        {
            GameObject element = Instantiate(prefabsEvent[PlayerManager.Instance.saveLoad.whichEvent[i]], new Vector3(0, 0, -(6 * i)), new Quaternion(0, 0, -180, 0));
            element.transform.parent = this.transform;
        }
        transform.GetChild(numberEvent - 1).transform.Rotate(new Vector3(0, 0, 180));
        transform.GetChild(numberEvent - 1).GetChild(0).transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        this.transform.position = new Vector3(0.0f, 0.0f, (PlayerManager.Instance.saveLoad.progressEvent) * 6);
        for (int i = 0; i < randomTemp.Length; i++)
        {
            randomTemp[i] = PlayerManager.Instance.saveLoad.whiteEvent[i];
        }
        // Restoring with no action points left reopens the zero-points panel and locks clicks.
        if (int.Parse(increaseEffect.increaseText[0].text) < 1)
        {
            activeZero.gameObject.SetActive(true);
            activeZero.isShowText = false;
            isFinClick = true;
        }
        timeEvent = PlayerManager.Instance.saveLoad.progressEvent;
        // When progress equals numberEvent, the saved position is past the end, so timeEvent steps
        // back and the last event is triggered again.
        if (timeEvent != numberEvent)
        {
            TriggerEvent(timeEvent);
        }
        else
        {
            TriggerEvent(--timeEvent);
        }
    }
    //事件随机实例后保存在json
    public void SaveProgress(List<GameObject> chain)
    {
        // Turns prefab names into the codes InstanceSave uses as prefabsEvent indices. These are
        // the prefabs, so there is no Clone suffix. An unlisted name leaves its entry unchanged.
        // isEventOK then tells Start to restore instead of rebuilding.
        for (int i = 0; i < chain.Count; i++)
        {
            switch (chain[i].name)
            {
                case "MainEvent":
                    PlayerManager.Instance.saveLoad.whichEvent[i] = 0;
                    break;
                case "Shop":
                    PlayerManager.Instance.saveLoad.whichEvent[i] = 1;
                    break;
                case "Hotel":
                    PlayerManager.Instance.saveLoad.whichEvent[i] = 2;
                    break;
                case "Treasure":
                    PlayerManager.Instance.saveLoad.whichEvent[i] = 3;
                    break;
                case "Element":
                    PlayerManager.Instance.saveLoad.whichEvent[i] = 4;
                    break;
                case "Hook":
                    PlayerManager.Instance.saveLoad.whichEvent[i] = 5;
                    break;
                case "Other":
                    PlayerManager.Instance.saveLoad.whichEvent[i] = 6;
                    break;
                case "RPS":
                    PlayerManager.Instance.saveLoad.whichEvent[i] = 7;
                    break;
                case "Boss":
                    PlayerManager.Instance.saveLoad.whichEvent[i] = 8;
                    break;
            }
        }
        PlayerManager.Instance.saveLoad.isEventOK = true;
        PlayerManager.Instance.SaveByJson();
    }
    //eventMain事件触发时保存
    public void SaveProgress(bool isProgress)
    {
        // Copies every bar text except the last into inEvent, so the texts are the live values and
        // must hold integers. progressEvent counts finished slots; NextEvent passes false so that
        // a slide alone does not count.
        for (int i = 0; i < increaseEffect.increaseText.Count - 1; i++)
        {
            PlayerManager.Instance.saveLoad.inEvent[i] = int.Parse(increaseEffect.increaseText[i].text);
        }
        // The bar's experience is the run's one figure: the shop and a restart read Exp.
        PlayerManager.Instance.saveLoad.Exp = PlayerManager.Instance.saveLoad.inEvent[1];
        if (isProgress)
        {
            PlayerManager.Instance.saveLoad.progressEvent++;
        }
        PlayerManager.Instance.SaveByJson();
    }
    public void SaveWhiteEvent(int[] randomTemp)
    {
        // Entries past randomTemp.Length keep their old values.
        for (int i = 0; i < randomTemp.Length; i++)
        {
            PlayerManager.Instance.saveLoad.whiteEvent[i] = randomTemp[i];
        }
        PlayerManager.Instance.SaveByJson();
    }
    public void SaveEventDelete()
    {
        // Clears the event-stage save: zeroes the experience sources, turns the flags off, sets
        // the chain and white slots to 10 (outside the 0–8 codes SaveProgress writes), resets
        // progress and sets isBattle.
        for (int i = 0; i < PlayerManager.Instance.saveLoad.expGetWay.Length; i++)
        {
            PlayerManager.Instance.saveLoad.expGetWay[i] = 0;
        }
        PlayerManager.Instance.saveLoad.isEventOK = false;
        PlayerManager.Instance.saveLoad.isEvent = false;
        for (int i = 0; i < PlayerManager.Instance.saveLoad.whichEvent.Length; i++)
        {
            PlayerManager.Instance.saveLoad.whichEvent[i] = 10;
        }
        for (int i = 0; i < randomTemp.Length; i++)
        {
            PlayerManager.Instance.saveLoad.whiteEvent[i] = 10;
        }
        PlayerManager.Instance.saveLoad.progressEvent = 0;
        PlayerManager.Instance.saveLoad.isBattle = true;
        PlayerManager.Instance.SaveByJson();
    }

    IEnumerator EventMove()
    {
        isStart = true; //逻辑问题，为了把按钮激活才能挪动
        // Plays the EventMove clip for the chain length and waits its length, then triggers the
        // first slot with isFrist so the remaining count is not reduced. A length outside 4–9
        // plays nothing, and the flow stops here.
        switch (numberEvent)
        {
            case 4:
                moveAnimation.Play("EventMove4");
                yield return new WaitForSeconds(moveAnimation.GetClip("EventMove4").length);
                StartCoroutine(NextEvent(true));
                break;
            case 5:
                moveAnimation.Play("EventMove5");
                yield return new WaitForSeconds(moveAnimation.GetClip("EventMove5").length);
                StartCoroutine(NextEvent(true));
                break;
            case 6:
                moveAnimation.Play("EventMove6");
                yield return new WaitForSeconds(moveAnimation.GetClip("EventMove6").length);
                StartCoroutine(NextEvent(true));
                break;
            case 7:
                moveAnimation.Play("EventMove7");
                yield return new WaitForSeconds(moveAnimation.GetClip("EventMove7").length);
                StartCoroutine(NextEvent(true));
                break;
            case 8:
                moveAnimation.Play("EventMove8");
                yield return new WaitForSeconds(moveAnimation.GetClip("EventMove8").length);
                StartCoroutine(NextEvent(true));
                break;
            case 9:
                moveAnimation.Play("EventMove9");
                yield return new WaitForSeconds(moveAnimation.GetClip("EventMove9").length);
                StartCoroutine(NextEvent(true));
                break;
        }

    }

    public void FristGameShow()
    {
        // Rich-text tutorial; the click handled in Update replaces it with the intro.
        startText.text = "<size=60><color=yellow>事件玩法</color></size><size=50>\n\n事件属性分为显示与隐藏事件\n当玩家经过显示事件时，则自动触发\n当玩家经过隐藏事件时，可选择触发或避开\n无论经过显示还是隐藏事件，都扣除1行动点\n当行动点为0时，则试炼结束\n\n请点击屏幕，正式开始旅程吧！</size>";

    }
    public void SomeSecondNext()
    {
       // Acts like the click that ends the intro, without waiting for input. The fade still runs
       // only once typing has finished and canTween is true.
       if(startCanvasgroup.gameObject.activeSelf){ isHidder = false; }
    }
}
