/*
 * Binds four skill slots to battle skills. Each skill runs as a coroutine: it checks and spends
 * element points held by Numerical, plays a shared show animation and sound, and after the
 * animation's length applies its effect to the player, the boss, or the nine ground tiles kept by
 * CenterGame. Awake resolves SelectSprites and CenterGame. Start then wires each button to
 * SelectSkill with its slot and copies the boss reference, so skills rely on both having run.
 * SelectSkill turns the clicked slot's saved skill id into a coroutine and records the slot for
 * ShowSkillEffect. Buff effects go through the SelectBuff overloads, which place or stack icons in
 * two rows of four and keep stack counts in Numerical's addSkill, capped at 6 when stacking.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Linq;

public class Skill : MonoBehaviour
{
    /// <summary>
    /// Indexed by the values in saveLoad.skillPosition, not by slot number, so slot 0 may drive any
    /// button in this list.
    /// </summary>
    public List<Button> skillButton = new List<Button>();
    /// <summary>
    /// Indexed by slot (0–3); ShowSkillEffect takes the sprite it shows from here using
    /// clickSkillPosition.
    /// </summary>
    public List<Image> skillImage = new List<Image>();
    /// <summary>
    /// Slots 0–3 are the player's buff row and 4–7 the boss row; the SelectBuff overloads address
    /// them as i + k * 4 with k 0 or 1.
    /// </summary>
    public List<Image> allBuffImage = new List<Image>();
    /// <summary>
    /// Parallel to allBuffImage: entry n holds the stack count for icon n.
    /// </summary>
    public List<Text> allBuffText = new List<Text>();
    public Image skillShowImage;
    /// <summary>
    /// Its "ShowSkill" clip length is the wait used both by ShowSkillEffect and by every skill
    /// coroutine before the effect applies.
    /// </summary>
    public Animation skillShowAnimation;
    /// <summary>
    /// Cache of clips by name. "ShowSkill" is added in Awake, and the category clips are added on
    /// first use in ShowSkillEffect.
    /// </summary>
    public Dictionary<string, AudioClip> skillAudioClip = new Dictionary<string, AudioClip>();
    [HideInInspector]
    public List<int> rangeNumberList = new List<int>();
    [HideInInspector]
    private List<int> rangeNubers;
    private CenterGame cenGame;
    /// <summary>
    /// Overwritten in Start with CenterGame's boss, so skills that touch the boss depend on Start
    /// having run.
    /// </summary>
    public Boss boss;
    public CueContext cueContext;
    private SelectSprites selectSprites;

    /// <summary>
    /// Scratch value holding the counter just read by whichever skill coroutine ran last. Every
    /// coroutine overwrites it right before its cost check.
    /// </summary>
    private int element;
    /// <summary>
    /// Slot (0–3) of the last clicked skill, set by SelectSkill before it starts the coroutine that
    /// ShowSkillEffect later reads.
    /// </summary>
    private int clickSkillPosition;

    void Awake()
    {
        // SelectSprites must sit on this same GameObject. It supplies the buff sprites, their
        // descriptions and the slot pictures.
        selectSprites = gameObject.GetComponent<SelectSprites>();
        cenGame = GameObject.Find("CenGame").GetComponent<CenterGame>();
        // Preloaded because every skill plays this sound first; the category sounds are loaded
        // lazily.
        skillAudioClip.Add("ShowSkill", Resources.Load<AudioClip>("Audio/Skill/ShowSkill"));
    }

    void Start()
    {
        // Runs once per equipped slot, 0 to 3.
        for (int i = 0; i < 4; i++)
        {
            int buttonIndex = PlayerManager.Instance.saveLoad.skillPosition[i];
            // A per-iteration copy for the lambda to capture. Capturing i would give every button
            // the loop's final value, 4, when clicked.
            int slot = i;

            skillButton[buttonIndex].onClick.AddListener(() =>
            {
                SelectSkill(slot);
            });

            // Fills the slot's picture and text for the button it was bound to.
            selectSprites.SelectPicText(slot, buttonIndex, true);
        }

        GameObject.Find("Canvas/Skill").GetComponent<SkillDescribe>().SkillNumberShow();
        // Copied here rather than in Awake, so CenterGame has its boss by the time this Start
        // runs.
        boss = cenGame.boss;
    }
    #region 技能数值增加减少
    IEnumerator PlayerHpIncrease(int hp, int deElement)
    {
        // Counter indices used throughout, per the hint texts: 1 is grass, 2 is fire, 3 is water.
        // Counter 4 is the one raised by the attack skills.
        element = Numerical._instance.NumerJudgeArrive(1);
        if (element >= deElement)
        {
            Numerical._instance.NumerDecrease(1, deElement);
            // The show coroutine runs alongside this one. Both wait the same clip length, so the
            // effect below lands about when the show animation ends, after the cost is already
            // paid.
            StartCoroutine(ShowSkillEffect(1));
            yield return new WaitForSeconds(skillShowAnimation.GetClip("ShowSkill").length);

            // Player gains the given HP: skill 1 pays 4 grass for 1 HP, and skill 2 pays 8 for 3.
            Numerical._instance.PlayerHpIncrease(hp);
        }
        else
        {
            cenGame.HintTextShow("因草元素不足" + deElement + "点,故无法使用此技能！",1);
        }
    }

    IEnumerator BossHpDecrease(int hp,int deElement)
    {
        element = Numerical._instance.NumerJudgeArrive(2);
        if (element >= deElement)
        {
            Numerical._instance.NumerDecrease(2, deElement);
            StartCoroutine(ShowSkillEffect(6));
            yield return new WaitForSeconds(skillShowAnimation.GetClip("ShowSkill").length);

            // Boss damage runs as the boss's own coroutine with false as its first argument;
            // skills 15 and 16 pass 2 and 4.
            StartCoroutine(boss.BossHpChange(false, hp));
        }
        else
        {
            cenGame.HintTextShow("因火元素不足" + deElement + "点,故无法使用此技能！",1);
        }
    }

    IEnumerator BossHpToPlayerHp(int hpIncreaseP,int HpDecreaseB,int deElement)
    {
        element = Numerical._instance.NumerJudgeArrive(2);
        if (element >= deElement)
        {
            Numerical._instance.NumerDecrease(2, deElement);
            StartCoroutine(ShowSkillEffect(1));
            yield return new WaitForSeconds(skillShowAnimation.GetClip("ShowSkill").length);

            // Pays fire, then damages the boss and heals the player. Skill 11 uses 1 and 1 for 5
            // fire, and skill 12 uses 2 and 2 for 8.
            StartCoroutine(boss.BossHpChange(false, HpDecreaseB));
            Numerical._instance.PlayerHpIncrease(hpIncreaseP);
        }
        else
        {
            cenGame.HintTextShow("因火元素不足" + deElement + "点,故无法使用此技能！",1);
        }
    }

    IEnumerator BossActiveTimeAdd()
    {
        element = Numerical._instance.NumerJudgeArrive(1);
        // Needs at least 6 grass and spends 5 of it.
        if (element >= 6)
        {
            Numerical._instance.NumerDecrease(1, 5);
            StartCoroutine(ShowSkillEffect(1));
            yield return new WaitForSeconds(skillShowAnimation.GetClip("ShowSkill").length);

            // The boss's ActiveTime goes up by one, and the new value is passed to BossActiveShow
            // for display.
            boss.ActiveTime++;
            boss.BossActiveShow(boss.ActiveTime);
        }
        else
        {
            cenGame.HintTextShow("因草元素不足6点,故无法使用此技能！", 1);
        }
    }

    IEnumerator PlayerHpToAttack(int dePlayerHp,int inActtack,int deElement)
    {
        element = Numerical._instance.NumerJudgeArrive(2);
        if (element >= deElement)
        {
            Numerical._instance.NumerDecrease(2, deElement);
            StartCoroutine(ShowSkillEffect(2));
            yield return new WaitForSeconds(skillShowAnimation.GetClip("ShowSkill").length);

            Numerical._instance.PlayerHpDecrease(dePlayerHp);
            // Trades player HP for counter 4: skill 13 pays 1 HP and 1 fire for +1, and skill 14
            // pays 2 HP and 4 fire for +3.
            Numerical._instance.NumerIncrease(4, inActtack);
        }
        else
        {
            cenGame.HintTextShow("因火元素不足"+deElement+"点,故无法使用此技能！",1);
        }
    }

    IEnumerator DontDead()
    {
        element = Numerical._instance.NumerJudgeArrive(2);
        if (element >= 3)
        {
            Numerical._instance.NumerDecrease(2, 3);
            StartCoroutine(ShowSkillEffect(4));
            yield return new WaitForSeconds(skillShowAnimation.GetClip("ShowSkill").length);

            // Applies only when the counter-0 value exceeds 1. PlayerHpDecrease gets that value
            // minus 1, so 5 passes 4; at 1 or below nothing is taken.
            if (Numerical._instance.NumerJudgeArrive(0) > 1)
            {
                Numerical._instance.PlayerHpDecrease(Numerical._instance.NumerJudgeArrive(0) - 1);
            }

            // The int form of Random.Range excludes its upper bound, so 0–9 are drawn and 0–3
            // succeed, a 40% chance. On failure the 3 fire stays spent and only a hint is shown.
            if (UnityEngine.Random.Range(0,10) < 4)
            {
                // On success isNotDead is raised in Numerical, and a "dontDead" icon is added
                // through the two-argument SelectBuff.
                Numerical._instance.isNotDead = true;
                cenGame.HintTextShow("成功触发本回合内最低保留1滴血效果！",2);
                SelectBuff(true, "dontDead");
            }else
            {
                cenGame.HintTextShow("概率抽奖中...失败，触发本技能失败！", 2);
            }
        }
        else
        {
            cenGame.HintTextShow("因火元素不足3点,故无法使用此技能！", 1);
        }
    }

    IEnumerator DeadToLife()
    {
        if (Numerical._instance.NumerJudgeArrive(1) > 5 && Numerical._instance.NumerJudgeArrive(2) > 5 && Numerical._instance.NumerJudgeArrive(3) > 5)
        {
            for(int i=1;i<4;i++)
            {
                Numerical._instance.NumerDecrease(i, 6);
            }

            StartCoroutine(ShowSkillEffect(2));
            yield return new WaitForSeconds(skillShowAnimation.GetClip("ShowSkill").length);

            Numerical._instance.isLife = false;
            for(int i=0;i<4;i++)
            {
                if(PlayerManager.Instance.saveLoad.skill[i]==15)
                {
                    skillButton[PlayerManager.Instance.saveLoad.skillPosition[i]].interactable = false;
                    break;
                }
            }
        }
    }
    #endregion

    IEnumerator CenOneGetDouble(int textNumer,int decreaseNumer)
    {
        // decreaseNumer is the counter paid (3 points) and textNumer the counter whose gain is
        // doubled; the two can differ.
        element = Numerical._instance.NumerJudgeArrive(decreaseNumer);
        if (element >= 3)
        {
            Numerical._instance.NumerDecrease(decreaseNumer, 3);
            StartCoroutine(ShowSkillEffect(4));
            yield return new WaitForSeconds(skillShowAnimation.GetClip("ShowSkill").length);
            // numerTemp takes the doubled counter: skill 40 calls (2, 1), paying grass and
            // doubling fire. The switch then shows the matching icon, and a textNumer outside 1–4
            // shows none.
            cenGame.numerTemp = textNumer;
             switch(textNumer)
            {
                case 1:
                    SelectBuff(true, "grass");
                    break;
                case 2:
                    SelectBuff(true, "fire");
                    break;
                case 3:
                    SelectBuff(true, "water");
                    break;
                case 4:
                    SelectBuff(true, "attack");
                    break;
            }
        }
        else
        {
            cenGame.HintTextShow("因" + decreaseNumer + "元素不足3点,故无法使用此技能！", 1);
        }
    }

    IEnumerator CenElementGetDouble()
    {
        element = Numerical._instance.NumerJudgeArrive(3);
        if (element >= 6)
        {
            Numerical._instance.NumerDecrease(3, 6);
            StartCoroutine(ShowSkillEffect(4));
            yield return new WaitForSeconds(skillShowAnimation.GetClip("ShowSkill").length);

            SelectBuff(true, "allElement");
            // The "allElement" icon is shown first, then CenterGame's elementMulti is set to 2.
            cenGame.elementMulti = 2;
        }
        else
        {
            cenGame.HintTextShow("因水元素不足6点,故无法使用此技能！", 1);
        }
    }

    IEnumerator ElementSort()
    {
        element = Numerical._instance.NumerJudgeArrive(3);
        if (element >= 1)
        {
            Numerical._instance.NumerDecrease(3, 1);
            StartCoroutine(ShowSkillEffect(2));
            yield return new WaitForSeconds(skillShowAnimation.GetClip("ShowSkill").length);

            int pool = 0, share = 0,pick=0;
            List<int> undealt = new List<int>() { 1, 2, 3 };
            for (int i = 1; i < 4; i++)
            {
                pool += Numerical._instance.NumerJudgeArrive(i);
                // Each element counter is added to pool and then decreased by its own value, which
                // leaves it at 0. Counters of 4, 7 and 1 give a pool of 12.
                Numerical._instance.NumerDecrease(i, Numerical._instance.NumerJudgeArrive(i));
            }

            // undealt holds the elements not yet dealt. pick chooses one at random and it is
            // removed once paid, so each element is dealt at most once.
            for (int i = 1; i < 4; i++)
            {
                // Chosen from the elements still undealt, so the order in which grass, fire and
                // water receive shares is random.
                pick = Random.Range(0, undealt.Count);
                if (i == 1)
                {
                    // The first element dealt gets a third of the pool by integer division: 12
                    // gives 4, and 10 gives 3.
                    share = pool / 3;
                }
                else
                {
                    if (pool != 0)
                    {
                        // Draws from 0 to the whole remaining pool; pool + 1 is used because the
                        // int upper bound is exclusive. The result is then capped at 9.
                        share = Random.Range(0, pool + 1);
                        if (share > 9)
                            share = 9;
                    }
                    else
                    {
                        share = 0;
                    }
                }

                // On the third element a fresh share has already been drawn. If the pool is not
                // empty and share is not 9, the last element gets the rest of the pool when share
                // + pool is at most 9, else 9 - share, and the loop ends. With a pool of 12: 4
                // goes first, a draw of 5 leaves 3, a third draw of 2 gives 5 <= 9, so the last
                // element gets 3.
                if (i == 3 && pool != 0 && share != 9)
                {
                    if (share + pool > 9)
                    {
                        share = 9 - share;
                        Numerical._instance.NumerIncrease(undealt[pick], share);
                    }
                    else
                    {
                        Numerical._instance.NumerIncrease(undealt[pick], pool);
                    }
                    break;
                }
                else
                {
                    // Pays the drawn share and removes it from the pool. On the third element this
                    // branch runs only when the pool is empty or share is exactly 9.
                    Numerical._instance.NumerIncrease(undealt[pick], share);
                    pool -= share;
                }

                undealt.RemoveAt(pick);
            }
        }
        else
        {
            cenGame.HintTextShow("因水元素不足1点,故无法使用此技能！", 1);
        }
    }

    IEnumerator ElementChange(int deNumer)
    {
        element = Numerical._instance.NumerJudgeArrive(deNumer);
        if (element >= 3)
        {
            Numerical._instance.NumerDecrease(deNumer, 3);
            StartCoroutine(ShowSkillEffect(2));
            yield return new WaitForSeconds(skillShowAnimation.GetClip("ShowSkill").length);

            List<int> others = new List<int>() { 1, 2, 3 };
            others.Remove(deNumer);
            // The paid element is dropped from the list, leaving two. Random.Range(0,2) picks one
            // of them and Random.Range(2,4) grants 2 or 3. Paying fire (2) leaves {1, 3}.
            Numerical._instance.NumerIncrease(others[Random.Range(0,2)], Random.Range(2,4));
        }
        else
        {
            switch (deNumer)
            {
                case 1:
                    cenGame.HintTextShow("因草元素不足3点,故无法使用此技能！", 1);
                    break;
                case 2:
                    cenGame.HintTextShow("因火元素不足3点,故无法使用此技能！", 1);
                    break;
                case 3:
                    cenGame.HintTextShow("因水元素不足3点,故无法使用此技能！", 1);
                    break;
            }
        }
    }

    IEnumerator ElementToAttack(int deNumer)
    {
        element = Numerical._instance.NumerJudgeArrive(deNumer);
        // The check is strict, so at least 4 of the chosen element are needed. It spends 3 and
        // adds 1 to counter 4.
        if (element > 3)
        {
            Numerical._instance.NumerDecrease(deNumer, 3);
            StartCoroutine(ShowSkillEffect(2));
            yield return new WaitForSeconds(skillShowAnimation.GetClip("ShowSkill").length);

            Numerical._instance.NumerIncrease(4,1);
        }
        else
        {
            switch (deNumer)
            {
                case 1:
                    cenGame.HintTextShow("因草元素不足4点,故无法使用此技能！", 1);
                    break;
                case 2:
                    cenGame.HintTextShow("因火元素不足4点,故无法使用此技能！", 1);
                    break;
                case 3:
                    cenGame.HintTextShow("因水元素不足4点,故无法使用此技能！", 1);
                    break;
            }
        }
    }

    IEnumerator CenOneRPSClick()
    {
        element = Numerical._instance.NumerJudgeArrive(3);
        if(element>=3)
        {
            Numerical._instance.NumerDecrease(3, 3);
            StartCoroutine(ShowSkillEffect(6));
            yield return new WaitForSeconds(skillShowAnimation.GetClip("ShowSkill").length);

            // ClickGroundSkill is called and isClick is raised. skillClick is set to 0 here, while
            // the three sibling click skills set 1, 2 and 3, so this value is what tells their
            // follow-ups apart in CenterGame.
            cenGame.ClickGroundSkill();
            cenGame.isClick = true;
            cenGame.skillClick = 0;
        }
        else
        {
            cenGame.HintTextShow("因水元素不足3点,故无法使用此技能！", 1);
        }
    }

    IEnumerator CenOneElementClick()
    {
        element = Numerical._instance.NumerJudgeArrive(3);
        if (element >= 2)
        {
            Numerical._instance.NumerDecrease(3, 2);
            StartCoroutine(ShowSkillEffect(6));
            yield return new WaitForSeconds(skillShowAnimation.GetClip("ShowSkill").length);

            cenGame.ClickGroundSkill();
            cenGame.isClick = true;
            // Code 1 marks the element-tile variant of the ground click.
            cenGame.skillClick = 1;
        }
        else
        {
            cenGame.HintTextShow("因水元素不足2点,故无法使用此技能！", 1);
        }
    }

    IEnumerator CenBossAwayClick()
    {
        element = Numerical._instance.NumerJudgeArrive(3);
        if (element >= 3)
        {
            // Needs at least 3 water and spends 2 of it.
            Numerical._instance.NumerDecrease(3, 2);
            StartCoroutine(ShowSkillEffect(6));
            yield return new WaitForSeconds(skillShowAnimation.GetClip("ShowSkill").length);

            cenGame.ClickGroundSkill();
            cenGame.isClick = true;
            // Code 2 marks the single boss-buff removal variant.
            cenGame.skillClick = 2;
        }
        else
        {
            cenGame.HintTextShow("因水元素不足3点,故无法使用此技能！", 1);
        }
    }

    IEnumerator CenBossAllAwayClick()
    {
        element = Numerical._instance.NumerJudgeArrive(3);
        if (element >= 6)
        {
            Numerical._instance.NumerDecrease(3, 6);
            StartCoroutine(ShowSkillEffect(3));
            yield return new WaitForSeconds(skillShowAnimation.GetClip("ShowSkill").length);


            // Unlike the single-target boss skill, this calls BossBuffAllAway directly, with no
            // ground click step.
            cenGame.BossBuffAllAway();
        }
        else
        {
            cenGame.HintTextShow("因水元素不足6点,故无法使用此技能！", 1);
        }
    }

    IEnumerator CenOneDestoryClick()
    {
        element = Numerical._instance.NumerJudgeArrive(3);
        if (element >= 4)
        {
            Numerical._instance.NumerDecrease(3, 4);
            StartCoroutine(ShowSkillEffect(6));
            yield return new WaitForSeconds(skillShowAnimation.GetClip("ShowSkill").length);

            cenGame.ClickGroundSkill();
            cenGame.isClick = true;
            // Code 3 marks the tile-removal variant.
            cenGame.skillClick = 3;
        }
        else
        {
            cenGame.HintTextShow("因水元素不足4点,故无法使用此技能！", 1);
        }
    }

    IEnumerator CenRoundChange()
    {
        element = Numerical._instance.NumerJudgeArrive(3);
        List<int> recheckTiles = new List<int>();
        if (element >= 8)
        {
            // Needs at least 8 water and spends 5 of it.
            Numerical._instance.NumerDecrease(3, 5);
            StartCoroutine(ShowSkillEffect(3));
            yield return new WaitForSeconds(skillShowAnimation.GetClip("ShowSkill").length);
            Transform gameObjectT;
            // Walks all nine tiles. A tile with two or more children loses its first two. A tile
            // with zero or one child is listed for a second check, except tile 4, the one
            // CenCenChange replaces.
            for (int i = 0; i < 9; i++)
            {
                gameObjectT = cenGame.gameObjectTotal[i].transform;
                if (gameObjectT.childCount != 1 && gameObjectT.childCount !=0)
                {
                    // Unity's Destroy takes effect at the end of the frame, so GetChild(1) and
                    // GetChild(0) still name the same two children here and again in the recheck
                    // below.
                    Destroy(gameObjectT.GetChild(1).gameObject);
                    Destroy(gameObjectT.GetChild(0).gameObject);
                }
                else if(i!=4)
                {
                    recheckTiles.Add(i);
                }
            }

            // After InstancePRCRound runs, only the listed tiles are revisited. The inner loop
            // finds the tile whose index matches the listed value and, if it now has two or more
            // children, destroys its first two.
            cenGame.InstancePRCRound();
            for (int i = 0; i < recheckTiles.Count; i++)
            {
                for (int j = 0; j < 9; j++)
                {
                    if (recheckTiles[i] == j)
                    {
                        gameObjectT = cenGame.gameObjectTotal[j].transform;
                        if (gameObjectT.childCount != 1 && gameObjectT.childCount != 0)
                        {
                            Destroy(gameObjectT.GetChild(1).gameObject);
                            Destroy(gameObjectT.GetChild(0).gameObject);
                        }
                        break;
                    }
                }
            }
        }
        else
        {
            cenGame.HintTextShow("因水元素不足8点,故无法使用此技能！", 1);
        }
    }

    IEnumerator CenCenChange()
    {
        element = Numerical._instance.NumerJudgeArrive(3);
        if (element >= 6)
        {
            Numerical._instance.NumerDecrease(3, 6);
            StartCoroutine(ShowSkillEffect(3));
            yield return new WaitForSeconds(skillShowAnimation.GetClip("ShowSkill").length);

            // Destroys the first child of tile 4, then calls InstancePRCCenter.
            Destroy(cenGame.gameObjectTotal[4].transform.GetChild(0).gameObject);
            cenGame.InstancePRCCenter();
        }
        else
        {
            cenGame.HintTextShow("因水元素不足6点,故无法使用此技能！", 1);
        }
    }

    IEnumerator PlayerHpDefence(int increaseDefence,int deElement)
    {
        element = Numerical._instance.NumerJudgeArrive(1);
        if (element >= deElement)
        {
            Numerical._instance.NumerDecrease(1, deElement);
            StartCoroutine(ShowSkillEffect(4));
            yield return new WaitForSeconds(skillShowAnimation.GetClip("ShowSkill").length);
            // The amount goes through the three-argument SelectBuff. If the "defence" icon is
            // already shown, it stacks into addSkill[0] up to 6; otherwise addSkill[0] is set to
            // the amount. Skill 6 gives 1 for 3 grass, and skill 7 gives 2 for 5.
            SelectBuff(true, "defence", increaseDefence);
        }
        else
        {
            cenGame.HintTextShow("因草元素不足"+deElement+"点,故无法使用此技能！", 1);
        }
    }

    IEnumerator AddBramble(int increaseDefence,int deElement)
    {
        element = Numerical._instance.NumerJudgeArrive(1);
        if (element >= deElement)
        {
            Numerical._instance.NumerDecrease(1, deElement);
            StartCoroutine(ShowSkillEffect(4));
            yield return new WaitForSeconds(skillShowAnimation.GetClip("ShowSkill").length);
            // Same path as defence but with the "bramble" icon and addSkill[1]. Skill 3 gives 1
            // for 3 grass, and skill 4 gives 2 for 5.
            SelectBuff(true, "bramble", increaseDefence);
        }
        else
        {
            cenGame.HintTextShow("因草元素不足"+deElement+"点,故无法使用此技能！", 1);
        }
    }

    IEnumerator AddAttack()
    {
        element = Numerical._instance.NumerJudgeArrive(2);
        if (element >= 4)
        {
            // Needs at least 4 fire and spends 3 of it.
            Numerical._instance.NumerDecrease(2, 3);
            StartCoroutine(ShowSkillEffect(4));
            yield return new WaitForSeconds(skillShowAnimation.GetClip("ShowSkill").length);
            // The current counter-4 value becomes the buff amount, then that counter's text is set
            // to "0" and NumerJudgeSlider(4, 0) is called. The value moves into "addAttack": a
            // counter of 5 becomes a new buff of 5, and the cap of 6 applies only when stacking.
            SelectBuff(true, "addAttack", Numerical._instance.NumerJudgeArrive(4));
            Numerical._instance.numerText[4].text = "0";
            Numerical._instance.NumerJudgeSlider(4, 0);
        }
        else
        {
            cenGame.HintTextShow("因火元素不足4点,故无法使用此技能！", 1);
        }
    }

    IEnumerator AddElement(int deNumer)
    {
        element = Numerical._instance.NumerJudgeArrive(deNumer);
        if (element >= 3)
        {
            Numerical._instance.NumerDecrease(deNumer, 3);
            StartCoroutine(ShowSkillEffect(4));
            yield return new WaitForSeconds(skillShowAnimation.GetClip("ShowSkill").length);

            // Adds a one-point buff for the element paid: addGrass, addFire or addWater, which
            // stack into addSkill[3], [4] or [5].
            switch (deNumer)
            {
                case 1:
                    SelectBuff(true, "addGrass", 1);
                    break;
                case 2:
                    SelectBuff(true, "addFire", 1);
                    break;
                case 3:
                    SelectBuff(true, "addWater", 1);
                    break;
            }
        }
        else
        {
            switch (deNumer)
            {
                case 1:
                    cenGame.HintTextShow("因草元素不足2点,故无法使用此技能！", 1);
                    break;
                case 2:
                    cenGame.HintTextShow("因火元素不足2点,故无法使用此技能！", 1);
                    break;
                case 3:
                    cenGame.HintTextShow("因水元素不足2点,故无法使用此技能！", 1);
                    break;
            }
        }
    }

    IEnumerator AddPlayerHp()
    {
        element = Numerical._instance.NumerJudgeArrive(1);
        if (element >= 4)
        {
            // Needs at least 4 grass and spends 3 of it.
            Numerical._instance.NumerDecrease(1, 3);
            StartCoroutine(ShowSkillEffect(4));
            yield return new WaitForSeconds(skillShowAnimation.GetClip("ShowSkill").length);
            // "addHp" stacks by one into addSkill[6], capped at 6.
            SelectBuff(true, "addHp",1);
        }
        else
        {
            cenGame.HintTextShow("因草元素不足4点,故无法使用此技能！", 1);
        }
    }
    #region 对应技能修改
    /// <summary>
    /// 技能id 1：回血1HP 2：回血3HP 3：荆棘1点 4：荆棘2点 5：加血上限 6：本回合抵挡1点 7：本回合抵挡2点 8：boss动作槽+1 
    /// 11：Boss掉血1HP,自身回血1HP 12：boss掉血2HP,自身回血2hp 13：自身掉血1HP，自身攻击+1 
    /// 14：自身掉血2HP，自身攻击+3 15：boss掉血2HP 16：boss掉血4HP 17：自己回合致死，保留1滴血 
    /// 18：增加攻击力 21：本回合地块变为石头剪刀布随机出现  22：本回合地块变为属性地块随机出现 
    /// 23：本回合随机1boss增益清除 24：本回合随机1地块消失 25：刷新地板（除中心地块不刷新） 
    /// 26：随机改变中心地块动态 27：所有元素重置并随机分配 28：加倍元素获得（反正只能获得亏不能获益） 
    /// 29：清除所有boss增益 31：草元素转换为随机其他元素2-3 32：火元素转换为随机其他元素2-3 
    /// 33：水元素转换为随机其他元素2-3 34：草元素转换为攻击 35：火元素转换为攻击 36：水元素转换为攻击
    /// 37：消耗草元素，本回合攻击获取翻倍 38：消耗火元素，本回合攻击获取翻倍 39：消耗水元素，本回合攻击获取翻倍
    /// 40：本回合火元素获取翻倍 41：本回合水元素获取翻倍 42：本回合草元素获取翻倍
    /// 43：每过一回合增加草元素 44：每过一回合增加火元素 45：每过一回合增加水元素
    /// </summary>
    public void SelectSkill(int i)
    {
        // Must be set before the coroutine starts, because ShowSkillEffect reads it to pick the
        // sprite it shows.
        clickSkillPosition = i;
        #region 技能对应功能实现
        // The saved skill id for slot i picks the coroutine and its arguments; an id with no case
        // does nothing.
        switch (PlayerManager.Instance.saveLoad.skill[i])
        {
            case 1:
                StartCoroutine(PlayerHpIncrease(1, 4));
                break;
            case 2:
                StartCoroutine(PlayerHpIncrease(3, 8));
                break;
            case 3:
                StartCoroutine(AddBramble(1, 3));
                break;
            case 4:
                StartCoroutine(AddBramble(2, 5));
                break;
            case 5:
                StartCoroutine(AddPlayerHp());
                break;
            case 6:
                StartCoroutine(PlayerHpDefence(1, 3));
                break;
            case 7:
                StartCoroutine(PlayerHpDefence(2, 5));
                break;
            case 8:
                StartCoroutine(BossActiveTimeAdd());
                break;
            case 11:
                StartCoroutine(BossHpToPlayerHp(1,1, 5));
                break;
            case 12:
                StartCoroutine(BossHpToPlayerHp(2,2, 8));
                break;
            case 13:
                StartCoroutine(PlayerHpToAttack(1, 1, 1));
                break;
            case 14:
                StartCoroutine(PlayerHpToAttack(2, 3, 4));
                break;
            case 15:
                StartCoroutine(BossHpDecrease(2, 5));
                break;
            case 16:
                StartCoroutine(BossHpDecrease(4, 8));
                break;
            case 17:
                StartCoroutine(DontDead());
                break;
            case 18:
                StartCoroutine(AddAttack());
                break;
            case 21:
                StartCoroutine(CenOneRPSClick());
                break;
            case 22:
                StartCoroutine(CenOneElementClick());
                break;
            case 23:
                StartCoroutine(CenBossAwayClick());
                break;
            case 24:
                StartCoroutine(CenOneDestoryClick());
                break;
            case 25:
                StartCoroutine(CenRoundChange());
                break;
            case 26:
                StartCoroutine(CenCenChange());
                break;
            case 27:
                StartCoroutine(ElementSort());
                break;
            case 28:
                StartCoroutine(CenElementGetDouble());
                break;
            case 29:
                StartCoroutine(CenBossAllAwayClick());
                break;
            case 31:
                StartCoroutine(ElementChange(1));
                break;
            case 32:
                StartCoroutine(ElementChange(2));
                break;
            case 33:
                StartCoroutine(ElementChange(3));
                break;
            case 34:
                StartCoroutine(ElementToAttack(1));
                break;
            case 35:
                StartCoroutine(ElementToAttack(2));
                break;
            case 36:
                StartCoroutine(ElementToAttack(3));
                break;
            case 37:
                StartCoroutine(CenOneGetDouble(4, 1));
                break;
            case 38:
                StartCoroutine(CenOneGetDouble(4, 2));
                break;
            case 39:
                StartCoroutine(CenOneGetDouble(4, 3));
                break;
            case 40:
                StartCoroutine(CenOneGetDouble(2, 1));
                break;
            case 41:
                StartCoroutine(CenOneGetDouble(3, 2));
                break;
            case 42:
                StartCoroutine(CenOneGetDouble(1, 3));
                break;
            case 43:
                StartCoroutine(AddElement(1));
                break;
            case 44:
                StartCoroutine(AddElement(2));
                break;
            case 45:
                StartCoroutine(AddElement(3));
                break;
        }
        #endregion
    }
    #endregion
    #region 技能增益减益
    IEnumerator ShowSkillEffect(int selectAudio)
    {
        // A display plays only when the animation object is inactive. Otherwise the else branch
        // hides it and starts this coroutine again, and the new run takes this branch.
        if (!skillShowAnimation.gameObject.activeSelf)
        {
            string clipName= string.Empty;

            // The shared sound plays at 0.8 volume, and only when audio is on in the save.
            if (PlayerManager.Instance.saveLoad.isAudioOpen)
                cenGame.battleAudioSource.PlayOneShot(skillAudioClip["ShowSkill"],0.8f);

            skillShowAnimation.gameObject.SetActive(true);
            // Shows the clicked slot's picture in the show image for the length of the animation.
            skillShowImage.sprite = skillImage[clickSkillPosition].sprite;
            skillShowAnimation.Play();
            yield return new WaitForSeconds(skillShowAnimation.GetClip("ShowSkill").length);

            if (PlayerManager.Instance.saveLoad.isAudioOpen)
            {
                // After the animation, a second sound is chosen by category: 1 PlayerAndBoss, 2
                // Element, 3 CenGround, 4 AddSkill.
                switch(selectAudio)
                {
                    case 1:
                        clipName = "PlayerAndBoss";
                        break;
                    case 2:
                        clipName = "Element";
                        break;
                    case 3:
                        clipName = "CenGround";
                        break;
                    case 4:
                        clipName = "AddSkill";
                        break;
                    default:
                        Debug.Log("Does not exits this audioClip");
                        break;
                }
                // Loads each category clip from Resources under Audio/Skill on first use and
                // caches it by name, so later skills reuse it.
                if (!skillAudioClip.ContainsKey(clipName))
                    skillAudioClip.Add(clipName, Resources.Load<AudioClip>("Audio/Skill/" + clipName));

                cenGame.battleAudioSource.PlayOneShot(skillAudioClip[clipName], 1);
            }
            // Hidden again at the end, so the next skill finds the object inactive and takes the
            // first branch.
            skillShowAnimation.gameObject.SetActive(false);
        }
        else
        {
            skillShowAnimation.gameObject.SetActive(false);
            StartCoroutine(ShowSkillEffect(selectAudio));
        }
    }

    /// <summary>
    /// Walks the player row, slots 0–3, and stops at the first hidden icon. An active icon whose
    /// count text is hidden is hidden too, while icons showing a count stay. Icons from the
    /// two-argument SelectBuff never turn their count text on here.
    /// </summary>
    public void DecreaseBuff()
    {
        for (int i = 0; i < 4; i++)
        {
            if (allBuffImage[i].gameObject.activeSelf)
            {
                if (!allBuffText[i].gameObject.activeSelf)
                    allBuffImage[i].gameObject.SetActive(false);
                else
                    Debug.Log("目前没有累计的技能");
            }
            else
                break;
        }
    }

    /// <summary>
    /// 如果技能增益不存在着按顺序叠加……
    /// </summary>
    public void SelectBuff(bool isPlayerList, string spriteName)
    {
        // number is the free slot for a new icon, and isExist records that an icon with this
        // sprite name is already shown.
        int number = 0;
        bool isExist = false;
        int k = 0;

        if(isPlayerList)
        {
            // k picks the row: 0 for the player's slots 0–3, 1 for the boss's slots 4–7.
            k = 0;
        }
        else
        {
            k = 1;
        }

        for (int i = 0; i < 4; i++)
        {
            // Scans the row in order and stops at the first hidden icon, so a matching icon placed
            // after a gap is not found by this overload.
            if (allBuffImage[i + k * 4].IsActive())
            {
                if (allBuffImage[i + k * 4].sprite.name == spriteName)
                {
                    // An icon with the same sprite name is already shown. This overload neither
                    // stacks nor counts, so nothing more happens.
                    isExist = true;
                    break;
                }
            }
            else
            {
                // The first hidden slot, as a full index: boss slot 1 gives 1 + 1 * 4 = 5.
                number = i + k * 4;
                break;
            }
        }

        if (!isExist)
        {
            // The sprite is looked up by name among all the buff sprites; a name not among them
            // shows nothing.
            for (int i = 0; i < (isPlayerList ? selectSprites.playerBuffSprite : selectSprites.bossBuffSprite).Count; i++)
            {
                if (isPlayerList)
                {
                    if (selectSprites.playerBuffSprite[i].name == spriteName)
                    {
                        allBuffImage[number].sprite = selectSprites.playerBuffSprite[i];
                        allBuffImage[number].gameObject.SetActive(true);
                        // Descriptions sit in cueContext.skillText offset by 4 for the player row
                        // and 8 for the boss row: player slot 2 writes skillText[6], and boss slot
                        // 5 writes skillText[13].
                        cueContext.skillText[number+4].text = selectSprites.playerBuffString[i];
                        break;
                    }
                }
                else
                {
                    if (selectSprites.bossBuffSprite[i].name == spriteName)
                    {
                        allBuffImage[number].sprite = selectSprites.bossBuffSprite[i];
                        allBuffImage[number].gameObject.SetActive(true);
                        cueContext.skillText[number + 8].text = selectSprites.playerBuffString[i];
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 技能增益加成
    /// </summary>
    /// <param name="isPlayerList"></param>
    /// <param name="spriteName"></param>
    /// <param name="addSome"></param>
    public void SelectBuff(bool isPlayerList, string spriteName,int addSome)
    {
        // Same row layout as the two-argument overload. firstHidden keeps the first hidden slot
        // within the row and stays -1 while none has been seen.
        int number = 0;
        bool isExist = false;
        int k = 0,firstHidden=-1;

        if (isPlayerList)
            k = 0;
        else
            k = 1;

        // Unlike the two-argument overload, this scan does not stop at hidden icons, so a matching
        // icon is still found past a gap left by DecreaseBuff.
        for (int i = 0; i < 4; i++)
        {
            if (allBuffImage[i + k * 4].IsActive())
            {
                if (allBuffImage[i + k * 4].sprite.name == spriteName)
                {
                    // Each buff name owns one addSkill entry: defence 0, bramble 1, addAttack 2,
                    // addGrass 3, addFire 4, addWater 5, addHp 6. Stacking adds and caps at 6:
                    // defence at 5 plus 2 gives 7, which becomes 6.
                    switch (spriteName)
                    {
                        case "defence":
                            Numerical._instance.addSkill[0] += addSome;
                            if (Numerical._instance.addSkill[0] > 6)
                            {
                                Numerical._instance.addSkill[0] = 6;
                            }
                            allBuffText[i + k * 4].text = Numerical._instance.addSkill[0].ToString();
                            break;
                        case "bramble":
                            Numerical._instance.addSkill[1] += addSome;
                            if (Numerical._instance.addSkill[1] > 6)
                            {
                                Numerical._instance.addSkill[1] = 6;
                            }
                            allBuffText[i + k * 4].text = Numerical._instance.addSkill[1].ToString();
                            break;
                        case "addAttack":
                            Numerical._instance.addSkill[2] += addSome;
                            if (Numerical._instance.addSkill[2] > 6)
                            {
                                Numerical._instance.addSkill[2] = 6;
                            }
                            allBuffText[i + k * 4].text = Numerical._instance.addSkill[2].ToString();
                            break;
                        case "addGrass":
                            Numerical._instance.addSkill[3] += addSome;
                            if (Numerical._instance.addSkill[3] > 6)
                            {
                                Numerical._instance.addSkill[3] = 6;
                            }
                            allBuffText[i + k * 4].text = Numerical._instance.addSkill[3].ToString();
                            break;
                        case "addFire":
                            Numerical._instance.addSkill[4] += addSome;
                            if (Numerical._instance.addSkill[4] > 6)
                            {
                                Numerical._instance.addSkill[4] = 6;
                            }
                            allBuffText[i + k * 4].text = Numerical._instance.addSkill[4].ToString();
                            break;
                        case "addWater":
                            Numerical._instance.addSkill[5] += addSome;
                            if (Numerical._instance.addSkill[5] > 6)
                            {
                                Numerical._instance.addSkill[5] = 6;
                            }
                            allBuffText[i + k * 4].text = Numerical._instance.addSkill[5].ToString();
                            break;
                        case "addHp":
                            Numerical._instance.addSkill[6] += addSome;
                            if (Numerical._instance.addSkill[6] > 6)
                            {
                                Numerical._instance.addSkill[6] = 6;
                            }
                            allBuffText[i + k * 4].text = Numerical._instance.addSkill[6].ToString();
                            break;
                    }
                    
                    isExist = true;
                    break;
                }
            }
            else
            {
                if(firstHidden==-1)
                {
                    // Only the first hidden slot is kept, so a new icon fills the earliest gap in
                    // the row.
                    firstHidden = i;
                }

                // number is only filled in here, when the scan reaches slot 3 with no match and
                // slot 3 is itself hidden.
                if (i==3)
                    number = firstHidden + k * 4;
            }
        }
        if (!isExist)
        {
            // Looks the name up among the row's sprites. The first match places the icon, and an
            // unknown name places nothing.
            for (int i = 0; i < (isPlayerList ? selectSprites.playerBuffSprite : selectSprites.bossBuffSprite).Count; i++)
            {
                if (isPlayerList)
                {
                    if (selectSprites.playerBuffSprite[i].name == spriteName)
                    {
                        // A new player buff registers this slot's count text with Numerical under
                        // the buff's addSkill index. It then sets that index to addSome without
                        // the cap that stacking applies, and writes the count.
                        switch (spriteName)
                        {
                            case "defence":
                                Numerical._instance.addsKillText[0] = allBuffText[number];
                                Numerical._instance.addSkill[0] = addSome;
                                allBuffText[number].text = Numerical._instance.addSkill[0].ToString();
                                break;
                            case "bramble":
                                Numerical._instance.addsKillText[1] = allBuffText[number];
                                Numerical._instance.addSkill[1] = addSome;
                                allBuffText[number].text = Numerical._instance.addSkill[1].ToString();
                                break;
                            case "addAttack":
                                Numerical._instance.addsKillText[2] = allBuffText[number];
                                Numerical._instance.addSkill[2] = addSome;
                                allBuffText[number].text = Numerical._instance.addSkill[2].ToString();
                                break;
                            case "addGrass":
                                Numerical._instance.addsKillText[3] = allBuffText[number];
                                Numerical._instance.addSkill[3] = addSome;
                                allBuffText[number].text = Numerical._instance.addSkill[3].ToString();
                                break;
                            case "addFire":
                                Numerical._instance.addsKillText[4] = allBuffText[number];
                                Numerical._instance.addSkill[4] = addSome;
                                allBuffText[number].text = Numerical._instance.addSkill[4].ToString();
                                break;
                            case "addWater":
                                Numerical._instance.addsKillText[5] = allBuffText[number];
                                Numerical._instance.addSkill[5] = addSome;
                                allBuffText[number].text = Numerical._instance.addSkill[5].ToString();
                                break;
                            case "addHp":
                                Numerical._instance.addsKillText[6] = allBuffText[number];
                                Debug.Log(Numerical._instance.addSkill.Count);
                                Numerical._instance.addSkill[6] = addSome;
                                allBuffText[number].text = Numerical._instance.addSkill[6].ToString();
                                break;
                        }

                        allBuffImage[number].sprite = selectSprites.playerBuffSprite[i];
                        cueContext.skillText[number + 4].text = selectSprites.playerBuffString[i];
                        allBuffImage[number].gameObject.SetActive(true);
                        // Turns on the icon's first child as well as the icon, unlike the
                        // two-argument overload.
                        allBuffImage[number].gameObject.transform.GetChild(0).gameObject.SetActive(true);
                        break;
                    }
                }
                else
                {
                    if (selectSprites.bossBuffSprite[i].name == spriteName)
                    {
                        allBuffImage[number].sprite = selectSprites.bossBuffSprite[i];
                        // Boss icons write their description at offset 8 and turn on the slot's
                        // count text.
                        cueContext.skillText[number + 8].text = selectSprites.playerBuffString[i];
                        allBuffImage[number].gameObject.SetActive(true);
                        allBuffText[number].gameObject.SetActive(true);
                        break;
                    }
                }
            }
        }
    }
#endregion
}
