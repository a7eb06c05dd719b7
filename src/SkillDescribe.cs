using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows under each skill button the element cost of the skill on it (根据技能下方数字显示需要多少能量).
/// </summary>
public class SkillDescribe : MonoBehaviour
{
    // One per skill button, in the buttons' order.
    public List<Text> skillNumberText = new List<Text>();

    public void SkillNumberShow()
    {
        SelectSprites selectSprites = GetComponent<SelectSprites>();
        for (int i = 0; i < skillNumberText.Count; i++)
        {
            skillNumberText[i].text = selectSprites.skillNumber[i].ToString();
        }
    }
}
