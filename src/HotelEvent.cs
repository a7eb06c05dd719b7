/*
 * Builds one hotel story for the shared event display; the constructor draws one of five stories
 * at random, repeating none until all five have been used. Each story writes into
 * allEvent.storyStringBuilder, where slot 0 holds the narrative, slot 1 the number of choices as
 * text, and later slots alternate choice label and outcome text. It also registers the stat
 * changes with increaseEffect.Evaluate, whose first argument is the choice the change belongs to,
 * with 0 also serving stories that have no choice.
 */
using System.Collections.Generic;
using UnityEngine;

public class HotelEvent : EventMain
{
    /// <summary>
    /// Static, so the remaining story numbers are shared by every HotelEvent, while OtherEvent,
    /// RPSEvent and TreasureEvent keep their own lists.
    /// </summary>
    private static List<int> rangeExit = new List<int> { 0, 1, 2, 3, 4 };
    public HotelEvent()
    {
        SelectEvent();
    }
    public void SelectEvent()
    {
        // Random.Range with ints excludes the upper bound. Example: with {0,1,2,3,4}, index 2 runs
        // story 2 and leaves {0,1,3,4}; after the fifth draw the emptied list is refilled.
        int index = UnityEngine.Random.Range(0, rangeExit.Count);
        // Runs before SelectStory appends the new story's text.
        SBRemove();
        SelectStory(rangeExit[index]);
        rangeExit.RemoveAt(index);
        if (rangeExit.Count == 0) rangeExit = new List<int> { 0, 1, 2, 3, 4 };
    }
    private void SelectStory(int whichStory)
    {
        switch (whichStory)
        {
            case 0: //sleep
                // Range(0, 2) gives 0 or 1, choosing one of two openings from AllEvent.startStory.
                allEvent.storyStringBuilder[0].Append(AllEvent.startStory[UnityEngine.Random.Range(0, 2)]
                     + "你找到了一个居住的旅店，并立马倒头就睡，一整个晚上睡得很安稳，第二天起来神清气爽。初始回合血量+1");
                allEvent.storyStringBuilder[1].Append("0");
                increaseEffect.Evaluate(0, 3, true, 1);
                break;
            case 1:   //eat
                allEvent.storyStringBuilder[0].Append(AllEvent.startStory[UnityEngine.Random.Range(0, 2)]
                     + "你在一个餐饮店准备吃晚饭，闻着桌面上的菜香味，你饥不择食的吃了起来，很快就填饱了肚子。行动力+1");
                allEvent.storyStringBuilder[1].Append("0");
                increaseEffect.Evaluate(0, 0, true, 1);
                break;
            case 2:   //1v1
                allEvent.storyStringBuilder[0].Append(AllEvent.startStory[UnityEngine.Random.Range(0, 2)]
                     + "你正在旅店里吃着晚饭，但是周围有桌客人视乎在争吵着，而且声音越吵越大声，此时的你是否会上前劝和呢？");
                allEvent.storyStringBuilder[1].Append("2");
                allEvent.storyStringBuilder[2].Append("上前");
                allEvent.storyStringBuilder[3].Append("你礼貌的告诉他们声音有点过大了，他们也意识到了自己打扰到了周围的其他人，于是降低了分贝继续谈论刚才的话题。");
                allEvent.storyStringBuilder[4].Append("不上前");
                allEvent.storyStringBuilder[5].Append("眼见他们越吵越大声，甚至还掀起了桌子打了起来。不幸的你却被一个碎玻璃刮出血。初始血量-1（不足则+BOSSHp）");
                increaseEffect.Evaluate(1, 3, false, 1);
                break;
            case 3:    //wander hungry man
                // Called before stringElement and typeElement are read below, so the text and the
                // effect refer to the same element.
                ElementRandom(-1, 4);
                allEvent.storyStringBuilder[0].Append(AllEvent.startStory[UnityEngine.Random.Range(0, 2)]
                     + "你正在旅店里吃着晚饭，突然有个人经过你旁边，对着你说，他好久没吃东西了，希望你可以分享一些东西给他吃。此时的你愿意分享吗？");
                allEvent.storyStringBuilder[1].Append("2");
                allEvent.storyStringBuilder[2].Append("愿意");
                allEvent.storyStringBuilder[3].Append("你毫不犹豫的让店家多拿出一份碗筷，让他坐下来和你一起吃晚饭。饭后他为了回报你给了你一颗宝石。初始回合" + stringElement + "+2");
                allEvent.storyStringBuilder[4].Append("不愿意");
                allEvent.storyStringBuilder[5].Append("因为所剩下饭菜不多了，而且你还饿着，所以你只好委婉的拒绝了他。");
                increaseEffect.Evaluate(0, typeElement + 4, true, 2);
                break;
            case 4: //drunk
                ElementRandom(-1, 4);
                allEvent.storyStringBuilder[0].Append(AllEvent.startStory[UnityEngine.Random.Range(0, 2)]
                    + "你突然感觉身体不适，也许是今晚的饭菜被人做了手脚，你开始感觉到了手脚无力，但你还可以坚持一会。那么你是要在附近躲起来，还是回旅店的房间里？");
                allEvent.storyStringBuilder[1].Append("2");
                allEvent.storyStringBuilder[2].Append("躲起来");
                allEvent.storyStringBuilder[4].Append("回房间");
                // A coin flip decides which choice turns out well, and both outcome texts and both
                // Evaluate calls are chosen in the same branch so they agree.
                if (UnityEngine.Random.Range(0, 2) == 1)
                {
                    allEvent.storyStringBuilder[3].Append("幸好你遇到了一位好心人，他把你带回了家中吃了药并让你休息了一晚。因为药效的作用从而激发了你元素能力，初始回合" + stringElement + "+3");
                    allEvent.storyStringBuilder[5].Append("在你回房间的路上，不幸的是遇到了下药的人，他们把你身上洗劫一空，并若无其事的离开了你的视野。初始回合" + stringElement + "-2");
                    increaseEffect.Evaluate(0, typeElement + 4, true, 3);
                    increaseEffect.Evaluate(1, typeElement + 4, false, 2);
                }
                else
                {
                    allEvent.storyStringBuilder[3].Append("你在找隐蔽位置的途中，因体力不支倒在了路上，第二天发现身上有些物品被人偷走了。初始回合" + stringElement + "-2（不足则+BOSSHp）");
                    allEvent.storyStringBuilder[5].Append("你成功坚持回到了房间，并立刻上锁了门。在床上足足睡到了第二天才起来。初始回合血量+1");
                    increaseEffect.Evaluate(0, typeElement + 4, false, 2);
                    increaseEffect.Evaluate(1, 3, true, 1);
                }
                break;
            default: break;
        }
    }
}
