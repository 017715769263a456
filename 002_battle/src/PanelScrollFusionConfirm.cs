/*
 * Confirmation dialog for a fusion: on opening it stores the fusion panel and the target scroll
 * type passed with it. OK closes the dialog, switches that panel to the prepare procedure for the
 * target type and plays a sound, while Cancel only closes it.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelScrollFusionConfirm : PanelConfirm
{
    private PanelScrollFusion mManager;
    private commdef.SCROLL_TYPE mTargetScrollType;
    
    protected override void OnBegin()
    {
        this.SetContent("是否确定要合成？");

        InvokeArgs<PanelScrollFusion, commdef.SCROLL_TYPE>(OnOpen);
    }

    private void OnOpen(PanelScrollFusion manager, commdef.SCROLL_TYPE targetScrollType)
    {
        mManager = manager;
        mTargetScrollType = targetScrollType;
    }

    protected override void OnOkClick()
    {
        GameUI.Close(DbcPanel.id);

        mManager.SwitchProcedure(new ScrollFusionProcedurePrepare(mManager, mTargetScrollType));

        SeManager.Play(Data.PlayerDataMgr.Config.SeComSell);
    }

    protected override void OnCancelClick()
    {
        GameUI.Close(DbcPanel.id);
    }
}
