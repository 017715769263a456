/*
 * Shows the result of a power-up that did not evolve the card. OnStart plays "card_up_end" and
 * opens the result panel with a false flag and the power-up info. It then waits for the PanelOpen
 * event for that panel, which starts a timer lasting the panel's "card_up_result" clip. When the
 * timer expires, OnUpdate moves to the experience animation if exp or level changed, and otherwise
 * to the end procedure.
 */
using UnityEngine;
using common;

/// <summary>
/// 卡牌强化成功
/// </summary>
public class CardUpProcedureUpResult : CardUpProcedure
{
    /// <summary>
    /// 强化卡牌数据
    /// </summary>
    private CardUpInfo mCardUpInfo;

    /// <summary>
    /// 强化结果面板
    /// </summary>
    private PanelCardUpResult mCardUpResultPanel;

    /// <summary>
    /// 是否已开始更新动画
    /// </summary>
    private bool mIsStarted;

    /// <summary>
    /// 动画播放结束时间
    /// </summary>
    private float mEndTime;

    /// <summary>
    /// 构造
    /// </summary>
    /// <param name="manager">管理对象</param>
    /// <param name="cardUpInfo">卡牌更新信息</param>
    public CardUpProcedureUpResult(PanelCardUp manager, CardUpInfo cardUpInfo)
        : base(manager)
    {
        mCardUpInfo = cardUpInfo;
    }

    /// <summary>
    /// 流程开始
    /// </summary>
    protected override void OnStart()
    {
        // The listener is registered before GameUI.Open below, so an open event raised during that
        // call is not missed.
        RegisterGlobalEvent<garravex.PanelId>(GameEvent.PanelOpen, OnPanelOpen);

        mManager.CardUpAnimator.Play("card_up_end", 0, 0.0f);
        // mIsStarted stays false until OnPanelOpen runs, so OnUpdate cannot switch before the
        // panel's timer exists.
        mIsStarted = false;
        // 打开强化结果面板
        mCardUpResultPanel = GameUI.Open(garravex.PanelId.card_up_result, false, mCardUpInfo) as PanelCardUpResult;
    }

    /// <summary>
    /// 流程帧更新
    /// </summary>
    protected override void OnUpdate()
    {
        // 直接播放动画
        if (mIsStarted && Time.time >= mEndTime) {
            // If either exp or level differs, for example exp going from 120 to 300 at the same
            // level, the experience animation plays. If neither changed, the flow goes straight to
            // the end.
            if (mCardUpInfo.AfterAttr.Exp != mCardUpInfo.BeforeAttr.Exp || mCardUpInfo.AfterAttr.Level != mCardUpInfo.BeforeAttr.Level)
                mManager.SwitchProcedure(new CardUpProcedureExpAnimation(mManager, mCardUpInfo, mCardUpResultPanel));
            else
                mManager.SwitchProcedure(new CardUpProcedureEnd(mManager, mCardUpInfo, mCardUpResultPanel));
        }
    }

    /// <summary>
    /// 流程结束
    /// </summary>
    protected override void OnEnd()
    {
    }

    /// <summary>
    /// 打开面板回调
    /// </summary>
    /// <param name="panelId">面板Id</param>
    private void OnPanelOpen(garravex.PanelId panelId)
    {
        // Open events for other panels are ignored.
        if (panelId == garravex.PanelId.card_up_result)
        {
            mCardUpResultPanel.PanelBtn.gameObject.SetActive(true);
            // 结果界面已打开
            var animator = mCardUpResultPanel.GetComponent<Animator>();
            var len = Logic.GetAnimationLength(animator, "card_up_result");

            mEndTime = Time.time + len;
            // mEndTime is written before this flag, so the first OnUpdate that sees the flag also
            // sees the correct end time.
            mIsStarted = true;
        }
    }
}
