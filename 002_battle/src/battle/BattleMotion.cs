/*
 * Short per-unit battle animations for being hit, dying and reviving. Motion holds a completion
 * flag: Start clears it and calls OnStart, and FrameProcess runs OnFrame every frame only until
 * End sets it. The die and revive motions build a battle effect and end on the frame that effect
 * completes; the hit motion ends once its animation length, scaled by battle speed, has passed.
 * The die motion passes any pending loot to its owner once, at the end.
 */
using UnityEngine;

namespace battle
{
  public abstract class Motion
  {
    protected Unit mOwner;
    protected bool mIsCompleted = false;

    public Motion(Unit owner)
    {
      this.mOwner = owner;
    }

    public Unit Owner
    {
      get { return mOwner; }
    }

    public bool IsCompleted
    {
      get { return mIsCompleted; }
    }

    /// <summary>
    /// Clearing the flag lets the same instance be started again after it has ended.
    /// </summary>
    public void Start()
    {
      mIsCompleted = false;
      OnStart();
    }

    /// <summary>
    /// The flag is set before OnEnd, so once End runs, even from inside OnFrame, later FrameProcess
    /// calls do nothing.
    /// </summary>
    public void End()
    {
      mIsCompleted = true;
      OnEnd();
    }

    public void FrameProcess()
    {
      if (mIsCompleted)
      {
        return;
      }
      OnFrame();
    }

    protected abstract void OnStart();
    protected abstract void OnEnd();
    protected abstract void OnFrame();
  }

  /// <summary>
  /// 死亡动作
  /// 如果有掉落，需要设置KilledLoot，并且在动作结束时通知Unit死亡
  /// </summary>
  public class MotionDie : Motion
  {
    // 死亡后的掉落
    private KilledLoot mKilledLoot;
    private BattleEffect mDeadEffect;

    public MotionDie(Unit owner)
      : base(owner)
    {
    }

    /// <summary>
    /// Write-only; it must be set before the death effect completes for the owner to receive the
    /// loot.
    /// </summary>
    public KilledLoot KilledLoot
    {
      set { mKilledLoot = value; }
    }

    protected override void OnStart()
    {
      Debugger.LogFormat("========Start死亡，Unit Id：{0}，TickCount：" + System.Environment.TickCount, this.mOwner.UnitData.UnitId);
      mOwner.Card.Die();
      mDeadEffect = common.Logic.BuildBattleNormalEffect(Data.BattleDataMgr.Config.EffectCardDie, mOwner.Card.DeadNReviveEffectLayer, mOwner.Card.DeadNReviveEffectLayer.position);
      SeManager.Play(mOwner.CardConfig.SeCardDie);
    }

    protected override void OnEnd()
    {
      Debugger.LogFormat("========End死亡，Unit Id：{0}，TickCount：" + System.Environment.TickCount, this.mOwner.UnitData.UnitId);
      this.mDeadEffect = null;
      if (mKilledLoot != null)
      {
        // The field is cleared before Killed so the same loot cannot be handed over twice if End
        // runs again.
        KilledLoot killedLoot = mKilledLoot;
        mKilledLoot = null;
        this.mOwner.Killed(killedLoot);
      }
    }

    protected override void OnFrame()
    {
      // The motion ends only through its effect: the effect is stepped here and End is called on
      // the frame it reports completion.
      if (mDeadEffect != null)
      {
        mDeadEffect.FrameProcess();
        if (mDeadEffect.IsCompleted)
        {
          End();
        }
      }
    }
  }

  public class MotionHitted : Motion
  {
    private float mEndTime;

    public MotionHitted(Unit owner)
      : base(owner)
    {

    }

    protected override void OnStart()
    {
      // The end time divides the clip length by this speed, e.g. a 1.2 second clip at speed 2 ends
      // after 0.6 seconds.
      mOwner.Card.AnimatorCtrl.speed = common.Logic.GetBattleSpeedMultiplier();
      if (mOwner.IsAlly)
      {
        mEndTime = Time.time + common.Logic.GetAnimationLength(mOwner.Card.AnimatorCtrl, "card_ally_hitted") / mOwner.Card.AnimatorCtrl.speed;
        mOwner.Card.AnimatorCtrl.Play("card_ally_hitted", 0, 0);
      }
      else
      {
        mEndTime = Time.time + common.Logic.GetAnimationLength(mOwner.Card.AnimatorCtrl, "card_enemy_hitted") / mOwner.Card.AnimatorCtrl.speed;
        mOwner.Card.AnimatorCtrl.Play("card_enemy_hitted", 0, 0);
      }
    }

    protected override void OnEnd()
    {
    }

    protected override void OnFrame()
    {
      if (Time.time >= mEndTime)
      {
        End();
      }
    }
  }

  public class MotionRevive : Motion
  {
    BattleEffect mReviveEffect;
    public MotionRevive(Unit owner)
      : base(owner)
    {

    }

    protected override void OnStart()
    {
      Debugger.LogFormat("========Start复活，Unit Id：{0}，TickCount：" + System.Environment.TickCount, this.mOwner.UnitData.UnitId);
      this.mOwner.Card.Revive();
      this.mReviveEffect = common.Logic.BuildBattleNormalEffect(Data.BattleDataMgr.Config.EffectCardRevive, mOwner.Card.DeadNReviveEffectLayer, mOwner.Card.DeadNReviveEffectLayer.position);
      SeManager.Play(Data.BattleDataMgr.Config.SeCardRevive);
    }

    protected override void OnEnd()
    {
      Debugger.LogFormat("========End复活，Unit Id：{0}，TickCount：" + System.Environment.TickCount, this.mOwner.UnitData.UnitId);
      // Dropping the effect stops OnFrame from stepping it further.
      this.mReviveEffect = null;
    }

    protected override void OnFrame()
    {
      if (this.mReviveEffect != null)
      {
        mReviveEffect.FrameProcess();
        if (mReviveEffect.IsCompleted)
        {
          End();
        }
      }
    }
  }

}
