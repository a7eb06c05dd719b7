/*
 * Fills the shared event display with one of five flavour stories that offer no choice and change
 * no stats: slot 1 always gets "0" and increaseEffect is never called. Stories are drawn without
 * repetition from a static list that refills once all five have been shown, the same scheme the
 * other event classes use.
 */
using System.Collections.Generic;
using UnityEngine;

public class OtherEvent : EventMain
{
    private static List<int> rangeExit = new List<int> { 0, 1, 2, 3, 4 };
    public OtherEvent()
    {
        SelectEvent();
    }
    public void SelectEvent()
    {
        // Example: after stories 3 and 0 have been shown, the list is {1,2,4}, so the draw picks
        // among those three; removing the last remaining entry triggers the refill.
        int index = UnityEngine.Random.Range(0, rangeExit.Count);
        SBRemove();
        SelectStory(rangeExit[index]);
        rangeExit.RemoveAt(index);
        if (rangeExit.Count == 0) rangeExit = new List<int> { 0, 1, 2, 3, 4 };
    }
    private void SelectStory(int whichStory)
    {
        switch (whichStory)
        {
            case 0:
                // Only slots 0 and 1 are written here, and no choice labels or outcome texts
                // follow.
                allEvent.storyStringBuilder[0].Append(AllEvent.startStory[UnityEngine.Random.Range(0, 2)]
                     + "你一位兽人族的长老自豪地对你说道，在百年以前，这里还是个荒芜之地，是他家老祖宗成功通过试炼，让这里变得生机勃勃，说完便走开了。");
                allEvent.storyStringBuilder[1].Append("0");
                break;
            case 1:
                allEvent.storyStringBuilder[0].Append(AllEvent.startStory[UnityEngine.Random.Range(0, 2)]
                     + "你一位海栖族小妹妹从河中探出了头并对你说道：“你也是来接受考验的吗？”你点了点头。她拿出一个海栖幸运符对你说到说：“带上它会让你更容易通过考验哟”你欣然收下了。");
                allEvent.storyStringBuilder[1].Append("0");
                break;
            case 2:
                allEvent.storyStringBuilder[0].Append(AllEvent.startStory[UnityEngine.Random.Range(0, 2)]
                    + "你遇到同样是接受试炼的小伙伴，你们互相鼓励着直到了夜晚，他含着眼泪望着天空对你说道：“如果这次我通过了试炼，我希望能治好我奶奶的病”");
                allEvent.storyStringBuilder[1].Append("0");
                break;
            case 3:
                allEvent.storyStringBuilder[0].Append(AllEvent.startStory[UnityEngine.Random.Range(0, 2)]
                     + "天空中飘来了一张纸，上面写着：\n“开始容易，坚持不易。” \n看完后你陷入了沉思之中。片刻过后，你更加坚定的要完成这次试炼。");
                allEvent.storyStringBuilder[1].Append("0");
                break;
            case 4:
                allEvent.storyStringBuilder[0].Append(AllEvent.startStory[UnityEngine.Random.Range(0, 2)]
                    + "你遇到了神灵界的族长在为他的族员演说。他说到：“不管你们是至高无上的神灵族还是处在底端的人类族，这次试炼看重的是坚持！而不是你们个人的种族地位。”");
                allEvent.storyStringBuilder[1].Append("0");
                break;
            default: break;
        }
    }
}
