using UnityEngine;

/// <summary>
/// A boss buff at child 2 of a ring slot of the board. It lasts one round (一回合有效), and its
/// effect, told by CenterGame.BossHintBuff, comes with the level.
/// </summary>
public class BossBuff : MonoBehaviour
{
    // The boss that put it on the board, whose lists name its slot.
    [HideInInspector]
    public Boss boss;

    /// <summary>
    /// A successful tap of the tile: the effect once, then the buff goes. CenterGame has already
    /// added the tile's element.
    /// </summary>
    public void BossBuffSelect()
    {
        CenterGame centerGame = CheckPoint.cenGame;
        int level = PlayerManager.Instance.saveLoad.Level;
        // Level 8 brings the earlier levels' effects at random.
        if (level == 8)
        {
            level = Random.Range(3, 8);
        }
        int element = int.Parse(transform.parent.GetChild(1).name.Substring(0, 1));
        // What the tap gained, as CenterGame.GetElements counts it, and what it really added
        // under the cap of 9.
        int gain = 0, added = 0;
        if (centerGame.isNumerOpen)
        {
            gain = centerGame.numerTemp == element ? 2 * centerGame.elementMulti : centerGame.elementMulti;
            added = int.Parse(Numerical._instance.numerText[element].text) - centerGame.numerBefore;
        }
        switch (level)
        {
            case 3:
                Numerical._instance.NumerDecrease(element, added);
                break;
            case 4:
                boss.ActiveTime--;
                boss.BossActiveShow(boss.ActiveTime);
                break;
            case 5:
                Numerical._instance.NumerDecrease(element, added + gain);
                break;
            case 6:
                Numerical._instance.NumerDecrease(4, 1);
                break;
            case 7:
                centerGame.StartCoroutine(boss.BossHpChange(true, 1));
                break;
        }
        DestoryAndRemove();
    }

    /// <summary>
    /// Takes the buff off the board, back to the pool, and its slot out of the boss's lists.
    /// </summary>
    public void DestoryAndRemove()
    {
        int slot = int.Parse(transform.parent.name);
        boss.rangeNumberList.Remove(slot);
        for (int i = 0; i < boss.bossBuffTemp.Length; i++)
        {
            if (boss.bossBuffTemp[i] == slot)
            {
                boss.bossBuffTemp[i] = 10;
            }
        }
        ObjectPool.Instance.RecycleObj(gameObject);
    }

    /// <summary>
    /// The round's end: the buff's one round is over.
    /// </summary>
    public void NumberSomeRemove()
    {
        DestoryAndRemove();
    }
}
