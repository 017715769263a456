// Stand-in for Unity's UI controls (UnityEngine.UI Selectable, Button, Toggle, Slider, InputField): they hold
// their state and fire their events as Unity does; a pointer click (from the host's touch stand-in) presses
// a Button or flips a Toggle, and a drag moves a Slider, while it is active and interactable. Nothing is drawn.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
    public class Selectable : UIBehaviour {
        bool m_Interactable = true;
        Graphic m_TargetGraphic;

        public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
        // A control made from Unity's menu draws with an Image on its own object.
        public Image image {
            get {
                if (m_TargetGraphic == null) m_TargetGraphic = GetComponent<Image>() ?? gameObject.AddComponent<Image>();
                return m_TargetGraphic as Image;
            }
            set { m_TargetGraphic = value; }
        }

        public virtual bool IsInteractable() { return m_Interactable; }
    }

    public class Button : Selectable, IPointerClickHandler {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
        public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }

        public virtual void OnPointerClick(PointerEventData eventData) {
            if (eventData.button != PointerEventData.InputButton.Left) return;
            if (!IsActive() || !IsInteractable()) return;
            m_OnClick.Invoke();
        }
    }

    public class Toggle : Selectable, IPointerClickHandler {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool> { }

        bool m_IsOn;
        public ToggleEvent onValueChanged = new ToggleEvent();

        public bool isOn {
            get { return m_IsOn; }
            set {
                if (m_IsOn == value) return;
                m_IsOn = value;
                onValueChanged.Invoke(m_IsOn);
            }
        }

        public virtual void OnPointerClick(PointerEventData eventData) {
            if (eventData.button != PointerEventData.InputButton.Left) return;
            if (!IsActive() || !IsInteractable()) return;
            isOn = !isOn;
        }
    }

    // A drag along the slider moves its value by the share of its width the finger travels.
    public class Slider : Selectable, IDragHandler {
        [Serializable]
        public class SliderEvent : UnityEvent<float> { }

        float m_MinValue = 0f;
        float m_MaxValue = 1f;
        float m_Value;
        SliderEvent m_OnValueChanged = new SliderEvent();

        public SliderEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }
        public float value {
            get { return m_Value; }
            set {
                float v = Mathf.Clamp(value, m_MinValue, m_MaxValue);
                if (m_Value == v) return;
                m_Value = v;
                m_OnValueChanged.Invoke(v);
            }
        }

        public void OnDrag(PointerEventData eventData) {
            if (IsActive() && IsInteractable()) value += eventData.delta.x / ((RectTransform)transform).rect.width * (m_MaxValue - m_MinValue);
        }
    }

    public class InputField : Selectable {
        [Serializable]
        public class OnChangeEvent : UnityEvent<string> { }

        string m_Text = "";
        int m_CharacterLimit;
        Graphic m_Placeholder;
        OnChangeEvent m_OnValueChanged = new OnChangeEvent();

        public OnChangeEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }

        public string text {
            get { return m_Text; }
            set {
                string v = value ?? "";
                if (m_CharacterLimit > 0 && v.Length > m_CharacterLimit) v = v.Substring(0, m_CharacterLimit);
                if (m_Text == v) return;
                m_Text = v;
                m_OnValueChanged.Invoke(v);
            }
        }

        public int characterLimit {
            get { return m_CharacterLimit; }
            set { m_CharacterLimit = Math.Max(0, value); text = m_Text; }
        }

        // An input field made from Unity's menu has a "Placeholder" child holding a Text.
        public Graphic placeholder {
            get {
                if (m_Placeholder == null) {
                    GameObject go = new GameObject("Placeholder", typeof(Text));
                    go.transform.SetParent(transform, false);
                    m_Placeholder = go.GetComponent<Text>();
                }
                return m_Placeholder;
            }
            set { m_Placeholder = value; }
        }
    }
}
