// Stand-in for the player's screen and touch (Unity's input module and EventSystem raycasts): the host
// (stubs/Player, or a test) names an object by its path and these calls send it what a finger would (a tap, a long
// press, a drag onto another object, a swipe), through the EventSystems handler interfaces; frames run with a fixed
// step; Show prints the live objects as a tree.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine {
    public static class Host {
        /// <summary>Game time of one frame, in seconds.</summary>
        public const float FrameStep = 1f / 30f;

        /// <summary>An object's path from its root: names joined with '/'.</summary>
        public static string PathOf(GameObject go) {
            string path = go.name;
            for (Transform t = go.transform.parent; t != null; t = t.parent) path = t.name + "/" + path;
            return path;
        }

        /// <summary>The active object whose path from its root is PATH or ends with "/" + PATH; throws when none or several.
        /// PATH#n picks the n-th (from 0, in tree order) of several, as list cells that share a name.</summary>
        public static GameObject Find(string path) {
            int hash = path.LastIndexOf('#'), pick;
            if (hash < 0 || !int.TryParse(path.Substring(hash + 1), out pick)) pick = -1;
            else path = path.Substring(0, hash);
            path = path.Trim('/');
            List<GameObject> found = new List<GameObject>();
            foreach (GameObject root in Runtime.Roots()) Collect(root, path, found);
            if (found.Count <= Math.Max(pick, 0)) throw new InvalidOperationException("no active object at " + path + (pick < 0 ? "" : "#" + pick));
            if (found.Count > 1 && pick < 0) throw new InvalidOperationException(path + " is ambiguous: " + string.Join(", ", found.Select(PathOf)));
            return found[Math.Max(pick, 0)];
        }
        static void Collect(GameObject go, string path, List<GameObject> found) {
            if (!go.activeInHierarchy) return;
            string full = PathOf(go);
            if (full == path || full.EndsWith("/" + path, StringComparison.Ordinal)) found.Add(go);
            foreach (Transform c in go.transform.m_Children.ToArray()) Collect(c.gameObject, path, found);
        }

        /// <summary>Runs frames for that many seconds of game time (at least one).</summary>
        public static void Wait(float seconds) {
            int frames = Math.Max(1, (int)Math.Round(seconds / FrameStep));
            for (int i = 0; i < frames; i++) Runtime.Tick(FrameStep);
        }

        /// <summary>A click: pointer down, up and click, each to the nearest object up from the target that handles it.</summary>
        public static void Tap(string path) { Tap(Find(path)); }
        public static void Tap(GameObject target) { Press(target, 0f); }

        /// <summary>A press held for that many seconds of game time (frames run meanwhile), then released: a click.</summary>
        public static void Press(string path, float seconds) { Press(Find(path), seconds); }
        public static void Press(GameObject target, float seconds) {
            PointerEventData data = NewData(target);
            data.pointerPress = Send<IPointerDownHandler>(target, data, (h, d) => h.OnPointerDown(d)) ?? target;
            if (seconds > 0f) Wait(seconds);
            Send<IPointerUpHandler>(data.pointerPress, data, (h, d) => h.OnPointerUp(d));
            Send<IPointerClickHandler>(target, data, (h, d) => h.OnPointerClick(d));
        }

        /// <summary>A press of the immediate-mode GUI button with that text, at the next OnGUI that draws it.</summary>
        public static void GuiTap(string text) { GUI.s_Pressed = text; }
        /// <summary>Typing into the next immediate-mode GUI text field drawn.</summary>
        public static void GuiType(string text) { GUI.s_Typed = text; }

        /// <summary>Typing into an InputField: its text is set, which fires onValueChanged.</summary>
        public static void Type(string path, string text) {
            GameObject go = Find(path);
            InputField field = go.GetComponent<InputField>();
            if (field == null) throw new InvalidOperationException(PathOf(go) + " has no InputField");
            field.text = text;
        }

        /// <summary>A drag from one object to another: down, begin-drag, drag, drop on the second, end-drag, up.</summary>
        public static void Drag(string from, string to) { Drag(Find(from), Find(to)); }
        public static void Drag(GameObject from, GameObject to) { Move(from, to, Vector2.zero); }

        /// <summary>A finger on the object moving dx, dy pixels (up and right positive), as a scroll view or a slider takes it:
        /// down, begin-drag, drag, end-drag, up.</summary>
        public static void Swipe(string path, float dx, float dy) { Move(Find(path), null, new Vector2(dx, dy)); }

        // Down, begin-drag, drag by delta (over to, when given), drop on to, end-drag, up.
        static void Move(GameObject from, GameObject to, Vector2 delta) {
            PointerEventData data = NewData(from);
            data.pointerPress = Send<IPointerDownHandler>(from, data, (h, d) => h.OnPointerDown(d)) ?? from;
            data.pointerDrag = Send<IBeginDragHandler>(from, data, (h, d) => h.OnBeginDrag(d)) ?? from;
            // the pointer is over the second object as it drags there
            data.pointerEnter = to ?? from;
            data.delta = delta;
            data.position += delta;
            Send<IDragHandler>(data.pointerDrag, data, (h, d) => h.OnDrag(d));
            if (to != null) Send<IDropHandler>(to, data, (h, d) => h.OnDrop(d));
            Send<IEndDragHandler>(data.pointerDrag, data, (h, d) => h.OnEndDrag(d));
            Send<IPointerUpHandler>(data.pointerPress, data, (h, d) => h.OnPointerUp(d));
        }

        static PointerEventData NewData(GameObject target) {
            return new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Left, pointerId = -1, pointerEnter = target };
        }

        // As Unity's ExecuteEvents.ExecuteHierarchy: the first object from go upward with an active handler gets it; that object is returned.
        static GameObject Send<T>(GameObject go, PointerEventData data, Action<T, PointerEventData> call) where T : class {
            for (Transform t = go.transform; t != null; t = t.parent) {
                List<T> handlers = t.gameObject.GetComponents<Component>()
                    .Where(c => c is T && (!(c is Behaviour b) || b.isActiveAndEnabled)).Cast<T>().ToList();
                if (handlers.Count == 0) continue;
                foreach (T h in handlers) {
                    try { call(h, data); } catch (Exception ex) { Debug.LogException(ex); }
                }
                return t.gameObject;
            }
            return null;
        }

        /// <summary>The active objects under PATH (or every root) as an indented tree, each Text's content beside its object.</summary>
        public static string Show(string path) {
            StringBuilder sb = new StringBuilder();
            if (string.IsNullOrEmpty(path)) { foreach (GameObject root in Runtime.Roots()) ShowTree(root, 0, sb); }
            else ShowTree(Find(path), 0, sb);
            return sb.ToString();
        }
        static void ShowTree(GameObject go, int depth, StringBuilder sb) {
            if (!go.activeInHierarchy) return;
            sb.Append(' ', depth * 2).Append(go.name);
            Text text = go.GetComponent<Text>();
            if (text != null) sb.Append("  \"").Append(text.text.Replace("\n", "\\n")).Append('"');
            sb.Append('\n');
            foreach (Transform c in go.transform.m_Children.ToArray()) ShowTree(c.gameObject, depth + 1, sb);
        }
    }
}
