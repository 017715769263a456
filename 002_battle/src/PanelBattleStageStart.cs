/*
 * Shows the round-start banner with a one-based round number and the rival's guild and name. It
 * plays the start animation at battle speed, and Update closes the panel once that animation's
 * time has passed.
 */
using battle;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 战斗回合开始
/// </summary>
public class PanelBattleStageStart : PanelNormal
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
        InvokeArgs<StageStart>(OnOpen);
    }

    private void OnOpen(StageStart stageStart)
    {
        // StageIndex is zero-based, so index 0 is shown as ROUND 1.
        Title.text = "ROUND " + (stageStart.StageIndex + 1);
        Content.text = stageStart.RivalGuildName + " - " + stageStart.RivalName;

        // 动画
        float animationTime = 0;
        if (null != AnimatorCtrl.runtimeAnimatorController)
        {
            AnimatorCtrl.speed = common.Logic.GetBattleSpeedMultiplier();
            // The clip length is divided by the playback speed. For example, a 3-second clip at
            // speed 1.5 keeps the panel open for 2 seconds.
            animationTime = common.Logic.GetAnimationLength(AnimatorCtrl, "battle_stage_start") / AnimatorCtrl.speed;
            AnimatorCtrl.Play("battle_stage_start", 0, 0);
        }
        // If there is no animator controller, the end time is the current time, so the next Update
        // closes the panel.
        mEndTime = Time.time + animationTime;
    }
}
