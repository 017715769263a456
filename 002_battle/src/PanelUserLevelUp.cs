/*
 * Level-up panel that runs a chain of procedures over a list of reached levels. OnOpen starts a
 * popup procedure, and procedures hand off to each other through SwitchProcedure, which ends the
 * current procedure before starting the next. Update ticks whichever procedure is active, and
 * destroying the panel ends it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using garravex;
using common;

public class PanelUserLevelUp : PanelNormal
{
    public Digital Level;
    public Text EnergyText;
    public Text Energy;
    public Animator AnimatorCtrl;
    public Button PanelBtn;

    private UserLevelUpProcedure mCurrentProcedure;

    public PanelUserLevelUp()
    {

    }

    void Update()
    {
        if (mCurrentProcedure != null)
        {
            mCurrentProcedure.Update();
        }
    }

    protected override void OnStart()
    {
        // Copies the current level into LastLevel as soon as the panel starts.
        Data.PlayerDataMgr.User.BaseAttr.LastLevel = Data.PlayerDataMgr.User.BaseAttr.Level;

        GameResource res_config = DbcManager.GetGameResource(commdef.GAME_RESOURCE_TYPE.GR_ENERGY);
        EnergyText.text = DbcManager.GetGlobalText(res_config.name_lang_id);
        InvokeArgs<List<int>>(OnOpen);
    }

    protected override void OnDestroyed()
    {
        SwitchProcedure(null);
    }

    private void OnOpen(List<int> list)
    {
        SwitchProcedure(new UserLevelUpProcedurePopup(this, list));
    }

    /// <summary>
    /// Passing null only ends the current procedure, as OnDestroyed does.
    /// </summary>
    public void SwitchProcedure(UserLevelUpProcedure procedure)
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
