/*
 * Sets up the two-choice shop prompt with no outcome texts, and sets allEvent.isShop instead of
 * registering effects.
 */
using UnityEngine;

public class ShopEvent : EventMain
{
    public ShopEvent()
    {
        SBRemove();
        allEvent.storyStringBuilder[0].Append(AllEvent.startStory[UnityEngine.Random.Range(0, 2)] + "你发现了一家商店。一般商店会给你提供有价值的技能书和道具,那么你是否进店看一看？");
        allEvent.storyStringBuilder[1].Append("2");
        allEvent.storyStringBuilder[2].Append("进入商店");
        allEvent.storyStringBuilder[4].Append("离开");
        allEvent.isShop = true;
    }
}
