// Stand-in for Unity's immediate-mode GUI and text measuring (GUI, GUIStyle, Font, TextGenerator,
// TextAnchor, UIVertex): nothing is drawn; a button is pressed and a text field typed into only through the host
// (Host.GuiTap, Host.GuiType), at the next OnGUI; text widths are plain estimates.
namespace UnityEngine {
    public enum TextAnchor { UpperLeft = 0, UpperCenter = 1, UpperRight = 2, MiddleLeft = 3, MiddleCenter = 4, MiddleRight = 5, LowerLeft = 6, LowerCenter = 7, LowerRight = 8 }

    public class Font : Object {
        public static Font CreateDynamicFontFromOSFont(string fontname, int size) { return new Font { name = fontname }; }
        public static Font CreateDynamicFontFromOSFont(string[] fontnames, int size) { return new Font { name = fontnames.Length > 0 ? fontnames[0] : "" }; }
        public static string[] GetOSInstalledFontNames() { return new[] { "Arial" }; }
    }

    public class GUIStyleState {
        public Color textColor { get; set; }
    }

    public class GUIStyle {
        public Font font { get; set; }
        public int fontSize { get; set; }
        public GUIStyleState normal { get; set; } = new GUIStyleState();
    }

    public static class GUI {
        public static Color color { get; set; } = Color.white;
        // The host's pending press (a button's text) and typing, taken by the next Button / TextField drawn.
        internal static string s_Pressed, s_Typed;
        public static bool Button(Rect position, string text) {
            if (s_Pressed != text) return false;
            s_Pressed = null;
            return true;
        }
        public static void Label(Rect position, string text) { }
        public static void Label(Rect position, string text, GUIStyle style) { }
        public static string TextField(Rect position, string text, int maxLength) {
            if (s_Typed == null) return text;
            text = s_Typed.Length > maxLength ? s_Typed.Substring(0, maxLength) : s_Typed;
            s_Typed = null;
            return text;
        }
        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect) { return scrollPosition; }
        public static void EndScrollView() { }
    }

    public class TextGenerationSettings {
        public Font font;
        public int fontSize;
        public float lineSpacing;
    }

    public class TextGenerator {
        public float GetPreferredWidth(string str, TextGenerationSettings settings) { return (str ?? "").Length * settings.fontSize / 2f; }
    }

    public struct UIVertex {
        public Vector3 position;
        public Color color;
        public static UIVertex simpleVert { get { return new UIVertex { position = Vector3.zero, color = Color.white }; } }
    }
}
