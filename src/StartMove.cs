/*
 * Runs the main menu by fading panels in canvasGroup: 0 is the main page, 1 and 2 are pages
 * reached from it, 3 is help, 4 is settings. Click methods only set flags and starting alphas;
 * Update performs each fade frame by frame, enabling raycasts on the target panel when it arrives
 * and recording selectProgress. The page transitions share isFin, so only one should run at a
 * time. Start first makes sure a save exists, then shows Talent and success badges, and
 * InputFieldOK redeems codes that add Talent once each and save via SaveByJson.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StartMove : MonoBehaviour
{
    /// <summary>
    /// Order matters: Update and the click methods index panels 0–4 directly.
    /// </summary>
    public List<CanvasGroup> canvasGroup = new List<CanvasGroup>();
    public List<Image> successImageList = new List<Image>();
    public Text talentText;
    public InputField inputField;
    public Text inputFieldText;
    public int selectProgress = 0;
    public AudioSource cameraAudioSource;
    public List<AudioClip> startAudioClip;
    /// <summary>
    /// Shared across the four page transitions: false while the source page fades out, true while
    /// the target fades in.
    /// </summary>
    private bool isFin=false;
    private bool isAwake = false;
    private List<RectTransform> rectTransform = new List<RectTransform>();
    private bool isStartL = true;
    /// <summary>
    /// False only while the transition from page 1 back to the main page runs; set back to true
    /// when it finishes.
    /// </summary>
    public bool isStartR = true;
    private bool isSportL = true;
    private bool isSportR = true;
    /// <summary>
    /// Fade speeds in alpha per second; at 2, a page fades out in about 0.43 s before it snaps to 0
    /// below 0.15.
    /// </summary>
    private float increase = 2, decrease = 2;
    public CanvasGroup LoadCanvasGroup = new CanvasGroup();
    /// <summary>
    /// Seconds the loading curtain has stayed fully shown; the fade-out starts after 3.
    /// </summary>
    private float battleTime;

    private bool isBattle = true;
    private bool isBattleIn = false;
    private bool isHelp = true;
    private bool isHelpHide = true;
    private bool isHelpDismissed = true;
    /// <summary>
    /// Seconds counted before the main page starts its first fade-in.
    /// </summary>
    private float awakeTime = 0;
    private bool isSet = true;
    private bool isSetIn = true;

    void Start()
    {
        // Runs before anything reads the save, so a fresh install shows the zeroed values written
        // there.
        AntiCheat();
        if (PlayerManager.Instance.saveLoad.isAudioOpen)
        {
            cameraAudioSource.PlayOneShot(startAudioClip[7]);
        }
        for (int i = 0; i < canvasGroup.Count; i++)
        {
            // RectTransforms are collected in the same order as canvasGroup.
            rectTransform.Add(canvasGroup[i].gameObject.GetComponent<RectTransform>());
        }
        talentText.text = PlayerManager.Instance.saveLoad.Talent.ToString();
        // Badge i appears only when isSuccessPlayer[i] is true, so successImageList needs at least
        // as many entries as that array.
        for (int i = 0; i < PlayerManager.Instance.saveLoad.isSuccessPlayer.Length; i++)
        {
            if (PlayerManager.Instance.saveLoad.isSuccessPlayer[i] == true)
            {
                successImageList[i].gameObject.SetActive(true);
            }
        }
    }
    void Update()
    {
        if (!isAwake)
        {
            // After 1.6 s the main page fades in at 1.1 per second, about 0.86 s from 0 to 0.95,
            // then snaps to 1 and starts taking clicks.
            if (awakeTime > 1.6f)
            {
                canvasGroup[0].alpha += Time.deltaTime * 1.1f;
                if (canvasGroup[0].alpha > 0.95f)
                {
                    canvasGroup[0].alpha = 1;
                    isAwake = true;
                    canvasGroup[0].blocksRaycasts = true;
                }
            }
            else
            {
                awakeTime += Time.deltaTime;
            }
        }
        #region 移动
        // Main page to page 1: fade page 0 out, then fade page 1 in and set selectProgress to 1.
        if (!isStartL)
        {
            if (!isFin)
            {
                canvasGroup[0].alpha -= Time.deltaTime * decrease;
                if (canvasGroup[0].alpha < 0.15f)
                {
                    canvasGroup[0].alpha = 0;
                    isFin = true;
                }
            }
            else
            {
                canvasGroup[1].alpha += Time.deltaTime * increase;
                if (canvasGroup[1].alpha > 0.9f)
                {
                    canvasGroup[1].alpha = 1;
                    // Clearing isFin here lets the next transition start with its fade-out phase.
                    isStartL = true;
                    isFin = false;
                    canvasGroup[1].blocksRaycasts = true;
                    selectProgress = 1;
                }
            }
        }
        // Page 1 back to the main page, the mirror of the previous block, ending with
        // selectProgress 0.
        if (!isStartR)
        {
            if (!isFin)
            {
                canvasGroup[1].alpha -= Time.deltaTime * decrease;
                if (canvasGroup[1].alpha < 0.15f)
                {
                    canvasGroup[1].alpha = 0;
                    isFin = true;
                }
            }
            else
            {
                canvasGroup[0].alpha += Time.deltaTime * increase;
                if (canvasGroup[0].alpha > 0.9f)
                {
                    canvasGroup[0].alpha = 1;
                    isStartR = true;
                    isFin = false;
                    canvasGroup[0].blocksRaycasts = true;
                    selectProgress = 0;
                }
            }
        }
        // Main page to page 2; isSportL is never set false by the shown methods, so this runs only
        // if another script clears it.
        if (!isSportL)
        {
            if (!isFin)
            {
                canvasGroup[0].alpha -= Time.deltaTime * decrease;
                if (canvasGroup[0].alpha < 0.15f)
                {
                    canvasGroup[0].alpha = 0;
                    isFin = true;
                }
            }
            else
            {
                canvasGroup[2].alpha += Time.deltaTime * increase;
                if (canvasGroup[2].alpha > 0.9f)
                {
                    canvasGroup[2].alpha = 1;
                    isSportL = true;
                    isFin = false;
                    canvasGroup[2].blocksRaycasts = true;
                    selectProgress = 2;
                }
            }
        }
        // Page 2 back to the main page, started by ClickSportsR.
        if (!isSportR)
        {
            if (!isFin)
            {
                canvasGroup[2].alpha -= Time.deltaTime * decrease;
                if (canvasGroup[2].alpha < 0.15f)
                {
                    canvasGroup[2].alpha = 0;
                    isFin = true;
                }
            }
            else
            {
                canvasGroup[0].alpha += Time.deltaTime * increase;
                if (canvasGroup[0].alpha > 0.9f)
                {
                    canvasGroup[0].alpha = 1;
                    isSportR = true;
                    isFin = false;
                    canvasGroup[0].blocksRaycasts = true;
                    selectProgress = 0;
                }
            }
        }
        #endregion
        #region 幕布
        // Loading curtain: fades in to 0.95 at 1 per second, holds while battleTime reaches 3 s,
        // then fades out and resets all its flags.
        if (!isBattle)
        {
            // isBattleIn keeps the curtain in the hold-and-fade-out phase once the fade-in has
            // ended, even as the alpha falls below 0.95.
            if (LoadCanvasGroup.alpha < 0.95 && isBattleIn == false)
            {
                LoadCanvasGroup.alpha += Time.deltaTime;
            }
            else
            {
                isBattleIn = true;
                battleTime += Time.deltaTime;
                if (battleTime > 3)
                {
                    LoadCanvasGroup.alpha -= Time.deltaTime;
                    if (LoadCanvasGroup.alpha < 0.1)
                    {
                        LoadCanvasGroup.alpha = 0;
                        battleTime = 0;
                        isBattle = true;
                        isBattleIn = false;
                    }
                }
            }
        }
        #endregion
        #region 帮助
        // Help fades in at 1.5 per second; once past 0.95 it waits for a click instead of
        // snapping.
        if (!isHelp)
        {
            canvasGroup[3].blocksRaycasts = true;
            if (canvasGroup[3].alpha > 0.95f)
            {
                isHelp = true;
                isHelpDismissed = false;
            }
            // The increment runs after the check, so alpha can pass 0.95 by one frame's step
            // before the wait starts.
            canvasGroup[3].alpha += Time.deltaTime * 1.5f;
        }
        if (!isHelpDismissed)
        {
            // Any left mouse press anywhere dismisses help and starts its fade-out.
            if (Input.GetMouseButtonDown(0))
            {
                isHelpHide = false;
                isHelpDismissed = true;
            }
        }
        // Fades out at 2 per second and stops taking raycasts below 0.05; the alpha is not snapped
        // to 0.
        if (!isHelpHide)
        {
            if (canvasGroup[3].alpha < 0.05)
            {
                isHelpHide = true;
                canvasGroup[3].blocksRaycasts = false;
            }
            canvasGroup[3].alpha -= Time.deltaTime * 2;
        }
        #endregion
        #region 设置
        if (!isSet)
        {
            // isSetIn picks the direction: true fades settings in, false fades it out.
            if (isSetIn)
            {
                if (canvasGroup[4].alpha > 0.95f)
                {
                    canvasGroup[4].alpha = 1;
                    isSetIn = false;
                    isSet = true;
                }
                else
                    canvasGroup[4].alpha += Time.deltaTime * 1.5f;
            }
            else
            {
                // Raycasts are only turned off after the fade-out, so the panel keeps taking
                // clicks while it fades.
                if (canvasGroup[4].alpha < 0.05f)
                {
                    canvasGroup[4].blocksRaycasts = false;
                    canvasGroup[4].alpha = 0;
                    isSet = true;
                    isSetIn = true;
                }
                else
                    canvasGroup[4].alpha -= Time.deltaTime * 2;
            }
        }
        #endregion
    }

    /// <summary>
    /// True opens settings and false closes it; both only start the fade that Update runs.
    /// </summary>
    public void ClickSet(bool isSetOpen)
    {
        if (isSetOpen == true)
        {
            if (PlayerManager.Instance.saveLoad.isAudioOpen)
            {
                cameraAudioSource.PlayOneShot(startAudioClip[5]);
            }
            isSet = false;
            isSetIn = true;
            // The open path enables raycasts immediately so the panel is clickable while it fades
            // in.
            canvasGroup[4].blocksRaycasts = true;
        }
        else if (isSetOpen == false)
        {
            if (PlayerManager.Instance.saveLoad.isAudioOpen)
            {
                cameraAudioSource.PlayOneShot(startAudioClip[1]);
            }
            isSet = false;
            isSetIn = false;
        }
    }
    public void ClickHelp()
    {
        if (PlayerManager.Instance.saveLoad.isAudioOpen)
        {
            cameraAudioSource.PlayOneShot(startAudioClip[0]);
        }
        isHelp = false;
    }
    public void ClickStartL()
    {
        if (PlayerManager.Instance.saveLoad.isAudioOpen)
        {
            cameraAudioSource.PlayOneShot(startAudioClip[0]);
        }
        // Page 0 is set fully shown and page 1 hidden before the fade, and page 0 stops taking
        // raycasts while it fades out.
        isStartL = false;
        isFin = false;
        canvasGroup[0].alpha = 1;
        canvasGroup[1].alpha = 0;
        canvasGroup[0].blocksRaycasts = false;
    }
    public void ClickStartR()
    {
        if (PlayerManager.Instance.saveLoad.isAudioOpen)
        {
            cameraAudioSource.PlayOneShot(startAudioClip[0]);
        }
        // Mirror of ClickStartL: page 1 fades out, then the main page fades in.
        isStartR = false;
        isFin = false;
        canvasGroup[1].alpha = 1;
        canvasGroup[0].alpha = 0;
        canvasGroup[1].blocksRaycasts = false;
    }
    public void ClickSportL()
    {
        // Calls ShowAd(0) on the MobShow component of the object named "MobManager"; no panel
        // transition starts here.
        GameObject.Find("MobManager").GetComponent<MobShow>().ShowAd(0);
    }
    public void ClickSportsR()
    {
        // Page 2 is set fully shown before it fades out; the main page then fades back in.
        isSportR = false;
        isFin = false;
        canvasGroup[0].alpha = 0;
        canvasGroup[2].alpha = 1;
        canvasGroup[2].blocksRaycasts = false;
    }

    public void AntiCheat()
    {
        // The key acts as a marker: the save is zeroed and written only when it is absent, then
        // the marker is stored so later starts skip this.
        if (!ObscuredPrefs.HasKey("SaveData"))
        {
            PlayerManager.Instance.saveLoad.Talent = 0;
            PlayerManager.Instance.saveLoad.Exp = 0;
            PlayerManager.Instance.saveLoad.inEvent[0] = 0;
            PlayerManager.Instance.saveLoad.PlayerHp = 0;
            PlayerManager.Instance.saveLoad.PlayerHpMax = 0;
            PlayerManager.Instance.SaveByJson();

            ObscuredPrefs.SetInt("SaveData", 1);
        }
    }
    public void InputFieldOK()
    {
        inputFieldText.gameObject.SetActive(true);
        // An empty field shows a prompt and plays clip 4 without checking any code.
        if (inputField.text.Length == 0)
        {
            if (PlayerManager.Instance.saveLoad.isAudioOpen)
            {
                cameraAudioSource.PlayOneShot(startAudioClip[4]);
            }
            inputFieldText.text = "你并没有填写兑换码\n请点击上方输入框填写兑换码！";
        }
        else
        {
            // Three exact, case-sensitive strings are accepted, each guarded by its own isReward
            // slot (0, 1 and 2); other input falls to the failure message.
            switch (inputField.text)
            {
                case "WFCP":
                    // A code pays out only while its isReward flag is false; after payout the flag
                    // is set and saved, so the same code fails on later attempts.
                    if (!PlayerManager.Instance.saveLoad.isReward[0])
                    {
                        if (PlayerManager.Instance.saveLoad.isAudioOpen)
                        {
                            cameraAudioSource.PlayOneShot(startAudioClip[6]);
                        }
                        inputFieldText.text = "兑换成功，获得40点天赋值！";
                        PlayerManager.Instance.saveLoad.Talent += 40;
                        PlayerManager.Instance.saveLoad.isReward[0] = true;
                        talentText.text = PlayerManager.Instance.saveLoad.Talent.ToString();
                        // Saves immediately so the added Talent and the redeemed flag persist
                        // together.
                        PlayerManager.Instance.SaveByJson();
                    }
                    else
                    {
                        if (PlayerManager.Instance.saveLoad.isAudioOpen)
                        {
                            cameraAudioSource.PlayOneShot(startAudioClip[4]);
                        }
                        inputFieldText.text = "你已经成功兑换此兑换码\n不能再次兑换了";
                    }
                    break;
                case "Pocket":
                    if (!PlayerManager.Instance.saveLoad.isReward[1])
                    {
                        if (PlayerManager.Instance.saveLoad.isAudioOpen)
                        {
                            cameraAudioSource.PlayOneShot(startAudioClip[6]);
                        }
                        inputFieldText.text = "兑换成功，获得50点天赋值！";
                        PlayerManager.Instance.saveLoad.Talent += 50;
                        PlayerManager.Instance.saveLoad.isReward[1] = true;
                        talentText.text = PlayerManager.Instance.saveLoad.Talent.ToString();
                        PlayerManager.Instance.SaveByJson();
                    }
                    else
                    {
                        if (PlayerManager.Instance.saveLoad.isAudioOpen)
                        {
                            cameraAudioSource.PlayOneShot(startAudioClip[4]);
                        }
                        inputFieldText.text = "你已经成功兑换此兑换码\n不能再次兑换了";
                    }
                    break;
                case "Twelve":
                    if (!PlayerManager.Instance.saveLoad.isReward[2])
                    {
                        if (PlayerManager.Instance.saveLoad.isAudioOpen)
                        {
                            cameraAudioSource.PlayOneShot(startAudioClip[6]);
                        }
                        inputFieldText.text = "兑换成功，获得60点天赋值！";
                        PlayerManager.Instance.saveLoad.Talent += 60;
                        PlayerManager.Instance.saveLoad.isReward[2] = true;
                        talentText.text = PlayerManager.Instance.saveLoad.Talent.ToString();
                        PlayerManager.Instance.SaveByJson();
                    }
                    else
                    {
                        if (PlayerManager.Instance.saveLoad.isAudioOpen)
                        {
                            cameraAudioSource.PlayOneShot(startAudioClip[4]);
                        }
                        inputFieldText.text = "你已经成功兑换此兑换码\n不能再次兑换了";
                    }
                    break;
                // Unknown codes play clip 4 and leave the save unchanged.
                default:
                    if (PlayerManager.Instance.saveLoad.isAudioOpen)
                    {
                        cameraAudioSource.PlayOneShot(startAudioClip[4]);
                    }
                    inputFieldText.text = "兑换失败，没有这个兑换码";
                    break;
            }
        }
    }
}
