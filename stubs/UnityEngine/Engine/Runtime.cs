// Stand-in for Unity's player loop: the live objects, Unity's messages (called by reflection, private ones
// included), coroutines, Invoke, and Destroy at frame end. The host (stubs/Player, or a test) calls Tick.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public static class Runtime {
        static readonly List<GameObject> s_Roots = new List<GameObject>();
        static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<Object> s_DestroyQueue = new List<Object>();
        static readonly List<KeyValuePair<Object, float>> s_DelayedDestroy = new List<KeyValuePair<Object, float>>();
        static readonly List<Invocation> s_Invocations = new List<Invocation>();
        internal static int CurrentScene;

        class Invocation { public MonoBehaviour mb; public string method; public float at; public float repeat; }

        internal static void AddRoot(GameObject go) { if (!s_Roots.Contains(go)) s_Roots.Add(go); }
        internal static void RemoveRoot(GameObject go) { s_Roots.Remove(go); }
        /// <summary>The root objects alive now, in creation order.</summary>
        public static GameObject[] Roots() { return s_Roots.Where(g => !g.m_Destroyed).ToArray(); }

        internal static bool NeedsRectTransform(Type t) {
            for (; t != null; t = t.BaseType) if (t.Namespace == "UnityEngine.UI" || t.Name == "Canvas") return true;
            return false;
        }

        static MethodInfo FindMethod(Type t, string name) {
            for (; t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
                MethodInfo m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m != null) return m;
            }
            return null;
        }

        internal static void CallMessage(Component c, string name) {
            if (!(c is MonoBehaviour) || c.m_Destroyed) return;
            MethodInfo m = FindMethod(c.GetType(), name);
            if (m == null) return;
            try {
                object r = m.Invoke(c, null);
                if (r is IEnumerator e && (name == "Start")) ((MonoBehaviour)c).StartCoroutine(e);
            } catch (TargetInvocationException ex) {
                Debug.LogException(ex.InnerException);
            }
        }

        internal static void Register(MonoBehaviour mb) { s_Behaviours.Add(mb); }

        internal static void ComponentAdded(Component c) {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null || Prefabs.Building) return;
            s_Behaviours.Add(mb);
            if (c.gameObject.activeInHierarchy) Wake(mb);
        }

        static void Wake(MonoBehaviour mb) {
            if (!mb.m_Awoken) { mb.m_Awoken = true; CallMessage(mb, "Awake"); }
            if (mb.enabled && !mb.m_OnEnabled && !mb.m_Destroyed && mb.gameObject.activeInHierarchy) { mb.m_OnEnabled = true; CallMessage(mb, "OnEnable"); }
        }

        internal static void Enable(MonoBehaviour mb) { Wake(mb); }
        internal static void Disable(MonoBehaviour mb) {
            if (mb.m_OnEnabled) { mb.m_OnEnabled = false; CallMessage(mb, "OnDisable"); }
        }

        /// <summary>Wakes the behaviours of a new hierarchy (after Instantiate or a prefab load has filled it).</summary>
        public static void Activate(GameObject go) { if (go.activeInHierarchy) ActiveChanged(go, true); }

        internal static void ActiveChanged(GameObject go, bool active) {
            if (go.m_Destroyed) return;
            if (active && !go.activeInHierarchy) return;
            foreach (Component c in go.m_Components.ToArray()) {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.m_Destroyed) continue;
                if (active) Wake(mb);
                else { Disable(mb); StopCoroutines(mb); }
            }
            foreach (Transform child in go.transform.m_Children.ToArray())
                if (child.gameObject.m_ActiveSelf) ActiveChanged(child.gameObject, active);
        }

        static void StopCoroutines(MonoBehaviour mb) { foreach (Coroutine c in mb.m_Coroutines) c.stopped = true; }

        internal static void DestroyLater(Object obj, float t) {
            if (t > 0f) s_DelayedDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
            else if (!s_DestroyQueue.Contains(obj)) s_DestroyQueue.Add(obj);
        }

        internal static void DestroyNow(Object obj) {
            if (obj.m_Destroyed) return;
            GameObject go = obj as GameObject;
            if (go != null) {
                foreach (Transform child in go.transform.m_Children.ToArray()) DestroyNow(child.gameObject);
                foreach (Component c in go.m_Components.ToArray()) DestroyComponent(c, go.activeInHierarchy);
                if (go.transform.m_Parent != null) go.transform.m_Parent.m_Children.Remove(go.transform);
                s_Roots.Remove(go);
                go.m_Destroyed = true;
                return;
            }
            Component comp = obj as Component;
            if (comp != null) { DestroyComponent(comp, comp.gameObject.activeInHierarchy); comp.gameObject.m_Components.Remove(comp); return; }
            obj.m_Destroyed = true;
        }

        static void DestroyComponent(Component c, bool active) {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null) {
                if (active) Disable(mb);
                StopCoroutines(mb);
                if (mb.m_Awoken) CallMessage(mb, "OnDestroy");
                s_Behaviours.Remove(mb);
                s_Invocations.RemoveAll(i => i.mb == mb);
            }
            c.m_Destroyed = true;
        }

        /// <summary>A scene load: every root not kept by DontDestroyOnLoad goes.</summary>
        public static void UnloadScene() {
            foreach (GameObject go in Roots()) if (!go.m_DontDestroy) DestroyNow(go);
            CurrentScene++;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine) {
            Coroutine co = new Coroutine { owner = owner, routine = routine };
            co.stack.Push(routine);
            owner.m_Coroutines.Add(co);
            // Unity logs an error and does not start a coroutine on an inactive GameObject; this
            // stub starts nothing too, but only marks the coroutine done and logs nothing.
            if (!owner.gameObject.activeInHierarchy) { co.done = true; return co; }
            Step(co);
            if (!co.done) s_Coroutines.Add(co);
            return co;
        }

        static bool KeepWaiting(object w) {
            if (w == null) return false;
            if (w is YieldInstruction yi) return yi.KeepWaiting();
            if (w is CustomYieldInstruction cy) return cy.keepWaiting;
            return false;
        }

        // Runs the coroutine until it yields something that waits, or ends.
        static void Step(Coroutine co) {
            while (!co.stopped && co.stack.Count > 0) {
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception ex) { Debug.LogException(ex); co.stack.Clear(); break; }
                if (!more) { co.stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                if (y is YieldInstruction yi) yi.Begin();
                co.waiting = y;
                return;
            }
            co.done = true;
            co.owner.m_Coroutines.Remove(co);
        }

        internal static void Invoke(MonoBehaviour mb, string method, float time, float repeat) {
            s_Invocations.Add(new Invocation { mb = mb, method = method, at = Time.time + time, repeat = repeat });
        }
        internal static void CancelInvoke(MonoBehaviour mb, string method) { s_Invocations.RemoveAll(i => i.mb == mb && (method == null || i.method == method)); }
        internal static bool IsInvoking(MonoBehaviour mb, string method) { return s_Invocations.Any(i => i.mb == mb && i.method == method); }

        /// <summary>One frame: Time advances by step seconds (scaled by Time.timeScale), then Start, FixedUpdate once for
        /// each Time.fixedDeltaTime that game time has passed (none, once or several times), Update, Invoke, coroutines,
        /// LateUpdate, OnGUI, end of frame, and the destroys asked for.</summary>
        public static void Tick(float step) {
            Time.Advance(step);
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
                if (!mb.m_Started && mb.m_OnEnabled && !mb.m_Destroyed && mb.isActiveAndEnabled) { mb.m_Started = true; CallMessage(mb, "Start"); }
            // Unity limits how much game time one frame may count, through Time.maximumDeltaTime,
            // and reports Time.time as fixedTime inside FixedUpdate. This stub does neither: a
            // long step runs every FixedUpdate it owes, and Time.time stays at the frame's time.
            for (; Time.fixedTime + Time.fixedDeltaTime <= Time.time; Time.fixedTime += Time.fixedDeltaTime)
                foreach (MonoBehaviour mb in s_Behaviours.ToArray())
                    if (mb.m_Started && mb.isActiveAndEnabled && !mb.m_Destroyed) CallMessage(mb, "FixedUpdate");
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
                if (mb.m_Started && mb.isActiveAndEnabled && !mb.m_Destroyed) CallMessage(mb, "Update");
            foreach (Invocation inv in s_Invocations.ToArray()) {
                if (inv.at > Time.time || !s_Invocations.Contains(inv)) continue;
                if (inv.repeat > 0f) inv.at += inv.repeat; else s_Invocations.Remove(inv);
                if (!inv.mb.m_Destroyed) CallMessage(inv.mb, inv.method);
            }
            // A coroutine started in Start or Update that yields null, or nothing that waits, is
            // stepped again here in the same Tick. In Unity, yield return null resumes only in the
            // next frame.
            RunCoroutines(false);
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
                if (mb.m_Started && mb.isActiveAndEnabled && !mb.m_Destroyed) CallMessage(mb, "LateUpdate");
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
                if (mb.m_Started && mb.isActiveAndEnabled && !mb.m_Destroyed) CallMessage(mb, "OnGUI");
            RunCoroutines(true);
            for (int i = s_DelayedDestroy.Count - 1; i >= 0; i--)
                if (s_DelayedDestroy[i].Value <= Time.time) { DestroyLater(s_DelayedDestroy[i].Key, 0f); s_DelayedDestroy.RemoveAt(i); }
            Object[] queue = s_DestroyQueue.ToArray();
            s_DestroyQueue.Clear();
            foreach (Object o in queue) DestroyNow(o);
            Time.frameCount++;
        }

        static void RunCoroutines(bool endOfFrame) {
            foreach (Coroutine co in s_Coroutines.ToArray()) {
                if (co.stopped || co.owner.m_Destroyed) { co.done = true; s_Coroutines.Remove(co); continue; }
                if ((co.waiting is WaitForEndOfFrame) != endOfFrame) continue;
                if (KeepWaiting(co.waiting)) continue;
                Step(co);
                if (co.done) s_Coroutines.Remove(co);
            }
        }

        /// <summary>Calls OnApplicationQuit on every behaviour, as Unity does when the player quits.</summary>
        public static void Quit() {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray()) CallMessage(mb, "OnApplicationQuit");
        }

        /// <summary>Drops every object: a fresh engine for the next test.</summary>
        public static void Reset() {
            foreach (GameObject go in Roots()) DestroyNow(go);
            s_Roots.Clear(); s_Behaviours.Clear(); s_Coroutines.Clear(); s_DestroyQueue.Clear(); s_DelayedDestroy.Clear(); s_Invocations.Clear();
            Time.Reset();
        }
    }

    public abstract class CustomYieldInstruction : IEnumerator {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }
}
