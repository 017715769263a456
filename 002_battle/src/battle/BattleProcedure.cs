/*
 * Battle phases as procedures that the battle switches between. The base class sends start and end
 * events, and on end it removes gem drag, card click and gem click handlers, so each phase must
 * install its own handlers in OnBegin. Init-complete runs actions unless paused by an NPC intro
 * dialog; auto asks the server to fight and plays queued actions; end marks the battle over and
 * moves on at the next update; interrupt does nothing; leisure lets living cards open details and
 * plays queued actions.
 */
using pb;
using pb.battle;
using UnityEngine;

namespace battle
{
  public abstract class BattleProcedure : Procedure
  {
    protected Battle mBattle;

    public BattleProcedure(Battle battle)
    {
      Debugger.Log("当前Battle过程：" + this.GetType());
      mBattle = battle;
    }

    protected override void OnStart()
    {
      GlobalEvent.Dispatch(GameEvent.BattleProcedureStart, this.GetType());
      OnBegin();
    }

    protected override void OnEnd()
    {
      GlobalEvent.Dispatch(GameEvent.BattleProcedureEnd, this.GetType());
      // Stop runs before the subclass OnStop, so OnStop sees input already detached.
      Stop();
      OnStop();
    }

    private void Stop()
    {
      this.mBattle.BattleUI.GemDragger.DragCallback = null;
      this.mBattle.BattleUI.GemDragger.enabled = false;
      for (int i = 0; i < this.mBattle.UnitList.Count; i++)
      {
        Unit unit = this.mBattle.UnitList[i];
        unit.Card.ClickCall = null;
      }
      GemSlot[,] gemArray = this.mBattle.BattleUI.GemArray;
      // Every cell of the size by size gem grid is cleared; empty cells are skipped.
      for (int j = 0, size = this.mBattle.BattleUI.GemMatrixSize; j < size; j++)
      {
        for (int k = 0; k < size; k++)
        {
          if (null != gemArray[k, j])
          {
            gemArray[k, j].ClickCall = null;
          }
        }
      }
    }

    protected abstract void OnBegin();
    protected abstract void OnStop();
  }

  /// <summary>
  /// 战斗初始化完毕的过程,如果处于暂停，则停止驱动。
  /// </summary>
  public class BattleProcedureArenaInitCompleted : BattleProcedure
  {
    public BattleProcedureArenaInitCompleted(Battle battle)
      : base(battle)
    {
    }

    protected override void OnBegin()
    {
      this.RegisterGlobalEvent<garravex.PanelId>(GameEvent.PanelClose, OnPanelClose);
      if (Data.BattleDataMgr.Data.BattleType == commdef.BATTLE_TYPE.PVE_ARENA_NPC)
      {
        garravex.ArenaNpc npc = DbcManager.GetArenaNpc(Data.BattleDataMgr.Data.BattleId);
        // A dialog id of 0 means there is no intro dialog, and the battle starts right away.
        if (npc.dialog != null && npc.dialog.battle_enter_dialog_id != 0)
        {
          // The pause keeps OnUpdate from running actions until the npc_dialog panel closes and
          // OnPanelClose lifts it.
          Data.BattleDataMgr.IsProcedurePause = true;
          GameUI.Open(garravex.PanelId.npc_dialog, npc.dialog.battle_enter_dialog_id);
        }
      }
    }

    protected override void OnStop()
    {
    }

    protected override void OnUpdate()
    {
      if (!Data.BattleDataMgr.IsProcedurePause)
      {
        this.mBattle.ExecuteNextBattleAction();
      }
    }

    void OnPanelClose(garravex.PanelId panelId)
    {
      if (panelId == garravex.PanelId.npc_dialog)
      {
        Data.BattleDataMgr.IsProcedurePause = false;
      }
    }
  }

  /// <summary>
  /// 自动战斗过程
  /// </summary>
  public class BattleProcedureAutoBattle : BattleProcedure
  {
    public BattleProcedureAutoBattle(Battle battle)
      : base(battle)
    {
    }
    protected override void OnBegin()
    {
      C_AUTO req = new C_AUTO();
      req.stage_index = Data.BattleDataMgr.CurrentStageIndex;
      // 0 means no focus target, and then the field is left unset in the request.
      if (Data.BattleDataMgr.FocusTargetId != 0)
      {
        req.focus_target = Data.BattleDataMgr.FocusTargetId;
      }
      Session.SendMessage(OPCODE.BATTLE_C_AUTO, req);
    }

    protected override void OnStop()
    {
    }

    protected override void OnUpdate()
    {
      // Actions that arrive after the request are played here as they are queued.
      if (Data.BattleDataMgr.BattleActionList.Count > 0)
      {
        this.mBattle.ExecuteNextBattleAction();
      }
    }
  }


  /// <summary>
  /// 战斗结束过程
  /// </summary>
  public class BattleProcedureBattleEnd : BattleProcedure
  {
    private BattleEnd mBattleEnd = null;

    public BattleProcedureBattleEnd(Battle battle, BattleEnd battleEnd)
      : base(battle)
    {
      mBattleEnd = battleEnd;
    }

    protected override void OnBegin()
    {
      Data.BattleDataMgr.IsBattleEnd = true;
      Data.BattleDataMgr.FocusTargetId = 0; //立刻清除标记
    }

    protected override void OnStop()
    {
    }

    protected override void OnUpdate()
    {
      // The switch happens on the first update, so this phase lasts a single update.
      if (mBattleEnd.CanRevive)
      {
        mBattle.SwitchProcedure(new BattleProcedureWaitRevive(mBattle, mBattleEnd.ReviveCost));
      }
      else
      {
        mBattle.SwitchProcedure(new BattleProcedureWaitBattleEnd(mBattle));
      }
    }
  }

  /// <summary>
  /// 战斗中断过程
  /// </summary>
  public class BattleProcedureBattleInterrupt : BattleProcedure
  {
    public BattleProcedureBattleInterrupt(Battle battle)
      : base(battle)
    {
    }
    protected override void OnBegin()
    {
    }

    protected override void OnStop()
    {
    }

    protected override void OnUpdate()
    {
    }
  }

  /// <summary>
  /// 战斗空闲过程
  /// </summary>
  public class BattleProcedureBattleLeisure : BattleProcedure
  {
    public BattleProcedureBattleLeisure(Battle battle)
      : base(battle)
    {
    }
    protected override void OnBegin()
    {
      for (int i = 0; i < mBattle.UnitList.Count; i++)
      {
        Unit unit = mBattle.UnitList[i];
        // Only living units get a click handler; dead ones keep the null set when the previous
        // phase stopped.
        if (!unit.IsDead)
        {
          unit.Card.ClickCall = OnCardSlotClick;
        }
      }
    }

    protected override void OnStop()
    {
    }

    protected override void OnUpdate()
    {
      if (Data.BattleDataMgr.BattleActionList.Count > 0)
      {
        this.mBattle.ExecuteNextBattleAction();
      }
    }

    private void OnCardSlotClick(Unit unit)
    {
      // Clicks are ignored while auto fight is on.
      if (!Data.BattleDataMgr.IsAutoFight)
      {
        GameUI.Open(garravex.PanelId.battle_card_detail, unit);
      }
    }
  }
}
