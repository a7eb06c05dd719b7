/*
 * Runs the battle board: one center image and a ring of outer buttons whose sprite names carry a
 * type digit at position 0 and an element digit at position 1. Outer clicks (RoundClick) are
 * judged against the center's type digit; a success raises an element counter on Numerical and
 * resolves any player or boss marker on that slot. The center click (CentClick) resets per-round
 * state, rerolls every image, runs the boss attack, applies the damage shown in numerText[4] and
 * ages timed effects. While isClick is set, the next outer click applies the chosen skill
 * (SkillClickWay) instead of being judged.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class CenGame : MonoBehaviour
{
    #region 战斗数值
    //对方具体信息要从checkPoint里面调用
    public Boss boss;
    [HideInInspector]
    public bool isClick;
    [HideInInspector]
    public bool isSimilarClick;
    private Skill skill;
    /// <summary>
    /// Outer type digit minus center type digit from the latest outer click; RoundClick uses it to
    /// decide success.
    /// </summary>
    private int typeDifference;
    #endregion
    #region 列表
    /// <summary>
    /// Index 0 is the center image; index i must match buttonAdd[i], because RoundClick(i) reads
    /// imageSource[i] for the clicked button.
    /// </summary>
    public List<Image> imageSource = new List<Image>();
    /// <summary>
    /// Indices 0–2 are only used for the center and 3–14 only for outer slots; every name must
    /// start with two digits or the int.Parse calls throw.
    /// </summary>
    public List<Sprite> prsSprites = new List<Sprite>();
    public List<Button> buttonAdd = new List<Button>();
    public List<Image> bossImage = new List<Image>();
    public List<Image> skillImage = new List<Image>();
    #endregion
    #region 效果时间显示
    [HideInInspector]
    public List<int> effectBoss = new List<int>();
    [HideInInspector]
    public List<int> effectSkill = new List<int>();
    private bool isEffectBoss = true;
    private bool isEffectSkill = true;
    #endregion
    //储存不同随即数
    [HideInInspector]
    public int[] bossMethord = new int[9];
    [HideInInspector]
    public int[] skillMethord = new int[9];
    #region 技能乘法运算用
    [HideInInspector]
    public int skillMulti = 1;
    [HideInInspector]
    public int elementMulti = 1;
    #endregion
    //记录技能点击情况
    [HideInInspector]
    public int skillClick = -1;
    [HideInInspector]
    public int numerTemp = -1;
    //是否更换图案
    [HideInInspector]
    public bool isMoreClick = true;

    CheckPoint checkPoint = new CheckPoint();
    /// <summary>
    /// Images and listeners come first; the Skill component is found by the path "Canvas/Skill",
    /// and the marker lists are built last. ExistEffect needs both before the first outer click.
    /// </summary>
    void Start()
    {
        InstancePRC();
        ButtonAddlistener();
        boss = checkPoint.BossInstance(boss);
        skill = GameObject.Find("Canvas/Skill").GetComponent<Skill>();
        CenSkillIns();
    }

    /// <summary>
    /// 按钮添加方法
    /// </summary>
    public void ButtonAddlistener()
    {
        // Button 0 is the center; the loop starts at 1 so it never gets a RoundClick listener.
        buttonAdd[0].onClick.AddListener(() => { CentClick(); });
        for (int i = 1; i < buttonAdd.Count; i++)
        {
            // Copies the loop variable so each lambda keeps its own slot index instead of the
            // final value of i.
            int index = i;
            buttonAdd[index].onClick.AddListener(() => { RoundClick(index); });
        }
    }
    /// <summary>
    /// 中心按钮点击方法
    /// </summary>
    public void CentClick()
    {
        // Per-round modifiers go back to their defaults before the new round's images are drawn.
        elementMulti = 1;
        isSimilarClick = false;
        numerTemp = -1;
        isMoreClick = true;
        //中心按钮更换图像
        InstancePRC();
        //boss进行一轮伤害
        boss.BossAttack();
        //boss的血量进行变化
        StartCoroutine(boss.BossHpChange(false, int.Parse(Numerical._instance.numerText[4].text)));
        // Zeroed after its value has been passed to the coroutine, so the same damage is not
        // applied again next round.
        Numerical._instance.numerText[4].text = "0";
        EffectCount();
    }
    /// <summary>
    /// 外圈按钮点击方法
    /// </summary>
    /// <param name="i"></param>
    public void RoundClick(int i)
    {
        if (!isClick)
        {
            // Example: outer "2…" against center "1…" gives 1, and outer "1…" against center "3…"
            // gives -2; both count as a win in normal mode.
            typeDifference = int.Parse(imageSource[i].sprite.name.Substring(0, 1)) - int.Parse(imageSource[0].sprite.name.Substring(0, 1));
            if (!isSimilarClick)
            {
                // Only a difference of 1 or -2 wins, so types 1→2→3→1 form a cycle where each type
                // beats the one before it.
                if (typeDifference == 1 || typeDifference == -2)
                {
                    ClickSuccess(i);
                }
            }
            else
            {
                // In similar mode only an outer image of the same type as the center succeeds.
                if (typeDifference == 0)
                {
                    ClickSuccess(i);
                }
            }
        }
        else
        {
            // A pending skill click is handled without judging the type, and isClick is cleared so
            // only one click uses it.
            SkillClickWay(i);
            isClick = false;
        }
    }
    /// <summary>
    /// 点击成功方法
    /// </summary>
    /// <param name="i"></param>
    public void ClickSuccess(int i)
    {
        // The element digit is the sprite name's second character.
        int element = int.Parse(imageSource[i].sprite.name.Substring(1, 1));
        Numerical._instance.NumerIncrease(element, elementMulti);
        //相同增加
        if (numerTemp == element)
        {
            // Duplicate gain for a repeated element: with numerTemp 2 and element 2, the counter
            // rises by elementMulti twice.
            Numerical._instance.NumerIncrease(element, elementMulti);
        }
        if (!isMoreClick)
        {
            // Random.Range with ints excludes the upper bound, so this picks outer sprites 3
            // through 14.
            imageSource[i].sprite = prsSprites[Random.Range(3, 15)];
        }
        // Markers on the slot resolve only after the element gain has been counted.
        ExistEffect(i);
    }
    /// <summary>
    /// 初始化外圈图片
    /// </summary>
    public void InstancePRC()
    {
        for (int i = 0; i < imageSource.Count; i++)
        {
            if (i != 0)
            {
                // Outer slots draw from sprites 3–14.
                imageSource[i].sprite = prsSprites[Random.Range(3, 15)];
            }
            else
            {
                // The center draws from sprites 0–2 only.
                imageSource[i].sprite = prsSprites[Random.Range(0, 3)];
            }
        }
    }

    /// <summary>
    /// 判断技能效果是否存在
    /// </summary>
    /// <param name="i"></param>
    public void ExistEffect(int i)
    {
        //玩家技能
        if (skillImage[i].IsActive())
        {
            // The player marker resolves before the boss marker, so a heal is applied before any
            // counter loss on the same slot.
            SkillAttackWay(i);
            skillImage[i].gameObject.SetActive(false);
            // The slot index is removed from the Skill component's rangeNumberList together with
            // hiding the marker, keeping the list and the visible markers in step.
            skill.rangeNumberList.Remove(i);
            skillMethord[i] = 0;
        }
        //boss技能
        if (bossImage[i].IsActive())
        {
            BossAttackWay(i);
            bossImage[i].gameObject.SetActive(false);
            // Same cleanup for the boss side: the boss's rangeNumberList loses this slot index.
            boss.rangeNumberList.Remove(i);
            bossMethord[i] = 0;
        }
    }
    /// <summary>
    /// 技能实例化
    /// </summary>
    public void CenSkillIns()
    {
        // Appends one boss and one player marker per button in buttonAdd order, so markers at
        // index i belong to button i, with the center at 0.
        for (int i = 0; i < buttonAdd.Count; i++)
        {
            bossImage.Add(buttonAdd[i].transform.Find("BossImage").GetComponent<Image>());
            skillImage.Add(buttonAdd[i].transform.Find("PlayerImage").GetComponent<Image>());
        }
    }

    #region 技能效果范围选择
    /// <summary>
    /// 技能点击方法
    /// </summary>
    public void SkillClickWay(int i)
    {
        switch (skillClick)
        {
            // Rerolls only the chosen outer slot's image.
            case 0:
                //切换指定范围
                imageSource[i].sprite = prsSprites[Random.Range(3, 15)];
                break;
            case 1:
                //点击指定范围
                bossImage[i].gameObject.SetActive(false);
                boss.rangeNumberList.Remove(i);
                bossMethord[i] = 0;
                break;
            case 2:
                //增加指定范围
                Numerical._instance.NumerIncrease(int.Parse(imageSource[i].sprite.name.Substring(1, 1)), 1);
                ExistEffect(i);
                break;
            case 3:
                //解除指定点击锁
                buttonAdd[i].interactable = true;
                break;
            default:
                break;
        }
    }
    #endregion
    #region 技能攻击范围不同效果
    /// <summary>
    /// 技能造成伤害方式
    /// </summary>
    public void SkillAttackWay(int x)
    {
        // Resolved slots are reset to 0, so every player marker that reaches this switch with code
        // 0 heals by skillMulti.
        switch (skillMethord[x])
        {
            case 0:
                Numerical._instance.PlayerHpIncrease(skillMulti);
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// boss技能造成伤害
    /// </summary>
    public void BossAttackWay(int x)
    {
        switch (bossMethord[x])
        {
            case 1:
                // Code 1 always takes one from counter 0.
                Numerical._instance.NumerDecrease(0, 1);
                break;
            case 2:
                // Code 2 takes one from the counter matching the element currently shown on this
                // slot.
                Numerical._instance.NumerDecrease(int.Parse(imageSource[x].sprite.name.Substring(1, 1)), 1);
                break;
            case 3:
                // Integer Random.Range excludes 4, so one of counters 1, 2 or 3 loses a point.
                Numerical._instance.NumerDecrease(Random.Range(1, 4), 1);
                break;
            case 4:
                Numerical._instance.NumerDecrease(4, 1);
                break;
            case 5:
                // Code 5 shortens the boss's ActiveTime by one and refreshes its display.
                boss.ActiveTime--;
                boss.BossActiveShow(boss.ActiveTime);
                break;
            default:
                break;
        }
    }
    #endregion
    #region 技能时间效果统计
    /// <summary>
    /// 技能时间效果结算
    /// </summary>
    public void EffectCount()
    {
        // Timed effects last two center clicks: the first click after the list fills only clears
        // isEffectBoss, and the next one removes every listed marker and sets it back to true.
        // Entries added while the flag is false are removed at that next click too.
        if (effectBoss.Count > 0)
        {
            if (isEffectBoss)
            {
                isEffectBoss = false;
            }
            else
            {
                for (int i = 0; i < effectBoss.Count; i++)
                {
                    bossImage[effectBoss[i]].gameObject.SetActive(false);
                    // Buttons locked under a timed marker become clickable again when it expires.
                    buttonAdd[effectBoss[i]].interactable = true;
                    boss.rangeNumberList.Remove(effectBoss[i]);
                }
                effectBoss.Clear();
                isEffectBoss = true;
            }
        }
        // The player side counts down the same way, with its own flag, independently of the boss
        // side.
        if (effectSkill.Count > 0)
        {
            if (isEffectSkill)
            {
                isEffectSkill = false;
            }
            else
            {
                for (int i = 0; i < effectSkill.Count; i++)
                {
                    skillImage[effectSkill[i]].gameObject.SetActive(false);
                    buttonAdd[effectSkill[i]].interactable = true;
                    skill.rangeNumberList.Remove(effectSkill[i]);
                }
                effectSkill.Clear();
                isEffectSkill = true;
            }
        }
    }
    #endregion
}
