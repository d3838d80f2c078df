// Stand-in for Unity's UI package (UnityEngine.UI) and UnityEngine.Events: the widgets as plain data.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }
    public class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        [SerializeField] string m_Text = "";
        public string text { get => m_Text; set => m_Text = value ?? ""; }
        public int fontSize = 14;
        public override string ToString() => m_Text;
    }

    public class Image : MaskableGraphic
    {
        public enum Type { Simple, Sliced, Tiled, Filled }
        public Sprite sprite;
        public Type type;
        [SerializeField] float m_FillAmount = 1;
        public float fillAmount { get => m_FillAmount; set => m_FillAmount = Mathf.Clamp01(value); }
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Slider : Selectable
    {
        [SerializeField] float m_Value;
        public float minValue = 0, maxValue = 1;
        public bool wholeNumbers;
        public RectTransform fillRect;
        public float value
        {
            get => m_Value;
            set { float v = Mathf.Clamp(value, minValue, maxValue); m_Value = wholeNumbers ? Mathf.Round(v) : v; }
        }
    }

    public class Dropdown : Selectable
    {
        public class OptionData
        {
            public OptionData(string text) { this.text = text; }
            public string text;
            public Sprite image;
        }
        public class DropdownEvent : UnityEvent<int> { }
        public List<OptionData> options = new List<OptionData>();
        public Text captionText;
        public DropdownEvent onValueChanged = new DropdownEvent();
        [SerializeField] int m_Value;
        /// <summary>Choosing an option shows its text in the caption and raises onValueChanged.</summary>
        public int value
        {
            get => m_Value;
            set
            {
                if (options.Count > 0) value = Mathf.Clamp(value, 0, options.Count - 1);
                bool changed = m_Value != value;
                m_Value = value;
                if (captionText != null && value < options.Count) captionText.text = options[value].text;
                if (changed) onValueChanged.Invoke(value);
            }
        }
        /// <summary>
        /// The caption text is left as it was in this stub, while Unity's Dropdown refreshes the
        /// shown value after adding options.
        /// </summary>
        public void AddOptions(List<string> texts) { foreach (var t in texts) options.Add(new OptionData(t)); }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> m_Calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => m_Calls.Add(call);
        public void RemoveListener(UnityAction call) => m_Calls.Remove(call);
        public void RemoveAllListeners() => m_Calls.Clear();
        public void Invoke() { foreach (var c in m_Calls.ToArray()) c(); }
    }
    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> m_Calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => m_Calls.Add(call);
        public void RemoveListener(UnityAction<T0> call) => m_Calls.Remove(call);
        public void RemoveAllListeners() => m_Calls.Clear();
        public void Invoke(T0 arg) { foreach (var c in m_Calls.ToArray()) c(arg); }
    }
}
