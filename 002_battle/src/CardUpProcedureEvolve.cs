/*
 * Plays the evolve animation named after the material count; for example, three materials play
 * "card_up_3". It moves to CardUpProcedureEvolveResult when the clip ends or when the skip button
 * is clicked. The skip listener is added in OnStart and cleared in OnEnd, so it cannot fire during
 * later steps.
 */
using UnityEngine;

/// <summary>
/// 卡牌强化过程：进化
/// </summary>
public class CardUpProcedureEvolve : CardUpProcedure
{
    private int mMaterialCount;
    private CardUpInfo mCardUpInfo;
    private float mEndTime;

    public CardUpProcedureEvolve(PanelCardUp manager, int materialCount, CardUpInfo cardUpInfo)
        : base(manager)
    {
        mMaterialCount = materialCount;
        mCardUpInfo = cardUpInfo;
    }

    protected override void OnStart()
    {
        string animationName = "card_up_" + mMaterialCount;
        mEndTime = Time.time + common.Logic.GetAnimationLength(mManager.CardUpAnimator, animationName);
        mManager.CardUpAnimator.Play(animationName, 0, 0f);
        mManager.SkipBtn.onClick.AddListener(OnSkipClick);
    }

    protected override void OnUpdate()
    {
        if (Time.time >= mEndTime)
            mManager.SwitchProcedure(new CardUpProcedureEvolveResult(mManager, mCardUpInfo));
    }

    protected override void OnEnd()
    {
        mManager.SkipBtn.onClick.RemoveAllListeners();
    }

    private void OnSkipClick()
    {
        mManager.SwitchProcedure(new CardUpProcedureEvolveResult(mManager, mCardUpInfo));
    }
}
