/*
 * Shows the round-result banner with a one-based round number and WIN or LOSE. It plays the end
 * animation at battle speed, and Update closes the panel once that animation's time has passed.
 */
using battle;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 战斗回合结束
/// </summary>
public class PanelBattleStageEnd : PanelNormal
{
    public Animator AnimatorCtrl;
    public Text Title;
    public Text Content;

    private float mEndTime;


    //=================================================================================================================
    private void Update()
    {
        if (Time.time >= mEndTime)
        {
            GameUI.Close(DbcPanel.id);
        }
    }

    protected override void OnStart()
    {
        InvokeArgs<StageEnd>(OnOpen);
    }

    private void OnOpen(StageEnd stageEnd)
    {
        // StageIndex is zero-based, so index 0 is shown as round 1.
        Title.text = (stageEnd.StageIndex + 1) + " ROUND";
        Content.text = stageEnd.Win == true ? "WIN" : "LOSE";

        // 动画
        float animationTime = 0;
        if (null != AnimatorCtrl.runtimeAnimatorController)
        {
            AnimatorCtrl.speed = common.Logic.GetBattleSpeedMultiplier();
            // The clip length is divided by the playback speed. For example, a 2-second clip at
            // speed 2 stays on screen for 1 second.
            animationTime = common.Logic.GetAnimationLength(AnimatorCtrl, "battle_stage_end") / AnimatorCtrl.speed;
            AnimatorCtrl.Play("battle_stage_end", 0, 0);
        }
        // Without an animator controller, animationTime stays 0, so the next Update closes the
        // panel at once.
        mEndTime = Time.time + animationTime;
    }
}
