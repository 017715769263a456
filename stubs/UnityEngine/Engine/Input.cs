// Stand-in for Unity's Input, Screen, touch keyboard and key codes: plain static state a host sets
// (the Player's touch stand-in, or a test); nothing is read from a device.
using System.Collections.Generic;

namespace UnityEngine {
    public enum KeyCode { None = 0, Escape = 27, BackQuote = 96 }
    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

    public struct Touch {
        public TouchPhase phase { get; set; }
    }

    public static class Input {
        static readonly HashSet<int> s_ButtonsDown = new HashSet<int>(), s_ButtonsUp = new HashSet<int>();
        static readonly HashSet<KeyCode> s_KeysUp = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; set; }
        public static Touch[] touches { get; set; } = new Touch[0];
        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }

        /// <summary>
        /// A press or release stays reported until the host clears it, unlike Unity, where
        /// GetMouseButtonDown, GetMouseButtonUp and GetKeyUp are true only during the frame of the
        /// change.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return s_ButtonsDown.Contains(button); }
        public static bool GetMouseButtonUp(int button) { return s_ButtonsUp.Contains(button); }
        public static bool GetKeyUp(KeyCode key) { return s_KeysUp.Contains(key); }

        /// <summary>For the host: marks a mouse button pressed or released in the coming frame.</summary>
        public static void SetMouseButtonDown(int button, bool value) { if (value) s_ButtonsDown.Add(button); else s_ButtonsDown.Remove(button); }
        public static void SetMouseButtonUp(int button, bool value) { if (value) s_ButtonsUp.Add(button); else s_ButtonsUp.Remove(button); }
        public static void SetKeyUp(KeyCode key, bool value) { if (value) s_KeysUp.Add(key); else s_KeysUp.Remove(key); }
    }

    public static class Screen {
        /// <summary>
        /// The size is fixed at 1280 by 720, unlike Unity, which reports the actual screen or
        /// window size.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }

    public enum TouchScreenKeyboardType { Default = 0, NumberPad = 4 }

    // No touch keyboard on this machine: Open answers null, as the game's callers then do nothing.
    public class TouchScreenKeyboard {
        public static bool isSupported { get { return false; } }
        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string textPlaceholder) { return null; }
        public string text { get; set; }
        public bool done { get { return false; } }
        public bool wasCanceled { get { return false; } }
    }

    public static class SystemInfo {
        public static string deviceUniqueIdentifier {
            get {
                byte[] hash = System.Security.Cryptography.SHA1.HashData(System.Text.Encoding.UTF8.GetBytes(System.Environment.MachineName));
                return System.Convert.ToHexString(hash).ToLowerInvariant();
            }
        }
    }

    public static class Random {
        static readonly System.Random s_Random = new System.Random();
        public static int Range(int min, int max) { return max <= min ? min : s_Random.Next(min, max); }
        /// <summary>
        /// NextDouble is below 1, so max itself is never returned, unlike Unity's float Range,
        /// which can return max.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)s_Random.NextDouble() * (max - min); }
    }

    public static class RectTransformUtility {
        // Screen points are world points here (x, y): the canvas is not projected.
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint) { return new Vector2(worldPoint.x, worldPoint.y); }
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint) {
            localPoint = screenPoint - (Vector2)rect.position;
            return true;
        }
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint) {
            worldPoint = new Vector3(screenPoint.x, screenPoint.y, rect.position.z);
            return true;
        }
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam) {
            Vector2 local;
            ScreenPointToLocalPointInRectangle(rect, screenPoint, cam, out local);
            return rect.rect.Contains(local);
        }
    }

    public interface ICanvasRaycastFilter {
        bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
    }
}
