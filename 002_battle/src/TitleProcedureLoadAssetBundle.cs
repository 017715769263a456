/*
 * Waits for AssetBundleManager to report that it is done, showing a loading message meanwhile, and
 * then moves to TitleProcedureLoadAssetBundleEnd. When asset bundles are disabled it switches at
 * once. A stopwatch started in OnStart times the step, and OnEnd logs the time.
 */
using UnityEngine;

public class TitleProcedureLoadAssetBundle : TitleProcedure
{
    System.Diagnostics.Stopwatch    mStopwatch;

    public TitleProcedureLoadAssetBundle(TitleController controller)
        : base(controller)
    {
    }

    protected override void OnStart()
    {
        mStopwatch = System.Diagnostics.Stopwatch.StartNew();
        // StartNew already returns a running stopwatch, so this extra Start has no effect.
        mStopwatch.Start();
        if (!GameConfig.LocalCfg.UseAssetBundle)
        {
            mController.SwitchProcedure(new TitleProcedureLoadAssetBundleEnd(mController));
        }
        else
        {
            mController.TitleUI.UpdateCheckText.gameObject.SetActive(true);
            mController.TitleUI.PanelBtn.gameObject.SetActive(false);
            mController.TitleUI.UpdateCheckText.text = DbcManager.GetUIText(garravex.UITextTitle.text_loading_asset_bundle);
        }
    }

    protected override void OnEnd()
    {
        // OnStart sets mStopwatch before either switch can happen, so this Stop has a stopwatch to
        // act on.
        mStopwatch.Stop();
        Debugger.LogFormat("AssetBundleLoader初始化耗时：{0}ms", mStopwatch.Elapsed.TotalMilliseconds);
    }

    protected override void OnUpdate()
    {
        // This is polled every frame; the step advances on the first frame where IsDone is true.
        if (AssetBundleManager.IsDone)
        {
            mController.SwitchProcedure(new TitleProcedureLoadAssetBundleEnd(mController));
        }
    }
   
}
