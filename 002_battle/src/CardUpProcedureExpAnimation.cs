using UnityEngine;

/// <summary>
/// 卡牌强化经验动画
/// </summary>
public class CardUpProcedureExpAnimation : CardUpProcedure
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
    /// 构造
    /// </summary>
    /// <param name="manager">管理对象</param>
    /// <param name="cardUpInfo">卡牌更新信息</param>
    /// <param name="cardUpResultPanel">结果面板</param>
    public CardUpProcedureExpAnimation(PanelCardUp manager, CardUpInfo cardUpInfo, PanelCardUpResult cardUpResultPanel)
        : base(manager)
    {
        mCardUpInfo = cardUpInfo;
        mCardUpResultPanel = cardUpResultPanel;
    }

    /// <summary>
    /// 流程开始
    /// </summary>
    protected override void OnStart()
    {
        // 点击按钮播放动画
        mCardUpResultPanel.PanelBtn.onClick.RemoveAllListeners();
        // Listeners are cleared first so a click does not also run a handler left on the panel
        // button by an earlier step.
        mCardUpResultPanel.PanelBtn.onClick.AddListener(OnPanelClick);
        // 经验动画播放
        mCardUpResultPanel.IsActive = true;
        SeManager.Play(Data.PlayerDataMgr.Config.SeResultCheck);
    }

    /// <summary>
    /// 流程帧更新
    /// </summary>
    protected override void OnUpdate()
    {
        // The panel can finish its experience animation on its own; either that or a click moves
        // on to the attribute animation.
        if (mCardUpResultPanel.IsStop)
            mManager.SwitchProcedure(new CardUpProcedureAttrAnimation(mManager, mCardUpInfo, mCardUpResultPanel));
    }

    /// <summary>
    /// 流程结束
    /// </summary>
    protected override void OnEnd()
    {
    }

    /// <summary>
    /// 面板点击回调
    /// </summary>
    private void OnPanelClick()
    {
        // Stopping the panel before switching makes a click jump the experience animation straight
        // to its final values.
        mCardUpResultPanel.Stop();
        mManager.SwitchProcedure(new CardUpProcedureAttrAnimation(mManager, mCardUpInfo, mCardUpResultPanel));
    }
}
