// Stand-in for Unity's UI graphics (UnityEngine.UI Graphic, MaskableGraphic, Image, Text, VertexHelper):
// each holds what the game sets (colour, sprite, fill, text); nothing is drawn, so meshes are never built.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
    public abstract class Graphic : UIBehaviour {
        Material m_Material;
        Color m_Color = Color.white;

        public virtual Color color { get { return m_Color; } set { m_Color = value; } }
        public RectTransform rectTransform { get { return transform as RectTransform; } }
        public virtual Material defaultMaterial { get { return null; } }
        public virtual Material material {
            get { return m_Material != null ? m_Material : defaultMaterial; }
            set { m_Material = value; }
        }

        // Unity rebuilds the mesh before the next draw; nothing is drawn here.
        public virtual void SetVerticesDirty() { }
        protected virtual void OnPopulateMesh(VertexHelper vh) { vh.Clear(); }
    }

    public abstract class MaskableGraphic : Graphic { }

    public class VertexHelper {
        readonly List<UIVertex> m_Verts = new List<UIVertex>();
        readonly List<int> m_Indices = new List<int>();

        public int currentVertCount { get { return m_Verts.Count; } }
        public void Clear() { m_Verts.Clear(); m_Indices.Clear(); }
        public void AddVert(UIVertex v) { m_Verts.Add(v); }
        public void AddTriangle(int idx0, int idx1, int idx2) { m_Indices.Add(idx0); m_Indices.Add(idx1); m_Indices.Add(idx2); }
    }

    public class Image : MaskableGraphic {
        Sprite m_Sprite;
        float m_FillAmount = 1f;

        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
        public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
        public virtual float preferredWidth { get { return m_Sprite == null ? 0f : m_Sprite.rect.width; } }
        public virtual float preferredHeight { get { return m_Sprite == null ? 0f : m_Sprite.rect.height; } }

        public void SetNativeSize() {
            if (m_Sprite != null) rectTransform.sizeDelta = new Vector2(preferredWidth, preferredHeight);
        }
    }

    public class Text : MaskableGraphic {
        string m_Text = "";
        int m_FontSize = 14;
        TextAnchor m_Alignment = TextAnchor.UpperLeft;

        public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
        public TextAnchor alignment { get { return m_Alignment; } set { m_Alignment = value; } }

        // Plain estimates with no font: every character is half the font size wide, every line the font size high.
        public virtual float preferredWidth {
            get { float w = 0f; foreach (string line in m_Text.Split('\n')) w = Mathf.Max(w, line.Length * m_FontSize / 2f); return w; }
        }
        public virtual float preferredHeight { get { return m_Text.Split('\n').Length * m_FontSize; } }
    }
}
