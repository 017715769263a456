/*
 * Second step, run after bundles finish: it loads the target scene. When bundles take the whole
 * bar (ratio 100) it loads synchronously through SceneLoader. Otherwise it loads asynchronously,
 * and the bar continues on from the bundle share. On end it records the target as the loaded
 * scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


/// <summary>
/// 预加载AB包之后的流程，用来加载场景
/// </summary>
public class LoadingProcedureLoadAssetBundleEnd : LoadingProcedure
{
	private AsyncOperation mLoadSceneAsync;
    private SceneType      mAsyncLoadScene;

	public LoadingProcedureLoadAssetBundleEnd(LoadingController controller) : base(controller)
	{}

    protected override void OnStart()
	{
		// Captured at start so that OnEnd records the same scene that this step began loading.
		mAsyncLoadScene = SceneLoader.AsyncLoadScene;

		// 当AssetBundle加载比例为100的时候，直接同步加载
        if (mController.AssetBundleLoadingRatio == 100)
        {
            SceneLoader.Load(mAsyncLoadScene, SceneType.nil);
            return;
        }
		
		mLoadSceneAsync   = SceneManager.LoadSceneAsync(SceneLoader.GetSceneName(mAsyncLoadScene));
    }
    
    protected override void OnEnd()
    {
		SceneLoader.LoadedScene = mAsyncLoadScene;
    }

    protected override void OnUpdate()
    {
		// Stays null in the ratio-100 path, so the bar is left as it is there.
		if (mLoadSceneAsync != null)
		{
            // AssetBundle加载完成的进度 + 加载场景的进度
			mController.LoadingUI.LoadingBar.fillAmount = (mController.AssetBundleLoadingRatio + mLoadSceneAsync.progress / 0.9f * (100-mController.AssetBundleLoadingRatio)) / 100f;
		}
    }
}
