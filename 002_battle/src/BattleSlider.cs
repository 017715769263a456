/*
 * Drives a card's HP progress bar and action slider, and plays its hit, death and revive
 * animations at the current battle speed. Initialize must run first because it caches the
 * Animator; before that, the animation calls do nothing.
 */
using UnityEngine;

public class BattleSlider : MonoBehaviour
{
    //卡牌血条相关
    public ProgressBar HpProgress;

    //卡牌行动条相关
    public SliderBar ActionSlider;

    Animator mAnimatorCtrl;

    public void Initialize(int hp, int maxHp, int action)
    {
        mAnimatorCtrl = GetComponent<Animator>();
        // HP becomes a 0 to 1 fraction, or 0 when maxHp is not positive; for example, 30 of 120
        // gives 0.25.
        HpProgress.Initialize(maxHp > 0 ? (float)hp / maxHp : 0, Data.BattleDataMgr.Config.CardHpBarChangeSpeed, Data.BattleDataMgr.Config.CardHpBarChangeSpeed);
        // Action is treated as a 0 to 100 value; for example, 50 gives 0.5.
        ActionSlider.Initialize(action / 100f, Data.BattleDataMgr.Config.CardActionBarChangeSpeed, 0);
    }

    public void HpUpdate(int lastHp, int hp, int maxHp)
    {
        HpProgress.Value = maxHp > 0 ? (float)hp / maxHp : 0;
        // The shake plays only when HP drops, not on heals or unchanged values.
        if (hp < lastHp && null != mAnimatorCtrl)
        {
            // Speed is set before Play so the clip follows the battle speed multiplier.
            mAnimatorCtrl.speed = common.Logic.GetBattleSpeedMultiplier();
            mAnimatorCtrl.Play("card_hp_shake", 0, 0);
        }
    }

    public void ActionUpdate(int action)
    {
        ActionSlider.Value = action / 100f;
    }

    public void CardDie()
    {
        if (null != mAnimatorCtrl)
        {
            mAnimatorCtrl.speed = common.Logic.GetBattleSpeedMultiplier();
            mAnimatorCtrl.Play("card_die", 0, 0);
        }
    }

    public void CardRevive()
    {
        if (null != mAnimatorCtrl)
        {
            mAnimatorCtrl.speed = common.Logic.GetBattleSpeedMultiplier();
            mAnimatorCtrl.Play("card_revive", 0, 0);
        }
    }
}
