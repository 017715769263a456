/*
 * Plain scene-loading step used when no bundles are preloaded. It starts an async load of the
 * target scene, maps the load progress onto the whole bar, and records the target as loaded on
 * end.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 普通进场景流程
/// </summary>
public class LoadingProcedureNormal : LoadingProcedure
{
    private AsyncOperation mLoadSceneAsync;

    public LoadingProcedureNormal(LoadingController controller) : base(controller)
    {}

    protected override void OnStart()
    {
        mLoadSceneAsync = SceneManager.LoadSceneAsync(SceneLoader.GetSceneName(SceneLoader.AsyncLoadScene));
    }
    
    protected override void OnEnd()
    {
        SceneLoader.LoadedScene = SceneLoader.AsyncLoadScene;
    }

    protected override void OnUpdate()
    {
        // mLoadSceneAsync在0.9完成
        mController.LoadingUI.LoadingBar.fillAmount = mLoadSceneAsync.progress / 0.9f;
    }
}
