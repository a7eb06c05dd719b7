/*
 * Builds one treasure story for the shared event display, drawn without repetition from five
 * through a static list that refills after all five are used. SelectStory draws an element first,
 * so stories whose text names an element and whose effect uses typeElement + 4 agree. Stories 2, 3
 * and 4 offer two choices, and story 4 flips a coin to fix which strategy pays off before the
 * player chooses.
 */
using System.Collections.Generic;
using UnityEngine;

public class TreasureEvent : EventMain
{
    /// <summary>
    /// Static, so this list is shared by every TreasureEvent and is independent of the lists in the
    /// other event classes.
    /// </summary>
    private static List<int> rangeExit = new List<int> { 0, 1, 2, 3, 4 };
    public TreasureEvent()
    {
        SelectEvent();
    }
    public void SelectEvent()
    {
        // Example: the first draw from five entries may give index 4, running story 4 and leaving
        // {0,1,2,3}.
        int index = UnityEngine.Random.Range(0, rangeExit.Count);
        SBRemove();
        SelectStory(rangeExit[index]);
        rangeExit.RemoveAt(index);
        if (rangeExit.Count == 0) rangeExit = new List<int> { 0, 1, 2, 3, 4 };
    }
    private void SelectStory(int whichStory)
    {
        // Drawn for every story, though stories 1 and 3 use fixed stats and never read the
        // element.
        ElementRandom(-1, 4);
        switch (whichStory)
        {
            case 0:
                allEvent.storyStringBuilder[0].Append(AllEvent.startStory[UnityEngine.Random.Range(0, 2)]
                    + "你发现一个抽奖的活动，怀着试一试的心态抽了一张纸，没想到却从中抽到了二等奖。活动方委屈地给你了奖品。初始回合" + stringElement + "+2");
                allEvent.storyStringBuilder[1].Append("0");
                increaseEffect.Evaluate(0, typeElement + 4, true, 2);
                break;
            case 1:
                allEvent.storyStringBuilder[0].Append(AllEvent.startStory[UnityEngine.Random.Range(0, 2)]
                    + "你发现一个娱乐场所，上面写着能走出迷宫即可拿到精美奖品。你甚是好奇便走进迷宫，不过多久的你便走了出来。拿到奖品初始回合血量+1");
                allEvent.storyStringBuilder[1].Append("0");
                increaseEffect.Evaluate(0, 3, true, 1);
                break;
            case 2:
                allEvent.storyStringBuilder[0].Append(AllEvent.startStory[UnityEngine.Random.Range(0, 2)]
                    + "你发现了一群兽人族在抢劫一个小姑凉，而你刚好有岩体挡住，因此他们并没有发现你，那么你是否上前解救这位小姑凉？");
                allEvent.storyStringBuilder[1].Append("2");
                allEvent.storyStringBuilder[2].Append("上前");
                allEvent.storyStringBuilder[3].Append("你路见不平大声一哄，而兽人族也是第一次干抢劫的事情，吓得立马逃跑了。小姑凉为了报答你送给你颗宝石，初始回合" + stringElement + "+2");
                allEvent.storyStringBuilder[4].Append("离开");
                allEvent.storyStringBuilder[5].Append("考虑到自己的体力与敌方壮硕的身躯，于是你就假装没看到默默离开了");
                // Only choice 0 (stepping in) has an effect; leaving gives nothing, so there is no
                // call for choice 1.
                increaseEffect.Evaluate(0, typeElement + 4, true, 2);
                break;
            case 3:
                allEvent.storyStringBuilder[0].Append(AllEvent.startStory[UnityEngine.Random.Range(0, 2)]
                    + "你发现了一个铁制的盒子，而且也没有上锁，你想着也许只需要用点劲就可以打开了，那么你是否要打开它呢？");
                allEvent.storyStringBuilder[1].Append("2");
                allEvent.storyStringBuilder[2].Append("打开");
                allEvent.storyStringBuilder[3].Append("你毫不犹豫的立刻上前并打开了他，但是手背突然咬了一口，没想到这条蛇把盒子当成自己的窝了。初始回合血量-1（不足则+BOSSHp）");
                allEvent.storyStringBuilder[4].Append("不打开");
                allEvent.storyStringBuilder[5].Append("你突然发现盒子微微抖动了下，也许里面居住了生物。你不想打扰他们，因此若无其事的走开了。");
                // Only choice 0 (opening) carries an effect, a loss of 1 health (text 3, as the
                // text says). Not opening changes nothing.
                increaseEffect.Evaluate(0, 3, false, 1);
                break;
            case 4:
                allEvent.storyStringBuilder[0].Append(AllEvent.startStory[UnityEngine.Random.Range(0, 2)]
                   + "你跟着妖精族的探险者一起寻宝，最终在洞窟里发现了一个巨大的宝箱，当你们想上前打开宝箱时，作为宝箱的守护者出现了，此时你们要用什么战斗策略？");
                allEvent.storyStringBuilder[1].Append("2");
                allEvent.storyStringBuilder[2].Append("蛮攻");
                allEvent.storyStringBuilder[4].Append("智取");
                // On 1, brute force raises maximum health by 3 and cunning costs an action point.
                // On 0, brute force gives 4 of the element and cunning gives 2 health, so both
                // choices pay off. The stat codes follow the texts: 2 with maximum health and 0
                // with action points.
                if (UnityEngine.Random.Range(0, 2) == 1)
                {
                    allEvent.storyStringBuilder[3].Append("你在前方用力蛮力挥剑，后方由妖精族释放魔力。最终你们两个取得了胜利，两人共同打开宝箱，你从中获得到了初始回合最大血量+3");
                    allEvent.storyStringBuilder[5].Append("你们的策略为你在前方攻击，妖精族在后方支援。没想到守护者优先采取攻击妖精族，而你虽然拼命坚持但因体力不支而倒下。因长时间消耗体力行动点-1");
                    increaseEffect.Evaluate(0, 2, true, 3);
                    increaseEffect.Evaluate(1, 0, false, 1);
                }
                else
                {
                    allEvent.storyStringBuilder[3].Append("你在前方近战输出，后方由妖精族释放魔力。很快就取得了胜利。两人共同打开宝箱，你从中获得到了初始回合" + stringElement + "+4");
                    allEvent.storyStringBuilder[5].Append("你和妖精族探险者联合起来左右夹击，经过长达66回合的战役，你们两个取得了胜利，两人共同打开宝箱，你从中得到了初始回合初始回合血量+2");
                    increaseEffect.Evaluate(0, typeElement + 4, true, 4);
                    increaseEffect.Evaluate(1, 3, true, 2);
                }
                break;
            default: break;
        }
    }
}
