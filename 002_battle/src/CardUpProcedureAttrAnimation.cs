/*
 * Plays the result panel's attribute animation once, with the panel button hidden and its
 * listeners removed. When the clip's length has passed, it hands the same card data and result
 * panel to CardUpProcedureEnd.
 */
using UnityEngine;

/// <summary>
/// 卡牌强化过程：属性动画
/// </summary>
public class CardUpProcedureAttrAnimation : CardUpProcedure
{
    private CardUpInfo mCardUpInfo;
    private PanelCardUpResult mCardUpResultPanel;
    private float mEndTime;

    public CardUpProcedureAttrAnimation(PanelCardUp manager, CardUpInfo cardUpInfo, PanelCardUpResult cardUpResultPanel)
        : base(manager)
    {
        mCardUpInfo = cardUpInfo;
        mCardUpResultPanel = cardUpResultPanel;
    }

    protected override void OnStart()
    {
        mCardUpResultPanel.PanelBtn.onClick.RemoveAllListeners();
        mCardUpResultPanel.PanelBtn.gameObject.SetActive(false);

        // The end time comes from the clip length, read before Play. OnUpdate only compares
        // Time.time against it, and the panel button is disabled, so nothing can shorten this
        // step.
        mEndTime = Time.time + common.Logic.GetAnimationLength(mCardUpResultPanel.AttrAnimator, "card_up_attr");
        mCardUpResultPanel.AttrAnimator.Play("card_up_attr", 0, 0f);
    }

    protected override void OnUpdate()
    {
        if (Time.time >= mEndTime)
            mManager.SwitchProcedure(new CardUpProcedureEnd(mManager, mCardUpInfo, mCardUpResultPanel));
    }

    protected override void OnEnd()
    {

    }
}
