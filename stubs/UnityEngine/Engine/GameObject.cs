// Stand-in for Unity's GameObject: name, active state, one Transform, a list of components.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public sealed class GameObject : Object {
        internal List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        internal bool m_DontDestroy;
        internal int m_Scene;
        Transform m_Transform;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, new Type[0]) { }
        public GameObject(string name, params Type[] components) : this(name, typeof(Transform), components) { }

        internal GameObject(string name, Type transformType, Type[] components) {
            this.name = name;
            m_Scene = Runtime.CurrentScene;
            m_Transform = (Transform)Activator.CreateInstance(transformType, true);
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            Runtime.AddRoot(this);
            foreach (Type t in components) AddComponent(t);
        }

        public Transform transform { get { return m_Transform; } }
        public GameObject gameObject { get { return this; } }
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool activeSelf { get { return m_ActiveSelf; } }
        public bool activeInHierarchy {
            get { return m_ActiveSelf && (m_Transform.parent == null || m_Transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value) {
            if (m_ActiveSelf == value) return;
            bool before = activeInHierarchy;
            m_ActiveSelf = value;
            bool after = activeInHierarchy;
            if (before != after) Runtime.ActiveChanged(this, after);
        }

        internal void UseRectTransform() {
            if (m_Transform is RectTransform) return;
            RectTransform rt = new RectTransform();
            rt.m_GameObject = this;
            rt.CopyFrom(m_Transform);
            m_Components[m_Components.IndexOf(m_Transform)] = rt;
            m_Transform = rt;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type componentType) {
            foreach (RequireComponent rc in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type required in new[] { rc.m_Type0, rc.m_Type1 })
                    if (required != null && GetComponent(required) == null) AddComponent(required);
            if (componentType == typeof(RectTransform) || typeof(RectTransform).IsAssignableFrom(componentType)) { UseRectTransform(); return m_Transform; }
            if (componentType == typeof(Transform)) return m_Transform;
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.m_GameObject = this;
            m_Components.Add(c);
            if (Runtime.NeedsRectTransform(componentType)) UseRectTransform();
            Runtime.ComponentAdded(c);
            return c;
        }

        public T GetComponent<T>() { foreach (Component c in m_Components) if (!c.m_Destroyed && c is T t) return t; return default(T); }
        public Component GetComponent(Type type) { foreach (Component c in m_Components) if (!c.m_Destroyed && type.IsInstanceOfType(c)) return c; return null; }
        public Component GetComponent(string type) { foreach (Component c in m_Components) if (!c.m_Destroyed && c.GetType().Name == type) return c; return null; }
        public T[] GetComponents<T>() { return m_Components.Where(c => !c.m_Destroyed).OfType<T>().ToArray(); }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) {
            List<T> list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }
        static void Collect<T>(GameObject go, bool includeInactive, List<T> list) {
            if (!includeInactive && !go.activeInHierarchy) return;
            list.AddRange(go.GetComponents<T>());
            foreach (Transform child in go.transform.m_Children.ToArray()) Collect(child.gameObject, includeInactive, list);
        }
        /// <summary>
        /// Inactive objects are searched too, unlike Unity, whose overload without includeInactive
        /// returns components only from active objects.
        /// </summary>
        public T GetComponentInParent<T>() {
            for (Transform t = m_Transform; t != null; t = t.parent) {
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }
        public T[] GetComponentsInParent<T>(bool includeInactive) {
            List<T> list = new List<T>();
            for (Transform t = m_Transform; t != null; t = t.parent)
                if (includeInactive || t.gameObject.activeInHierarchy) list.AddRange(t.gameObject.GetComponents<T>());
            return list.ToArray();
        }

        public void SendMessage(string methodName) {
            foreach (Component c in m_Components.ToArray()) Runtime.CallMessage(c, methodName);
        }

        public static GameObject Find(string name) {
            foreach (GameObject root in Runtime.Roots()) {
                GameObject found = Transform.FindDeep(root.transform, name);
                if (found != null && found.activeInHierarchy) return found;
            }
            return null;
        }
    }
}
