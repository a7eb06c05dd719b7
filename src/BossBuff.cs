using UnityEngine;

public class BossBuff : MonoBehaviour
{
    public void BossBuffSelect() { }

    public void DestoryAndRemove() { }

    public void NumberSomeRemove() { }
}
