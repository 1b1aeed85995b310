// Stand-in for the engine's UnityEngine.UI controls: Selectable, Button, Toggle, Slider, Scrollbar and ScrollRect.
// Their values and events work (onClick listeners run when it is invoked, a toggle or slider change fires
// onValueChanged, a scroll view's normalized position moves its content); nothing is drawn.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [Serializable]
    public struct ColorBlock
    {
        [SerializeField] Color m_NormalColor, m_DisabledColor;
        public Color normalColor { get { return m_NormalColor; } set { m_NormalColor = value; } }
        public Color disabledColor { get { return m_DisabledColor; } set { m_DisabledColor = value; } }
    }

    public class Selectable : UIBehaviour
    {
        [SerializeField] ColorBlock m_Colors = new ColorBlock { normalColor = Color.white, disabledColor = new Color(0.78f, 0.78f, 0.78f, 0.5f) };
        [SerializeField] bool m_Interactable = true;

        public ColorBlock colors { get { return m_Colors; } set { m_Colors = value; } }
        public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
    }

    /// <summary>
    /// Nothing here responds to a pointer click or submit, so onClick fires only when invoked
    /// directly. Unity's button also invokes it on a click or submit while it is active and
    /// interactable.
    /// </summary>
    public class Button : Selectable
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }

        [SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }
    }

    public class Toggle : Selectable
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }

        public ToggleEvent onValueChanged = new ToggleEvent();
        [SerializeField] bool m_IsOn;

        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                if (m_IsOn == value) return;
                m_IsOn = value;
                onValueChanged.Invoke(m_IsOn);
            }
        }
    }

    public class Slider : Selectable
    {
        [Serializable] public class SliderEvent : UnityEvent<float> { }

        [SerializeField] float m_MinValue, m_MaxValue = 1f;
        [SerializeField] float m_Value;
        [SerializeField] SliderEvent m_OnValueChanged = new SliderEvent();

        public float minValue { get { return m_MinValue; } set { m_MinValue = value; Set(m_Value); } }
        public float maxValue { get { return m_MaxValue; } set { m_MaxValue = value; Set(m_Value); } }
        public SliderEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }
        public virtual float value { get { return m_Value; } set { Set(value); } }

        public float normalizedValue
        {
            get { return Mathf.Approximately(m_MinValue, m_MaxValue) ? 0f : Mathf.InverseLerp(m_MinValue, m_MaxValue, value); }
            set { this.value = Mathf.Lerp(m_MinValue, m_MaxValue, value); }
        }

        void Set(float input)
        {
            float v = Mathf.Clamp(input, m_MinValue, m_MaxValue);
            if (m_Value == v) return;
            m_Value = v;
            m_OnValueChanged.Invoke(v);
        }
    }

    public class Scrollbar : Selectable
    {
        [SerializeField] float m_Value, m_Size = 0.2f;
        public float size { get { return m_Size; } set { m_Size = Mathf.Clamp01(value); } }
        /// <summary>
        /// No change event here, while Unity's scrollbar also invokes onValueChanged when the
        /// clamped value changes.
        /// </summary>
        public float value { get { return m_Value; } set { m_Value = Mathf.Clamp01(value); } }
    }

    public class ScrollRect : UIBehaviour
    {
        [SerializeField] RectTransform m_Content, m_Viewport;

        public RectTransform content { get { return m_Content; } set { m_Content = value; } }
        public Vector2 velocity { get; set; }
        RectTransform View { get { return m_Viewport != null ? m_Viewport : transform as RectTransform; } }

        Rect ContentInView()
        {
            Rect c = m_Content.rect;
            Vector3 min = View.InverseTransformPoint(m_Content.TransformPoint(new Vector3(c.xMin, c.yMin)));
            Vector3 max = View.InverseTransformPoint(m_Content.TransformPoint(new Vector3(c.xMax, c.yMax)));
            return Rect.MinMaxRect(min.x, min.y, max.x, max.y);
        }

        /// <summary>0 when the content's start edge is at the view's, 1 when its far edge is.</summary>
        float GetNormalized(int axis)
        {
            if (m_Content == null) return 0f;
            Rect view = View.rect, c = ContentInView();
            float hidden = c.size[axis] - view.size[axis];
            if (hidden <= 0) return view.min[axis] > c.min[axis] ? 1 : 0;
            return (view.min[axis] - c.min[axis]) / hidden;
        }

        /// <summary>
        /// Only the content is moved here. Unity's ScrollRect also zeroes velocity on that axis
        /// when it moves the content, but here velocity is a plain stored value that nothing
        /// updates.
        /// </summary>
        void SetNormalized(float value, int axis)
        {
            if (m_Content == null) return;
            Rect view = View.rect, c = ContentInView();
            float hidden = c.size[axis] - view.size[axis];
            float d = view.min[axis] - value * hidden - c.min[axis];
            if (Mathf.Abs(d) < 0.01f) return;
            Vector3 p = m_Content.localPosition;
            p[axis] += d;
            m_Content.localPosition = p;
        }

        public Vector2 normalizedPosition
        {
            get { return new Vector2(GetNormalized(0), GetNormalized(1)); }
            set { SetNormalized(value.x, 0); SetNormalized(value.y, 1); }
        }

        public float verticalNormalizedPosition { get { return GetNormalized(1); } set { SetNormalized(value, 1); } }
    }
}
