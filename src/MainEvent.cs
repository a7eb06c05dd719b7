/*
 * Builds the text and effects for one narrative event each time one of these classes is
 * constructed, because every constructor immediately runs its selection method. MainEvent picks a
 * fixed story line by player number and save.Level, then appends an HP reward line and applies the
 * matching effect. BossEvent shows the start canvas and sets a level-specific boss speech.
 * ElementEvent and HookEvent each draw one of five random encounters without repeats until all
 * five have been used. They append to the shared allEvent.storyStringBuilder slots and register
 * outcomes through increaseEffect.Evaluate.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// 主线内容
/// </summary>
public class MainEvent : EventMain
{
    public string[] playerEvent;

    /// <summary>
    /// The constructor does all the work, so creating the object appends the story and grants the
    /// reward at once.
    /// </summary>
    public MainEvent()
    {
        

       SelectEvent();
    }

    public void SelectEvent()
    {
        // SBRemove runs before any Append. Nothing in this class resets the builders, so every
        // later Append adds to whatever SBRemove leaves behind.
        SBRemove();
        // Player numbers outside 1–4 fall to default, so no story text is appended and
        // PlayerLevelReward is not called either.
        switch (save.playerNumber)
        {
            case 1:
                SelectFristPlayer();
                break;
            case 2:
                SelectSecondPlayer();
                break;
            case 3:
                SelectThirdPlayer();
                break;
            case 4:
                SelectFourthtPlayer();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Maps save.Level to an HP amount: level 1 gives nothing, 2 gives 1, 3–5 give 1 or 2, 6–7 give
    /// 2, and 8 or higher give 2. It then applies the amount and appends a line that shows it.
    /// </summary>
    public void PlayerLevelReward()
    {
        // At level 1 the method returns without touching the effect or the text.
        if (save.Level != 1)
        {
            int hpReward;
            if (save.Level == 2)
            {
                hpReward = 1;
            }
            else if (save.Level < 6)
            {
                // Unity's integer Random.Range excludes the upper bound, so this yields 1 or 2.
                // Levels below 1, such as 0, also land here.
                hpReward = Random.Range(1, 3);
            }
            else if (save.Level == 6 || save.Level == 7)
            {
                hpReward = 2;
            }
            else
            {
                // With the exclusive upper bound, Random.Range(2, 3) can only return 2.
                hpReward = Random.Range(2, 3);
            }
            // The granted amount and the number shown in the appended line come from the same
            // hpReward value.
            increaseEffect.Evaluate(0, 3, true, hpReward);
            // This line is appended after the story sentence already in slot 0, so the newline
            // puts the reward note on its own line below the story.
            allEvent.storyStringBuilder[0].Append("\n( 阅读主线剧情，获得血量+" + hpReward +" )");
        }

    }

    /// <summary>
    /// 第一个玩家来的故事
    /// </summary>
    public void SelectFristPlayer()
    {
        // Only levels 1–8 have text. Any other level appends nothing here, but PlayerLevelReward
        // still runs afterwards.
        switch (save.Level)
        {
            case 1:
                allEvent.storyStringBuilder[0].Append("\"总感觉...有件很重要的事情需要我来做，但是就是想不起来。\"我想突破这次试炼，向众神许愿恢复我的记忆。为了能早点拾起我的记忆。");
                // Slot 1 receives "0" whenever slots 2–5 are left empty. Events that offer two
                // choices write "2" and fill those four slots with labels and outcomes.
                allEvent.storyStringBuilder[1].Append("0");
                break;
            case 2:
                allEvent.storyStringBuilder[0].Append("记得就在前几天我突然在病房醒来。医生告诉我因为交通事故而导致脑震荡。因此我失去了记忆。");
                allEvent.storyStringBuilder[1].Append("0");
                break;
            case 3:
                allEvent.storyStringBuilder[0].Append("我问过医生什么时候能恢复记忆，她并没有给出答案。而是告诉我这条捷径的道路---突破试炼，许愿恢复记忆。");
                allEvent.storyStringBuilder[1].Append("0");
                break;
            case 4:
                allEvent.storyStringBuilder[0].Append("刚出院的那几天，我满大街游走。希望能在某处遇到我的家人，或者认识我的人。但是几天下来却没有任何效果。");
                allEvent.storyStringBuilder[1].Append("0");
                break;
            case 5:
                allEvent.storyStringBuilder[0].Append("已经过去一周了，记忆仍然空白，只是能隐约的记起。我好像在去什么的途中而发生的车祸。不行头脑会发痛，实在想不起来了。");
                allEvent.storyStringBuilder[1].Append("0");
                break;
            case 6:
                allEvent.storyStringBuilder[0].Append("为什么..我消失了那么久，我的家人没有来找我？我的爸爸，妈妈呢？我有兄弟姐妹吗？他们人呢？越想脑袋越疼，渐渐地我在痛觉中失去了意识，昏睡了一天。");
                allEvent.storyStringBuilder[1].Append("0");
                break;
            case 7:
                allEvent.storyStringBuilder[0].Append("经过上一次脑袋痛觉后，视乎记起了什么。妹妹，我好像上次是去找妹妹才出的车祸。她好像病的很严重，她在哪里？现在病情怎么样了？我真的...好像见她啊。");
                allEvent.storyStringBuilder[1].Append("0");
                break;
            case 8:
                allEvent.storyStringBuilder[0].Append("我好像全记起来了。家里只有我和妹妹两人相依为命。前段日子妹妹生病了，需要我每天工作后去看望她。最近一次看望妹妹的时候，发生意外而失去记忆。最后一关了，我希望能成功，并许愿让妹妹病好起来。");
                allEvent.storyStringBuilder[1].Append("0");
                break;
        }
        // The reward is applied after the switch, so its line always follows the level's story
        // text in slot 0.
        PlayerLevelReward();
    }

    /// <summary>
    /// 第四个玩家来的故事
    /// </summary>
    public void SelectFourthtPlayer()
    {
        // Same layout as SelectFristPlayer, with the fourth player's lines for levels 1–8,
        // followed by the reward.
        switch (save.Level)
        {
            case 1:
                allEvent.storyStringBuilder[0].Append("我的愿望是：“希望能学到更多的知识来做更多有趣的游戏！”。我想通过这次试炼，实现这个愿望，你可以帮帮我吗？谢谢！");
                allEvent.storyStringBuilder[1].Append("0");
                break;
            case 2:
                allEvent.storyStringBuilder[0].Append("想起儿时最大的乐趣，莫过于玩着黑白机的游戏，这也许就是我踏进了游戏制作这一行业的原因吧。");
                allEvent.storyStringBuilder[1].Append("0");
                break;
            case 3:
                allEvent.storyStringBuilder[0].Append("2018年的1月，我上架了第一款测试游戏“无法触碰”。那时候给我最大的收获是：玩家们的评价真的让我感到很欣慰，让我有动力继续往下学。在此对你们说声：“谢谢”！");
                allEvent.storyStringBuilder[1].Append("0");
                break;
            case 4:
                allEvent.storyStringBuilder[0].Append("经过寒假的学习后。开学后我开始了这款游戏的制作。说实话，没想到坑有点大！哈哈哈...3月到5月都是我一个人在做游戏。白天上课，晚上写代码。");
                allEvent.storyStringBuilder[1].Append("0");
                break;
            case 5:
                allEvent.storyStringBuilder[0].Append("6月的时候找到了一位美术伙伴，真的很开心他愿意帮我！很感谢能遇到他！回想起第一款游戏，有玩家评论，游戏没有美术成分，哈哈哈...尴尬。");
                allEvent.storyStringBuilder[1].Append("0");
                break;
            case 6:
                allEvent.storyStringBuilder[0].Append("跟他一起做这款游戏的时候。真的会有感觉累，因为两个人合作后，游戏整体质量上去了一个阶段。每天就是学习，写代码，做外行策划，生怕哪天我拖后腿了。");
                allEvent.storyStringBuilder[1].Append("0");
                break;
            case 7:
                allEvent.storyStringBuilder[0].Append("这款游戏对我来说难度比第一款真的大多了。在制作游戏过程中，有颓废过，有想过放弃。但是又不甘心，毕竟做了那么久了。不想放弃，所以就咬紧牙继续了。");
                allEvent.storyStringBuilder[1].Append("0");
                break;
            case 8:
                allEvent.storyStringBuilder[0].Append("游戏渐渐到了尾声，我难以置信我坚持下来了。游戏的核心是坚持。你可否也坚持到最后，帮我成功通过这次试炼？");
                allEvent.storyStringBuilder[1].Append("0");
                break;
        }
        PlayerLevelReward();
    }


    /// <summary>
    /// 第二个玩家来的故事
    /// </summary>
    public void SelectSecondPlayer()
    {
        // Same layout as SelectFristPlayer, with the second player's lines for levels 1–8,
        // followed by the reward.
        switch (save.Level)
        {
            case 1:
                allEvent.storyStringBuilder[0].Append("“我一定要向全妖精族的族员证明我有实力哒！”这句话已经在妖精族公主的脑海中默默念了好几遍了。她希望能通过这次考验证明自己的实力。");
                allEvent.storyStringBuilder[1].Append("0");
                break;
            case 2:
                allEvent.storyStringBuilder[0].Append("妖精界每五年，都会筛选出一名妖领。妖领的地位仅次于妖族族王且深受族员爱戴。因此作为妖族的公主也参加了这场比赛。");
                allEvent.storyStringBuilder[1].Append("0");
                break;
            case 3:
                allEvent.storyStringBuilder[0].Append("妖族公主依靠自己的实力挺进了决赛，没想到对手却突然弃权，且赛后完全无人影，使得部分族员认为这一切都是公主的手段。");
                allEvent.storyStringBuilder[1].Append("0");
                break;
            case 4:
                allEvent.storyStringBuilder[0].Append("流言蜚语越闹越大。最后，经大部分妖族族员决定。让妖族公主参加这次的试炼。只有公主突破活动，族员们才一致认可公主为妖领。");
                allEvent.storyStringBuilder[1].Append("0");
                break;
            case 5:
                allEvent.storyStringBuilder[0].Append("公主从小就有着不服输的性格、想着长大后当上妖领。她深知自己身体强度不如男儿身，因此她比别人都苦练好几倍。");
                allEvent.storyStringBuilder[1].Append("0");
                break;
            case 6:
                allEvent.storyStringBuilder[0].Append("半夜，公主坐在海岸边，抬头望着月亮。此时此刻她都想着如何让自己变得更加强大。同时也疑惑着，为什么决赛的时候他会弃权呢？");
                allEvent.storyStringBuilder[1].Append("0");
                break;
            case 7:
                allEvent.storyStringBuilder[0].Append("经过六次的BOSS战后，公主有点疲惫的坐在了地上。一位小妖精路过递了瓶水给公主，说到：“我相信公主肯定可以通过考验的。”此时公主的心中莫名的一种欣慰感油然而生。");
                allEvent.storyStringBuilder[1].Append("0");
                break;
            case 8:
                allEvent.storyStringBuilder[0].Append("终于要到了决胜的时刻了，这场决战关乎着公主命运的时刻。一路上，公主看到了许多支持自己的族员。让她更加坚定要突破这次考验的决心。");
                allEvent.storyStringBuilder[1].Append("0");
                break;
        }
        PlayerLevelReward();
    }


    /// <summary>
    /// 第三个玩家来的故事
    /// </summary>
    public void SelectThirdPlayer()
    {
        // Same layout as SelectFristPlayer, with the third player's lines for levels 1–8, followed
        // by the reward.
        switch (save.Level)
        {
            case 1:
                allEvent.storyStringBuilder[0].Append("如果能通过这次的考验，我希望能再见她一次。算算，至今已经有十几年没有见面了。不知道她过的怎么样。");
                allEvent.storyStringBuilder[1].Append("0");
                break;
            case 2:
                allEvent.storyStringBuilder[0].Append("从古至今，精灵族和妖精族的关系一向不好。两种族常年抗战，不过两国之间却有个商业纽带，这里不发生战场，一切以交易为主。");
                allEvent.storyStringBuilder[1].Append("0");
                break;
            case 3:
                allEvent.storyStringBuilder[0].Append("我作为商人的儿子，经常在商业纽带这边跟随者父亲卖商品。这里经常会遇到各式各样的外族人员，偶尔还会交到一些朋友。我和她也是这样认识的。");
                allEvent.storyStringBuilder[1].Append("0");
                break;
            case 4:
                allEvent.storyStringBuilder[0].Append("她是妖精族的族员，我们精灵族的族员深知与妖精族的关系不好，所以都很少谈话。也只有交易的时候能说上几句话。");
                allEvent.storyStringBuilder[1].Append("0");
                break;
            case 5:
                allEvent.storyStringBuilder[0].Append("起初，她来我这边买物品的时候，说话小声、警惕性高，眼神中还带着恐惧感.不过久而久之的交易来往，她也放松了些。");
                allEvent.storyStringBuilder[1].Append("0");
                break;
            case 6:
                allEvent.storyStringBuilder[0].Append("渐渐地，我们交上了朋友。但是因为两族的关系，我们也就偶尔在商业纽带的小溪旁聊会天，生怕哪天被同种族的族员发现。");
                allEvent.storyStringBuilder[1].Append("0");
                break;
            case 7:
                allEvent.storyStringBuilder[0].Append("终究纸包不住火，小伙伴发现这件事后对她大打出手，而我那时候被吓得一动不动。自从那次事件后，我就再也没见到她了。");
                allEvent.storyStringBuilder[1].Append("0");
                break;
            case 8:
                allEvent.storyStringBuilder[0].Append("如果说，我能通过这次考验的话，我希望能再见到她一次，亲口的对她说声对不起。");
                allEvent.storyStringBuilder[1].Append("0");
                break;
        }
        PlayerLevelReward();
    }
    
}

/// <summary>
/// Boss intro: activates the start canvas and picks the speech for the current level. Unlike the
/// other events, it writes allEvent.totalStr instead of the story builders and does not call
/// SBRemove.
/// </summary>
public class BossEvent : EventMain
{
    public BossEvent()
    {
       
        SelectBoss();
    }

    public void SelectBoss()
    {
        // The canvas object is switched on before the text is chosen, even for levels with no
        // speech.
        allEvent.startCanvasgroup.gameObject.SetActive(true);
        // The level is read from PlayerManager.Instance.saveLoad rather than the inherited save
        // field. Levels outside 1–8 leave totalStr holding its previous value.
        switch (PlayerManager.Instance.saveLoad.Level)
        {
            case 1:
                allEvent.totalStr = "有的人,刚开始就放弃了\n让我来看看你的决心吧！";
                break;
            case 2:
                allEvent.totalStr = "开始容易\n坚持不易\n我作为本关的守护者\n你又能给我多大的惊喜？";
                break;
            case 3:
                allEvent.totalStr = "路途依旧遥远\n梦想遥不可及\n要不乘早放弃\n让自己平平谈谈地过日子就好了！";
                break;
            case 4:
                allEvent.totalStr = "很好,有理想的人就是好\n人的一生就不能平平谈谈的\n来吧！让我看看\n我会成为你的垫脚石,还是绊脚石！";
                break;
            case 5:
                allEvent.totalStr = "想当年,我也是挑战者\n但是我成功突破试炼并实现愿望了！\n你会是下一个吗？";
                break;
            case 6:
                allEvent.totalStr = "朋友,一路辛苦了\n要不,就此留步\n在我这歇歇脚吧！\n";
                break;
            case 7:
                allEvent.totalStr = "挑战我,然后战胜我\n这样你就离终点不远了！\n但是\n我不会这么容易让你过去的！";
                break;
            case 8:
                allEvent.totalStr = "好久没看到有坚持到这里的人了\n谢谢你，朋友！！\n现在，就让我来看看你是否可以\n风雨过后见彩虹吧！";
                break;
        }
        // The flag is cleared only after totalStr has been assigned.
        allEvent.isCanvasGroup = false;

    }
}

/// <summary>
/// Random helpful encounter: draws one of five stories, writes its text, and registers element and
/// experience effects with increaseEffect.
/// </summary>
public class ElementEvent : EventMain
{
    /// <summary>
    /// gemCount is rolled once per case and used in both the text and the Evaluate call, so the
    /// displayed and applied amounts agree.
    /// </summary>
    private int gemCount;
    /// <summary>
    /// This list is static, so all ElementEvent instances share it. It holds the story indices not
    /// yet shown in the current cycle of five.
    /// </summary>
    static private List<int> rangeExit = new List<int>() { 0, 1, 2, 3, 4 };

    public ElementEvent()
    {
        SelectEvent();
    }

    private void SelectEvent()
    {
        // The index is drawn over the remaining entries, not over 0–4. For example, with {0, 3, 4}
        // left, r is 0, 1 or 2.
        int r = Random.Range(0, rangeExit.Count);
        SBRemove();
        // rangeExit[r] is read before RemoveAt, so the story passed here is exactly the entry
        // removed below.
        SelectStory(rangeExit[r]);
        


        // For example, from {0,1,2,3,4} with r = 2, story 2 plays and the list becomes {0,1,3,4}.
        // No story repeats until all five have been drawn.
        rangeExit.RemoveAt(r);

        // After the fifth draw the list is empty and is refilled, which starts a new cycle.
        if (rangeExit.Count == 0)
        {
            rangeExit = new List<int>() { 0, 1, 2, 3, 4 };
        }
    }


    /// <summary>
    /// Every case prefixes its text with AllEvent.startStory at index 0 or 1. Random.Range(0, 2)
    /// can only return those two values.
    /// </summary>
    private void SelectStory(int whichStory)
    {
        switch (whichStory)
        {
            case 0:
                // ElementRandom runs before stringElement or typeElement is read in this case. The
                // text and the Evaluate target both depend on those values.
                ElementRandom(1, 4);
                // Yields 1 or 2 because the upper bound is exclusive.
                gemCount = Random.Range(1, 3);
                allEvent.storyStringBuilder[0].Append(AllEvent.startStory[Random.Range(0, 2)] + "你遇到了一个元素族的长老，你虚心的向他请教修炼元素的方法，他也热情的告诉你。最后你领悟颇多。初始回合" + stringElement + gemCount);
                allEvent.storyStringBuilder[1].Append("0");
                // The first argument 0 pairs this effect with the first (here the only) outcome.
                // The amount is the same gemCount shown in the text.
                increaseEffect.Evaluate(0, typeElement + 4, true, gemCount);
                break;
            case 1:
                ElementRandom(1, 4);
                gemCount = Random.Range(1, 3);
                allEvent.storyStringBuilder[0].Append(AllEvent.startStory[Random.Range(0, 2)] +"你发现一位地精族的小孩子因皮球掉入河中而趴在地上哭泣着。你到河中捡起了皮球并意外的拾到一颗宝石，你把皮球归还了小孩子，收起了宝石。初始回合" + stringElement + gemCount);
                allEvent.storyStringBuilder[1].Append("0");
                increaseEffect.Evaluate(0, typeElement + 4, true, gemCount);
                break;
            case 2:
                ElementRandom(0, 4);
                // Yields 2 or 3.
                gemCount = Random.Range(2, 4);
                allEvent.storyStringBuilder[0].Append(AllEvent.startStory[Random.Range(0, 2)] + "你发现了一个元素凝聚仪器，使用说明上面写道：注入2经验值后转换成随机元素，可供战前使用。那么你是否使用此仪器？");
                // "2" marks a two-choice event: slot 2 is the first button, slot 3 its outcome,
                // slot 4 the second button, and slot 5 its outcome.
                allEvent.storyStringBuilder[1].Append("2");
                allEvent.storyStringBuilder[2].Append("使用");
                allEvent.storyStringBuilder[3].Append("你将双手放在元素凝聚仪器上，只见仪器发出闪亮的灯光后产出了" + gemCount + "颗元素宝石。初始回合" + stringElement + "+" + gemCount+",消耗2点经验值");
                allEvent.storyStringBuilder[4].Append("不使用");
                allEvent.storyStringBuilder[5].Append("你看着手中仅有的经验值,经过再三的考虑，只好放弃并默默的离开了。");
                // Both this call and the next use first argument 0, so both belong to the first
                // outcome (slot 3), the one that gives the gems.
                increaseEffect.Evaluate(0, typeElement + 4, true, gemCount);
                // In this three-argument overload, the last number matches the experience cost of
                // 2 stated in the slot-3 outcome text.
                increaseEffect.Evaluate(0, 1, 2);
                break;
            case 3:
                ElementRandom(0, 4);
                allEvent.storyStringBuilder[0].Append(AllEvent.startStory[Random.Range(0, 2)] + "你看到不远处飞来了一些元素族的成员，他们在你的周围飞来飞去。此时的你会做出什么样的反应呢？");
                allEvent.storyStringBuilder[1].Append("2");
                allEvent.storyStringBuilder[2].Append("站着");
                allEvent.storyStringBuilder[3].Append("你缓慢的坐下来并感受着其温暖的气息，一段时间过后，发现身上浮现出1颗元素宝石。初始回合" + stringElement + "+2");
                allEvent.storyStringBuilder[4].Append("跑走");
                allEvent.storyStringBuilder[5].Append("你认为这些元素族来历不明，怕惹上一些不必要的麻烦，便立马跑到了远处，直到看不到他们的踪影才停下脚步。");
                increaseEffect.Evaluate(0, typeElement + 4, true, 2);
                break;
            case 4:
                ElementRandom(0, 4);
                allEvent.storyStringBuilder[0].Append(AllEvent.startStory[Random.Range(0, 2)] + "你发现了个粗壮的精灵族员向你飞来，说到：\"救救我\",不远处后面有几个妖精族在追赶着他，那么你是否上前帮忙？");
                allEvent.storyStringBuilder[1].Append("2");
                allEvent.storyStringBuilder[2].Append("帮忙");
                allEvent.storyStringBuilder[4].Append("跑走");
                // A coin flip: Random.Range(0, 2) returns 0 or 1, so each branch has even odds.
                // The button labels are written before the flip and only the outcomes change.
                if (Random.Range(0, 2) == 1)
                {


                    allEvent.storyStringBuilder[3].Append("你让这位精灵族族员躲进屋子内，并错指方向给那几位追客。事后这位男士拿出了2颗元素宝石作为答谢。初始回合" + stringElement + "+3");
                    allEvent.storyStringBuilder[5].Append("由于你跟精灵族员谈了几句话，那些妖精族以为你是他们的同伙，也追着你满街跑，虽然最后没被抓到。但是因体力消耗过多而的行动点-1");
                    increaseEffect.Evaluate(0, typeElement + 4, true, 3);
                    // First argument 1 ties this effect to the second outcome (slot 5). Target 0
                    // with false and 1 matches that text's action-point loss of one.
                    increaseEffect.Evaluate(1, 0, false, 1);
                }
                else
                {
                    allEvent.storyStringBuilder[3].Append("你让这位男士躲进屋子内，不料被那几个妖精族发现，你被狠狠的揍了一顿还被搜刮走2颗元素宝石。初始回合" + stringElement + "-2（不足则+BOSSHp）");
                    allEvent.storyStringBuilder[5].Append("那些妖精族向你询问那位逃客的去处并愿意给你2颗宝石作为答谢，你如实回答，他们也如实给出2颗宝石，初始回合" + stringElement + "+3");
                    // false here, and true in the next call, line up with the minus and plus signs
                    // in the slot-3 and slot-5 texts.
                    increaseEffect.Evaluate(0, typeElement + 4, false, 2);
                    increaseEffect.Evaluate(1, typeElement + 4, true, 3);
                }


                break;
        }




    }
}

/// <summary>
/// Random hazard encounter: draws one of five mishaps with the same no-repeat cycle as
/// ElementEvent, and registers mostly negative effects.
/// </summary>
public class HookEvent : EventMain
{
    /// <summary>
    /// This static list is separate from the one in ElementEvent, so each class cycles through its
    /// own five stories independently.
    /// </summary>
    static private List<int> rangeExit = new List<int>() { 0, 1, 2, 3, 4 };

    public HookEvent()
    {
        SelectEvent();
    }

    public void SelectEvent()
    {
        // Draws an index from the stories still unused in this class's current cycle.
        int r = Random.Range(0, rangeExit.Count);
        SBRemove();
        SelectStory(rangeExit[r]);



        // Removing the entry after it has been read keeps it from returning until the list is
        // refilled.
        rangeExit.RemoveAt(r);

        if (rangeExit.Count == 0)
        {
            rangeExit = new List<int>() { 0, 1, 2, 3, 4 };
        }
    }
    private void SelectStory(int whichStory)
    {


        switch (whichStory)
        {
            case 0:
                allEvent.storyStringBuilder[0].Append(AllEvent.startStory[Random.Range(0, 2)] + "你被一个捕鼠器夹住了左腿，废了好大的劲才把它扒开，并为自己包扎了伤口。初始回合血量-1（不足则+BOSSHp）");
                allEvent.storyStringBuilder[1].Append("0");
                // Target 3 is the same one PlayerLevelReward uses for HP. false with 1 matches the
                // text's HP loss of one.
                increaseEffect.Evaluate(0, 3, false, 1);
                break;
            case 1:
                ElementRandom(-1, 4);
                allEvent.storyStringBuilder[0].Append(AllEvent.startStory[Random.Range(0, 2)] + "你突然间，你掉在了施工队的深坑里面，你拼命喊叫却没有人听到，直到3个小时过去后。施工队的人才发现你并搭救你上来。因时间消耗过多导致初始回合行动点-1");
                allEvent.storyStringBuilder[1].Append("0");
                // Target 0 with false and 1 matches the text's action-point loss of one.
                increaseEffect.Evaluate(0, 0, false, 1);
                break;
            case 2:
                allEvent.storyStringBuilder[0].Append(AllEvent.startStory[Random.Range(0, 2)] + "你发现有位商人售卖着一颗大力回血丸，只要消耗5点经验给商人，便可得到回3滴血的药丸，那么你是否上去找这位商人购买呢？");
                allEvent.storyStringBuilder[1].Append("2");
                allEvent.storyStringBuilder[2].Append("购买");
                allEvent.storyStringBuilder[3].Append("你凝聚出5点经验换来了一颗回血丸，使用后发现血量只增加1点，你想找商人理论时却发现他靠着翅膀飞走了。初始回合血量+1,经验值减少5(不足+bossHp)");
                allEvent.storyStringBuilder[4].Append("不购买");
                allEvent.storyStringBuilder[5].Append("你想着天上不可能会掉下这么便宜的事情，于是你便默默的走开了。");
                // Both effects carry first argument 0, so both apply only to the first outcome,
                // the purchase: HP plus one here.
                increaseEffect.Evaluate(0, 3, true, 1);
                // The last number, 5, matches the experience cost stated in the slot-3 text.
                increaseEffect.Evaluate(0, 1, 5);
                break;
            case 3:
                ElementRandom(-1, 4);
                allEvent.storyStringBuilder[0].Append(AllEvent.startStory[Random.Range(0, 2)] + "你突然被刀抵在腰后，兽人族要你交出身上的物品，才肯放过你，那么你是否如实交出物品呢？");
                allEvent.storyStringBuilder[1].Append("2");
                allEvent.storyStringBuilder[2].Append("交出");
                allEvent.storyStringBuilder[3].Append("你毫不犹豫的立刻拿出左手袋的物品给他，他们拿到物品后放开你并掂量着这件物品，你乘机逃跑了。初始回合" + stringElement + "-1（不足则+BOSSHp）");
                allEvent.storyStringBuilder[4].Append("不交出");
                allEvent.storyStringBuilder[5].Append("你相信自己有着足够的实力，并进行反抗，他们看你有些功夫，便拿起武器自己逃跑了。");
                // Only the first outcome has an effect, taking one of the element rolled by
                // ElementRandom. The second outcome has no matching Evaluate call.
                increaseEffect.Evaluate(0, typeElement + 4, false, 1);
                break;
            case 4:
                allEvent.storyStringBuilder[0].Append(AllEvent.startStory[Random.Range(0, 2)] + "你突然间出现了几个兽人族的劫匪，他们要你交出身上所有贵重的物品，不然就把你小命取走，此时你该怎么办呢？");
                allEvent.storyStringBuilder[1].Append("2");
                allEvent.storyStringBuilder[2].Append("交出");
                allEvent.storyStringBuilder[4].Append("不交出");
                // A coin flip between two outcome pairs. The button labels were written above, so
                // only slots 3 and 5 and their effects depend on the result.
                if(Random.Range(0, 2) == 1 )
                {


                    ElementRandom(-2, 4);
                    allEvent.storyStringBuilder[3].Append("你故意假装拿出物品，待他们放松警惕时立马制服了他们。他们请求你放过他们并愿意拿出宝石给你，你收到宝石后便放走了他们。初始回合" + stringElement + "+2");
                    allEvent.storyStringBuilder[5].Append("你认为自己的身手可以打倒他们，可惜人外有人，山外有山。你却被打的遍地鳞伤。初始回合血量-2（不足则+BOSSHp）");
                    increaseEffect.Evaluate(0, typeElement + 4, true, 2);
                    // First argument 1 attaches this HP loss of two to the second outcome's text
                    // in slot 5.
                    increaseEffect.Evaluate(1, 3, false, 2);
                }
                else
                {
                    ElementRandom(-1, 4);
                    allEvent.storyStringBuilder[3].Append("你乖乖的交出身上值钱的物品，他们看你身无分文，就立刻放过了你。初始回合" + stringElement + "-2（不足则+BOSSHp）");
                    allEvent.storyStringBuilder[5].Append("你三下五除二制服了他们的老大，他们小弟愿意拿出宝石来换老大的性命。你同意了也如实得到到了宝石。初始回合" + stringElement + "+2");
                    increaseEffect.Evaluate(0, typeElement + 4, false, 2);
                    // The second outcome gains two of the element, while the first outcome,
                    // registered just above, loses two.
                    increaseEffect.Evaluate(1, typeElement + 4, true, 2);
                }
               
                break;
        }




    }
}
