using UnityEngine;
using common;

/// <summary>
/// 卡牌强化动画
/// </summary>
public class CardUpProcedureUp : CardUpProcedure
{
    /// <summary>
    /// 材料数量
    /// </summary>
    private int mMaterialCount;

    /// <summary>
    /// 强化信息
    /// </summary>
    private CardUpInfo mPowerupInfo;

    /// <summary>
    /// 动画播放结束时间
    /// </summary>
    private float mEndTime;

    /// <summary>
    /// 构造
    /// </summary>
    /// <param name="manager">管理对象</param>
    /// <param name="materialCount">材料数量</param>
    public CardUpProcedureUp(PanelCardUp manager, int materialCount, CardUpInfo powerupInfo)
        : base(manager)
    {
        mMaterialCount = materialCount;
        mPowerupInfo = powerupInfo;
    }

    /// <summary>
    /// 流程开始
    /// </summary>
    protected override void OnStart()
    {
        // 播放动画
        var state = "card_up_" + mMaterialCount;
        // The clip name depends on the material count, for example "card_up_3" for three
        // materials, so each count from 1 to 5 needs its own animator state.
        mEndTime = Time.time + Logic.GetAnimationLength(mManager.CardUpAnimator, state);
        mManager.CardUpAnimator.Play(state, 0, 0.0f);
        // The listener is added on every start and is removed in OnEnd, so a skip from an earlier
        // run cannot fire a second time.
        mManager.SkipBtn.onClick.AddListener(OnSkipClick);
    }

    /// <summary>
    /// 流程帧更新
    /// </summary>
    protected override void OnUpdate()
    {
        // 直接播放动画 
        if (Time.time >= mEndTime)
        {
            // A skip click and the timer both lead here; whichever happens first ends this step.
            mManager.SwitchProcedure(new CardUpProcedureUpResult(mManager, mPowerupInfo));
        }
    }

    /// <summary>
    /// 流程结束
    /// </summary>
    protected override void OnEnd()
    {
        // This removes every listener on the shared skip button, not just OnSkipClick.
        mManager.SkipBtn.onClick.RemoveAllListeners();
    }

    /// <summary>
    /// 跳过按钮点击回调
    /// </summary>
    private void OnSkipClick()
    {
        mManager.SwitchProcedure(new CardUpProcedureUpResult(mManager, mPowerupInfo));
    }
}
