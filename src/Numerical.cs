/*
 * Drives the battle HUD. It shows HP and four stats, each kept as the digits of a UI Text and
 * mirrored on a slider, plus seven shield counters. Start loads HP from the save, then
 * IncreaseEvent applies the gains earned in the run's events and the character's talent bonus.
 * Damage first drains the index 0 shield and then HP, which starts a bleed overlay that Update
 * animates through the material's "_Float0" value; a lethal hit may end the run. Every stat rise
 * is checked against the level's mission requirements, so each mission toggle is switched on once.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class Numerical : MonoBehaviour 
{

    #region 单例
    /// <summary>
    /// Set by the first Numerical to wake; later ones leave it pointing at the first.
    /// </summary>
    public static Numerical _instance;


    #endregion 

    #region 变量定义

    /// <summary>
    /// Index 0 is HP; indexes 1 to 4 are stats capped at 9 by NumerIncrease. The text is the only
    /// copy of each value, and every read parses it back with int.Parse.
    /// </summary>
    public List<Text> numerText = new List<Text>();
    /// <summary>
    /// Parallel to numerText: slider 0 shows HP as a fraction of playHpMax, and the others show
    /// value / 9.
    /// </summary>
    public List<Slider> numerSlider = new List<Slider>();
    /// <summary>
    /// Shield counters by index, in the order listed on AddSkillDecrease; only index 0 absorbs
    /// damage in PlayerHpDecrease.
    /// </summary>
    [HideInInspector]
    public List<int> addSkill = new List<int> { 0, 0, 0, 0, 0, 0,0 };

    public List<Text> addsKillText = new List<Text>();

    /// <summary>
    /// numericalParticle[i] flashes for stat i + 1; see NumericalParticle.
    /// </summary>
    public List<GameObject> numericalParticle = new List<GameObject>();


    /// <summary>
    /// Starts at the saved max and is raised by event gains in IncreaseEvent; it is not written
    /// back to the save here.
    /// </summary>
    public int playHpMax;

    public Text playHpText;

    /// <summary>
    /// While true, a lethal hit leaves HP at 1 instead of reviving or ending the run.
    /// </summary>
    public bool isNotDead;

    /// <summary>
    /// When false, the next lethal hit restores HP to 12 and sets this back to true, so it covers
    /// one hit.
    /// </summary>
    public bool isLife = true;

    public Image bleedDecreaseImage;


    public Image bleedEffectImage;

    public BattleMission battleMission;

    /// <summary>
    /// False while the one-shot bleed pulse runs; Update sets it back to true when the pulse ends.
    /// </summary>
    [HideInInspector]
    public bool isBleedNormal = true;

    /// <summary>
    /// False while the low-HP bleed loops; only PlayerHpIncrease, with HP above 2, sets it back to
    /// true.
    /// </summary>
    [HideInInspector]
    public bool isBleedSpecial = true;

    /// <summary>
    /// Which half of a bleed is running: false while bleedTemp rises, true while it falls. Both
    /// bleed kinds share it.
    /// </summary>
    bool isBleedIn;

    /// <summary>
    /// Current "_Float0" value written to the bleed material. It starts at 0 and keeps its last
    /// value between bleeds.
    /// </summary>
    float bleedTemp;


    CenterGame centerGame;

    #endregion

    #region 生命周期函数
    /// <summary>
    /// 单例
    /// </summary>
    private void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }

    void Start()
    {
        centerGame = GameObject.Find("CenGame").GetComponent<CenterGame>();
        addsKillText.Add(defenceText);

        addsKillText.Add(brambleText);

        addsKillText.Add(addAttackText);

        addsKillText.Add(addGrassText);

        addsKillText.Add(addFireText);

        addsKillText.Add(addWaterText);
        addsKillText.Add(addHpText);





        //// 初始化 hp sld
        playHpText = GameObject.Find("Canvas/Player/PlayerHp/HpText").GetComponent<Text>();
        // Order matters: the HP text and slider are filled from the save before IncreaseEvent,
        // which parses numerText[0] and heals from that value.
        playHpMax = PlayerManager.Instance.saveLoad.PlayerHpMax;
        numerText[0].text = PlayerManager.Instance.saveLoad.PlayerHp.ToString();
        playHpText.text = numerText[0].text;
        numerSlider[0].value = (float)PlayerManager.Instance.saveLoad.PlayerHp / (float)PlayerManager.Instance.saveLoad.PlayerHpMax;
        IncreaseEvent();


        // Flashes the particle for stat 1 (numericalParticle[0]) when the battle starts.
        StartCoroutine(NumericalParticle(1));

        #region 流血  
        // -1 is the value the bleed material is reset to whenever the overlay is hidden.
        bleedDecreaseImage.material.SetFloat("_Float0", -1);
        bleedDecreaseImage.gameObject.SetActive(false);
        #endregion
    }

    /// <summary>
    /// Scratch value shared by the stat and HP methods; each one reloads it from the text before
    /// using it.
    /// </summary>
    int numerValue;
    Text defenceText;
    Text brambleText;
    Text addAttackText;
    Text addGrassText;
    Text addFireText;
    Text addWaterText;
    Text addHpText;
    #endregion
    private void Update()
    {
        #region 流血  
        // One-shot bleed: bleedTemp rises by 1.5 per second until it reaches 0, then falls by 0.8
        // per second to -1, where the overlay is hidden and the flag reset. Starting from -1 this
        // takes about 0.67 s up and 1.25 s down. The first pulse of a battle starts at 0, so it
        // only falls.
        if (!isBleedNormal)
        {

            if (isBleedIn == false)
            {
                if (bleedTemp < 0)
                {
                    bleedTemp += 1.5f * Time.deltaTime;

                    bleedDecreaseImage.material.SetFloat("_Float0", bleedTemp);

                }
                else if (bleedTemp >= 0)
                {
                    isBleedIn = true;
                }
            }
            else if (isBleedIn == true)
            {
                if (bleedTemp > -1)
                {
                    bleedTemp -= 0.8f * Time.deltaTime;

                    bleedDecreaseImage.material.SetFloat("_Float0", bleedTemp);

                }
                else if (bleedTemp <= -1)
                {
                    bleedDecreaseImage.material.SetFloat("_Float0", -1);
                    isBleedNormal = true;
                    isBleedIn = false;
                    bleedDecreaseImage.gameObject.SetActive(false);
                }

            }
        }

        // Low-HP bleed: bleedTemp swings between -0.2 and -0.8, rising at 0.6 and falling at 0.3
        // per second. It never stops by itself; the overlay stays shown until a heal clears it.
        if (!isBleedSpecial)
        {

            if (isBleedIn == false)
            {
                if (bleedTemp < -0.2f)
                {
                    bleedTemp += 0.6f * Time.deltaTime;

                    bleedDecreaseImage.material.SetFloat("_Float0", bleedTemp);

                }
                else if (bleedTemp >= -0.2f)
                {
                    isBleedIn = true;
                }
            }
            else if (isBleedIn == true)
            {
                if (bleedTemp > -0.8f)
                {
                    bleedTemp -= 0.3f * Time.deltaTime;

                    bleedDecreaseImage.material.SetFloat("_Float0", bleedTemp);

                }
                else if (bleedTemp <= -0.8f)
                {
                    isBleedIn = false;

                }
            }


        }
        #endregion
    }

    #region 数值操作
    /// <summary>
    /// Adds to stat textIndex, capped at 9: for example 7 + 3 shows 9, and 4 + 3 shows 7. The shown
    /// value then goes to MissionJuage. textIndex must be at least 1, because NumericalParticle
    /// reads numericalParticle[textIndex - 1].
    /// </summary>
    public void NumerIncrease(int textIndex, int increase)
    {
        numerValue = int.Parse(numerText[textIndex].text);
        StartCoroutine(NumericalParticle(textIndex));

        if ((numerValue + increase) < 9)
        {
            numerValue += increase;
            numerText[textIndex].text = numerValue.ToString();
            NumerJudgeSlider(textIndex, numerValue);
        }
        else
        {
            numerText[textIndex].text = "9";
            NumerJudgeSlider(textIndex, 9);
        }
        MissionJuage(textIndex, int.Parse(numerText[textIndex].text));
    }

    /// <summary>
    /// Subtracts from stat textIndex; the text never shows less than 0. A decrease makes no mission
    /// check.
    /// </summary>
    public void NumerDecrease(int textIndex, int decrease)
    {
        numerValue = int.Parse(numerText[textIndex].text);
        numerValue -= decrease;
        StartCoroutine(NumericalParticle(textIndex));
        if (numerValue < 0)
        {
            numerText[textIndex].text = "0";
            NumerJudgeSlider(textIndex, numerValue);
        }
        else
        {
            numerText[textIndex].text = numerValue.ToString();
            NumerJudgeSlider(textIndex, numerValue);
        }
    }

    /// <summary>
    /// Heals from the HP in numerText[0] and writes the result to playHpText and the HP slider.
    /// Example: HP 2 with playHpMax 10 and a heal of 1 gives 3, which is above 2, so the low-HP
    /// bleed stops and its overlay is hidden.
    /// </summary>
    public void PlayerHpIncrease(int hp)
    {
        numerValue = int.Parse(numerText[0].text);
        numerValue += hp;
        // A heal past the max stops at the max; the bleed rule below then holds for both.
        if (numerValue > playHpMax)
        {
            numerValue = playHpMax;
        }
        if (numerValue > 2)
        {
            isBleedSpecial = true;

            bleedDecreaseImage.material.SetFloat("_Float0", -1);
            bleedDecreaseImage.gameObject.SetActive(false);
        }

        playHpText.text = numerValue.ToString();
        NumerJudgeSlider(0, numerValue);
    }

    /// <summary>
    /// Damage goes to the index 0 shield first. With shield 5 and a hit of 2, the shield drops to 3
    /// and HP is untouched. With shield 2 and a hit of 5, the shield drops to 0 and is hidden, and
    /// HP loses 3.
    /// </summary>
    public void PlayerHpDecrease(int hp)
    {
        numerValue = int.Parse(numerText[0].text);

        if (addSkill[0] >= hp)
        {
            addSkill[0] -= hp;
            addsKillText[0].text = addSkill[0].ToString();
            if (addSkill[0] == 0)
            {
                addsKillText[0].transform.parent.gameObject.GetComponent<Image>().sprite = null;
                addsKillText[0].transform.parent.gameObject.SetActive(false);
                addsKillText[0].gameObject.SetActive(false);
            }
        }
        else
        {
            if (addSkill[0] != 0)
            {
                hp -= addSkill[0];
                addSkill[0] = 0;
                addsKillText[0].text = addSkill[0].ToString();
                addsKillText[0].text = "0";
                addsKillText[0].transform.parent.gameObject.GetComponent<Image>().sprite = null;
                addsKillText[0].transform.parent.gameObject.SetActive(false);
                addsKillText[0].gameObject.SetActive(false);
            }
            numerValue -= hp;
            // A hit that leaves HP at 1 or 2 starts the looping low-HP bleed; 3 or more starts the
            // one-shot pulse.
            if (numerValue > 0)
            {
                #region 杀伤


                playHpText.text = numerValue.ToString();
                NumerJudgeSlider(0, numerValue);
                if (numerValue < 3)
                {
                    bleedDecreaseImage.gameObject.SetActive(true);
                    isBleedSpecial = false;

                }
                else
                {
                    bleedDecreaseImage.gameObject.SetActive(true);
                    isBleedNormal = false;
                }
                // Invoke finds BleedAudio by its name string, so renaming that method stops the
                // sound without a compile error.
                Invoke("BleedAudio", 0.1f);

                #endregion
            }
            else
            {
                // HP reached 0 or below. Checks run in order: isNotDead holds HP at 1, otherwise a
                // cleared isLife revives to 12, otherwise the run ends.
                if (!isNotDead)
                {


                    if (!isLife)
                    {
                        playHpText.text = "12";
                        NumerJudgeSlider(0, 12);
                        isLife = true;
                    }
                    else
                    {
                        Debug.Log("this Player is dead");
                        #region 死亡方法

                        // Death: the save is marked out of battle with expGetWay[0] zeroed and
                        // written to disk before the black fade plays and CenterGame switches
                        // level with that animation.
                        PlayerManager.Instance.saveLoad.isBattle = false;
                        PlayerManager.Instance.saveLoad.expGetWay[0] = 0;
                        PlayerManager.Instance.SaveByJson();

                        Animation blackAnimation = GameObject.Find("Canvas/BlackImage").GetComponent<Animation>();
                        blackAnimation.Play("BlackColor");

                        StartCoroutine(GameObject.Find("CenGame").GetComponent<CenterGame>().SwicthLevel(blackAnimation)); 
                        #endregion
                    }

                }
                else
                {
                    playHpText.text = "1";
                    NumerJudgeSlider(0, 1);
                }
            }
        }

    }
    #endregion

    #region 滑动条

    /// <summary>
    /// 番号： 文本序号; 
    /// 参数； 文本序号，当前数值
    /// </summary>
    public void NumerJudgeSlider(int textIndex, int currentNumer)
    {
        // The HP slider is a fraction of playHpMax, which the events may have raised above the saved
        // max. Other sliders are a fraction of 9, so for example 6 shows about 0.667.
        if (textIndex == 0)
        {
            StartCoroutine(HpSliderReach((float)currentNumer / (float)playHpMax));
        }
        else
        {
            numerSlider[textIndex].value = (float)currentNumer / 9f;
        }
    }
    /// <summary>
    /// Moves the HP slider toward the target fraction at 0.15 per second upward or 0.2 per second
    /// downward, one step per wait of Time.deltaTime, while pushing the effect overlay's "_Float0"
    /// the same way. Going from 1.0 to 0.5 takes about 2.5 s. The loop ends by snapping to the
    /// exact target.
    /// </summary>
    IEnumerator HpSliderReach(float hpSliderHpReach)
    {
        float effectValue = -1;
        bleedEffectImage.gameObject.SetActive(true);

        // Hides the effect overlay after 1 s even if the slider is still moving.
        Invoke("CloseBleedEffect", 1f);


        if (hpSliderHpReach > numerSlider[0].value)
        {

            while (hpSliderHpReach > numerSlider[0].value)
            {
                numerSlider[0].value += 0.15f * Time.deltaTime;

                effectValue += 2 * Time.deltaTime;


                bleedEffectImage.material.SetFloat("_Float0", effectValue);
                yield return new WaitForSeconds(Time.deltaTime);

            }
        }
        else
        {
            while (hpSliderHpReach < numerSlider[0].value)
            {

                numerSlider[0].value -= 0.2f * Time.deltaTime;
                effectValue -= 2.2f * Time.deltaTime;

                bleedEffectImage.material.SetFloat("_Float0", effectValue);
                yield return new WaitForSeconds(Time.deltaTime);
            }
        }
        numerSlider[0].value = hpSliderHpReach;
        bleedEffectImage.material.SetFloat("_Float0", 1);
        bleedEffectImage.gameObject.SetActive(false);
    }
    #endregion



    #region 返回数值判断

    public int NumerJudgeArrive(int textIndex)
    {
        return int.Parse(numerText[textIndex].text);
    }

    /// <summary>
    /// Returns which of stats 1 to 3 is largest. Ties go to the higher index: 5, 5, 3 returns 2,
    /// and 4, 4, 4 returns 3.
    /// </summary>
    public int NumerMostValue()
    {
        if (int.Parse(numerText[1].text) > int.Parse(numerText[2].text))
        {
            if (int.Parse(numerText[1].text) > int.Parse(numerText[3].text))
            {
                return 1;

            }
            else
            {
                return 3;
            }
        }
        else
        {
            if (int.Parse(numerText[2].text) > int.Parse(numerText[3].text))
            {
                return 2;
            }
            else
            {
                return 3;
            }
        }
    }

    /// <summary>
    /// 作用：获得 4 号数值和最大可降低数值中的小值
    /// 参数：最大可降低数值
    /// </summary>
    public int NumerDecreaseMax(int decreaseMax)
    {
        int attack = NumerJudgeArrive(4);
        if (attack < decreaseMax)
        {
            return attack;
        }
        else
        {
            return decreaseMax;
        }
    }

    #endregion

    #region 关卡事件结束加值
    public void IncreaseEvent()
    {
        // The tutorial (level 0) neither applies nor clears the run's event gains: the level 1
        // battle after it gets them.
        if (PlayerManager.Instance.saveLoad.Level != 0)
        {
            // Event gain slots: 1 replaces Exp rather than adding to it, 2 raises playHpMax, 3
            // heals, and 4 to 7 go to stats 4, 1, 2 and 3. The max is raised before the heal so
            // the heal can reach the new max.
            PlayerManager.Instance.saveLoad.Exp = PlayerManager.Instance.saveLoad.inEvent[1];
            playHpMax += PlayerManager.Instance.saveLoad.inEvent[2];
            PlayerHpIncrease(PlayerManager.Instance.saveLoad.inEvent[3]);
            NumerIncrease(4, PlayerManager.Instance.saveLoad.inEvent[4]);
            NumerIncrease(1, PlayerManager.Instance.saveLoad.inEvent[5]);
            NumerIncrease(2, PlayerManager.Instance.saveLoad.inEvent[6]);
            NumerIncrease(3, PlayerManager.Instance.saveLoad.inEvent[7]);
            // Clears every slot from 1 up, including 8, which is not read here; slot 0 is kept.
            // The save follows, so the gains apply only once.
            for (int i = 1; i < PlayerManager.Instance.saveLoad.inEvent.Length; i++)
            {
                PlayerManager.Instance.saveLoad.inEvent[i] = 0;
            }
            PlayerManager.Instance.SaveByJson();
        }


        // Talent of the current character, indexed by playerNumber - 1. Character 1 gets a defence
        // buff through the Skill objects, 2 gets +2 on stat 4, 3 gets nothing and 4 heals 2. This
        // runs at every Start, the tutorial included.
        if (PlayerManager.Instance.saveLoad.talentSkill[PlayerManager.Instance.saveLoad.playerNumber - 1])
        {
            switch (PlayerManager.Instance.saveLoad.playerNumber)
            {
                case 1:
                    GameObject.Find("Canvas/Skill").GetComponent<SelectSprites>().AddSmallSkill(true, "defence", "优先抵挡扣血");
                    GameObject.Find("Canvas/Skill").GetComponent<Skill>().SelectBuff(true, "defence", 2);

                    break;

                case 2:
                    NumerIncrease(4, 2);
                    break;

                case 3:
                    break;

                case 4:
                    #region 初始HP
                    PlayerHpIncrease(2);
                    break;
                #endregion

            }
        }
    }
    #endregion

    #region 护盾为0时关闭护盾标识

    /// <summary>
    /// 番号：护盾类型（0、1、2、3、4、5、6）分别是：防御、荆棘、攻击、草、火、水、Hp
    /// </summary>
    public void AddSkillDecrease(int which)
    {
        // Uses up one point of shield which; at 0 its icon and text are hidden. A counter already
        // at 0 stays at 0.
        addSkill[which]--;
        if (addSkill[which] < 1)
        {
            addSkill[which] = 0;
            addsKillText[which].transform.parent.gameObject.GetComponent<Image>().sprite = null;
            addsKillText[which].transform.parent.gameObject.SetActive(false);
            addsKillText[which].gameObject.SetActive(false);
        }
        addsKillText[which].text = addSkill[which].ToString();
    } 
    #endregion

    #region 特效延时关闭
    /// <summary>
    /// textIndex is a stat index from 1, so 1 maps to numericalParticle[0].
    /// </summary>
    IEnumerator NumericalParticle(int textIndex)
    {
        numericalParticle[textIndex - 1].SetActive(true);
        yield return new WaitForSeconds(1.2f);
        numericalParticle[textIndex - 1].SetActive(false);

    }
    #endregion

    #region 音效

    /// <summary>
    /// Called only by name through Invoke from PlayerHpDecrease; it plays battle clip 2 only when
    /// audio is on in the save.
    /// </summary>
    public void BleedAudio()
    {
        if (PlayerManager.Instance.saveLoad.isAudioOpen)
        {
            centerGame.battleAudioSource.PlayOneShot(centerGame.battleAudioClip[2], 1f);
        }
    }
    #endregion


    #region 流血效果关闭

    /// <summary>
    /// Invoked by name from HpSliderReach one second after it starts; it resets the effect material
    /// to 1 and hides the overlay.
    /// </summary>
    public void CloseBleedEffect()
    {
        bleedEffectImage.material.SetFloat("_Float0", 1);
        bleedEffectImage.gameObject.SetActive(false);
    }
    #endregion

    #region 匹配

    /// <summary>
    /// Each stays 1 until its mission toggle fires, so each toggle fires at most once per Numerical
    /// instance.
    /// </summary>
    int stepRgb = 1;
    int stepAtt = 1;
    /// <summary>
    /// Maps a stat index to a mission index when the level asks for that stat. A levelRequire[0,0]
    /// of 0, 1 or 2 maps stat 1, 2 or 3 to 5, 6 or 7, and a levelRequire[1,0] of 3 maps stat 4 to
    /// 8. Example: with levelRequire[0,0] = 1 and levelRequire[0,1] = 6, raising stat 2 to 6 maps
    /// to 6 and turns toggle 0 on. Unmapped stats stay at 1 to 4 and match neither check.
    /// </summary>
    public void MissionJuage(int textIndex, int number)
    {
        switch (textIndex)
        {
            case 1:
                if (battleMission.levelRequire[0, 0] == 0)
                {
                    textIndex = 5;
                }
                break;
            case 2:
                if (battleMission.levelRequire[0, 0] == 1)
                {
                    textIndex = 6;
                }
                break;
            case 3:
                if (battleMission.levelRequire[0, 0] == 2)
                {
                    textIndex = 7;
                }
                break;
            case 4:
                if (battleMission.levelRequire[1, 0] == 3)
                {
                    textIndex = 8;
                }
                break;
        }



        // A required amount of 0 turns that mission check off.
        if (stepRgb == 1 &&  textIndex > 4 && textIndex < 8 && battleMission.levelRequire[0, 1] != 0)
        {

            if (number >= battleMission.levelRequire[0, 1])
            {
                battleMission.ToggleIsOn(0);
                stepRgb = 0;
            }
        }
        else if (battleMission.levelRequire[1,0] == 3 && stepAtt == 1 && textIndex == 8 && battleMission.levelRequire[1, 1] != 0)
        {
            if (number >= battleMission.levelRequire[1, 1])
            {
                Debug.Log(battleMission.levelRequire[1,1]);
                battleMission.ToggleIsOn(1);

                stepAtt = 0;
            }
        }


    } 
    #endregion

}
