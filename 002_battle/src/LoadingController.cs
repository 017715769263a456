/*
 * Runs the loading scene. The loading UI is shown on awake. On start, unused assets are unloaded
 * and the garbage collector is run, and then control passes to a chain of LoadingProcedure
 * objects, starting with asset bundle loading. SwitchProcedure ends the current procedure before
 * starting the next, and passing null just ends it, as OnQuit does.
 */
using UnityEngine;
using static Data;
using pb;


public class LoadingController : LevelController
{
    public LoadingUI LoadingUI;
    private LoadingProcedure mCurrentProcedure;
    private int mAssetBundleLoadingRatio = 50;
    public int AssetBundleLoadingRatio
    {
        get { return mAssetBundleLoadingRatio; }
    }

    protected override void OnAwake()
    {
        LoadingUI.Show();
    }

    protected override void OnStart()
    {
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
        SwitchProcedure(new LoadingProcedureLoadAssetBundle(this));
    }

    protected override void OnQuit()
    {
        SwitchProcedure(null);
    }

    protected override void OnUpdate()
    {
        if (mCurrentProcedure != null)
        {
            mCurrentProcedure.Update();
        }
    }
    
    public void SwitchProcedure(LoadingProcedure procedure)
    {
        if (mCurrentProcedure != null)
        {
            mCurrentProcedure.End();
        }

        mCurrentProcedure = procedure;
        if (mCurrentProcedure != null)
        {
            mCurrentProcedure.Start();
        }
    }

}
