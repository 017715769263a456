// Stand-in for Unity's Instantiate: copies a hierarchy, the serialized fields of the game's components
// (public or [SerializeField]) and the whole state of the engine's own (Text.text, Image.sprite, Toggle.isOn ...);
// references inside the copied hierarchy point at the copies. Each copy gets fresh UnityEvents without listeners.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
    static class Cloner {
        internal static Object Clone(Object original, Transform parent) {
            GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
            // Anything that is neither a GameObject nor a Component comes back as the same object,
            // unlike Unity, which copies it too.
            if (srcGo == null) return original;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(srcGo, map);
            foreach (KeyValuePair<Object, Object> kv in map)
                if (kv.Key is Component c && !(c is Transform)) CopyFields(c, (Component)kv.Value, map);
            copy.name = srcGo.name + "(Clone)";
            if (parent != null) { Runtime.RemoveRoot(copy); copy.transform.SetParent(parent, false); }
            Runtime.Activate(copy);
            return map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map) {
            GameObject go = new GameObject(src.name, src.transform.GetType(), new Type[0]);
            go.m_ActiveSelf = src.m_ActiveSelf;
            go.tag = src.tag; go.layer = src.layer;
            map[src] = go;
            Transform st = src.transform, dt = go.transform;
            dt.localPosition = st.localPosition; dt.localScale = st.localScale; dt.localRotation = st.localRotation;
            if (st is RectTransform sr) {
                RectTransform dr = (RectTransform)dt;
                dr.anchorMin = sr.anchorMin; dr.anchorMax = sr.anchorMax; dr.pivot = sr.pivot; dr.sizeDelta = sr.sizeDelta;
            }
            map[st] = dt;
            foreach (Component c in src.m_Components) {
                if (c is Transform || c.m_Destroyed) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.m_GameObject = go;
                go.m_Components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in st.m_Children) {
                GameObject cc = CopyTree(child.gameObject, map);
                Runtime.RemoveRoot(cc);
                cc.transform.m_Parent = dt;
                dt.m_Children.Add(cc.transform);
            }
            foreach (Component c in go.m_Components) if (c is MonoBehaviour mb) Runtime.Register(mb);
            return go;
        }

        internal static bool IsSerialized(FieldInfo f) {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
            return f.IsPublic || f.IsDefined(typeof(SerializeField), false);
        }

        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map) {
            bool engine = false;
            for (Type t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType) {
                engine |= t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (engine ? !f.IsLiteral : IsSerialized(f)) f.SetValue(dst, Remap(f.GetValue(src), map));
            }
            if (src is Behaviour sb) ((Behaviour)dst).SetEnabledSilently(sb.enabled);
        }

        static object Remap(object v, Dictionary<Object, Object> map) {
            // A UnityEvent field gets a new event with no listeners, unlike Unity, which copies
            // the listeners set in the inspector.
            if (v is Events.UnityEventBase) return Activator.CreateInstance(v.GetType(), true);
            if (v is Object o) return o != null && map.TryGetValue(o, out Object m) ? m : v;
            if (v is Array a) {
                Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(Remap(a.GetValue(i), map), i);
                return n;
            }
            if (v is IList l && v.GetType().IsGenericType) {
                IList n = (IList)Activator.CreateInstance(v.GetType());
                foreach (object e in l) n.Add(Remap(e, map));
                return n;
            }
            // A serializable class instance ends up shared by the original and the copy, unlike
            // Unity, which gives the copy its own.
            return v;
        }
    }
}
