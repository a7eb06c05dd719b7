/*
 * Disables the collider on this object's second child so it takes no more clicks.
 */
using UnityEngine;

public class PreventClick : MonoBehaviour
{
    /// <summary>
    /// 屏蔽点击筛子位置，当石头剪刀布成功时候
    /// </summary>
    public void ClickRpsSuccess()
    {
        transform.GetChild(1).GetComponent<Collider>().enabled = false;
    }
}
