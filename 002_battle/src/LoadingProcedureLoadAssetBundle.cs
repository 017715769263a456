/*
 * First loading step when asset bundles are enabled. It picks the bundles the target scene needs,
 * starts loading them asynchronously, and fills the progress bar while they load. When loading
 * finishes it hands off to the scene-loading step. If bundles are disabled, or the load call
 * returns false, it switches straight to the plain scene load instead.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using commdef;

public class LoadingProcedureLoadAssetBundle : LoadingProcedure
{
    public LoadingProcedureLoadAssetBundle(LoadingController controller) : base(controller)
    {}
    
    protected override void OnStart()
    {
        if (!GameConfig.LocalCfg.UseAssetBundle)
        {
            mController.SwitchProcedure(new LoadingProcedureNormal(mController));
            return;
        }
        
        // 预加载资源
        List<string> assetBundleNames = BuildSceneAssetBundleNames(SceneLoader.AsyncLoadScene);
        // The bundle names are built from the target scene, while the call is passed the currently
        // loaded scene.
        bool result = AssetBundleManager.LoadAssetBundlesAsync(SceneLoader.LoadedScene, assetBundleNames);
        if (!result)
        {
            // 打开的场景没有AB包时直接进场景
            mController.SwitchProcedure(new LoadingProcedureNormal(mController));
            return;
        }
    }
    
    protected override void OnEnd()
    {}
    
    protected override void OnUpdate()
    {
        // Bundle progress fills only the first AssetBundleLoadingRatio percent of the bar; for
        // example, LoadProgress 0.5 with a ratio of 40 gives 0.5 * 40 / 100 = 0.2.
        mController.LoadingUI.LoadingBar.fillAmount = AssetBundleManager.LoadProgress * mController.AssetBundleLoadingRatio / 100f;
        if (AssetBundleManager.IsDone)
        {
            mController.SwitchProcedure(new LoadingProcedureLoadAssetBundleEnd(mController));
        }
    }
    
    /// <summary>
    /// 根据场景类型获取需要预加载的AB包
    /// </summary>
    /// <param name="scene"></param>
    /// <returns></returns>
    private List<string> BuildSceneAssetBundleNames(SceneType scene)
    {
        List<string> ret = new List<string>();

        switch (scene)
        {
            case SceneType.start:
            case SceneType.title:
            case SceneType.city:
                // 这些场景目前没有需要预加载的AB包
                break;
            case SceneType.battle:
                if (Data.BattleDataMgr.Data.BattleType != BATTLE_TYPE.PVE_WORLD_BOSS) // 非挑战世界BOSS玩法需要预加载卡牌资源
                {
                    string assetName = FileUtility.PathCombine("Prefab", "Battle", "Card");
                    ret.Add(assetName);
                }
                string assetName2 = FileUtility.PathCombine("Prefab", "Battle", "Spell");
                ret.Add(assetName2);
                break;
        }

        return ret;
    }
}
