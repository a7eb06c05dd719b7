/*
 * Queues up to three pending stat changes per event, one per choice, applies the chosen one to
 * on-screen counters, then resizes the panel to the number of visible rows. Evaluate fills a slot
 * in row 0 (gain) or row 1 (loss) of 2x3 arrays indexed by choice; IncreaseShow reads and clears
 * those slots; IncreaseHeight lays out the panel; StepReward syncs counters with the save data.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class IncreaseEffect : MonoBehaviour
{
    // In use, text 0 is the action points and text 1 the experience (ExpText); there is no gold.
    public List<Text> increaseText = new List<Text>();//0经验 1金币 2-7元素 8腐化度 9血量
    public AllEvent allEvent;
    /// <summary>
    /// Row 0 holds gains and row 1 losses, columns are choice indices 0 to 2, and 10 marks an empty
    /// slot.
    /// </summary>
    public int[,] whichText;
    public int[,] increaseNumber;
    public bool[,] isIncrease;
    public RectTransform rectTransform;
    public RectTransform audioRectTransform;
    public RectTransform eventSurplusTransform;

    void Start()
    {
        increaseNumber = new int[,] { { 10, 10, 10 }, { 10, 10, 10 } };
        whichText = new int[,] { { 10, 10, 10 }, { 10, 10, 10 } };
        isIncrease = new bool[,] { { true, true, true }, { true, true, true } };
    }

    /// <summary>
    /// Queues a gain for choice which and clears the AllEvent reward flag; the loss overload below
    /// leaves that flag alone.
    /// </summary>
    public void Evaluate(int which,int whichText,bool isIncrease,int increase)
    {
        this.whichText[0, which] = whichText;
        increaseNumber[0,which] = increase;
        this.isIncrease[0,which] = isIncrease;
        allEvent.isReward = false;
    }

    public void Evaluate(int which,int whichText,int decrease)
    {
        this.whichText[1, which] = whichText;
        isIncrease[1, which] = false;
        increaseNumber[1,which] = decrease;
    }

    public void IncreaseShow(int which)
    {
        for (int i = 0; i < 2; i++)
        {
            if (whichText[i, which] != 10)
            {
                if (isIncrease[i, which])
                {
                    increaseText[whichText[i,which]].transform.parent.gameObject.SetActive(true);
                    // The displayed text is the running total, so it must parse as an int or
                    // int.Parse throws.
                    increaseText[whichText[i,which]].text = (int.Parse(increaseText[whichText[i,which]].text) + increaseNumber[i,which]).ToString();
                    IncreaseHeight();
                }
                else
                {
                    // A loss larger than the current value is not applied to its text; text 8
                    // grows by the amount instead, e.g. value 3 minus 5 gives -2, so text 8 rises
                    // by 5 and the value stays 3.
                    int remaining = int.Parse(increaseText[whichText[i,which]].text)-increaseNumber[i,which];
                    if(remaining<0)
                    {
                        increaseText[8].transform.parent.gameObject.SetActive(true);
                        increaseText[8].text = (int.Parse(increaseText[8].text) + increaseNumber[i,which]).ToString();
                        IncreaseHeight();
                    }
                    else if(remaining==0)
                    {
                        // Hitting exactly zero hides the row; the 0 is still written, as it is saved.
                        increaseText[whichText[i, which]].text = "0";
                        increaseText[whichText[i, which]].transform.parent.gameObject.SetActive(false);
                        IncreaseHeight();
                    }
                    else
                    {
                        increaseText[whichText[i,which]].text = remaining.ToString();
                    }
                }
                // Resetting to 10 marks the slot consumed, so a repeated call for the same choice
                // does nothing.
                whichText[i,which] = 10;
                increaseNumber[i,which] = 10;
            }
        }
        // The changes queued for the choices not taken are dropped too, so that a later event
        // does not apply them.
        for (int k = 0; k < 3; k++) whichText[0, k] = whichText[1, k] = 10;
    }

    public void IncreaseHeight()
    {
        int activeRows=0;
        // Only texts 2 to 8 count, so texts 0, 1 and 9 never change the panel height.
        for (int i = 2; i < 9; i++)
        {
            if (increaseText[i].transform.parent.gameObject.GetComponent<Text>().IsActive())
            {
                activeRows += 1;
            }
        }
        // Panel height and the two trailing elements' offsets step together: 0 rows gives 110, 1
        // to 3 gives 180, 4 or more gives 260, e.g. five active rows give 260.
        if (activeRows == 0)
        {
            rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x,110);
            audioRectTransform.anchoredPosition = new Vector2(audioRectTransform.anchoredPosition.x, -110);
            eventSurplusTransform.anchoredPosition = new Vector2(eventSurplusTransform.anchoredPosition.x, -110);
        }
        else if (activeRows < 4)
        {
            rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x, 180);
            audioRectTransform.anchoredPosition = new Vector2(audioRectTransform.anchoredPosition.x, -180);
            eventSurplusTransform.anchoredPosition = new Vector2(eventSurplusTransform.anchoredPosition.x, -180);
        }
        else
        {
            rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x, 260);
            audioRectTransform.anchoredPosition = new Vector2(audioRectTransform.anchoredPosition.x, -260);
            eventSurplusTransform.anchoredPosition = new Vector2(eventSurplusTransform.anchoredPosition.x, -260);
        }
    }

    //没改方法名，其实就是结算奖励
    public void StepReward()
    {
        // Texts 0, 1 and 9 are first refreshed from the save, so the write-back below stores
        // inEvent[0] unchanged and sets inEvent[1] to Exp before persisting.
        increaseText[0].text = PlayerManager.Instance.saveLoad.inEvent[0].ToString();
        increaseText[1].text = PlayerManager.Instance.saveLoad.Exp.ToString();
        increaseText[9].text = PlayerManager.Instance.saveLoad.PlayerHp.ToString();
        PlayerManager.Instance.saveLoad.inEvent[0] = int.Parse(increaseText[0].text);
        PlayerManager.Instance.saveLoad.inEvent[1] = int.Parse(increaseText[1].text);
        PlayerManager.Instance.SaveByJson();
    }
}
