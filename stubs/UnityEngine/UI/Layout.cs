// Stand-in for Unity's UI layout components (UnityEngine.UI LayoutElement, HorizontalLayoutGroup,
// VerticalLayoutGroup, GridLayoutGroup), effects (Shadow, Outline) and GraphicRaycaster: they hold the
// settings the game sets and reads; nothing is laid out, drawn or raycast.
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
    public class LayoutElement : UIBehaviour {
        /// <summary>
        /// -1 means no preferred size, as in Unity, but no layout group here reads it.
        /// </summary>
        float m_PreferredWidth = -1f;
        float m_PreferredHeight = -1f;

        public virtual float preferredWidth { get { return m_PreferredWidth; } set { m_PreferredWidth = value; } }
        public virtual float preferredHeight { get { return m_PreferredHeight; } set { m_PreferredHeight = value; } }
    }

    public abstract class LayoutGroup : UIBehaviour { }

    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup {
        float m_Spacing;
        public float spacing { get { return m_Spacing; } set { m_Spacing = value; } }
    }

    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup { }

    public class GridLayoutGroup : LayoutGroup {
        Vector2 m_CellSize = new Vector2(100f, 100f);
        Vector2 m_Spacing = Vector2.zero;
        int m_ConstraintCount = 2;

        public Vector2 cellSize { get { return m_CellSize; } set { m_CellSize = value; } }
        public Vector2 spacing { get { return m_Spacing; } set { m_Spacing = value; } }
        public int constraintCount { get { return m_ConstraintCount; } set { m_ConstraintCount = Mathf.Max(1, value); } }
    }

    public class Shadow : UIBehaviour {
        Color m_EffectColor = new Color(0f, 0f, 0f, 0.5f);
        public Color effectColor { get { return m_EffectColor; } set { m_EffectColor = value; } }
    }

    public class Outline : Shadow { }

    public class GraphicRaycaster : UIBehaviour { }
}
