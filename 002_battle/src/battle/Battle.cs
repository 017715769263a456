/*
 * Runs one battle by replaying the queued battle actions in Data.BattleDataMgr.BattleActionList.
 * Each FrameProcess tick updates the units first. It then updates the current BattleProcedure, or
 * takes the next action when no procedure is active, and finally updates effects, mana flights and
 * the focus-target handler. ExecuteBattleAction turns each action type into a procedure through
 * SwitchProcedure. SwitchProcedure ends the old procedure and starts the new one, and starts an
 * interrupt procedure instead while an interrupt is pending. FlutterProcess applies a
 * FlutterData's result lists to the matching units in a fixed order. Pause and Resume freeze Unity
 * time and add the battle seconds elapsed so far to the running total.
 */
using System;
using System.Collections.Generic;
using Debugger = UnityEngine.Debugger;

namespace battle
{
    public class Battle
    {
        /// <summary>
        /// Gets a back-reference to this battle in the constructor. MatrixVerify reads its GemArray
        /// and GemMatrixSize.
        /// </summary>
        private BattleUI mBattleUI;

        /// <summary>
        /// Chosen once in the constructor from the battle type and started there. It is ticked last
        /// in every unpaused frame.
        /// </summary>
        private FocusTargetHandler mFocusTargetHandler;
        /// <summary>
        /// Allies and enemies share one list, and every lookup is a linear scan by UnitData.UnitId.
        /// List order decides which unit ticks first and which enemy GetWorldBossUnit returns.
        /// </summary>
        private List<Unit> mUnitList = new List<Unit>();
        /// <summary>
        /// While set, FrameProcess returns at once, so units, procedures, effects and mana flights
        /// all stop advancing.
        /// </summary>
        private bool mIsPaused;
        private EffectManager mEffectManager = new EffectManager();
        /// <summary>
        /// GemProcess entries are ticked every frame and dropped as soon as they report
        /// IsCompleted. Other code adds to it through ManaFlightList.
        /// </summary>
        private List<GemProcess> mManaFlightList = new List<GemProcess>();

        /// <summary>
        /// Shared loop counter for both loops in FrameProcess, held as a field rather than a local.
        /// </summary>
        private int mIndex;
        /// <summary>
        /// Null means idle. The next unpaused FrameProcess then dequeues and runs the next battle
        /// action.
        /// </summary>
        private BattleProcedure mCurrentProcedure;
        /// <summary>
        /// Reset to true at TurnStart. A stun or sleep debuff, a gem exchange, a gem match or a
        /// spell cast sets it to false. If it is still true at TurnEnd, an error is logged.
        /// </summary>
        private bool mEndTurnDirectly = true;

        /// <summary>
        /// Returns the live list, not a copy, so changes made by callers change the battle's units.
        /// </summary>
        public List<Unit> UnitList
        {
            get { return mUnitList; }
        }

        public BattleUI BattleUI
        {
            get { return mBattleUI; }
        }

        public EffectManager EffectManager
        {
            get { return mEffectManager; }
        }

        /// <summary>
        /// Live list; anything added here is ticked and removed by FrameProcess.
        /// </summary>
        public List<GemProcess> ManaFlightList
        {
            get { return mManaFlightList; }
        }

        public BattleProcedure CurrentProcedure
        {
            get { return mCurrentProcedure; }
        }

        /// <summary>
        /// A PVE_DUNGEON battle looks up its dungeon by BattleId: D_DEATH dungeons get
        /// DeathFocusTargetHandler and other dungeon types get DungeonFocusTargetHandler. Every
        /// other battle type gets NormalFocusTargetHandler. Data.BattleDataMgr.Data must be filled
        /// before construction.
        /// </summary>
        public Battle(BattleUI battleUI)
        {
            mBattleUI = battleUI;
            // The UI back-reference is set before the focus handler is built and started.
            mBattleUI.Battle = this;
            switch (Data.BattleDataMgr.Data.BattleType)
            {
                case commdef.BATTLE_TYPE.PVE_DUNGEON:
                    {
                        var dungenBattle = DbcManager.GetDungeonBattle(Data.BattleDataMgr.Data.BattleId);
                        if (dungenBattle.dungeon_type == commdef.DUNGEON_TYPE.D_DEATH)
                        {
                            mFocusTargetHandler = new DeathFocusTargetHandler(this);
                        }
                        else
                        {
                            mFocusTargetHandler = new DungeonFocusTargetHandler(this);
                        }
                        break;
                    }
                default:
                    mFocusTargetHandler = new NormalFocusTargetHandler(this);
                    break;
            }
            mFocusTargetHandler.Start();
        }

        /// <summary>
        /// Ends the current procedure. Because SwitchProcedure starts an interrupt procedure while
        /// InterruptType is not NONE, the battle is left with no procedure only when no interrupt
        /// is pending.
        /// </summary>
        public void Uninit()
        {
            SwitchProcedure(null);
        }

        /// <summary>
        /// Order per frame: units, then the procedure or the next action, then effects, then mana
        /// flights, then the focus handler. At most one action is dequeued per frame. Actions that
        /// set no procedure (MatrixVerify, Flutter) therefore take one frame each.
        /// </summary>
        public void FrameProcess()
        {
            if (mIsPaused)
            {
                return;
            }

            for (mIndex = 0; mIndex < mUnitList.Count; mIndex++)
            {
                mUnitList[mIndex].FrameProcess();
            }

            // While a procedure is active, this method takes nothing from the action queue.
            if (null != mCurrentProcedure)
            {
                mCurrentProcedure.Update();
            }
            else
            {
                ExecuteNextBattleAction();
            }

            mEffectManager.FrameProcess();

            // After RemoveAt the counter steps back so the item that shifted down is not skipped.
            // Example: with [A,B,C], A completes at index 0 and is removed, the counter goes to -1
            // and then to 0, and B is processed next.
            for (mIndex = 0; mIndex < mManaFlightList.Count; mIndex++)
            {
                mManaFlightList[mIndex].FrameProcess();
                if (mManaFlightList[mIndex].IsCompleted)
                {
                    mManaFlightList.RemoveAt(mIndex);
                    mIndex--;
                }
            }

            mFocusTargetHandler.FrameProcess();
        }

        /// <summary>
        /// Repeated calls do nothing. Setting timeScale to 0 freezes Unity's scaled time. The
        /// seconds since BattleStartTime, cast to int, are added to BattleSeconds.
        /// </summary>
        public void Pause()
        {
            if (mIsPaused)
            {
                return;
            }
            mIsPaused = true;
            UnityEngine.Time.timeScale = 0;

            Data.BattleDataMgr.BattleSeconds += (int)(Data.PlayerDataMgr.GetUtcNow() - Data.BattleDataMgr.BattleStartTime);
        }

        /// <summary>
        /// Restarts BattleStartTime at the current time, so the paused span is never counted.
        /// Example: play from 100 to 112, pause, resume at 130: BattleSeconds has grown by 12 and
        /// the start is now 130.
        /// </summary>
        public void Resume()
        {
            if (!mIsPaused)
            {
                return;
            }
            mIsPaused = false;
            UnityEngine.Time.timeScale = 1;

            Data.BattleDataMgr.BattleStartTime = Data.PlayerDataMgr.GetUtcNow();
        }

        /// <summary>
        /// Builds a new list on each call, keeping the order of UnitList.
        /// </summary>
        public List<Unit> GetAllyUnit()
        {
            List<Unit> allyList = new List<Unit>();
            for (int i = 0; i < mUnitList.Count; i++)
            {
                var unit = mUnitList[i];

                if (unit.IsAlly)
                {
                    allyList.Add(unit);
                }
            }
            return allyList;
        }

        /// <summary>
        /// Same scan as GetAllyUnit, with the test inverted; returns a fresh list of every non-ally
        /// unit.
        /// </summary>
        public List<Unit> GetEnemyUnit()
        {
            List<Unit> allyList = new List<Unit>();
            for (int i = 0; i < mUnitList.Count; i++)
            {
                var unit = mUnitList[i];

                if (!unit.IsAlly)
                {
                    allyList.Add(unit);
                }
            }
            return allyList;
        }

        public void AddUnit(Unit unit)
        {
            mUnitList.Add(unit);
        }

        /// <summary>
        /// Returns the first unit whose UnitId matches. Otherwise it logs a warning and returns
        /// null. FlutterProcess skips null results, but TurnStart and DoAnything use the result
        /// directly, so the unit must exist there.
        /// </summary>
        public Unit GetUnit(int id)
        {
            for (int i = 0; i < mUnitList.Count; i++)
            {
                var unit = mUnitList[i];
                if (id == unit.UnitData.UnitId)
                {
                    return unit;
                }
            }

            Debugger.LogWarning("未找到对应的卡牌，Unit id：" + id);
            return null;
        }

        /// <summary>
        /// Returns the first non-ally in list order. It logs an error and returns null when there
        /// are no enemies.
        /// </summary>
        public Unit GetWorldBossUnit()
        {
            for (int i = 0; i < mUnitList.Count; i++)
            {
                var unit = mUnitList[i];
                if (!unit.IsAlly)
                {
                    return unit;
                }
            }

            Debugger.LogError("未找到WorldBoss");
            return null;
        }

        /// <summary>
        /// Scans the whole list, so with duplicate ids the last match wins. Returns false when
        /// either id is not found. Example: two allies give true, and an ally with an enemy gives
        /// false.
        /// </summary>
        public bool IsSameCamp(int id1, int id2)
        {
            Unit unit1 = null;
            Unit unit2 = null;
            for (int i = 0; i < mUnitList.Count; i++)
            {
                var unit = mUnitList[i];
                if (id1 == unit.UnitData.UnitId)
                {
                    unit1 = unit;
                }
                if (id2 == unit.UnitData.UnitId)
                {
                    unit2 = unit;
                }
            }
            if (null == unit1 || null == unit2)
            {
                return false;
            }
            return (unit1.IsAlly && unit2.IsAlly)
                || (!unit1.IsAlly && !unit2.IsAlly);
        }

        /// <summary>
        /// Logs the action, then dispatches on its type. Most cases replace the current procedure.
        /// MatrixVerify, Flutter and unknown types keep whatever the preceding
        /// SwitchProcedure(null) left in place.
        /// </summary>
        private void ExecuteBattleAction(BattleAction battleAction)
        {
            Debugger.LogFormat("即将执行第[{0}]条，当前回合UnitId：{1}，BattleActionType：{2}",
                battleAction.Number,
                Data.BattleDataMgr.CurrentTurnUnitId,
                battleAction.ActionType);
            switch (battleAction.ActionType)
            {
                case BattleActionType.StageStart:
                    {
                        // ActionData is cast with as, so a payload of another type becomes null
                        // and the next line would fail. The payload must be a StageStart.
                        var stageStart = battleAction.ActionData as StageStart;
                        // The stage index is stored before the procedure is created, so the
                        // procedure's Start already sees the new index.
                        Data.BattleDataMgr.CurrentStageIndex = stageStart.StageIndex;
                        SwitchProcedure(new BattleProcedureStagePreStart(this, stageStart));
                    }
                    break;
                case BattleActionType.StageEnd:
                    {
                        var stageEnd = battleAction.ActionData as StageEnd;
                        SwitchProcedure(new BattleProcedureStageEnd(this, stageEnd));
                    }
                    break;
                case BattleActionType.TurnStart:
                    {
                        mEndTurnDirectly = true;
                        // TurnStart's payload is the boxed unit id. A stun or sleep debuff on that
                        // unit clears mEndTurnDirectly, so a turn that ends with no action does
                        // not log an error.
                        var unitId = (int)battleAction.ActionData;
                        var unit = GetUnit(unitId);
                        for (int i = 0; i < unit.BuffList.Count; i++)
                        {
                            var buffType = unit.BuffList[i].Type;
                            if (commdef.BUFF_TYPE.DEBUFF_STUN == buffType
                                || commdef.BUFF_TYPE.DEBUFF_SLEEP == buffType)
                            {
                                mEndTurnDirectly = false;
                                break;
                            }
                        }

                        // The current turn unit is set before switching, so
                        // BattleProcedurePreTurnStart and the log lines that follow read the new
                        // id.
                        Data.BattleDataMgr.CurrentTurnUnitId = unitId;
                        SwitchProcedure(new BattleProcedurePreTurnStart(this));
                    }
                    break;
                case BattleActionType.TurnEnd:
                    {
                        if (mEndTurnDirectly)
                        {
                            // Only logs. The turn still ends through BattleProcedureTurnEnd.
                            Debugger.LogErrorFormat("BattleAction出现直接结束回合的情况(没有释放技能、无停止回合的debuff、无消除魂石)。TurnEnd Number={0}，UnitId={1}",
                                battleAction.Number,
                                Data.BattleDataMgr.CurrentTurnUnitId);
                        }
                        SwitchProcedure(new BattleProcedureTurnEnd(this));
                    }
                    break;
                case BattleActionType.BattleEnd:
                    {
                        var battleEnd = battleAction.ActionData as BattleEnd;
                        SwitchProcedure(new BattleProcedureBattleEnd(this, battleEnd));
                    }
                    break;
                case BattleActionType.MatrixVerify:
                    {
                        // Checks the UI gem grid against the expected mana list in row-major
                        // order, with index = j + i * size. Example: with a size of 7, cell [2,3]
                        // is compared with index 17.
                        var manaList = battleAction.ActionData as List<commdef.MANA>;
                        var gemArray = mBattleUI.GemArray;
                        var matrixSize = mBattleUI.GemMatrixSize;
                        // Starts as null; in C#, += on a null string yields just the appended
                        // text, so errStr is non-empty only after a mismatch.
                        string errStr = null;
                        for (int i = 0; i < matrixSize; i++)
                        {
                            for (int j = 0; j < matrixSize; j++)
                            {
                                var index = j + i * matrixSize;
                                // An index past the list is logged and skipped and does not count
                                // as a mismatch.
                                if (index >= manaList.Count)
                                {
                                    Debugger.LogErrorFormat("索引超限，索引：{0}，数量：{1}，第[{2}]条，当前回合UnitId：{3}",
                                        index, manaList.Count,
                                        battleAction.Number,
                                        Data.BattleDataMgr.CurrentTurnUnitId);
                                    continue;
                                }
                                // An empty cell passes only when the expected value is FIRE; any
                                // other value adds its index.
                                if (null == gemArray[i, j])
                                {
                                    if (commdef.MANA.FIRE != manaList[index])
                                    {
                                        errStr += string.Format("[{0}].", index);
                                    }
                                }
                                else if (gemArray[i, j].ManaType != manaList[index])
                                {
                                    errStr += string.Format("[{0}].", index);
                                }
                            }
                        }
                        // All mismatches are reported in one log line, for example "[17].[20].".
                        // No procedure change happens here.
                        if (!string.IsNullOrEmpty(errStr))
                        {
                            Debugger.LogErrorFormat("矩阵校验失败，位置：{0}，第[{1}]条，当前回合UnitId：{2}",
                                errStr, battleAction.Number,
                                Data.BattleDataMgr.CurrentTurnUnitId);
                        }
                    }
                    break;
                case BattleActionType.MatrixReset:
                    {
                        var manaList = battleAction.ActionData as List<commdef.MANA>;
                        SwitchProcedure(new BattleProcedureResetGem(this, manaList));
                    }
                    break;
                case BattleActionType.GemFill:
                    {
                        var manaList = battleAction.ActionData as List<commdef.MANA>;
                        SwitchProcedure(new BattleProcedureFillGem(this, manaList));
                    }
                    break;
                case BattleActionType.GemExchange:
                    {
                        // An exchange counts as acting this turn, and so does a match or a spell
                        // cast.
                        mEndTurnDirectly = false;
                        var exchangeGem = battleAction.ActionData as ExchangeGem;
                        SwitchProcedure(new BattleProcedureExchangeGemPrepare(this, exchangeGem.Src, exchangeGem.Dst));
                    }
                    break;
                case BattleActionType.GemMatch:
                    {
                        mEndTurnDirectly = false;
                        var matchGemList = battleAction.ActionData as List<MatchGem>;
                        SwitchProcedure(new BattleProcedureMatchGem(this, matchGemList));
                    }
                    break;
                case BattleActionType.RunePrefixMatrix:
                    {
                        var matrixEffectList = battleAction.ActionData as List<MatrixEffect>;
                        SwitchProcedure(new BattleProcedureRunePrefixMatrix(this, matrixEffectList));
                    }
                    break;
                case BattleActionType.SpellCast:
                    {
                        mEndTurnDirectly = false;
                        var spellCast = battleAction.ActionData as SpellCast;
                        SwitchProcedure(new BattleProcedurePreCastSpell(this, spellCast));
                    }
                    break;
                case BattleActionType.DoAnything:
                    {
                        // Chooses BattleWait for an ally's turn and BattleLeisure for an enemy's.
                        // The queue check below only logs and never changes which procedure
                        // starts.
                        var unit = GetUnit(Data.BattleDataMgr.CurrentTurnUnitId);
                        var actionList = Data.BattleDataMgr.BattleActionList;
                        if (unit.IsAlly)
                        {
                            // Logs when the queue is not empty, its head is not StageEnd and its
                            // tail is not BattleEnd. Example: [GemFill, TurnEnd] logs; [StageEnd,
                            // …] or [GemFill, BattleEnd] does not.
                            if (actionList.Count > 0
                                && actionList[0].ActionType != BattleActionType.StageEnd
                                && actionList[actionList.Count - 1].ActionType != BattleActionType.BattleEnd)
                            {
                                string actionListStr = null;
                                for (int i = 0; i < actionList.Count; ++i)
                                {
                                    // At most the first 20 queued actions are listed, to keep the
                                    // log line bounded.
                                    if (i >= 20)
                                    {
                                        break;
                                    }
                                    var action = actionList[i];
                                    actionListStr += string.Format("第[{0}]条，BattleActionType：{1}；", action.Number, action.ActionType);
                                }
                                Debugger.LogErrorFormat("等待己方操作时，BattleAction列表不为空，第[{0}]条，当前回合UnitId：{1}，BattleAction列表：{2}",
                                    battleAction.Number,
                                    Data.BattleDataMgr.CurrentTurnUnitId,
                                    actionListStr);
                            }

                            SwitchProcedure(new BattleProcedureBattleWait(this));
                        }
                        else
                        {
                            // Same check and log as in the ally branch, with a different message.
                            if (actionList.Count > 0
                                && actionList[0].ActionType != BattleActionType.StageEnd
                                && actionList[actionList.Count - 1].ActionType != BattleActionType.BattleEnd)
                            {
                                string actionListStr = null;
                                for (int i = 0; i < actionList.Count; ++i)
                                {
                                    if (i >= 20)
                                    {
                                        break;
                                    }
                                    var action = actionList[i];
                                    actionListStr += string.Format("第[{0}]条，BattleActionType：{1}；", action.Number, action.ActionType);
                                }
                                Debugger.LogErrorFormat("等待敌方操作时，BattleAction列表不为空，第[{0}]条，当前回合UnitId：{1}，BattleAction列表：{2}",
                                    battleAction.Number,
                                    Data.BattleDataMgr.CurrentTurnUnitId,
                                    actionListStr);
                            }

                            SwitchProcedure(new BattleProcedureBattleLeisure(this));
                        }
                    }
                    break;
                case BattleActionType.SpellTargetSelect:
                    {
                        // Same queue diagnostic as DoAnything. The payload is a boxed skill id,
                        // passed with true to BattleProcedureSelectTarget.
                        var actionList = Data.BattleDataMgr.BattleActionList;
                        if (actionList.Count > 0
                            && actionList[0].ActionType != BattleActionType.StageEnd
                            && actionList[actionList.Count - 1].ActionType != BattleActionType.BattleEnd)
                        {
                            string actionListStr = null;
                            for (int i = 0; i < actionList.Count; ++i)
                            {
                                if (i >= 20)
                                {
                                    break;
                                }
                                var action = actionList[i];
                                actionListStr += string.Format("第[{0}]条，BattleActionType：{1}；", action.Number, action.ActionType);
                            }
                            Debugger.LogErrorFormat("选择技能目标时，BattleAction列表不为空，第[{0}]条，当前回合UnitId：{1}，BattleAction列表：{2}",
                                battleAction.Number,
                                Data.BattleDataMgr.CurrentTurnUnitId,
                                actionListStr);
                        }

                        var skillId = (int)battleAction.ActionData;
                        SwitchProcedure(new BattleProcedureSelectTarget(this, true, skillId));
                    }
                    break;
                case BattleActionType.Flutter:
                    {
                        // Flutter results are applied at once, without a procedure, and with
                        // casterId 0 and no trigger stack list.
                        var flutterData = battleAction.ActionData as FlutterData;
                        FlutterProcess(flutterData);
                    }
                    break;
                case BattleActionType.SoulRelease:
                    {
                        var matchPluses = battleAction.ActionData as List<int>;
                        SwitchProcedure(new BattleProcedureSoulRelease(this, matchPluses));
                    }
                    break;
                // Unhandled types are only logged, and the queue moves on next frame.
                default:
                    Debugger.LogError("ActionData未处理某一项数据，当前回合UnitId: " + Data.BattleDataMgr.CurrentTurnUnitId);
                    break;
            }
        }

        /// <summary>
        /// A null flutter is ignored, and each null list is skipped. Categories run in a fixed
        /// order: attribute updates, dot, hot, bomb, triggers, damage, reflect, heal, heal
        /// prevention, leech, buff mounting, resists, step gain and loss, mana gain and loss, extra
        /// turns, endure, rune prefixes. Ids not found are skipped after GetUnit's warning.
        /// </summary>
        public void FlutterProcess(FlutterData flutter, int casterId = 0, List<SpellCast.TriggerStack> triggerStackList = null)
        {
            if (null == flutter)
            {
                return;
            }

            if (null != flutter.UpdateList)
            {
                for (int i = 0; i < flutter.UpdateList.Count; i++)
                {
                    var unit = GetUnit(flutter.UpdateList[i].UnitId);
                    if (null == unit)
                    {
                        continue;
                    }
                    unit.AttrUpdate(flutter.UpdateList[i]);
                }
            }

            if (null != flutter.DotList)
            {
                for (int i = 0; i < flutter.DotList.Count; i++)
                {
                    var unit = GetUnit(flutter.DotList[i].UnitId);
                    if (null == unit)
                    {
                        continue;
                    }
                    unit.Dot(flutter.DotList[i].Damage);
                    // Endure is applied to the same unit right after its dot damage, only when the
                    // entry is flagged; bombs work the same way.
                    if (flutter.DotList[i].IsEndure)
                    {
                        unit.Endure();
                    }
                }
            }

            if (null != flutter.HotList)
            {
                for (int i = 0; i < flutter.HotList.Count; i++)
                {
                    var unit = GetUnit(flutter.HotList[i].UnitId);
                    if (null == unit)
                    {
                        continue;
                    }
                    unit.Hot(flutter.HotList[i].Hp);
                }
            }

            if (null != flutter.BombList)
            {
                for (int i = 0; i < flutter.BombList.Count; i++)
                {
                    var unit = GetUnit(flutter.BombList[i].UnitId);
                    if (null == unit)
                    {
                        continue;
                    }
                    unit.Bomb(flutter.BombList[i].Damage);
                    if (flutter.BombList[i].IsEndure)
                    {
                        unit.Endure();
                    }
                }
            }

            if (null != flutter.TriggerList)
            {
                for (int i = 0; i < flutter.TriggerList.Count; i++)
                {
                    var unit = GetUnit(flutter.TriggerList[i].CasterId);
                    if (null == unit)
                    {
                        continue;
                    }

                    TriggerCast.StackInfo stack = null;
                    // Only entries that carry a Stack look for one. The next queued StackInfo for
                    // the same caster and spell in triggerStackList is used first. The entry's own
                    // Stack is the fallback. Entries without a Stack pass null.
                    if (null != flutter.TriggerList[i].Stack)
                    {
                        stack = RetrieveTriggerSpellStackInfo(flutter.TriggerList[i].CasterId, flutter.TriggerList[i].SpellId, triggerStackList);
                        if (null == stack)
                        {
                            stack = flutter.TriggerList[i].Stack;
                        }
                    }
                    unit.TriggerSpell(flutter.TriggerList[i].SpellId, stack);
                }
            }

            if (null != flutter.DamageList)
            {
                for (int i = 0; i < flutter.DamageList.Count; i++)
                {
                    var unit = GetUnit(flutter.DamageList[i].UnitId);
                    if (null == unit)
                    {
                        continue;
                    }

                    // IgnoreDefense is called on the unit before Damage for the same entry.
                    if (flutter.DamageList[i].IgnoreDefense)
                    {
                        unit.IgnoreDefense();
                    }
                    unit.Damage(flutter.DamageList[i].Type, flutter.DamageList[i].Damage);
                    // Hitted is skipped for the caster itself and for zero or negative damage.
                    // Example: with casterId 5, damage on unit 5 never calls Hitted. From a
                    // Flutter action casterId is 0, so every other unit that takes positive damage
                    // is hit.
                    if (flutter.DamageList[i].UnitId != casterId && flutter.DamageList[i].Damage > 0)
                    {
                        unit.Hitted();
                    }
                }
            }

            if (null != flutter.ReflectList)
            {
                for (int i = 0; i < flutter.ReflectList.Count; i++)
                {
                    var unit = GetUnit(flutter.ReflectList[i].UnitId);
                    if (null == unit)
                    {
                        continue;
                    }

                    unit.Reflect(flutter.ReflectList[i].Damage);
                }
            }

            if (null != flutter.HealList)
            {
                for (int i = 0; i < flutter.HealList.Count; i++)
                {
                    var unit = GetUnit(flutter.HealList[i].UnitId);
                    if (null == unit)
                    {
                        continue;
                    }

                    unit.Heal(flutter.HealList[i].Hp);
                }
            }

            if (null != flutter.HealPreventedUnitIdList)
            {
                for (int i = 0; i < flutter.HealPreventedUnitIdList.Count; i++)
                {
                    var unit = GetUnit(flutter.HealPreventedUnitIdList[i]);
                    if (null == unit)
                    {
                        continue;
                    }

                    unit.HealPrevent();
                }
            }

            if (null != flutter.LeechList)
            {
                for (int i = 0; i < flutter.LeechList.Count; i++)
                {
                    var unit = GetUnit(flutter.LeechList[i].UnitId);
                    if (null == unit)
                    {
                        continue;
                    }

                    unit.Leech(flutter.LeechList[i].Leech);
                }
            }

            if (null != flutter.MountBuffList)
            {
                for (int i = 0; i < flutter.MountBuffList.Count; i++)
                {
                    var unit = GetUnit(flutter.MountBuffList[i].UnitId);
                    if (null == unit)
                    {
                        continue;
                    }

                    unit.MountBuff(flutter.MountBuffList[i].Type);
                }
            }

            if (null != flutter.BuffResistList)
            {
                for (int i = 0; i < flutter.BuffResistList.Count; i++)
                {
                    var unit = GetUnit(flutter.BuffResistList[i].UnitId);
                    if (null == unit)
                    {
                        continue;
                    }

                    unit.EffectResist(flutter.BuffResistList[i].Type);
                }
            }

            if (null != flutter.GainStepUnitIdList)
            {
                for (int i = 0; i < flutter.GainStepUnitIdList.Count; i++)
                {
                    var unit = GetUnit(flutter.GainStepUnitIdList[i]);
                    if (null == unit)
                    {
                        continue;
                    }

                    unit.GainStep();
                }
            }

            if (null != flutter.LostStepUnitIdList)
            {
                for (int i = 0; i < flutter.LostStepUnitIdList.Count; i++)
                {
                    var unit = GetUnit(flutter.LostStepUnitIdList[i]);
                    if (null == unit)
                    {
                        continue;
                    }

                    unit.LostStep();
                }
            }

            if (null != flutter.GainManaUnitIdList)
            {
                for (int i = 0; i < flutter.GainManaUnitIdList.Count; i++)
                {
                    var unit = GetUnit(flutter.GainManaUnitIdList[i]);
                    if (null == unit)
                    {
                        continue;
                    }

                    unit.GainMana();
                }
            }

            if (null != flutter.LostManaUnitIdList)
            {
                for (int i = 0; i < flutter.LostManaUnitIdList.Count; i++)
                {
                    var unit = GetUnit(flutter.LostManaUnitIdList[i]);
                    if (null == unit)
                    {
                        continue;
                    }

                    unit.LostMana();
                }
            }

            if (null != flutter.GainTurnUnitIdList)
            {
                for (int i = 0; i < flutter.GainTurnUnitIdList.Count; i++)
                {
                    var unit = GetUnit(flutter.GainTurnUnitIdList[i]);
                    if (null == unit)
                    {
                        continue;
                    }

                    unit.GainTurn();
                }
            }

            if (null != flutter.EndureUnitIdList)
            {
                for (int i = 0; i < flutter.EndureUnitIdList.Count; i++)
                {
                    var unit = GetUnit(flutter.EndureUnitIdList[i]);
                    if (null == unit)
                    {
                        continue;
                    }

                    unit.Endure();
                }
            }

            if (null != flutter.RunePrefixTriggerList)
            {
                for (int i = 0; i < flutter.RunePrefixTriggerList.Count; i++)
                {
                    var unit = GetUnit(flutter.RunePrefixTriggerList[i].UnitId);
                    if (null == unit)
                    {
                        continue;
                    }

                    unit.TriggerRunePrefix(flutter.RunePrefixTriggerList[i].PrefixType);
                }
            }
        }

        /// <summary>
        /// Consumes the caller's list in order for each caster and spell: it removes and returns
        /// the first StackInfo, and drops the entry once it is empty. Example: an entry with
        /// [s1,s2] returns s1, then s2 and removes the entry; a third call logs and returns null. A
        /// null or empty list returns null without logging.
        /// </summary>
        private TriggerCast.StackInfo RetrieveTriggerSpellStackInfo(int castId, int spellId, List<SpellCast.TriggerStack> list)
        {
            if (null == list || list.Count == 0)
            {
                return null;
            }
            for (int i = 0; i < list.Count; i++)
            {
                if (castId == list[i].CasterId && spellId == list[i].SpellId)
                {
                    // An entry with no stack infos left is logged and removed, and null is
                    // returned, so the caller uses the flutter's own Stack.
                    if (list[i].StackInfoList.Count == 0)
                    {
                        Debugger.LogError("1. 未找到TriggerCast.StackInfo");
                        list.RemoveAt(i);
                        return null;
                    }
                    TriggerCast.StackInfo stackInfo = list[i].StackInfoList[0];
                    list[i].StackInfoList.RemoveAt(0);
                    if (list[i].StackInfoList.Count == 0)
                    {
                        list.RemoveAt(i);
                    }
                    return stackInfo;
                }
            }
            Debugger.LogError("2. 未找到TriggerCast.StackInfo");
            return null;
        }

        /// <summary>
        /// Passes the cast's TriggerStackList, so triggers in this shot use up stack infos from
        /// that same cast.
        /// </summary>
        public void HitProcess(int casterId, SpellShoot shoot, SpellCast spellCast)
        {
            FlutterProcess(shoot.Flutter, casterId, spellCast.TriggerStackList);
        }

        /// <summary>
        /// Ends the current procedure first, then removes the queue head before executing it. If
        /// the queue is empty, the battle stays idle or interrupted until an action is queued.
        /// </summary>
        public void ExecuteNextBattleAction()
        {
            SwitchProcedure(null);
            if (Data.BattleDataMgr.BattleActionList.Count > 0)
            {
                var battleAction = Data.BattleDataMgr.BattleActionList[0];
                Data.BattleDataMgr.BattleActionList.RemoveAt(0);
                ExecuteBattleAction(battleAction);
            }
        }

        /// <summary>
        /// End is called on the old procedure before the new one is chosen. While InterruptType is
        /// not NONE, the requested procedure, even null, is discarded and a new
        /// BattleProcedureBattleInterrupt is started instead.
        /// </summary>
        public void SwitchProcedure(BattleProcedure procedure)
        {
            if (null != mCurrentProcedure)
            {
                mCurrentProcedure.End();
            }
            mCurrentProcedure = pb.battle.S_INTERRUPT.INTERRUPT_TYPE.NONE == Data.BattleDataMgr.InterruptType ?
                procedure : new BattleProcedureBattleInterrupt(this);
            if (null != mCurrentProcedure)
            {
                mCurrentProcedure.Start();
            }
        }
    }
}
