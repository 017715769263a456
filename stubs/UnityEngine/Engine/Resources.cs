// Stand-in for Unity's Resources, TextAsset, AssetBundle and AsyncOperation: text assets are the files
// 002_battle/Resources/<path>.json|.txt|.bytes; prefabs come from Resources.PrefabLoader (Prefabs.LoadPrefab).
using System;
using System.IO;
using System.Text;

namespace UnityEngine {
    public class TextAsset : Object {
        readonly byte[] m_Bytes;
        internal TextAsset(string name, byte[] bytes) { this.name = name; m_Bytes = bytes; }
        public byte[] bytes { get { return m_Bytes; } }
        public string text { get { return Encoding.UTF8.GetString(m_Bytes); } }
    }

    public static class Resources {
        static readonly string[] s_Extensions = { ".json", ".txt", ".bytes" };
        static string s_Root;

        /// <summary>Makes the prefab at a Resources path (one that is no text file); null when there is none.</summary>
        internal static Func<string, Object> PrefabLoader = Prefabs.LoadPrefab;

        /// <summary>The 002_battle/Resources folder: $UNITY_RESOURCES_PATH, else found above the program's folder.</summary>
        internal static string RootPath {
            get {
                if (s_Root != null) return s_Root;
                string env = Environment.GetEnvironmentVariable("UNITY_RESOURCES_PATH");
                if (!string.IsNullOrEmpty(env)) return s_Root = env;
                for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent) {
                    string p = Path.Combine(d.FullName, "002_battle", "Resources");
                    if (Directory.Exists(p)) return s_Root = p;
                }
                return s_Root = Path.Combine(AppContext.BaseDirectory, "Resources");
            }
        }

        // The file for a path without extension, its names matched without regard to case.
        internal static string FindFile(string path) {
            string dir = RootPath;
            string[] parts = path.Replace('\\', '/').Trim('/').Split('/');
            for (int i = 0; i < parts.Length - 1; i++) {
                string next = Match(Directory.Exists(dir) ? Directory.GetDirectories(dir) : new string[0], parts[i], "");
                if (next == null) return null;
                dir = next;
            }
            if (!Directory.Exists(dir)) return null;
            string[] files = Directory.GetFiles(dir);
            foreach (string ext in s_Extensions) {
                string f = Match(files, parts[parts.Length - 1], ext);
                if (f != null) return f;
            }
            return null;
        }

        static string Match(string[] entries, string name, string ext) {
            foreach (string e in entries) if (Path.GetFileName(e) == name + ext) return e;
            foreach (string e in entries) if (string.Equals(Path.GetFileName(e), name + ext, StringComparison.OrdinalIgnoreCase)) return e;
            return null;
        }

        public static Object Load(string path) {
            string file = FindFile(path);
            if (file != null) return new TextAsset(Path.GetFileNameWithoutExtension(file), File.ReadAllBytes(file));
            return PrefabLoader != null ? PrefabLoader(path) : null;
        }
        public static T Load<T>(string path) where T : Object { return Load(path) as T; }

        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(true); }
    }

    public class AsyncOperation : YieldInstruction {
        bool m_Done;
        internal AsyncOperation(bool done) { m_Done = done; }
        internal AsyncOperation() { }
        /// <summary>Called by whoever does the work (a scene load, an asset load) when it is finished.</summary>
        internal void Finish() { m_Done = true; }
        public bool isDone { get { return m_Done; } }
        public float progress { get { return m_Done ? 1f : 0f; } }
        public bool allowSceneActivation { get; set; } = true;
        internal override bool KeepWaiting() { return !isDone; }
    }

    public class AssetBundleRequest : AsyncOperation {
        internal AssetBundleRequest(Object asset) : base(true) { this.asset = asset; }
        public Object asset { get; private set; }
    }

    // A bundle serves the Resources folder: its assets are looked up under the bundle's name, then at the top.
    public class AssetBundle : Object {
        public static AssetBundle LoadFromFile(string path) {
            return new AssetBundle { name = Path.GetFileNameWithoutExtension(path) };
        }

        public Object LoadAsset(string name) { return Resources.Load(this.name + "/" + name) ?? Resources.Load(name); }
        public T LoadAsset<T>(string name) where T : Object { return LoadAsset(name) as T; }
        public AssetBundleRequest LoadAssetAsync(string name) { return new AssetBundleRequest(LoadAsset(name)); }
        public void Unload(bool unloadAllLoadedObjects) { m_Destroyed = true; }
    }
}
