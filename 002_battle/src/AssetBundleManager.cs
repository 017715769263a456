using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Loads and keeps the asset bundles. A bundle is named by its asset folder in lowercase, as
/// Unity names bundles: ResourceManager.Load("Dbc", name) reads bundle "dbc". A bundle file is
/// read from the patch folder when it is there, else from StreamingAssets/&lt;platform&gt;.
/// Three kinds are kept: the base bundles listed in the ab_load_config file, loaded on first
/// use and kept for good; the bundles preloaded for a scene, kept until the next scene's
/// preload; and bundles opened on demand by LoadAsset or RetrieveAssetBundle, dropped by
/// UnloadDynamics at every scene change. Bundles are read with AssetBundle.LoadFromFile, so a
/// load is complete when its call returns.
/// </summary>
public static class AssetBundleManager
{
    static bool mInitialized;
    static ABLoadConfig mConfig;
    static Dictionary<string, AssetBundle> mBundles = new Dictionary<string, AssetBundle>();
    static HashSet<string> mSceneBundles = new HashSet<string>();
    static HashSet<string> mDynamicBundles = new HashSet<string>();

    /// <summary>
    /// True when no bundle is loading. The first read loads the base bundles, so the title has
    /// them before it goes on.
    /// </summary>
    public static bool IsDone
    {
        get
        {
            Initialize();
            return true;
        }
    }

    /// <summary>
    /// Progress of the loads started last, 0 to 1; loads finish within their call, so it is 1.
    /// </summary>
    public static float LoadProgress
    {
        get { return 1f; }
    }

    /// <summary>
    /// Loads the scene's bundles: the given names plus the config's list for the scene. The
    /// previous scene's preloads that are not wanted again are unloaded. Returns false when the
    /// scene has no bundles, in which case nothing is loaded.
    /// </summary>
    public static bool LoadAssetBundlesAsync(SceneType scene, List<string> assetBundleNames)
    {
        Initialize();
        HashSet<string> names = new HashSet<string>();
        foreach (string name in assetBundleNames)
        {
            names.Add(name.ToLower());
        }
        string[] configNames;
        if (null != mConfig && null != mConfig.scene_ab && mConfig.scene_ab.TryGetValue(scene, out configNames))
        {
            foreach (string name in configNames)
            {
                names.Add(name.ToLower());
            }
        }

        foreach (string name in mSceneBundles)
        {
            if (!names.Contains(name))
            {
                Unload(name);
            }
        }
        mSceneBundles = names;
        if (names.Count == 0)
        {
            return false;
        }

        Debugger.LogFormat("AssetBundleManager::LoadAssetBundlesAsync，scene={0}，count={1}", scene, names.Count);
        LoadBundles(names);
        return true;
    }

    /// <summary>
    /// Loads the named asset from the bundle of its folder; null when the bundle or asset is
    /// missing.
    /// </summary>
    public static Object LoadAsset(string path, string name)
    {
        AssetBundle bundle = RetrieveAssetBundle(path);
        if (null == bundle)
        {
            return null;
        }
        return bundle.LoadAsset(name);
    }

    /// <summary>
    /// The bundle of the folder; one not loaded yet is read now and counts as dynamic. Null, with
    /// an error logged, when there is no such bundle.
    /// </summary>
    public static AssetBundle RetrieveAssetBundle(string path)
    {
        Initialize();
        string name = path.ToLower();
        AssetBundle bundle;
        if (mBundles.TryGetValue(name, out bundle))
        {
            return bundle;
        }

        bundle = LoadBundle(name);
        if (null != bundle)
        {
            mDynamicBundles.Add(name);
        }
        return bundle;
    }

    /// <summary>
    /// Unloads one bundle, keeping the assets already taken from it; a later use reads it again.
    /// </summary>
    public static void Unload(string assetBundleName)
    {
        string name = assetBundleName.ToLower();
        AssetBundle bundle;
        if (mBundles.TryGetValue(name, out bundle))
        {
            bundle.Unload(false);
            mBundles.Remove(name);
        }
        mDynamicBundles.Remove(name);
    }

    /// <summary>
    /// Unloads the bundles opened on demand since the last scene change.
    /// </summary>
    public static void UnloadDynamics()
    {
        foreach (string name in new List<string>(mDynamicBundles))
        {
            Unload(name);
        }
    }

    /// <summary>
    /// Reads ab_load_config once and loads the base bundles. A missing config means no base
    /// bundles; everything then loads on demand.
    /// </summary>
    static void Initialize()
    {
        if (mInitialized)
        {
            return;
        }
        mInitialized = true;

        string configPath = GetBundlePath(GameConfig.PatchCfg.ABLoadConfigFileName);
        if (File.Exists(configPath))
        {
            FileUtility.TryFromJsonFile(configPath, out mConfig);
        }
        if (null != mConfig && null != mConfig.base_ab)
        {
            List<string> names = new List<string>();
            foreach (string name in mConfig.base_ab)
            {
                names.Add(name.ToLower());
            }
            LoadBundles(names);
        }
    }

    static void LoadBundles(IEnumerable<string> names)
    {
        foreach (string name in names)
        {
            // One already opened on demand is kept from now on, no longer dropped as dynamic.
            mDynamicBundles.Remove(name);
            if (!mBundles.ContainsKey(name))
            {
                LoadBundle(name);
            }
        }
    }

    static AssetBundle LoadBundle(string name)
    {
        AssetBundle bundle = AssetBundle.LoadFromFile(GetBundlePath(name));
        if (null == bundle)
        {
            Debugger.LogError("AssetBundleManager::LoadBundle，AB包加载失败：" + name);
            return null;
        }
        mBundles.Add(name, bundle);
        return bundle;
    }

    /// <summary>
    /// The patch folder's copy wins over the one shipped in StreamingAssets, so a downloaded
    /// dbc bundle replaces the built-in one.
    /// </summary>
    static string GetBundlePath(string name)
    {
        string patchPath = FileUtility.PathCombine(GameConfig.PatchCfg.PatchPath, name);
        if (File.Exists(patchPath))
        {
            return patchPath;
        }
        return FileUtility.PathCombine(Application.streamingAssetsPath, Utility.GetPlatformName(), name);
    }
}
