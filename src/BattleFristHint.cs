/*
 * Runs a scripted battle tutorial as a chain of coroutines hosted on the CenterGame component
 * under "CenGame", because this class does not derive from MonoBehaviour and cannot start them
 * itself. The constructor caches the nine tiles and their colliders, disables six UI buttons, sets
 * CenterGame's start flags and launches JudgeNineGround. JudgeNineGround re-deals until every tile
 * type appears around the centre, then starts NineGroundFrist. Each step shows timed hints, keeps
 * centerGame.isStart true while narrating and false when the player is asked to act, and enables
 * only the colliders or buttons that step needs. HighLightOpen picks the same-type or countering
 * tiles, and NineGroundFrist is the only step that starts the next one here.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BattleFristHint
{
    //开启技能使用
    public bool isStartSkill;

    /// <summary>
    /// Hosts every coroutine in this class and holds the shared flags (isStart, isNumerOpen,
    /// isTotal, isStartOpen) that the steps switch on and off.
    /// </summary>
    CenterGame centerGame;
    //九个格子的类型数量
    public int[] groundSame = new int[3];
    //提示文本显示速度
    public int speedTextShow = 1;
    //需要需要交互的按钮
    List<Button> buttonsInteractable = new List<Button>();
    //九个格子物体
    List<GameObject> nineGround = new List<GameObject>();
    //九个格子上的碰撞体
    List<Collider> nineBoxCollider = new List<Collider>();
    //----------------------------------
    //九宫格初始化
    //----------------------------------
    public BattleFristHint()
    {
        // Every lookup is by scene path and child index, so this depends on CenGame's first nine
        // children being the tiles in order, with index 4 as the player's centre tile.
        centerGame = GameObject.Find("CenGame").GetComponent<CenterGame>();
        for (int i = 0; i < 9; i++)
        {
            //九格子添加
            nineGround.Add(GameObject.Find("CenGame").transform.GetChild(i).gameObject);
            //中间地块碰撞体为自身，其他地块碰撞体为子类
            if (i != 4)
            {
                nineBoxCollider.Add(nineGround[i].transform.GetChild(1).GetComponent<Collider>());
            }
            else
            {
                nineBoxCollider.Add(nineGround[i].transform.GetChild(0).GetComponent<Collider>());
            }
        }
        //按钮添加并设置为不可交互
        buttonsInteractable.Add(GameObject.Find("Canvas/Skill/Left").GetComponent<Button>());
        // Indices follow the Add order: 0 to 3 are the Skill buttons Left, CenLeft, CenRight and
        // Right, 4 is Player/CueButton and 5 is BossBg/Set; later steps use only these indices,
        // and only 4 and 5 are ever made interactive again.
        buttonsInteractable[0].interactable = false;
        buttonsInteractable.Add(GameObject.Find("Canvas/Skill/CenLeft").GetComponent<Button>());
        buttonsInteractable[1].interactable = false;
        buttonsInteractable.Add(GameObject.Find("Canvas/Skill/CenRight").GetComponent<Button>());
        buttonsInteractable[2].interactable = false;
        buttonsInteractable.Add(GameObject.Find("Canvas/Skill/Right").GetComponent<Button>());
        buttonsInteractable[3].interactable = false;
        buttonsInteractable.Add(GameObject.Find("Canvas/Player/CueButton").GetComponent<Button>());
        buttonsInteractable[4].interactable = false;
        buttonsInteractable.Add(GameObject.Find("Canvas/BossBg/Set").GetComponent<Button>());
        buttonsInteractable[5].interactable = false;
        //设置开始状态
        centerGame.isNumerOpen = false;
        // The tutorial opens with isStart true, the same state each step uses while text is
        // showing, and isStartOpen stays false until BossFrist sets it.
        centerGame.isStart = true;
        centerGame.isTotal[0] = true;
        centerGame.isStartOpen = false;
        centerGame.SpeedButton.gameObject.SetActive(true);

        //协程判断地块
        centerGame.StartCoroutine(JudgeNineGround());
    }
    //--------------------
    //提示层块玩法
    //--------------------
    #region    
    //第一步，认识九宫格玩法
    public IEnumerator NineGroundFrist()
    {
        // Setting isStart both before and after the wait leaves it true when the first hint
        // appears, whatever else wrote it during that second.
        centerGame.isStart = true;
        yield return new WaitForSeconds(1f);
        centerGame.isStart = true;
        // Each wait after a hint is that hint's second argument plus 0.5 to 1 s. Most of these
        // values are divided by the integer speedTextShow, so at 2 a 3.5f wait becomes 1.75 s,
        // while the leading 1f and 2f waits are never scaled.
        centerGame.HintTextShow("欢迎来到新手教程 ！", 1.5f / speedTextShow);
        yield return new WaitForSeconds(2.5f);
        centerGame.HintTextShow("我们先认识下：<color=yellow>九宫格的玩法吧 ！</color>", 2f / speedTextShow);
        yield return new WaitForSeconds(3f / speedTextShow);
        //记录数据
        PlayerManager.Instance.saveLoad.Level = 1;
        PlayerManager.Instance.SaveByJson();
        centerGame.HintTextShow("中间黄色发光的是玩家地块", 3f / speedTextShow);
        // The centre tile's highlight sits on child 0 and the surrounding tiles' on child 1, the
        // same split the constructor uses for colliders.
        nineGround[4].transform.GetChild(0).GetComponent<HighLightShow>().HightLightAllTime(Color.yellow);
        yield return new WaitForSeconds(3.5f / speedTextShow);
        nineGround[4].transform.GetChild(0).GetComponent<HighLightShow>().HightLightOff();
        yield return new WaitForSeconds(.5f / speedTextShow);
        // Index 4 is skipped, so only the eight surrounding tiles are lit green here and switched
        // off in the next loop.
        for (int i = 0; i < 9; i++)
        {
            if (i != 4)
            {
                nineGround[i].transform.GetChild(1).GetComponent<HighLightShow>().HightLightAllTime(Color.green);
            }
        }
        centerGame.HintTextShow("旁边绿色发光的是Boss地块", 3f / speedTextShow);
        yield return new WaitForSeconds(3.5f / speedTextShow);
        for (int i = 0; i < 9; i++)
        {
            if (i != 4)
            {
                nineGround[i].transform.GetChild(1).GetComponent<HighLightShow>().HightLightOff();
            }
        }
        yield return new WaitForSeconds(.5f / speedTextShow);
        // The only automatic hand-off between steps: NineGroundSecond is started as a separate
        // coroutine on centerGame, not awaited.
        centerGame.StartCoroutine(NineGroundSecond());
    }
    //第二步，地块类型讲解
    public IEnumerator NineGroundSecond()
    {
        centerGame.HintTextShow("每个Boss地块分为：左下角元素、右上角属性", 3.5f / speedTextShow);
        yield return new WaitForSeconds(4.5f / speedTextShow);
        centerGame.HintTextShow("而玩家地块则只拥有属性", 3f / speedTextShow);
        yield return new WaitForSeconds(4f / speedTextShow);
        // isStart goes false before the last hint so the player can click during its 10 s display;
        // HighLightOpen(true) then enables only the colliders of tiles that share the centre's
        // type.
        centerGame.isStart = false;
        centerGame.HintTextShow("玩家可以攻略和中间相同属性的地块\n我们把可以攻略的地块发绿光啦,你尝试点击下", 10f / speedTextShow);
        HighLightOpen(true);
    }
    //第三步，玩家攻略克制地块
    public IEnumerator NineGroundThrid()
    {
        yield return new WaitForSeconds(1f);
        centerGame.isStart = true;
        centerGame.HintTextShow("很棒哈！", .5f);
        yield return new WaitForSeconds(1.2f / speedTextShow);
        centerGame.HintTextShow("玩家除了可以攻略与中间相同的地块外\n还可以攻略相克地块哈", 3f / speedTextShow);
        yield return new WaitForSeconds(4f / speedTextShow);
        centerGame.HintTextShow("克制关系为：<color=yellow>森林->房屋->岩石->森林</color>", 6f / speedTextShow);
        yield return new WaitForSeconds(7f / speedTextShow);
        centerGame.HintTextShow("同样的，我们把克制的地块\n用发绿光提示你了哈，你尝试点击下", 5f / speedTextShow);
        // HighLightOpen(false) enables only the countering tiles, isStart is cleared so they can
        // be clicked, and the closing 5 s wait ends the coroutine without starting another step.
        HighLightOpen(false);
        centerGame.isStart = false;
        yield return new WaitForSeconds(5f / speedTextShow);
    }
    //第四步，玩家无法攻略的地块
    public IEnumerator NineGroundFourth()
    {
        yield return new WaitForSeconds(1f);
        centerGame.isStart = true;
        centerGame.HintTextShow("很好！", .5f);
        yield return new WaitForSeconds(1.2f / speedTextShow);
        centerGame.HintTextShow("剩余地块玩家则无法攻略，点击会提示失败哟", 3f / speedTextShow);
        yield return new WaitForSeconds(4f / speedTextShow);
        centerGame.HintTextShow("当玩家本回合没有地块可攻略时\n可以点玩家自身地块", 4f / speedTextShow);
        yield return new WaitForSeconds(5f / speedTextShow);
        centerGame.HintTextShow("重新获取九个地块，你可以点击试试", 4f / speedTextShow);
        // Enables the collider of every slot that still has children, including the centre at
        // index 4, so the player's own tile becomes clickable as the hint asks; slots with no
        // children are left as they were.
        for (int i = 0; i < 9; i++)
        {
            if (nineGround[i].transform.childCount != 0)
            {
                nineBoxCollider[i].enabled = true;
            }
        }
        centerGame.isStart = false;
        centerGame.isTotal[1] = true;
    }
    //第五步,巩固
    public IEnumerator NineGroundFifth()
    {
        centerGame.isStart = true;
        yield return new WaitForSeconds(2f);
        centerGame.isStart = true;
        centerGame.HintTextShow("这个回合我们再次回顾下九宫格的玩法吧！", 2f / speedTextShow);
        yield return new WaitForSeconds(3f / speedTextShow);
        centerGame.HintTextShow("玩家可以点击与自己地块<color=yellow>相同或相克</color>地块", 3f / speedTextShow);
        yield return new WaitForSeconds(4f / speedTextShow);
        centerGame.HintTextShow("如果你忘记克制公式和相关玩法\n<color=yellow>请点击左下角绿色图片查看哈</color>", 6f / speedTextShow);
        // The CueButton (index 4) becomes clickable at the same moment isStart is cleared.
        buttonsInteractable[4].interactable = true;
        centerGame.isStart = false;
        yield return new WaitForSeconds(7f / speedTextShow);
    }
    #endregion
    //-------------------
    //累计槽玩法
    //-------------------
    #region
    //第一步，认识累计槽
    public IEnumerator ElementFrist()
    {
        // Both element steps first lock the CueButton and set isNumerOpen, which the constructor
        // left false, and unlock the CueButton when they hand control back to the player.
        buttonsInteractable[4].interactable = false;
        centerGame.isNumerOpen = true;
        centerGame.isStart = true;
        yield return new WaitForSeconds(2f);
        centerGame.HintTextShow("<color=yellow>现在我们认识下累计槽的玩法吧 !</color>", 2.5f / speedTextShow);
        centerGame.isStart = true;
        yield return new WaitForSeconds(3.5f / speedTextShow);
        centerGame.HintTextShow("玩家血量下方四个为元素累计槽\n从左到右分别是：", 4f / speedTextShow);
        yield return new WaitForSeconds(5f / speedTextShow);
        centerGame.HintTextShow("黄色：攻击 | 绿色：草地\n红色：火把 | 蓝色：河流", 6f / speedTextShow);
        yield return new WaitForSeconds(7f / speedTextShow);
        centerGame.HintTextShow("那么累计槽的作用是什么呢？", 3f / speedTextShow);
        yield return new WaitForSeconds(4f / speedTextShow);
        centerGame.HintTextShow("黄色：攻击累计槽,当玩家点击\n自身地块时，根据累计数量给予Boss伤害", 6f / speedTextShow);
        yield return new WaitForSeconds(7f / speedTextShow);
        centerGame.HintTextShow("其余三元素累计槽\n累计的数量可以使用对应的技能呢！", 6f / speedTextShow);
        yield return new WaitForSeconds(7f / speedTextShow);
        centerGame.HintTextShow("我们说下如何累计这些元素能量呢？", 4f / speedTextShow);
        yield return new WaitForSeconds(5f / speedTextShow);
        centerGame.HintTextShow("Boss地块左下角是元素\n那么当玩家成功攻略地块时", 5f / speedTextShow);
        yield return new WaitForSeconds(6f / speedTextShow);
        centerGame.HintTextShow("Boss地块左下角是什么元素\n则累计到相应的累计槽中", 5f / speedTextShow);
        yield return new WaitForSeconds(6f / speedTextShow);
        centerGame.HintTextShow("那么你现在体验下元素累计的乐趣吧 ！", 4f / speedTextShow);
        centerGame.isStart = false;
        buttonsInteractable[4].interactable = true;
    }
    //第二步，技能介绍
    public IEnumerator ElementSecond()
    {
        buttonsInteractable[4].interactable = false;
        centerGame.isNumerOpen = true;
        centerGame.isStart = true;
        yield return new WaitForSeconds(2f);
        centerGame.HintTextShow("<color=yellow>现在我们认识下技能的使用规则吧 !</color>", 2.5f / speedTextShow);
        centerGame.isStart = true;
        yield return new WaitForSeconds(3.5f / speedTextShow);
        centerGame.HintTextShow("根据图片背景颜色来区分需要什么类型累计槽\n根据技能下方数字显示需要多少能量", 6f / speedTextShow);
        yield return new WaitForSeconds(7f / speedTextShow);
        // The four skill buttons (indices 0 to 3) were disabled in the constructor, and no step in
        // this class enables them again.
        centerGame.HintTextShow("我们新手教程就不用体验技能了\n所以我们关闭技能使用了", 3.5f / speedTextShow);
        yield return new WaitForSeconds(4.5f / speedTextShow);
        centerGame.HintTextShow("本回合你再次熟悉下元素累计的乐趣吧", 3.5f / speedTextShow);
        buttonsInteractable[4].interactable = true;
        centerGame.isStart = false;
        yield return new WaitForSeconds(4.5f / speedTextShow);
    }
    #endregion
    //-------------------
    //怪物玩法
    //-------------------
    #region
    //第一步，认识Boss信息与技能
    public IEnumerator BossFrist()
    {
        centerGame.isStart = true;
        buttonsInteractable[4].interactable = false;
        yield return new WaitForSeconds(2f);
        centerGame.HintTextShow("<color=yellow>现在我们认识下Boss的信息吧 !</color>", 2.5f / speedTextShow);
        yield return new WaitForSeconds(3.5f / speedTextShow);
        centerGame.HintTextShow("Boss根据每关不同所出现的不同\n技能使用的也不同", 4f / speedTextShow);
        yield return new WaitForSeconds(5f / speedTextShow);
        centerGame.HintTextShow("Boss技能分为技能描述与等待回合数", 4f / speedTextShow);
        yield return new WaitForSeconds(5f / speedTextShow);
        centerGame.HintTextShow("每个技能需要等待的回合数不一样\n具体体现在5个红色槽中", 5f / speedTextShow);
        yield return new WaitForSeconds(6f / speedTextShow);
        centerGame.HintTextShow("当玩家点击自身地块时\nBoss的技能回合数-1", 5f / speedTextShow);
        yield return new WaitForSeconds(6f / speedTextShow);
        centerGame.HintTextShow("当红色点到0时\nboss则会按照技能描述使出技能哟", 5f / speedTextShow);
        yield return new WaitForSeconds(6f / speedTextShow);
        centerGame.HintTextShow("现在我们刷新Boss技能出来啦\n你玩玩看 ！", 5f / speedTextShow);
        buttonsInteractable[4].interactable = true;
        // isStartSkill is set only here, BossAttack is called once, and isStartOpen is true from
        // here until BossSecond clears it at its start.
        isStartSkill = true;
        centerGame.boss.BossAttack();
        centerGame.isStart = false;
        centerGame.isStartOpen = true;
    }
    //第二步，Boss技能刷新与任务面板
    public IEnumerator BossSecond()
    {
        centerGame.isStart = true;
        buttonsInteractable[4].interactable = false;
        centerGame.isStartOpen = false;
        yield return new WaitForSeconds(2f);
        centerGame.isStart = true;
        centerGame.HintTextShow("当Boss使用完一个技能后\n他会刷新一个新技能出来", 3f / speedTextShow);
        yield return new WaitForSeconds(4f / speedTextShow);
        centerGame.isStart = true;
        centerGame.HintTextShow("因为新手教程就一个技能\n所以刷出来是一样的技能啦", 4f / speedTextShow);
        yield return new WaitForSeconds(5f / speedTextShow);
        centerGame.HintTextShow("<color=yellow>对了！战斗时候退出游戏\n就算你试炼失败呢！</color>", 4f / speedTextShow);
        yield return new WaitForSeconds(5f / speedTextShow);
        centerGame.HintTextShow("<color=yellow>现在说下任务面板介绍</color>", 3f / speedTextShow);
        yield return new WaitForSeconds(4f / speedTextShow);
        centerGame.HintTextShow("点击右上角齿轮，可以看到任务面板哟", 4f / speedTextShow);
        yield return new WaitForSeconds(5f / speedTextShow);
        centerGame.HintTextShow("每关出现的任务不一样\n所达到要求他会自动打勾哈", 6f);
        yield return new WaitForSeconds(7f / speedTextShow);
        centerGame.HintTextShow("每完成一个任务\n可以获得一个行动值呢！", 4f / speedTextShow);
        yield return new WaitForSeconds(5f / speedTextShow);
        centerGame.HintTextShow("最大连击奖励是\n玩家每回合成功攻略地块数量*次数", 5f / speedTextShow);
        yield return new WaitForSeconds(6f / speedTextShow);
        centerGame.HintTextShow("教程结束啦\n当你点击玩家自身地块时", 4f / speedTextShow);
        yield return new WaitForSeconds(5f / speedTextShow);
        centerGame.isStart = false;
        // The closing step restores the controls: SetButton(true), plus the CueButton and Set
        // button; the skill buttons stay off.
        centerGame.SetButton(true);
        buttonsInteractable[4].interactable = true;
        buttonsInteractable[5].interactable = true;
        centerGame.HintTextShow("我们会帮你转跳到对应场景哈\n不懂的话可以在初始界面点击再看哈！", 4f / speedTextShow);
    }
    #endregion
    //每回合更新生成地块，去除九宫格没有的地块
    public IEnumerator JudgeNineGround()
    {
        // typeCounts[t - 1] counts surrounding tiles whose first child's name begins with the
        // digit t, so those names must start with 1, 2 or 3; a child named "3…" adds to
        // typeCounts[2].
        int[] typeCounts = { 0, 0, 0 };
        int total = 0;
        for (int i = 0; i < nineGround.Count; i++)
        {
            if (i != 4)
            {
                typeCounts[int.Parse(nineGround[i].transform.GetChild(0).name.Substring(0, 1)) - 1]++;
            }
        }
        // If any type is missing, the board is re-dealt, a 2 s pause follows and a fresh
        // JudgeNineGround run checks again. The break leaves total below 3, so this run ends here,
        // and only a run that finds all three types goes on to start the tutorial.
        for (int i = 0; i < 3; i++)
        {
            //如果某种元素数量为0则重新生成
            if (typeCounts[i] == 0)
            {
                centerGame.GetNewInstance();
                centerGame.isStart = true;
                yield return new WaitForSeconds(2f);
                centerGame.isStart = true;
                centerGame.StartCoroutine(JudgeNineGround());
                break;
            }
            total++;
        }
        if (total == 3)
        {
            // A re-deal puts other tiles in the slots, so the colliders are taken again.
            for (int i = 0; i < 9; i++)
            {
                nineBoxCollider[i] = nineGround[i].transform.GetChild(i != 4 ? 1 : 0).GetComponent<Collider>();
            }
            centerGame.isStart = true;
            // This is the only place in this class that starts NineGroundFrist.
            centerGame.StartCoroutine(NineGroundFrist());
        }
    }
    //高亮是否开启，开启有两种类型：同类型元素、克制元素
    public void HighLightOpen(bool isSame)
    {
        // Clears the first two counters; after the branch below, groundSame[0] holds the number of
        // tiles lit green in this call.
        for (int q = 0; q < 2; q++)
        {
            groundSame[q] = 0;
        }
        //先记录九宫格中间元素
        int centerType = int.Parse(nineGround[4].transform.GetChild(0).name.Substring(0, 1));
        //判断类型
        if (isSame)
        {
            for (int k = 0; k < 9; k++)
            {
                // A tile is lit and made clickable when it is not the centre, still has children
                // and its type digit equals the centre's. The centre and every other occupied tile
                // lose their collider, and empty slots are untouched. With centre 2 and neighbours
                // 1,2,3,2,3,1,2,1, three tiles light up and groundSame[0] becomes 3.
                if (k != 4 && nineGround[k].transform.childCount != 0 && centerType == int.Parse(nineGround[k].transform.GetChild(0).name.Substring(0, 1)))
                {
                    nineBoxCollider[k].enabled = true;
                    nineGround[k].transform.GetChild(1).GetComponent<HighLightShow>().HightLightAllTime(Color.green);
                    groundSame[0]++;
                }
                else if (k == 4)
                {
                    nineBoxCollider[4].enabled = false;
                }
                else if (nineGround[k].transform.childCount != 0)
                {
                    nineBoxCollider[k].enabled = false;
                }
            }
        }
        else
        {
            //将元素进行重新赋值:中间元素-周边元素的差值结果，进行交错匹配
            int typeDifference = 0;
            for (int i = 0; i < 9; i++)
            {
                if (nineGround[i].transform.childCount != 0)
                {
                    // typeDifference keeps its last value when a tile has no children, but the childCount
                    // check on the next line excludes such tiles anyway.
                    typeDifference = int.Parse(nineGround[i].transform.GetChild(0).name.Substring(0, 1)) - centerType;
                }
                // A tile counters the centre when its type is exactly one above it or two below
                // it, which makes the three types a cycle: centre 1 picks type 2, centre 2 picks
                // 3, and centre 3 picks 1 (1 - 3 = -2).
                if (i != 4 && nineGround[i].transform.childCount != 0 && (typeDifference == 1 || typeDifference == -2))
                {
                    nineBoxCollider[i].enabled = true;
                    nineGround[i].transform.GetChild(1).GetComponent<HighLightShow>().HightLightAllTime(Color.green);
                    groundSame[0]++;
                }
                else if (i == 4)
                {
                    nineBoxCollider[4].enabled = false;
                }
                else if (nineGround[i].transform.childCount != 0)
                {
                    nineBoxCollider[i].enabled = false;
                }
            }
        }
    }
}
