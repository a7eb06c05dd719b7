// Stand-in for Unity's UI components (UnityEngine.UI, CanvasGroup, UnityEvent). Nothing is drawn:
// they keep their state for the code to read, and a button's Invoke calls its listeners.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        private float a = 1;

        // Kept within 0..1.
        public float alpha
        {
            get => a;
            set => a = Math.Clamp(value, 0f, 1f);
        }

        public bool blocksRaycasts { get; set; } = true;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);

        // As in Unity, a listener's exception is logged and the others still run.
        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray()) Host.Guard(() => call());
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color { get; set; } = new Color(1, 1, 1, 1);

        public Material material { get; set; }

        public bool IsActive() => isActiveAndEnabled;
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
    }

    public class Selectable : Behaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }

        // Listeners added at run time are not copied by Instantiate.
        [NonSerialized] public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        public bool isOn { get; set; }
    }

    public class Slider : Selectable
    {
        private float v;

        // Kept within its range, 0..1.
        public float value
        {
            get => v;
            set => v = Math.Clamp(value, 0f, 1f);
        }
    }

    public class InputField : Selectable
    {
        public string text { get; set; } = "";
    }
}
