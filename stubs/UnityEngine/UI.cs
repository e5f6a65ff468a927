// Stand-in for Unity's UI (UnityEngine.UI and CanvasGroup): texts, images, buttons and sliders that
// keep their state; the host clicks buttons by object name.
using System;
using UnityEngine.Events;

namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
    }
}

namespace UnityEngine.UI
{
    public class UIBehaviour : MonoBehaviour
    {
    }

    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;
    }

    public class MaskableGraphic : Graphic
    {
    }

    public class Text : MaskableGraphic
    {
        public string text { get; set; } = "";
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
        public float alphaHitTestMinimumThreshold;
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;

        /// <summary>The Image on the same object, which the selectable draws with.</summary>
        public Image image { get { return GetComponent<Image>(); } }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();
    }

    public class Slider : Selectable
    {
        float max = 1;
        float current;

        public float maxValue
        {
            get { return max; }
            set { max = value; this.value = current; }
        }

        public float value
        {
            get { return current; }
            // There is no minValue and no onValueChanged event in this stub, so the value is
            // clamped from 0 and nothing fires, unlike Unity's Slider.
            set { current = Math.Clamp(value, 0, Math.Max(0, max)); }
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        System.Collections.Generic.List<UnityAction> calls = new System.Collections.Generic.List<UnityAction>();

        public void AddListener(UnityAction call) { calls.Add(call); }
        public void RemoveAllListeners() { calls.Clear(); }

        public void Invoke()
        {
            foreach (var call in calls.ToArray()) call();
        }
    }

    public class UnityEvent<T0>
    {
        System.Collections.Generic.List<UnityAction<T0>> calls = new System.Collections.Generic.List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) { calls.Add(call); }
        public void RemoveAllListeners() { calls.Clear(); }

        public void Invoke(T0 arg0)
        {
            foreach (var call in calls.ToArray()) call(arg0);
        }
    }
}
