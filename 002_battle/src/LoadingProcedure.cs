/*
 * Base for the loading-screen steps; it logs each concrete step's type and keeps the controller
 * that steps switch through.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public abstract class LoadingProcedure : Procedure
{
    protected LoadingController mController;

    public LoadingProcedure(LoadingController controller)
    {
        Debugger.Log("当前Loading过程："+GetType());

        mController = controller;
    }
}
