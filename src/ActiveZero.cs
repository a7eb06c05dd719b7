using UnityEngine;

public class ActiveZero : MonoBehaviour
{
    public bool isShowText;
}
