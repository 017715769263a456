/*
 * Starts async loads for every panel in DbcManager.Panel that is marked need_preload. Each frame
 * it moves finished requests into GameUI.PanelPrefabs and drops them from the pending map. When
 * none remain, it logs the elapsed time and switches to LoginProcedureStartLogin. The step is
 * skipped when asset bundles are off or when PanelPrefabs already holds entries.
 */
using System.Collections.Generic;
using UnityEngine;

public class TitleProcedurePreloadPanelPrefab : TitleProcedure
{
    System.Diagnostics.Stopwatch                        mStopwatch;

    Dictionary<garravex.PanelId, AssetBundleRequest>         mLoadingAssetsAsync = new Dictionary<garravex.PanelId, AssetBundleRequest>();
    /// <summary>
    /// Finished keys are gathered here and removed after the loop, because a Dictionary cannot
    /// change while it is being enumerated. The list is cleared and reused on each pass.
    /// </summary>
    List<garravex.PanelId>                                   mKeysToRemove = new List<garravex.PanelId>();
    public TitleProcedurePreloadPanelPrefab(TitleController controller)
        : base(controller)
    {
    }

    protected override void OnStart()
    {
        mController.TitleUI.PanelBtn.gameObject.SetActive(false);
        // A non-empty PanelPrefabs means an earlier pass already preloaded the panels. The
        // previous step clears it whenever the tables are reloaded.
        if (!GameConfig.LocalCfg.UseAssetBundle || GameUI.PanelPrefabs.Count != 0)
        {
            mController.SwitchProcedure(new LoginProcedureStartLogin(mController));
        }
        else
        {
            mController.TitleUI.UpdateCheckText.gameObject.SetActive(true);
            mController.TitleUI.UpdateCheckText.text = DbcManager.GetUIText(garravex.UITextTitle.text_loading_asset);

            mStopwatch = System.Diagnostics.Stopwatch.StartNew();
            mStopwatch.Start();

            BuildLoadAssetList();
        }
    }

    protected override void OnEnd()
    {
    }

    protected override void OnUpdate()
    {
        if (CheckAssetLoadCompleted())
        {
            mStopwatch.Stop();
            Debugger.LogFormat("预加载面板资源耗时：{0}s，{1}ms", mStopwatch.Elapsed.TotalSeconds, mStopwatch.Elapsed.TotalMilliseconds);

            mController.SwitchProcedure(new LoginProcedureStartLogin(mController));
        }
    }

    void BuildLoadAssetList()
    {
        if (null == DbcManager.Panel)
        {
            Debugger.LogError("TitleProcedurePreloadPanelPrefab::BuildLoadAssetList:DbcManager.Panel为空");
            // With no panel table nothing is queued, so the next update finds the map empty and
            // switches.
            return;
        }

        foreach (var kvp in DbcManager.Panel)
        {
            var panel = kvp.Value;
            if (panel == null)
            {
                Debugger.LogError("TitleProcedurePreloadPanelPrefab::BuildLoadAssetList:面板为空，面板Id:" + kvp.Key);
                continue;
            }
            if (panel.need_preload)
            {
                AssetBundle ab = AssetBundleManager.RetrieveAssetBundle(panel.prefab_path);
                AssetBundleRequest async = ab.LoadAssetAsync(panel.prefab_name);
                // Requests are keyed by panel id, so two panels with the same id make Add throw.
                mLoadingAssetsAsync.Add(panel.id, async);
            }
        }
    }

    bool CheckAssetLoadCompleted()
    {
        if (mLoadingAssetsAsync.Count == 0)
        {
            return true;
        }

        foreach (var kvp in mLoadingAssetsAsync)
        {
            var async = kvp.Value;
            if (async.isDone)
            {
                mKeysToRemove.Add(kvp.Key);

                // A finished request with no asset is logged and dropped, so one missing prefab
                // does not block the switch.
                if (null == async.asset)
                {
                    Debugger.LogError("面板预制体加载失败，PanelId=" + kvp.Key);
                }
                else
                {
                    GameUI.PanelPrefabs.Add(kvp.Key, async.asset);
                }
            }
        }

        foreach (var k in mKeysToRemove)
        {
            mLoadingAssetsAsync.Remove(k);
        }
        mKeysToRemove.Clear();

        // Returns false even when this pass emptied the map; the next frame's call then returns
        // true.
        return false;
    }
}
