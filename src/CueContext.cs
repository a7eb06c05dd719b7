/*
 * Drives a fading curtain panel that lists four skill descriptions, with one extra line each for
 * the active buffs and a battle hint. ClickCue alternates between opening and closing, disabling
 * the skill buttons and setting centerGame.isStart while the panel is open. Update fades the
 * panel's CanvasGroup alpha at 2 per second and, after a full close, deactivates the panel,
 * re-enables the buttons and hides the buff lines.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CueContext : MonoBehaviour
{
    /// <summary>
    /// Indices 0–3 hold descriptions, 4–7 are buff lines paired with buffImage 0–3, and 8 holds the
    /// battle start hint.
    /// </summary>
    public List<Text> skillText = new List<Text>();
    public List<Image> buffImage = new List<Image>();
    public List<Button> skillButton = new List<Button>();
    public SelectSprites selectSprites;
    public CenterGame centerGame;
    private CanvasGroup thisCanvasGroup;

    void Start()
    {
        thisCanvasGroup = GetComponent<CanvasGroup>();
        // Fills the descriptions half a second after Start rather than immediately.
        Invoke("Evalute", 0.5f);
        skillText[8].text = centerGame.battleStartStringHint;
    }

    /// <summary>
    /// isClick true means no fade is running; isClosing picks the fade direction once ClickCue
    /// clears isClick.
    /// </summary>
    bool isClick=true;
    bool isClosing=true;
    private void Update()
    {
        /*提示-拉幕代码*/
        if (!isClick)
        {
            if (!isClosing)
            {
                // From alpha 0, about 0.45 s passes before 0.9 is crossed, then the alpha snaps to
                // 1 and the fade stops.
                thisCanvasGroup.alpha += Time.deltaTime * 2;
                if (thisCanvasGroup.alpha > 0.9f)
                {
                    thisCanvasGroup.alpha = 1;
                    isClick = true;
                }
            }
            else
            {
                thisCanvasGroup.alpha -= Time.deltaTime * 2;
                if (thisCanvasGroup.alpha < 0.1f)
                {
                    thisCanvasGroup.alpha = 0;
                    isClick = false;
                    //拉幕消失
                    gameObject.SetActive(false);
                    centerGame.isStart = false;
                    for (int i = 0; i < skillButton.Count; i++)
                    {
                        // Restores the skill buttons that ClickCue disabled when opening.
                        skillButton[i].enabled = true;
                    }
                    for (int i = 0; i < 4; i++)
                    {
                        skillText[i + 4].gameObject.SetActive(false);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Clicks on this curtain: an even count opens it and an odd count closes it.
    /// </summary>
    private int clickCount = 0;
    public void ClickCue()
    {
        if (clickCount % 2 == 0)
        {
            // Opening marks the battle as paused and blocks the skill buttons until the close fade
            // finishes.
            centerGame.isStart = true;
            for (int index = 0; index < skillButton.Count; index++)
            {
                skillButton[index].enabled = false;
            }
            //拉幕出现
            gameObject.SetActive(true);
            // Descriptions and buff lines are refreshed on each opening, before the fade-in
            // starts.
            Evalute();
            isClosing = false;

        }
        else
        {
            isClosing = true;
        }
        // Either branch starts a fade; clickCount then flips which branch the next click takes.
        isClick = false;
        clickCount++;
    }
    public void Evalute()
    {
        /*提示-类型对应显示*/
        for (int i = 0; i < 4; i++)
        {
            skillText[i].text = selectSprites.skillDescribe[i];
        }
        for (int i = 0; i < 4; i++)
        {
            if (buffImage[i].IsActive())
            {
                // Only turns lines on; lines for inactive buffs stay as the close fade left them.
                skillText[i + 4].gameObject.SetActive(true);
            }
            else
                continue;
        }
    }
}
