using UnityEngine;
using common;

/// <summary>
/// 卡牌强化进化结果
/// </summary>
public class CardUpProcedureEvolveResult : CardUpProcedure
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
    public CardUpProcedureEvolveResult(PanelCardUp manager, CardUpInfo cardUpInfo)
        : base(manager)
    {
        mCardUpInfo = cardUpInfo;
    }

    /// <summary>
    /// 流程开始
    /// </summary>
    protected override void OnStart()
    {
        RegisterGlobalEvent<garravex.PanelId>(GameEvent.PanelOpen, OnPanelOpen);

        // Restarts the end clip from its first frame on layer 0, so the state left by the previous
        // step does not carry over.
        mManager.CardUpAnimator.Play("card_up_end", 0, 0.0f);
        // Stays false until the result panel reports it has opened, so OnUpdate cannot switch on
        // an mEndTime that was never set.
        mIsStarted = false;
        // 打开进化结果面板
        mCardUpResultPanel = GameUI.Open(garravex.PanelId.card_up_result, true, mCardUpInfo) as PanelCardUpResult;
    }

    /// <summary>
    /// 流程帧更新
    /// </summary>
    protected override void OnUpdate()
    {
        // 直接播放动画
        if (mIsStarted && Time.time >= mEndTime)
            mManager.SwitchProcedure(new CardUpProcedureAttrAnimation(mManager, mCardUpInfo, mCardUpResultPanel));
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
        // The PanelOpen event fires for every panel, so only the result panel's opening starts the
        // timer.
        if (panelId == garravex.PanelId.card_up_result)
        {
            mCardUpResultPanel.PanelBtn.gameObject.SetActive(true);
            // 结果界面已打开
            var animator = mCardUpResultPanel.GetComponent<Animator>();
            var len = Logic.GetAnimationLength(animator, "card_up_result");

            // The timer starts only once the panel is open; for example, a 1.5 s clip opened at
            // time 10 lets the switch happen from time 11.5.
            mEndTime = Time.time + len;
            mIsStarted = true;
        }
    }
}
