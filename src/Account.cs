/*
 * Shows the result screen after a fight and turns the saved outcome into rewards. Start reads
 * PlayerManager's save data: a normal win fills the success panel, and a loss or surrender fills
 * the fail panel. A boss win at level 8, or a fight left mid-way, first shows a story panel that
 * Update fades in, holds until a click, then fades out before revealing the fail panel. An ad
 * reward either sets a talent multiplier or raises the success total. The success or fail button
 * then writes the rewards to the save, clears the flags and loads the next scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Account : MonoBehaviour
{
    /// <summary>
    /// Slots 0 to 2 show expGetWay[1..3], slot 3 the total that SuccessButton adds to Exp, slot 4
    /// the talent shown on the fail panel, and slot 5 the action points from AccountActive.
    /// </summary>
    public List<Text> accountText=new List<Text>();
    public GameObject success;
    public GameObject fail;
    /// <summary>
    /// Index 1 fades in and out with the story text; index 0 starts fading only once index 1 is
    /// below 0.1.
    /// </summary>
    public List<CanvasGroup> finCanvasGroup=new List<CanvasGroup>();
    public Text finPlayerText;
    /// <summary>
    /// These three flags start true, meaning idle, and each phase of the story panel runs while its
    /// flag is false: Later clears isCanvasIn, the finished fade-in clears isFinClick, and a click
    /// clears isCanvasOut.
    /// </summary>
    private bool isCanvasIn=true;
    private bool isFinClick=true;
    private bool isCanvasOut = true;
    public MobShow mobShow;
    public List<Button> adButton = new List<Button>();
    public List<Text> adShowText=new List<Text>();
    public Text adFailText;
    /// <summary>
    /// Set by whichever of Success, Fail, FinSuccess or GameBackFail runs from Start; FailButton
    /// and AdSuccessReward branch on it.
    /// </summary>
    private int resultKind;
    /// <summary>
    /// Scales talent in FailButton only; it stays 1 unless an ad bonus sets it.
    /// </summary>
    private float rewardTimes = 1f;
    public AudioSource accountAudioSource;
    public List<AudioClip> accountAudioClip;

    public Text finSuccessText;

    private void Start()
    {
        // The flag and the save are written before any reward is paid.
        PlayerManager.Instance.saveLoad.isAccoundScene = true;

        PlayerManager.Instance.SaveByJson();
        // isBattle still being set means the fight never ended normally. Otherwise expGetWay[0]
        // gives the outcome: 1 is a win, 0 a loss, and any other value a surrender, which
        // AccountFail matches as -1.
        if (!PlayerManager.Instance.saveLoad.isBattle)
        {
            if (PlayerManager.Instance.saveLoad.expGetWay[0] == 1)
            {
                //成功
                if (PlayerManager.Instance.saveLoad.Level != 8)
                {
                    // Level 8 is the boss level, whose win uses the story panel instead of the
                    // success panel.
                    Success();
                }
                //boss战成功
                else
                {
                    //一个新的账单界面
                    FinSuccess();
                }
            }
            else if (PlayerManager.Instance.saveLoad.expGetWay[0] == 0)
            {
                Fail(false);
            }
            else
            {
                Fail(true);
            }
        }
        else
        {
            GameBackFail();
        }
    }
    private void Update()
    {
        // Later clears isCanvasIn after one second; the panel then fades in at about one alpha
        // unit per second, and clicks count only once it is fully shown.
        if (!isCanvasIn)
        {
            finCanvasGroup[1].alpha +=Time.deltaTime;
            if (finCanvasGroup[1].alpha > 0.9f)
            {
                isCanvasIn = true;
                finCanvasGroup[1].alpha = 1;
                isFinClick = false;
            }
        }

        if (!isFinClick)
        {
            if (Input.GetMouseButtonDown(0))
            {
                isCanvasOut = false;
                isFinClick = true;
            }
        }
        if (!isCanvasOut)
        {
            finCanvasGroup[1].alpha -=Time.deltaTime;
            if (finCanvasGroup[1].alpha < 0.1)
            {
                finCanvasGroup[0].alpha -= Time.deltaTime;
                // This runs every frame while panel 0 fades, so it keeps isCanvasOut false until
                // panel 0 drops below 0.1 and the block below ends the fade. FailImage is reached
                // through fail, as GameObject.Find no longer finds it once it is hidden.
                if (PlayerManager.Instance.saveLoad.Level == 8&& PlayerManager.Instance.saveLoad.expGetWay[0] == 1)
                {
                    isCanvasOut = false;
                    
                    fail.SetActive(true);
                    // A final win shows a flat 100, the same base talent FailButton pays for
                    // resultKind 3 before the multiplier.
                    accountText[4].text = "100";
                    if (PlayerManager.Instance.saveLoad.isAdWatch)
                    {
                        AccountFinSuccess();
                    }
                    finSuccessText.gameObject.SetActive(true);
                    // The value box and the button share the same gold tint.
                    accountText[4].transform.parent.parent.GetComponent<Image>().color = new Color(1f, 210 / 255f, 75 / 255f, 1);
                    GameObject.Find("Canvas/Fail/GoaheadButton").GetComponent<Image>().color = new Color(1f, 210 / 255f, 75 / 255f, 1);
                    fail.transform.Find("FailImage").gameObject.SetActive(false);
                    GameObject.Find("Canvas/Fail/GoaheadButton/Text").GetComponent<Text>().text = "返回菜单";
                    fail.GetComponent<Animation>().enabled = false;
                }
                // Only the abandoned-fight path (resultKind 4) plays stamp sounds here; a final
                // win skips them.
                if (finCanvasGroup[0].alpha <0.1f)
                {
                    finPlayerText.transform.parent.gameObject.SetActive(false);
                    isCanvasOut = true;
                    fail.SetActive(true);
                    if (resultKind == 4)
                    {
                        // For example, Level 3 gives (3-1)*10+4 = 24.
                        accountText[4].text = ((PlayerManager.Instance.saveLoad.Level-1)*10+4) + "";
                        if (PlayerManager.Instance.saveLoad.isAudioOpen)
                        {
                            Invoke("StampAudio", 2.9f);
                            accountAudioSource.PlayOneShot(accountAudioClip[0]);
                        }
                        if (PlayerManager.Instance.saveLoad.isAdWatch)
                        {
                            AccountFail();
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// resultKind: 1 loss, 2 win, 3 final win, 4 surrender or abandoned fight.
    /// </summary>
    public void Success()
    {
        resultKind = 2;
        //金额界面
        success.SetActive(true);
        //账单问题
        accountText[0].text = PlayerManager.Instance.saveLoad.expGetWay[1]+"";
        accountText[1].text = PlayerManager.Instance.saveLoad.expGetWay[2]+"";
        accountText[2].text = PlayerManager.Instance.saveLoad.expGetWay[3] + "";
        // For example, 20 and 10 give 30; the third figure is not part of this total.
        accountText[3].text = (PlayerManager.Instance.saveLoad.expGetWay[1] + PlayerManager.Instance.saveLoad.expGetWay[2]) + "";
        accountText[5].text = AccountActive() + "+";


        // StampAudio plays the second clip 2.9 seconds after the first and checks the audio
        // setting again at that time.
        if (PlayerManager.Instance.saveLoad.isAudioOpen)
        {
            Invoke("StampAudio", 2.9f);
            accountAudioSource.PlayOneShot(accountAudioClip[0]);
        }
        // isAdWatch comes from the save, so reopening the scene after an ad shows the bonus again
        // without another ad.
        if (PlayerManager.Instance.saveLoad.isAdWatch)
        {
            AccountSuccess();
        }
    }
    public void SuccessButton()
    {
        PlayerManager.Instance.saveLoad.isAccoundScene = false;

        PlayerManager.Instance.saveLoad.isBattle = false;
        PlayerManager.Instance.saveLoad.isStart = true;
        // Exp is parsed back from the displayed total, so the bonus that AccountSuccess writes
        // into that label is what gets paid.
        PlayerManager.Instance.saveLoad.Exp +=int.Parse(accountText[3].text);
        PlayerManager.Instance.saveLoad.inEvent[0] += AccountActive();
        // The +1 that AdSuccessReward adds to expGetWay[3] reaches inEvent[0] here.
        PlayerManager.Instance.saveLoad.inEvent[0] += PlayerManager.Instance.saveLoad.expGetWay[3];
        PlayerManager.Instance.saveLoad.isAdWatch = false;
        // Level advances only on this path; FailButton returns to Start without changing it.
        PlayerManager.Instance.saveLoad.Level++;
        PlayerManager.Instance.SaveByJson();
        SceneManager.LoadScene("Event");
    }
    public void Fail(bool isSurrend)
    {


        if (isSurrend)
        {
            resultKind = 4;
            fail.SetActive(true);
            // At level 0 the fail panel shows 0, and FailButton pays nothing for that case.
            if (PlayerManager.Instance.saveLoad.Level > 0)
            {
                accountText[4].text = ((PlayerManager.Instance.saveLoad.Level-1)*10+4) + "";
            }
            else
            {
                accountText[4].text = "0";
            }
            
        }
        else
        {
            resultKind = 1;
            fail.SetActive(true);
            // For example, a loss at Level 3 shows 30.
            accountText[4].text = (PlayerManager.Instance.saveLoad.Level * 10) + "";
        }
        if (PlayerManager.Instance.saveLoad.isAudioOpen)
        {
            Invoke("StampAudio", 2.9f);
            accountAudioSource.PlayOneShot(accountAudioClip[0]);
        }
        if (PlayerManager.Instance.saveLoad.isAdWatch)
        {
          AccountFail();
        }
    }
    public void FailButton()
    {
        if (resultKind == 1)
        {
            // With the 1.4 loss multiplier, Level 3 gives (int)(30*1.4) = 42.
            PlayerManager.Instance.saveLoad.Talent += (int)(PlayerManager.Instance.saveLoad.Level * 10*rewardTimes);
        }
        else if (resultKind == 4)
        {
            if (PlayerManager.Instance.saveLoad.Level > 0)
            {
                // The two parts are cast separately. A Level 3 surrender with 1.5 gives
                // (int)(20*1.5) = 30 plus (int)(4*1.5) = 6, so 36 in total.
                PlayerManager.Instance.saveLoad.Talent += (int)((PlayerManager.Instance.saveLoad.Level-1) * 10 * rewardTimes);
                PlayerManager.Instance.saveLoad.Talent += (int)(4 * rewardTimes);
            }
        }
        else if (resultKind == 3)
        {
            PlayerManager.Instance.saveLoad.Talent += (int)(100 * rewardTimes);
            //里面为玩家编号
            PlayerManager.Instance.saveLoad.isSuccessPlayer[(PlayerManager.Instance.saveLoad.playerNumber-1)] = true;
        }
        PlayerManager.Instance.saveLoad.isBattle = false;
        PlayerManager.Instance.saveLoad.isStart = false;
        PlayerManager.Instance.saveLoad.isAccoundScene = false;
        PlayerManager.Instance.saveLoad.isAdWatch=false;
        // Unlike SuccessButton, this clears isStart, and the game then reloads the Start scene.
        PlayerManager.Instance.SaveByJson();
        SceneManager.LoadScene("Start");
    }
    public void GameBackFail()
    {
        resultKind = 4;
        finPlayerText.transform.parent.gameObject.SetActive(true);
        finPlayerText.text = "由于你在Boss对战中途退出游戏\nBOSS看你无所行动\n便不费吹灰之力就将你打倒在地\n因此本关卡挑战失败。";
        // Later clears isCanvasIn one second later, which starts the fade-in in Update.
        Invoke("Later", 1f);
    }
    public void Later()
    {
        isCanvasIn=false;
    }
    public void StampAudio()
    {
        if (PlayerManager.Instance.saveLoad.isAudioOpen)
        {
            accountAudioSource.PlayOneShot(accountAudioClip[1]);
        }
    }
    public void FinSuccess()
    {
        resultKind = 3;
        finPlayerText.transform.parent.gameObject.SetActive(true);
        // playerNumber picks the ending text; any value other than 1 to 4 leaves the text as it
        // was.
        switch (PlayerManager.Instance.saveLoad.playerNumber)
        {
            case 1:
                finPlayerText.text = "战后，哥哥跪着向众神许愿：\n“请让我妹妹病好起来吧，求你们了！”\n再回妹妹医院的途中\n哥哥奋命的奔跑着\n这段时间\n也许是两兄妹这辈子最久的离别\n在医院里\n哥哥看到了病好的妹妹\n他紧紧着抱住了妹妹，\n说了好几遍：“对不起”";
                break;
            case 2:
                finPlayerText.text = "“我想让他出现在我面前，\n重新进行妖领决赛，谢谢！”\n决赛的那个人瞬间传送到公主前面\n族员们也都相聚而来。\n结果可想而知\n妖领这个称号公主实至名归。\n获胜的那一瞬间\n公主像个小孩子一样的大声哭了起来\n几个月的委屈感让她在那一瞬间控制不住了\n";
                break;
            case 3:
                finPlayerText.text = "你向众神说了个情况\n众神们答应了你的要求\n传送她过来并说明了情况\n你对她说了句\n“对不起”\n而她犹豫了下,只回了句：\n“没事，别在意了”便飞走了。";
                break;
            case 4:
                finPlayerText.text = "我诚恳的向众神许愿：\n“希望这款游戏能让\n此时此刻的玩家享受快乐！”\n最后\n谢谢美术伙伴的帮忙！\n谢谢有你们的支持！";
                break;

        }
        Invoke("Later", 1f);
    }
    public void AdButtonClick()
    {
        // AdSuccessReward and AdFailReward are the public handlers for the two outcomes of the ad.
        mobShow.ShowAd(1);
    }
    public void AdSuccessReward()
    {
        adFailText.gameObject.SetActive(false);
        // The flag is saved before the bonus is applied, so reopening this scene before leaving
        // reapplies the bonus from Start; the win's extra action point is added here only, once.
        PlayerManager.Instance.saveLoad.isAdWatch = true;
        PlayerManager.Instance.SaveByJson();
        // A loss and a surrender both go through AccountFail, which picks the multiplier from
        // expGetWay[0].
        switch (resultKind)
        {
            case 1:
            case 4:
                AccountFail();
                break;
            case 2:
                PlayerManager.Instance.saveLoad.expGetWay[3] += 1;
                AccountSuccess();
                break;
            case 3:
                AccountFinSuccess();
                break;
        }
    }
    public void AdFailReward()
    {
        // AdSuccessReward hides this notice again on a later success.
        adFailText.gameObject.SetActive(true);
    }
    public void AccountSuccess()
    {
        for (int i = 0; i < 3; i++)
        {
          adShowText[i].gameObject.SetActive(true);
        }
        PlayerManager.Instance.SaveByJson();
        // Reads back the labels, not the save: 20 + 5 + 10*1.5 = 40, against 30 without the ad.
        accountText[3].text = ((int)(int.Parse(accountText[0].text) + 5 + int.Parse(accountText[1].text) * 1.5)).ToString();
        // The ad button is hidden once the success bonus is shown.
        adButton[0].gameObject.SetActive(false);
    }
    public void AccountFinSuccess()
    {
        adShowText[3].gameObject.SetActive(true);
        adShowText[3].text = "*1.4";
        rewardTimes = 1.4f;
    }
    public void AccountFail()
    {
        // 0 (loss) gives 1.4 and -1 (surrender) gives 1.5; any other value leaves rewardTimes at 1
        // and shows no label.
        if (PlayerManager.Instance.saveLoad.expGetWay[0] == 0)
        {
            adShowText[3].gameObject.SetActive(true);
            adShowText[3].text = "*1.4";
            rewardTimes = 1.4f;
        }
        else if (PlayerManager.Instance.saveLoad.expGetWay[0] == -1)
        {
            adShowText[3].gameObject.SetActive(true);
            adShowText[3].text = "*1.5";
            rewardTimes = 1.5f;
        }
    }
    /// <summary>
    /// Levels 0 to 2 give 4, 3 to 4 give 5, 5 to 6 give 6, and 7 and up give 7. Success displays
    /// this value and SuccessButton adds it, so both use the same number.
    /// </summary>
    public int AccountActive()
    {
        if (PlayerManager.Instance.saveLoad.Level < 3)
        {
           return 4;
        }
        else if (PlayerManager.Instance.saveLoad.Level < 5)
        {
           return 5;
        }
        else if (PlayerManager.Instance.saveLoad.Level < 7)
        {
           return 6;
        }
        else
        {
           return 7;
        }
    }
}
