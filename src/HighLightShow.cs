/*
 * Colors this object's Highlighter based on the leading digit of its parent's second child's name,
 * flashing for 0.8 s, or keeps a given color on until HightLightOff is called.
 */
using HighlightingSystem;
using UnityEngine;

public class HighLightShow : MonoBehaviour
{
    private Highlighter highlighter;
    void Start()
    {
        highlighter = GetComponent<Highlighter>();
    }

    public void HightLight()
    {
        // Digits 1–4 map to green, red, blue and yellow; any other digit matches no case and
        // nothing is lit. A non-digit first character makes int.Parse throw.
        switch (int.Parse(transform.parent.GetChild(1).name.Substring(0, 1)))
        {
            case 1:
                highlighter.ConstantOn(Color.green, 0.25f);
                // Turns the highlight off 0.8 s later with a 0.25 s fade.
                Invoke("HightLightOff", 0.8f);
                break;
            case 2:
                highlighter.ConstantOn(Color.red, 0.25f);
                Invoke("HightLightOff", 0.8f);
                break;
            case 3:
                highlighter.ConstantOn(Color.blue, 0.25f);
                Invoke("HightLightOff", 0.8f);
                break;
            case 4:
                highlighter.ConstantOn(Color.yellow, 0.25f);
                Invoke("HightLightOff", 0.8f);
                break;
        }
    }
    public void HightLightAllTime(Color color)
    {
        // No timed off here; the color stays until HightLightOff is called.
        highlighter.ConstantOn(color, 0.25f);
    }
    public void HightLightOff()
    {
        highlighter.ConstantOff(0.25f);
    }
}
