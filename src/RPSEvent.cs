/*
 * Builds one rock-paper-scissors story for the shared event display, drawn without repetition from
 * five. The element used in the texts and effects is picked at the start of SelectStory. Two
 * stories use a coin flip to decide in advance which hand wins, so each outcome text and Evaluate
 * call is fixed before the player chooses. Unlike the other event classes here, SelectEvent is
 * private, so a new story comes only from constructing a new RPSEvent.
 */
using System.Collections.Generic;
using UnityEngine;

public class RPSEvent : EventMain
{
    private static List<int> rangeExit = new List<int> { 0, 1, 2, 3, 4 };
    public RPSEvent()
    {
        SelectEvent();
    }
    private void SelectEvent()
    {
        // Range(0, Count) returns an index below Count, and the value stored at that index, not
        // the index itself, selects the story.
        int index = UnityEngine.Random.Range(0, rangeExit.Count);
        SBRemove();
        SelectStory(rangeExit[index]);
        rangeExit.RemoveAt(index);
        if (rangeExit.Count == 0) rangeExit = new List<int> { 0, 1, 2, 3, 4 };
    }
    private void SelectStory(int whichStory)
    {
        // Runs before the switch because all five stories put stringElement into their text and
        // typeElement + 4 into Evaluate.
        ElementRandom(-1, 4);
        switch (whichStory)
        {
            // Stories 0 and 1 have no choice: slot 1 is "0" and the effect is tied to choice 0.
            case 0: allEvent.storyStringBuilder[0].Append(AllEvent.startStory[UnityEngine.Random.Range(0, 2)]
                    + "作为喜欢出布的你，恰巧也遇到了一位喜欢出石头的挑战者。于是毫无悬念的就赢取了这一次的比赛。你获得奖品。初始回合" + stringElement + "+1");
                allEvent.storyStringBuilder[1].Append("0");
                increaseEffect.Evaluate(0, typeElement + 4, true, 1);
                break;
            case 1:
                allEvent.storyStringBuilder[0].Append(AllEvent.startStory[UnityEngine.Random.Range(0, 2)]
                    + "某位选手一直观察着比赛时常出固定套路的选手，而你也被他盯上了。在与他的猜拳中，你惜败于他。初始回合" + stringElement + "-1（不足则+BOSSHp)");
                allEvent.storyStringBuilder[1].Append("0");
                increaseEffect.Evaluate(0, typeElement + 4, false, 1);
                break;
            case 2:
                allEvent.storyStringBuilder[0].Append(AllEvent.startStory[UnityEngine.Random.Range(0, 2)]
                    + "有个小女孩对你说道。小哥哥/小姐姐我们猜拳一局吧,你可以让我赢下吗？我出布！你出什么呢？");
                // Three choices: labels go in slots 2, 4 and 6 and their outcome texts in 3, 5 and
                // 7, matching Evaluate's first argument 0, 1 and 2.
                allEvent.storyStringBuilder[1].Append("3");
                allEvent.storyStringBuilder[2].Append("石头");
                allEvent.storyStringBuilder[3].Append("你选择出石头，而这位小妹妹按照刚才所说的出了布，最终你失败了，她开心的对你说了句:“谢谢你能帮我,不需要你的赔偿”");
                allEvent.storyStringBuilder[4].Append("剪刀");
                allEvent.storyStringBuilder[5].Append("你选择出剪刀，而这位小妹妹按照刚才所说的出了布，最终你胜利了，她哭的对你说：“你最坏了”,你因此获得奖励。初始回合" + stringElement + "+2");
                allEvent.storyStringBuilder[6].Append("布");
                allEvent.storyStringBuilder[7].Append("你选择出了布，而这位小妹妹按照刚才所说的出了布，最终平手什么奖励也没有，还因此赔送了一个物品。初始回合" + stringElement + "-1（不足则+BOSSHp)");
                // Choosing rock (choice 0) has no effect call; scissors gains 2 and paper loses 1,
                // as the outcome texts say.
                increaseEffect.Evaluate(1, typeElement + 4, true, 2);
                increaseEffect.Evaluate(2, typeElement + 4, false, 1);
                break;
            case 3:
                ElementRandom(-1, 4);
                allEvent.storyStringBuilder[0].Append(AllEvent.startStory[UnityEngine.Random.Range(0, 2)]
                     + "你遇到了一位已经4连胜的幸运儿，面对运气倍加的他，这局猜拳你准备出什么呢？");
                allEvent.storyStringBuilder[1].Append("3");
                allEvent.storyStringBuilder[2].Append("石头");
                allEvent.storyStringBuilder[4].Append("剪刀");
                allEvent.storyStringBuilder[6].Append("布");
                // Coin flip: on 1 rock wins 3 and the other two lose 1; on 0 paper wins 3 and the
                // other two lose 1. Every choice gets an Evaluate call in both branches.
                if (UnityEngine.Random.Range(0, 2) == 1)
                {
                    allEvent.storyStringBuilder[3].Append("你选择出了石头，而这位幸运儿运气视乎开始外泄，他出了剪刀。最终你胜利了，获得奖励。初始奖励" + stringElement + "+3");
                    allEvent.storyStringBuilder[5].Append("你选择出了剪刀，而这位选手依靠自己的运气出了石头，他淡然一笑便走开了。最终你失败了，初始奖励" + stringElement + "-1（不足则+BOSSHp）");
                    allEvent.storyStringBuilder[7].Append("你选择出了布，而这位选手凭借自己的直觉也出了布，最终平手什么奖励也没有，还因此赔送了一个物品。初始回合" + stringElement + "-1（不足则+BOSSHp)");
                    increaseEffect.Evaluate(0, typeElement + 4, true, 3);
                    increaseEffect.Evaluate(1, typeElement + 4, false, 1);
                    increaseEffect.Evaluate(2, typeElement + 4, false, 1);
                }
                else
                {
                    allEvent.storyStringBuilder[3].Append("你选择出了石头，而这位选手依靠自己的运气出了布，他淡然一笑便走开了。最终你失败了，初始奖励" + stringElement + "-1（不足则+BOSSHp）");
                    allEvent.storyStringBuilder[5].Append("你选择出了剪刀，而这位选手出了剪刀，最终平手什么奖励也没有，还因此赔送了一个物品。初始回合" + stringElement + "-1（不足则+BOSSHp)");
                    allEvent.storyStringBuilder[7].Append("你选择出了布，而这位选手运气视乎开始外泄，他出了石头。最终你胜利了，获得奖励，初始奖励" + stringElement + "+3");
                    increaseEffect.Evaluate(0, typeElement + 4, false, 1);
                    increaseEffect.Evaluate(1, typeElement + 4, false, 1);
                    increaseEffect.Evaluate(2, typeElement + 4, true, 3);
                }
                break;
            case 4:
                allEvent.storyStringBuilder[0].Append(AllEvent.startStory[UnityEngine.Random.Range(0, 2)]
                    + "你遇到了一位面带微笑的壮汉，他只是对你说了他，他会出剪刀，那么你会出石头吗？");
                // Only two choices are offered here, so slots 6 and 7 stay unused.
                allEvent.storyStringBuilder[1].Append("2");
                allEvent.storyStringBuilder[2].Append("出石头");
                allEvent.storyStringBuilder[4].Append("不出石头");
                // On 1 the opponent keeps his word and rock wins 3 while the other choice loses 1;
                // on 0 he plays paper, so rock loses 1 and the other choice wins 3.
                if (UnityEngine.Random.Range(0, 2) == 1)
                {
                    allEvent.storyStringBuilder[3].Append("你选择出了石头，而这位选手果真出了剪刀，他只是笑笑便离开了。最终你胜利了，初始奖励" + stringElement + "+3");
                    allEvent.storyStringBuilder[5].Append("你感觉这是场心理战，于是你出了他所说的剪刀，而他也按照自己所说的出了剪刀，最终平手什么奖励也没有，还因此赔送了一个物品。初始回合" + stringElement + "-1（不足则+BOSSHp)");
                    increaseEffect.Evaluate(0, typeElement + 4, true, 3);
                    increaseEffect.Evaluate(1, typeElement + 4, false, 1);
                }
                else
                {
                    allEvent.storyStringBuilder[3].Append("你选择出了石头，而这位选手却没有遵守自己所说的话语而出了布，他开怀大笑地走开了。最终你失败了，初始奖励" + stringElement + "-1（不足则+BOSSHp）");
                    allEvent.storyStringBuilder[5].Append("你感觉这是场心理战，于是你出了他所说的剪刀，没想到他出的是却是布。最后你胜利了，获得奖品：初始奖励" + stringElement + "+3");
                    increaseEffect.Evaluate(0, typeElement + 4, false, 1);
                    increaseEffect.Evaluate(1, typeElement + 4, true, 3);
                }
                break;
            default: break;
        }
    }
}
