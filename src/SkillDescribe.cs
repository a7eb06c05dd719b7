using UnityEngine;

public class SkillDescribe : MonoBehaviour
{
    public void SkillNumberShow() { }
}
