// Stand-in for Unity's UnityEngine.UI.ScrollRect: holds its settings and its normalized position, and
// fires onValueChanged when the position is set to a new value. A drag moves the content with the finger,
// no further than its ends; nothing scrolls by itself.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
    public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler {
        public enum MovementType { Unrestricted = 0, Elastic = 1, Clamped = 2 }

        [Serializable]
        public class ScrollRectEvent : UnityEvent<Vector2> { }

        RectTransform m_Content;
        RectTransform m_Viewport;
        bool m_Horizontal = true;
        bool m_Vertical = true;
        MovementType m_MovementType = MovementType.Elastic;
        float m_Elasticity = 0.1f;
        bool m_Inertia = true;
        ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();
        Vector2 m_NormalizedPosition = new Vector2(0f, 1f);

        // A scroll view made from Unity's menu holds a "Viewport" child, which holds the "Content".
        public RectTransform viewport {
            get {
                if (m_Viewport == null) m_Viewport = NewChild("Viewport", transform);
                return m_Viewport;
            }
            set { m_Viewport = value; }
        }
        public RectTransform content {
            get {
                if (m_Content == null) m_Content = NewChild("Content", viewport);
                return m_Content;
            }
            set { m_Content = value; }
        }
        static RectTransform NewChild(string name, Transform parent) {
            GameObject go = new GameObject(name, typeof(RectTransform));
            go.transform.SetParent(parent, false);
            return (RectTransform)go.transform;
        }

        public bool horizontal { get { return m_Horizontal; } set { m_Horizontal = value; } }
        public bool vertical { get { return m_Vertical; } set { m_Vertical = value; } }
        public MovementType movementType { get { return m_MovementType; } set { m_MovementType = value; } }
        public float elasticity { get { return m_Elasticity; } set { m_Elasticity = value; } }
        public bool inertia { get { return m_Inertia; } set { m_Inertia = value; } }
        public ScrollRectEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }

        public float verticalNormalizedPosition {
            get { return m_NormalizedPosition.y; }
            set {
                if (m_NormalizedPosition.y == value) return;
                m_NormalizedPosition = new Vector2(m_NormalizedPosition.x, value);
                m_OnValueChanged.Invoke(m_NormalizedPosition);
            }
        }

        public void OnBeginDrag(PointerEventData eventData) { }
        public void OnEndDrag(PointerEventData eventData) { }
        // The content follows the finger on the axes it scrolls, between its start (top, left) and its end (an elastic
        // overshoot settles back there).
        public void OnDrag(PointerEventData eventData) {
            Vector2 room = content.rect.size - viewport.rect.size;
            Vector2 p = content.anchoredPosition + new Vector2(m_Horizontal ? eventData.delta.x : 0f, m_Vertical ? eventData.delta.y : 0f);
            p = new Vector2(Mathf.Clamp(p.x, -Mathf.Max(0f, room.x), 0f), Mathf.Clamp(p.y, 0f, Mathf.Max(0f, room.y)));
            if (p == content.anchoredPosition) return;
            content.anchoredPosition = p;
            m_NormalizedPosition = new Vector2(room.x > 0f ? -p.x / room.x : 0f, room.y > 0f ? 1f - p.y / room.y : 1f);
            m_OnValueChanged.Invoke(m_NormalizedPosition);
        }
    }
}
