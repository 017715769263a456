// Stand-in for Unity's Transform and RectTransform: the hierarchy (parent, ordered children) and plain
// positions; world positions add up the parents' local positions, nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
    public class Transform : Component, IEnumerable {
        internal Transform m_Parent;
        internal List<Transform> m_Children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

        /// <summary>
        /// Unity applies the parents' rotation and scale to world positions; this stub only adds up
        /// local positions.
        /// </summary>
        public Vector3 position {
            get { return m_Parent == null ? localPosition : m_Parent.position + localPosition; }
            set { localPosition = m_Parent == null ? value : value - m_Parent.position; }
        }
        public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 lossyScale { get { return localScale; } }
        /// <summary>
        /// Unity turns up, right and forward with the transform's rotation; this stub always gives
        /// the fixed world axes.
        /// </summary>
        public Vector3 up { get { return Vector3.up; } }
        public Vector3 right { get { return Vector3.right; } }
        public Vector3 forward { get { return Vector3.forward; } }

        public Transform parent {
            get { return m_Parent; }
            set { SetParent(value); }
        }
        public Transform root { get { Transform t = this; while (t.m_Parent != null) t = t.m_Parent; return t; } }
        public int childCount { get { return m_Children.Count; } }

        public void SetParent(Transform p) { SetParent(p, true); }
        /// <summary>
        /// Unity changes localPosition when worldPositionStays is true so the world position is
        /// kept. This stub leaves localPosition as it is, so the world position moves with the new
        /// parent.
        /// </summary>
        public void SetParent(Transform p, bool worldPositionStays) {
            if (p == m_Parent) return;
            bool wasActive = gameObject.activeInHierarchy;
            if (m_Parent != null) m_Parent.m_Children.Remove(this);
            else Runtime.RemoveRoot(gameObject);
            m_Parent = p;
            if (p != null) {
                p.m_Children.Add(this);
                if (p is RectTransform) gameObject.UseRectTransform();
            } else Runtime.AddRoot(gameObject);
            bool isActive = gameObject.activeInHierarchy;
            if (wasActive != isActive) Runtime.ActiveChanged(gameObject, isActive);
        }

        public Transform GetChild(int index) { return m_Children[index]; }
        public int GetSiblingIndex() { return m_Parent == null ? 0 : m_Parent.m_Children.IndexOf(this); }
        public void SetSiblingIndex(int index) {
            if (m_Parent == null) return;
            m_Parent.m_Children.Remove(this);
            m_Parent.m_Children.Insert(Math.Max(0, Math.Min(index, m_Parent.m_Children.Count)), this);
        }
        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }
        public void SetAsFirstSibling() { SetSiblingIndex(0); }
        public void DetachChildren() { foreach (Transform c in m_Children.ToArray()) c.SetParent(null); }
        public bool IsChildOf(Transform p) { for (Transform t = this; t != null; t = t.m_Parent) if (t == p) return true; return false; }

        public Transform Find(string n) {
            Transform t = this;
            foreach (string part in n.Split('/')) {
                Transform next = null;
                foreach (Transform c in t.m_Children) if (c.name == part) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }
        public Transform FindChild(string n) { return Find(n); }

        internal static GameObject FindDeep(Transform t, string n) {
            if (n.Contains("/")) { Transform f = t.Find(n); if (f != null) return f.gameObject; }
            if (t.name == n) return t.gameObject;
            foreach (Transform c in t.m_Children) { GameObject g = FindDeep(c, n); if (g != null) return g; }
            return null;
        }

        public void Rotate(Vector3 eulers) { localRotation = Quaternion.Euler(localRotation.eulerAngles + eulers); }
        /// <summary>
        /// Unity rotates about the local axes by default, and about the world axes for Space.World.
        /// This stub ignores relativeTo and adds the Euler angles.
        /// </summary>
        public void Rotate(Vector3 eulers, Space relativeTo) { Rotate(eulers); }
        public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
        public void Rotate(float x, float y, float z, Space relativeTo) { Rotate(new Vector3(x, y, z)); }
        public void Translate(Vector3 translation) { localPosition += translation; }
        /// <summary>
        /// Unity turns the transform to face the target; this stub's empty body changes nothing.
        /// </summary>
        public void LookAt(Transform target) { }
        /// <summary>
        /// Unity also applies rotation and scale in TransformPoint and InverseTransformPoint; here
        /// they only add or subtract the position.
        /// </summary>
        public Vector3 TransformPoint(Vector3 p) { return position + p; }
        public Vector3 InverseTransformPoint(Vector3 p) { return p - position; }

        public IEnumerator GetEnumerator() { return m_Children.ToArray().GetEnumerator(); }

        internal virtual void CopyFrom(Transform other) {
            localPosition = other.localPosition; localScale = other.localScale; localRotation = other.localRotation;
            m_Parent = other.m_Parent; m_Children = other.m_Children;
            if (m_Parent != null) m_Parent.m_Children[m_Parent.m_Children.IndexOf(other)] = this;
            foreach (Transform c in m_Children) c.m_Parent = this;
        }
    }

    public enum Space { World = 0, Self = 1 }

    public sealed class RectTransform : Transform {
        public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);
        public Vector2 anchoredPosition {
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
        public Vector3 anchoredPosition3D {
            get { return localPosition; }
            set { localPosition = value; }
        }
        public Vector2 offsetMin {
            get { return anchoredPosition - Vector2.Scale(sizeDelta, pivot); }
            set { Vector2 d = value - offsetMin; sizeDelta -= d; anchoredPosition += Vector2.Scale(d, Vector2.one - pivot); }
        }
        public Vector2 offsetMax {
            get { return anchoredPosition + Vector2.Scale(sizeDelta, Vector2.one - pivot); }
            set { Vector2 d = value - offsetMax; sizeDelta += d; anchoredPosition += Vector2.Scale(d, pivot); }
        }
        public Rect rect { get { return new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y); } }

        public void SetSizeWithCurrentAnchors(Axis axis, float size) {
            sizeDelta = axis == Axis.Horizontal ? new Vector2(size, sizeDelta.y) : new Vector2(sizeDelta.x, size);
        }
        public void GetWorldCorners(Vector3[] fourCornersArray) {
            Rect r = rect; Vector3 p = position;
            fourCornersArray[0] = p + new Vector3(r.xMin, r.yMin, 0f);
            fourCornersArray[1] = p + new Vector3(r.xMin, r.yMax, 0f);
            fourCornersArray[2] = p + new Vector3(r.xMax, r.yMax, 0f);
            fourCornersArray[3] = p + new Vector3(r.xMax, r.yMin, 0f);
        }

        internal override void CopyFrom(Transform other) {
            base.CopyFrom(other);
            RectTransform rt = other as RectTransform;
            if (rt != null) { anchorMin = rt.anchorMin; anchorMax = rt.anchorMax; pivot = rt.pivot; sizeDelta = rt.sizeDelta; }
        }

        public enum Axis { Horizontal = 0, Vertical = 1 }
        public enum Edge { Left = 0, Right = 1, Top = 2, Bottom = 3 }
    }
}
