/*
 * Holds an event's randomly chosen element type and its label, and caches shared scene lookups in
 * static fields on the first construction so every later instance reuses the same AllEvent,
 * IncreaseEffect and save references.
 */
using System.Collections.Generic;
using UnityEngine;

public class EventMain
{
    public static AllEvent allEvent = null;
    public static IncreaseEffect increaseEffect;
    public static Save save;

    public int typeElement;
    public string stringElement;

    public static int i;

    public EventMain()
    {
        // The static counter makes the scene searches run only once; later instances skip them and
        // use the cached fields.
        if (i == 0)
        {
            allEvent = GameObject.Find("AllEvent").GetComponent<AllEvent>();
            increaseEffect = GameObject.Find("Canvas/Top/BgTop").GetComponent<IncreaseEffect>();
            save = PlayerManager.Instance.saveLoad;
            i++;
        }
    }

    public void ElementRandom(int randomMini, int randomMax)
    {
        // Unity's integer Random.Range excludes the max, so ElementRandom(-2, 4) yields -2 through
        // 3; a value outside the cases leaves stringElement as it was.
        typeElement = Random.Range(randomMini, randomMax);
        switch (typeElement)
        {
            case -2: stringElement = "最大血量";break;
            case -1: stringElement = "血量"; break;
            case 0: stringElement = "攻击"; break;
            case 1: stringElement = "草元素"; break;
            case 2: stringElement = "火元素"; break;
            case 3: stringElement = "水元素"; break;
        }
    }

    public void SBRemove()
    {
        for (int i = 0; i < allEvent.storyStringBuilder.Count; i++)
        {
            allEvent.storyStringBuilder[i].Remove(0, allEvent.storyStringBuilder[i].Length);
        }
    }
}
