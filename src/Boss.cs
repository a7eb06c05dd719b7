using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The boss of one battle, made by CheckPoint.BossInstance. Its HP, its current skill and the
/// skill's wait (the five red slots) are shown under Canvas/BossBg.
/// </summary>
public class Boss
{
    /// <summary>
    /// Rounds left before the current skill hits. BossActiveShow keeps it at 5 at most.
    /// </summary>
    public int ActiveTime;
    /// <summary>
    /// Slots whose buff DestoryChild removes at the round's end; 10 marks an empty entry. The boss
    /// leaves both empty: BossBuff.NumberSomeRemove ends each buff's round.
    /// </summary>
    public int[] bossBuffTemp = { 10, 10 };
    /// <summary>
    /// The ring slots that carry a boss mark.
    /// </summary>
    public List<int> rangeNumberList = new List<int>();

    private int level;
    private int hp;
    // Each skill: rounds to wait, player HP lost, each element lost.
    private int[][] skills;
    // The skill now shown, -1 before the first is drawn.
    private int skill = -1;
    private CenterGame centerGame;
    private Text hpText;
    private Text skillText;
    private Transform activeSlots;

    public Boss(int level, int hp, int[][] skills)
    {
        this.level = level;
        this.hp = hp;
        this.skills = skills;
        centerGame = CheckPoint.cenGame;
        hpText = GameObject.Find("Canvas/BossBg/BossHp").GetComponent<Text>();
        skillText = GameObject.Find("Canvas/BossBg/BossSkill").GetComponent<Text>();
        activeSlots = GameObject.Find("Canvas/BossBg/ActiveTime").transform;
        hpText.text = hp.ToString();
        // The tutorial boss shows its skill only when BattleFristHint introduces it.
        if (level != 0)
        {
            NewSkill();
        }
        else
        {
            skillText.text = string.Empty;
            BossActiveShow(0);
        }
    }

    public IEnumerator BossHpChange(bool isIncrease, int amount)
    {
        // A beaten boss takes no more changes, so the win is called once.
        if (hp > 0)
        {
            if (isIncrease)
            {
                hp += amount;
            }
            else
            {
                hp = Mathf.Max(hp - amount, 0);
                if (amount > 0)
                {
                    centerGame.BossHpDecreaseAudio();
                }
            }
            hpText.text = hp.ToString();
            if (hp == 0)
            {
                centerGame.SuccessButton();
            }
        }
        yield break;
    }

    /// <summary>
    /// One boss round: the wait drops by one; at 0 the skill hits and a new one is drawn, on other
    /// rounds the boss marks tiles from level 3.
    /// </summary>
    public void BossAttack()
    {
        if (level == 0 && !centerGame.battleFristHint.isStartSkill)
        {
            return;
        }
        if (skill == -1)
        {
            NewSkill();
            return;
        }
        ActiveTime--;
        if (ActiveTime <= 0)
        {
            UseSkill();
            NewSkill();
        }
        else
        {
            BossActiveShow(ActiveTime);
            if (level > 2)
            {
                // 随机对2个地面产生 from level 6.
                PutBuffs(level > 5 ? 2 : 1);
            }
        }
    }

    public void BossActiveShow(int activeTime)
    {
        // Boss时限封顶5个
        if (activeTime > 5)
        {
            activeTime = 5;
        }
        ActiveTime = activeTime;
        for (int i = 0; i < activeSlots.childCount; i++)
        {
            activeSlots.GetChild(i).gameObject.SetActive(i < activeTime);
        }
    }

    /// <summary>
    /// 最大连击奖励是 玩家每回合成功攻略地块数量*次数
    /// </summary>
    public int CalculateStep()
    {
        return centerGame.doubleHit[1] * centerGame.doubleHit[2];
    }

    private void NewSkill()
    {
        skill = Random.Range(0, skills.Length);
        string describe = string.Empty;
        if (skills[skill][1] > 0)
        {
            describe += "玩家Hp-" + skills[skill][1] + "\n";
        }
        if (skills[skill][2] > 0)
        {
            describe += "所有元素-" + skills[skill][2] + "\n";
        }
        skillText.text = describe + "等待" + skills[skill][0] + "回合";
        BossActiveShow(skills[skill][0]);
    }

    private void UseSkill()
    {
        if (skills[skill][2] > 0)
        {
            for (int i = 1; i < 4; i++)
            {
                Numerical._instance.NumerDecrease(i, skills[skill][2]);
            }
        }
        // The player's defence takes the damage first.
        if (skills[skill][1] > 0)
        {
            Numerical._instance.PlayerHpDecrease(skills[skill][1]);
        }
    }

    private void PutBuffs(int count)
    {
        // Free ring slots hold their type tile and element and no buff.
        List<int> free = new List<int>();
        for (int i = 0; i < 9; i++)
        {
            if (i != 4 && centerGame.gameObjectTotal[i].transform.childCount == 2)
            {
                free.Add(i);
            }
        }
        for (int n = 0; n < count && free.Count > 0; n++)
        {
            int slot = free[Random.Range(0, free.Count)];
            free.Remove(slot);
            Transform slotTransform = centerGame.gameObjectTotal[slot].transform;
            GameObject buff = ObjectPool.Instance.GetObj("BossBuff");
            if (buff == null)
            {
                buff = new GameObject("BossBuff");
                buff.AddComponent<BossBuff>();
            }
            // The last child of the slot, index 2.
            buff.transform.parent = slotTransform;
            buff.transform.position = slotTransform.GetChild(1).position;
            buff.GetComponent<BossBuff>().boss = this;
            rangeNumberList.Add(slot);
        }
    }
}
