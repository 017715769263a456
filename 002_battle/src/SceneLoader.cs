/*
 * Static scene switcher. Load records the target scene and the scene to continue to afterwards. It
 * then tears down the previous scene's container, open panels, panel stack, queued thread events
 * and dynamic asset bundles, and finally acts on the scene type. The city is shown by activating
 * CityScene in place, while the other listed types load a Unity scene by name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public abstract class SceneLoader : MonoBehaviour
{
    protected static GameObject mSceneContainer;

    private static SceneType mLoadedScene;
    public static SceneType LoadedScene { get { return mLoadedScene; } set { mLoadedScene = value; } }

    private static SceneType mAsyncLoadScene;
    public static SceneType AsyncLoadScene { get { return mAsyncLoadScene; } }

    public static void Load(SceneType scene, SceneType asyncLoadScene = SceneType.nil)
    {
        mLoadedScene = scene;
        mAsyncLoadScene = asyncLoadScene;

        if (null != mSceneContainer)
        {
            // The container is destroyed immediately rather than at the end of the frame, so it is
            // already gone when the new scene is set up.
            GameObject.DestroyImmediate(mSceneContainer);
        }
        GameUI.CloseAll();
        GameUI.ClearStack();

        ThreadEvent.Clear();
        AssetBundleManager.UnloadDynamics();
        // A type without a case, such as nil, gets only the teardown above.
        switch (mLoadedScene)
        {
            case SceneType.start:
                SceneManager.LoadScene(GetSceneName(mLoadedScene));
                break;
            case SceneType.title:
                CityScene.Destroy();
                BgmManager.Stop(true);
                SceneManager.LoadScene(GetSceneName(mLoadedScene));
                break;
            case SceneType.city:
                CityScene.Initialize();
                CityScene.SetActive(true);
                BgmManager.Follow(Data.PlayerDataMgr.Config.BgmMain);
                break;
            case SceneType.loading:
                CityScene.SetActive(false);
                SceneManager.LoadScene(GetSceneName(mLoadedScene));
                break;
            case SceneType.battle:
                CityScene.SetActive(false);
                SceneManager.LoadScene(GetSceneName(mLoadedScene));
                break;
        }
    }

    /// <summary>
    /// The city has no Unity scene of its own, so like any unlisted type it falls through to the
    /// error log and returns null.
    /// </summary>
    public static string GetSceneName(SceneType type)
    {
        switch (type)
        {
            case SceneType.start: return "Start";
            case SceneType.title: return "Title";
            case SceneType.loading: return "Loading";
            case SceneType.battle: return "Battle";
        }
        Debugger.LogError("获取的场景名称不存在或遗漏");
        return null;
    }

    /// <summary>
    /// Switches the music for the current battle type, then goes through the loading scene with
    /// battle recorded as AsyncLoadScene. A battle type missing from the map leaves bgm at its
    /// default value when Switch is called.
    /// </summary>
    public static void LoadBattle()
    {
        BackgroundMusic bgm;
        Data.PlayerDataMgr.Config.BattleType2Bgm.TryGetValue(Data.BattleDataMgr.Data.BattleType, out bgm);
        BgmManager.Switch(bgm);
        Load(SceneType.loading, SceneType.battle);
    }
}
