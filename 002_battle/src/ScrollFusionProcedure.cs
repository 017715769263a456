/*
 * Three fusion steps run in turn on the fusion panel through its SwitchProcedure. Prepare sends
 * the combine request and waits for the reply. Fusion shows the mask and plays the animation until
 * its length has passed, and End announces success, redraws the panel, hides the mask and clears
 * the current procedure. A failed reply stops the chain at Prepare and shows an alert chosen by
 * error code. Each step moves on by handing the panel the next step.
 */
using UnityEngine;

public abstract class ScrollFusionProcedure : Procedure
{
    protected PanelScrollFusion mManager;

    public ScrollFusionProcedure(PanelScrollFusion manager)
    {
        mManager = manager;
    }
}

public class ScrollFusionProcedureEnd : ScrollFusionProcedure
{
    public ScrollFusionProcedureEnd(PanelScrollFusion manager, commdef.SCROLL_TYPE fusionScollType) : base(manager)
    {
    }

    protected override void OnStart()
    {
        GameUI.Open(garravex.PanelId.alert,DbcManager.GetUIText(garravex.UIText.alert_fusion_success));
        // Redraws slots, bars and buttons with the player's current counts and gold.
        mManager.Refresh();
        mManager.PanelMask.SetActive(false);
        // Clears itself as the current procedure so the panel stops ticking it.
        mManager.SwitchProcedure(null);
    }

    protected override void OnUpdate()
    {
    }

    protected override void OnEnd()
    {
    }
}

public class ScrollFusionProcedureFusion : ScrollFusionProcedure
{
    private commdef.SCROLL_TYPE mFusionScollType;
    private float mEndTime;

    public ScrollFusionProcedureFusion(PanelScrollFusion manager, commdef.SCROLL_TYPE fusionScollType) : base(manager)
    {
        mFusionScollType = fusionScollType;
    }

    protected override void OnStart()
    {
        mManager.PanelMask.SetActive(true);
        // End time is now plus the clip length, e.g. a 2.5 s clip started at 10 s ends at 12.5 s;
        // OnUpdate polls against it each frame.
        mEndTime = Time.time + common.Logic.GetAnimationLength(mManager.FusionAnimator, "scroll_fusion");
        // Plays layer 0 from normalized time 0, so a repeated fusion restarts the clip from its
        // beginning.
        mManager.FusionAnimator.Play("scroll_fusion", 0, 0f);
    }

    protected override void OnUpdate()
    {
        if (Time.time >= mEndTime)
        {
            mManager.SwitchProcedure(new ScrollFusionProcedureEnd(mManager, mFusionScollType));
        }
    }

    protected override void OnEnd()
    {
    }
}

public class ScrollFusionProcedurePrepare : ScrollFusionProcedure
{
    private commdef.SCROLL_TYPE mTargetScollType;

    public ScrollFusionProcedurePrepare(PanelScrollFusion manager, commdef.SCROLL_TYPE targetScollType) : base(manager)
    {
        mTargetScollType = targetScollType;
    }

    protected override void OnStart()
    {
        // The reply handler is registered before the request is sent.
        RegisterProtocolEvent<pb.summon.S_COMBINE>(pb.OPCODE.SUMMON_S_COMBINE, OnScrollFusion);

        Session.SendMessage<pb.summon.C_COMBINE>(pb.OPCODE.SUMMON_C_COMBINE, new pb.summon.C_COMBINE { target_scroll = mTargetScollType });
    }

    protected override void OnUpdate()
    {
    }

    protected override void OnEnd()
    {
    }

    private void OnScrollFusion(pb.summon.S_COMBINE msg)
    {
        if (msg.error_code == pb.summon.S_COMBINE.ERROR_CODE.SUCCESSED)
        {
            commdef.SCROLL_TYPE fusionScollType;

            // On success with no target in the reply, the requested type is used instead and an
            // error is logged.
            if (msg.target_scroll == null)
            {
                fusionScollType = mTargetScollType;
                Debugger.LogError("卷轴合成成功，但返回的target_scroll为null");
            }
            else
            {
                fusionScollType = msg.target_scroll.target_scroll;
            }

            mManager.SwitchProcedure(new ScrollFusionProcedureFusion(mManager, fusionScollType));
        }
        else
        {
            // Failure ends this step before the alert opens; the mask is not shown at this step.
            mManager.SwitchProcedure(null);

            switch (msg.error_code)
            {
                case pb.summon.S_COMBINE.ERROR_CODE.NOT_ENOUGH_GOLD:
                    GameUI.Open(garravex.PanelId.alert,DbcManager.GetUIText(garravex.UIText.alert_gold_not_enough));
                    break;
                case pb.summon.S_COMBINE.ERROR_CODE.NOT_ENOUGH_MATERIAL:
                    GameUI.Open(garravex.PanelId.alert,DbcManager.GetUIText(garravex.UIText.alert_material_not_enough));
                    break;
                default:
                    // Any other code shows a generic alert and logs the code.
                    GameUI.Open(garravex.PanelId.alert,DbcManager.GetUIText(garravex.UIText.alert_unknow_error));
                    Debugger.LogError("卡牌合成失败，错误码：" + msg.error_code);
                    break;
            }
        }
    }
}
