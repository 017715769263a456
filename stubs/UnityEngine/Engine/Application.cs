// Stand-in for Unity's Application: a desktop player (the host's, or the one UNITY_PLATFORM names) that is online;
// plain folders for its paths.
using System;
using System.IO;

namespace UnityEngine {
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16, tvOS = 31 }
    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }
    public enum ApplicationInstallMode { Unknown = 0, Store = 1, DeveloperBuild = 2, Adhoc = 3, Enterprise = 4, Editor = 5 }
    public enum SystemLanguage {
        Chinese = 6, English = 10, French = 14, German = 15, Indonesian = 20, Japanese = 22, Korean = 23, Portuguese = 28,
        Russian = 30, Spanish = 34, Thai = 36, Vietnamese = 39, ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 42
    }

    public static class Application {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        internal static void RaiseLog(string condition, string stackTrace, LogType type) { logMessageReceived?.Invoke(condition, stackTrace, type); }

        // The desktop player this host is, or the one UNITY_PLATFORM names (OSXPlayer, WindowsPlayer, LinuxPlayer).
        public static RuntimePlatform platform {
            get {
                switch (Environment.GetEnvironmentVariable("UNITY_PLATFORM")) {
                    case "OSXPlayer": return RuntimePlatform.OSXPlayer;
                    case "WindowsPlayer": return RuntimePlatform.WindowsPlayer;
                    case "LinuxPlayer": return RuntimePlatform.LinuxPlayer;
                }
                return OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
            }
        }
        /// <summary>
        /// Always reports a local-network connection, unlike Unity, which reports the device's
        /// actual network state.
        /// </summary>
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
        public static bool isMobilePlatform { get { return false; } }
        public static bool isEditor { get { return false; } }
        public static string version { get { return "1.0.0"; } }
        public static string unityVersion { get { return "5.6.0f3"; } }
        public static string bundleIdentifier { get { return "com.game.client"; } }
        public static string productName { get { return "Game"; } }
        /// <summary>
        /// Always English, unlike Unity, which reports the operating system's language.
        /// </summary>
        public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
        public static ApplicationInstallMode installMode { get { return ApplicationInstallMode.Unknown; } }
        public static int targetFrameRate { get; set; } = -1;

        /// <summary>
        /// A path comes from its environment variable or a folder under the user's home, and is
        /// created on every read; Unity's paths come from the platform and the project.
        /// </summary>
        static string Folder(string envVar, string name) {
            string path = Environment.GetEnvironmentVariable(envVar);
            if (string.IsNullOrEmpty(path))
                path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".game-player", name);
            Directory.CreateDirectory(path);
            return path;
        }
        public static string persistentDataPath { get { return Folder("UNITY_PERSISTENT_DATA_PATH", "persistent"); } }
        public static string temporaryCachePath { get { return Folder("UNITY_TEMPORARY_CACHE_PATH", "cache"); } }
        public static string dataPath { get { return Folder("UNITY_DATA_PATH", "data"); } }
        public static string streamingAssetsPath { get { return Folder("UNITY_STREAMING_ASSETS_PATH", "streaming"); } }

        public static void Quit() { Runtime.Quit(); }
        /// <summary>
        /// Only logs the address, unlike Unity, which opens it.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }
    }
}
