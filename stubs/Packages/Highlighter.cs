// Stand-in for the HighlightingSystem package's Highlighter: it keeps whether it is on and its
// colour; nothing is drawn.
using UnityEngine;

namespace HighlightingSystem
{
    public class Highlighter : MonoBehaviour
    {
        public bool isOn { get; private set; }

        public Color color { get; private set; }

        public void ConstantOn(Color color, float time)
        {
            isOn = true;
            this.color = color;
        }

        public void ConstantOff(float time) => isOn = false;
    }
}
