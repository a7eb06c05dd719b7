using System.Collections;
using System.Collections.Generic;

public class Boss
{
    public int ActiveTime;
    public int[] bossBuffTemp = { 10, 10 };
    public List<int> rangeNumberList = new List<int>();

    public IEnumerator BossHpChange(bool isIncrease, int amount) { yield break; }

    public void BossAttack() { }

    public void BossActiveShow(int activeTime) { }

    public int CalculateStep() => 0;
}
