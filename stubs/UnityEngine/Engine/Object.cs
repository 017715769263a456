// Stand-in for Unity's object model (UnityEngine.Object, GameObject, Component, Behaviour, MonoBehaviour):
// plain objects holding their state; Unity's messages are called by reflection as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
    public class Object {
        internal bool m_Destroyed;
        string m_Name;

        public virtual string name {
            get { return m_Name; }
            set { m_Name = value; }
        }

        /// <summary>
        /// The runtime's identity hash can be the same for two live objects, unlike Unity's
        /// instance IDs, which are unique among loaded objects.
        /// </summary>
        public int GetInstanceID() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

        public override bool Equals(object other) { return CompareBaseObjects(this, other as Object) && (other != null || this.m_Destroyed); }
        public override int GetHashCode() { return GetInstanceID(); }
        public override string ToString() { return name; }

        static bool IsAlive(Object o) { return !ReferenceEquals(o, null) && !o.m_Destroyed; }
        static bool CompareBaseObjects(Object a, Object b) {
            bool aNull = !IsAlive(a), bNull = !IsAlive(b);
            if (aNull && bNull) return true;
            if (aNull || bNull) return false;
            return ReferenceEquals(a, b);
        }
        public static bool operator ==(Object a, Object b) { return CompareBaseObjects(a, b); }
        public static bool operator !=(Object a, Object b) { return !CompareBaseObjects(a, b); }
        public static implicit operator bool(Object o) { return IsAlive(o); }

        public static Object Instantiate(Object original) { return Cloner.Clone(original, null); }
        public static Object Instantiate(Object original, Transform parent) { return Cloner.Clone(original, parent); }
        /// <summary>
        /// worldPositionStays is ignored here, while Unity uses it to decide whether the clone
        /// keeps its world position under the new parent.
        /// </summary>
        public static Object Instantiate(Object original, Transform parent, bool worldPositionStays) { return Cloner.Clone(original, parent); }
        /// <summary>
        /// Position and rotation are ignored here, unlike Unity, which places the clone at them.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Cloner.Clone(original, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) { return Cloner.Clone(original, parent); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Clone(original, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Cloner.Clone(original, parent); }
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Cloner.Clone(original, parent); }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { if (IsAlive(obj)) Runtime.DestroyLater(obj, t); }
        public static void DestroyImmediate(Object obj) { if (IsAlive(obj)) Runtime.DestroyNow(obj); }
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { DestroyImmediate(obj); }
        public static void DontDestroyOnLoad(Object target) {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.m_DontDestroy = true;
        }

        public static T FindObjectOfType<T>() where T : Object {
            foreach (GameObject go in Runtime.Roots())
                foreach (T t in go.GetComponentsInChildren<T>(true)) return t;
            return null;
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute {
        public Type m_Type0, m_Type1;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
    }

    public class Component : Object {
        internal GameObject m_GameObject;
        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return m_GameObject.transform; } }
        public override string name { get { return m_GameObject.name; } set { m_GameObject.name = value; } }
        public string tag { get { return m_GameObject.tag; } set { m_GameObject.tag = value; } }

        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }
        public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }
        public void GetComponentsInChildren<T>(List<T> results) { results.AddRange(m_GameObject.GetComponentsInChildren<T>()); }
        public T GetComponentInParent<T>() { return m_GameObject.GetComponentInParent<T>(); }
        public T[] GetComponentsInParent<T>(bool includeInactive) { return m_GameObject.GetComponentsInParent<T>(includeInactive); }
        public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }
        public void SendMessage(string methodName) { m_GameObject.SendMessage(methodName); }
        /// <summary>
        /// An undefined tag simply compares unequal here, whereas Unity reports an error for a tag
        /// that is not defined.
        /// </summary>
        public bool CompareTag(string tag) { return m_GameObject.tag == tag; }
    }

    public class Behaviour : Component {
        bool m_Enabled = true;
        public bool enabled {
            get { return m_Enabled; }
            set {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (m_GameObject != null && m_GameObject.activeInHierarchy && this is MonoBehaviour mb) {
                    if (value) Runtime.Enable(mb); else Runtime.Disable(mb);
                }
            }
        }
        internal void SetEnabledSilently(bool value) { m_Enabled = value; }
        public bool isActiveAndEnabled { get { return m_Enabled && m_GameObject != null && m_GameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour {
        internal bool m_Awoken, m_Started, m_OnEnabled;
        internal List<Coroutine> m_Coroutines = new List<Coroutine>();

        public bool useGUILayout { get; set; }

        public Coroutine StartCoroutine(IEnumerator routine) { return Runtime.StartCoroutine(this, routine); }
        public Coroutine StartCoroutine(string methodName) {
            MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            // A method name that is not found leaves m null, so Invoke throws here, whereas Unity
            // logs that the coroutine could not be started.
            return StartCoroutine((IEnumerator)m.Invoke(this, null));
        }
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.stopped = true; }
        public void StopCoroutine(IEnumerator routine) { foreach (Coroutine c in m_Coroutines) if (c.routine == routine) c.stopped = true; }
        public void StopCoroutine(string methodName) { foreach (Coroutine c in m_Coroutines) if (c.methodName == methodName) c.stopped = true; }
        public void StopAllCoroutines() { foreach (Coroutine c in m_Coroutines) c.stopped = true; }

        public void Invoke(string methodName, float time) { Runtime.Invoke(this, methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Runtime.Invoke(this, methodName, time, repeatRate); }
        public void CancelInvoke() { Runtime.CancelInvoke(this, null); }
        public void CancelInvoke(string methodName) { Runtime.CancelInvoke(this, methodName); }
        public bool IsInvoking(string methodName) { return Runtime.IsInvoking(this, methodName); }

        public static void print(object message) { Debug.Log(message); }
    }

    public sealed class Coroutine : YieldInstruction {
        internal override bool KeepWaiting() { return !done; }
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal bool stopped, done;
        internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waiting;
    }

    public class YieldInstruction {
        internal virtual void Begin() { }
        internal virtual bool KeepWaiting() { return false; }
    }

    public sealed class WaitForSeconds : YieldInstruction {
        readonly float m_Seconds;
        float m_Until;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
        internal override void Begin() { m_Until = Time.time + m_Seconds; }
        internal override bool KeepWaiting() { return Time.time < m_Until; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }
}
