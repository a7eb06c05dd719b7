/*
 * Drives the character-select screen. At start it builds a random eight-step background event
 * order. It shows a fading talent panel that describes the chosen character, and lets the player
 * spend 100 talent points to unlock that character's talent. It then writes a fresh save, either
 * for the chosen character or with fixed tutorial values, and loads the next scene. TalentOpen
 * must run before RoleSelect or TalentActive, because it records which character (1 to 4) they act
 * on. The fade state lives in two flags that Update reads every frame, and all persistent data
 * goes through PlayerManager.Instance.saveLoad and SaveByJson.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class SelectRole : MonoBehaviour
{
    /// <summary>
    /// Fade flags: false means that fade is running. isTalentIn starts true, so no fade-in runs at
    /// load. isTalentOut starts false, so in the first frames of the scene Update fades the panel
    /// out and deactivates it.
    /// </summary>
    private bool isTalentIn = true;
    private bool isTalentOut;
    public CanvasGroup talentCanvasGroup;
    
    private Button talentButton;
    private StartMove startMove;
    
    /// <summary>
    /// Character chosen in TalentOpen, 1 to 4. It stays 0 until then, and with 0 RoleSelect matches
    /// no case and loads no scene.
    /// </summary>
    private int selectPlayer;
    /// <summary>
    /// Background event id for each of eight steps. SelectBgEvent in Start replaces all the
    /// starting values before any are copied into a save.
    /// </summary>
    private int[] selectBackground = new int[] { 0, 1, 2, 3, 4, 5, 6, 7 };
    
    private Save save;

    void Start()
    {
        talentButton = GameObject.Find("Canvas/TalentImage/Button/BuyButton").GetComponent<Button>();
        startMove = GetComponent<StartMove>();
        
        // Runs once per scene load, so RoleSelect and TutorialButton copy the same order.
        SelectBgEvent();
    }
    void Update()
    {
        // Fades in at 2 alpha per second, so from 0 the panel passes 0.9 after about 0.45 s. The
        // check comes before the step, so the flag is set on the frame after the threshold is
        // crossed.
        if (!isTalentIn)
        {
            if (talentCanvasGroup.alpha > 0.9f)
            {
                isTalentIn = true;
                talentCanvasGroup.alpha = 1f;
            }
            talentCanvasGroup.alpha += Time.deltaTime * 2f;
        }

        if (!isTalentOut)
        {
            // Mirrors the fade-in. Once alpha drops below 0.1 the panel is deactivated, and
            // TalentOpen later reactivates it with SetActive(true).
            if (talentCanvasGroup.alpha < 0.1f)
            {
                isTalentOut = true;
                talentCanvasGroup.alpha = 0f;
                talentCanvasGroup.gameObject.SetActive(false);
            }
            talentCanvasGroup.alpha -= Time.deltaTime * 2f;
        }
    }

    /// <summary>
    /// 玩家选择人物
    /// </summary>
    public void RoleSelect()
    {
        //初始化Save
        PlayerManager.Instance.InistanceSave();
        // Read only after InistanceSave, so the fields below go into the newly set up save.
        save = PlayerManager.Instance.saveLoad;
        
        // Each case writes fixed starting stats and four skill ids. Integer Random.Range excludes
        // its upper bound, so Range(31, 34) yields 31, 32 or 33.
        switch (selectPlayer)
        {
            case 1:
            {
                
                save.PlayerHp = 4;
                save.PlayerHpMax = 5;
                save.Exp = 0;
                save.Level = 1;
                save.skill[0] = 6;
                save.skill[1] = 17;
                save.skill[2] = Random.Range(31, 34);
                save.skill[3] = 3;
                // Identity mapping: skill i sits at position i.
                save.skillPosition[0] = 0;
                save.skillPosition[1] = 1;
                save.skillPosition[2] = 2;
                save.skillPosition[3] = 3;
                save.inEvent[0] = 6;
                save.playerNumber = 1;
                save.isStart = true;
                for (int i = 0; i < 8; i++)
                {
                    save.bgEvent[i] = selectBackground[i];
                }
                // Persisted before the scene change so the Event scene reads the new character.
                PlayerManager.Instance.SaveByJson();
                SceneManager.LoadScene("Event");
                break;
            }
            case 2:
            {
                
                save.PlayerHp = 8;
                save.PlayerHpMax = 8;
                save.Exp = 0;
                save.Level = 1;
                save.skill[0] = 15;
                save.skill[1] = Random.Range(31, 34);
                save.skill[2] = 13;
                save.skill[3] = 27;
                save.skillPosition[0] = 0;
                save.skillPosition[1] = 1;
                save.skillPosition[2] = 2;
                save.skillPosition[3] = 3;
                save.inEvent[0] = 5;
                save.playerNumber = 2;
                save.isStart = true;
                for (int i = 0; i < 8; i++)
                {
                    save.bgEvent[i] = selectBackground[i];
                }
                PlayerManager.Instance.SaveByJson();
                SceneManager.LoadScene("Event");
                break;
            }
            case 3:
            {
                
                save.PlayerHp = 10;
                save.PlayerHpMax = 10;
                save.Exp = 0;
                save.Level = 1;
                // Yields either 21 or 22.
                save.skill[0] = Random.Range(21, 23);
                save.skill[1] = 17;
                save.skill[2] = 1;
                save.skill[3] = 27;
                save.skillPosition[0] = 0;
                save.skillPosition[1] = 1;
                save.skillPosition[2] = 2;
                save.skillPosition[3] = 3;
                save.inEvent[0] = 7;
                save.playerNumber = 3;
                save.isStart = true;
                for (int i = 0; i < 8; i++)
                {
                    save.bgEvent[i] = selectBackground[i];
                }
                PlayerManager.Instance.SaveByJson();
                SceneManager.LoadScene("Event");
                break;
            }
            case 4:
            {
                
                save.PlayerHp = 8;
                save.PlayerHpMax = 9;
                save.Exp = 0;
                save.Level = 1;
                save.skill[0] = 1;
                // Yields 43 to 45 here, and 31 to 42 for the fourth skill.
                save.skill[1] = Random.Range(43, 46);
                save.skill[2] = 13;
                save.skill[3] = Random.Range(31, 43);
                save.skillPosition[0] = 0;
                save.skillPosition[1] = 1;
                save.skillPosition[2] = 2;
                save.skillPosition[3] = 3;
                save.inEvent[0] = 5;
                save.playerNumber = 4;
                save.isStart = true;
                for (int i = 0; i < 8; i++)
                {
                    save.bgEvent[i] = selectBackground[i];
                }
                PlayerManager.Instance.SaveByJson();
                SceneManager.LoadScene("Event");
                break;
            }
        }
    }

    //随机事件顺序
    public void SelectBgEvent()
    {
        // Step 0 is always 1 and step 7 always 18. 17 goes into one random middle slot, and each
        // of the other five middle slots gets a value from its own band of three: 2–4, 5–7, 8–10,
        // 11–13, 14–16.
        selectBackground[0] = 1;
        selectBackground[7] = 18;
        List<int> freeSlots = new List<int> { 1, 2, 3, 4, 5, 6 };
        int pick = Random.Range(0, freeSlots.Count);
        // For example, pick 2 puts 17 in slot 3 and leaves free slots 1, 2, 4, 5, 6.
        selectBackground[freeSlots[pick]] = 17;
        freeSlots.RemoveAt(pick);
        for (int i = 0; i < 5; i++)
        {
            // The band follows i, but the slot is random, so the bands land in no fixed order.
            // After five removals every middle slot is filled.
            pick = Random.Range(0, freeSlots.Count);
            selectBackground[freeSlots[pick]] = Random.Range(2 + 3 * i, 5 + 3 * i);
            freeSlots.RemoveAt(pick);
        }
    }
    
    /// <summary>
    /// 打开天赋
    /// </summary>
    /// <param name="selectPlayer"></param>
    public void TalentOpen(int selectPlayer)
    {
        if (PlayerManager.Instance.saveLoad.isAudioOpen)
        {
            startMove.cameraAudioSource.PlayOneShot(startMove.startAudioClip[0]);
        }
        
        talentCanvasGroup.gameObject.SetActive(true);
        // Starts the fade-in that Update runs each frame.
        isTalentIn = false;

        // Stored for RoleSelect and TalentActive to use later.
        this.selectPlayer = selectPlayer;
        Text contentText = GameObject.Find("Canvas/TalentImage/ContentText").GetComponent<Text>();
        // Values outside 1 to 4 leave the previous text and button state unchanged.
        switch (selectPlayer)
        {
            case 1:
                contentText.text = "所属幻界:人类族\n" +
                                   "背景概要：为了找回逝去的记忆\n" +
                                   "血量:4,最大血量:5,行动点:6\n" +
                                   "擅长使用护盾类的技能保护自己\n" +
                                   "天赋技能：守护\n" +
                                   "每次BOSS战前触发防御+2\n";
                // talentSkill is indexed from 0, hence selectPlayer-1. Only a locked talent gets
                // the cost line and a visible buy button.
                if (!PlayerManager.Instance.saveLoad.talentSkill[selectPlayer-1])
                {
                    contentText.text += "消耗100点天赋值即可激活";
                    talentButton.gameObject.SetActive(true);
                }
                else
                {
                    talentButton.gameObject.SetActive(false);
                }
                break;
            case 2:
                contentText.text = "所属幻界:妖精族公主\n" +
                                   "背景概要：为了当上妖族的统领\n" +
                                   "血量:8,最大血量:8,行动点:5\n" +
                                   "擅长使用伤害类技能快速战斗\n" +
                                   "天赋技能：剑舞\n" +
                                   "每次BOSS战前触发攻击+2\n";
                if (!PlayerManager.Instance.saveLoad.talentSkill[selectPlayer-1])
                {
                    contentText.text += "消耗100点天赋值即可激活";
                    talentButton.gameObject.SetActive(true);
                }
                else
                {
                    talentButton.gameObject.SetActive(false);
                }
                break;
            case 3:
                contentText.text = "所属幻界:精灵族\n" +
                                   "背景概要：为了能和她见上一面\n" +
                                   "血量:10,最大血量:10,行动点:7\n" +
                                   "擅长使用元素类技能获取元素\n" +
                                   "天赋技能：元素感应\n" +
                                   "有50%的概率感应到元素事件\n";
                if (!PlayerManager.Instance.saveLoad.talentSkill[selectPlayer-1])
                {
                    contentText.text += "消耗100点天赋值即可激活";
                    talentButton.gameObject.SetActive(true);
                }
                else
                {
                    talentButton.gameObject.SetActive(false);
                }
                break;
            case 4:
                contentText.text = "所属幻界:人类族\n" +
                                   "背景概要：为了做更好的游戏\n" +
                                   "血量:8,最大血量:9,行动点:5\n" +
                                   "擅长使用叠加类的技能\n" +
                                   "天赋技能：自我激励\n" +
                                   "每次BOSS战前触发血量+2\n";
                if (!PlayerManager.Instance.saveLoad.talentSkill[selectPlayer-1])
                {
                    contentText.text += "消耗100点天赋值即可激活";
                    talentButton.gameObject.SetActive(true);
                }
                else
                {
                    talentButton.gameObject.SetActive(false);
                }
                break;
        }
    }

    /// <summary>
    /// 关闭天赋
    /// </summary>
    public void TalentClose()
    {
        if (PlayerManager.Instance.saveLoad.isAudioOpen)
        {
            startMove.cameraAudioSource.PlayOneShot(startMove.startAudioClip[1]);
        }
        
        // Update then fades the panel out and deactivates it below alpha 0.1.
        isTalentOut = false;
    }
    
    /// <summary>
    /// 激活天赋
    /// </summary>
    public void TalentActive()
    {
        // Needs at least 100 points. For example, 250 becomes 150, and the talent of the character
        // last opened in TalentOpen is unlocked.
        if (PlayerManager.Instance.saveLoad.Talent > 99)
        {
            // Hidden right away because the talent is now unlocked.
            talentButton.gameObject.SetActive(false);
            if (PlayerManager.Instance.saveLoad.isAudioOpen)
            {
                startMove.cameraAudioSource.PlayOneShot(startMove.startAudioClip[3]);
            }
            PlayerManager.Instance.saveLoad.Talent -= 100;
            PlayerManager.Instance.saveLoad.talentSkill[selectPlayer - 1] = true;
            //更新主界面天赋值渲染
            gameObject.GetComponent<StartMove>().talentText.text = PlayerManager.Instance.saveLoad.Talent.ToString();
            GameObject.Find("Canvas/TalentImage/ContentText").GetComponent<Text>().text = "成功激活天赋技能";
            // Saved so the spent points and the unlock are kept after the scene changes.
            PlayerManager.Instance.SaveByJson();
        }
        else
        {
            if (PlayerManager.Instance.saveLoad.isAudioOpen)
            {
                startMove.cameraAudioSource.PlayOneShot(startMove.startAudioClip[4]);
            }
            GameObject.Find("Canvas/TalentImage/ContentText").GetComponent<Text>().text = "抱歉，你的天赋值不足100点，无法激活天赋技能";
        }
    }
    
    /// <summary>
    /// 初始化为新手教程Save
    /// </summary>
    public void TutorialButton()
    {
        // Unlike RoleSelect, this writes into the current save without calling InistanceSave and
        // does not set isStart.
        save = PlayerManager.Instance.saveLoad;
        save.Level = 0;
        save.PlayerHp = 12;
        save.PlayerHpMax = 12;
        save.Exp = 0;
        save.skill[0] = 1;
        save.skill[1] = 15;
        save.skill[2] = 21;
        save.skill[3] = Random.Range(31, 34);
        save.skillPosition[0] = 0;
        save.skillPosition[1] = 1;
        save.skillPosition[2] = 2;
        save.skillPosition[3] = 3;
        save.inEvent[0] = 5;
        save.playerNumber = 1;
        for (int i = 0; i < 8; i++)
        {
            save.bgEvent[i] = selectBackground[i];
        }
        PlayerManager.Instance.SaveByJson();
        // Goes straight to the Battle scene rather than Event.
        SceneManager.LoadScene("Battle");
    }
}
