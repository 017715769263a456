/*
 * Opens a gem swap between the flat indices mSrc and mDst. If either slot is empty, it logs,
 * clears IsExchanged and moves to the next battle action. If IsExchanged is set, as
 * BattleProcedureMoveGem does after animating a move, it only commits the swap to the board and
 * moves on. Otherwise it shows the ally or enemy exchange effect on both slots, depending on the
 * current turn unit's side. After a configured idle time it switches to BattleProcedureExchangeGem
 * for the animated swap.
 */
using UnityEngine;
using pb;
using Debug = UnityEngine.Debugger;
namespace battle
{
    public class BattleProcedureExchangeGemPrepare : BattleProcedure
    {
        public BattleProcedureExchangeGemPrepare(Battle battle, int src, int dst)
            : base(battle)
        {
            mSrc = src;
            mDst = dst;
        }

        protected override void OnBegin()
        {
            GemSlot[,] array = mBattle.BattleUI.GemArray;
            int gemMatrixSize = mBattle.BattleUI.GemMatrixSize;

            int x = mSrc % gemMatrixSize;
            int y = mSrc / gemMatrixSize;
            int x2 = mDst % gemMatrixSize;
            int y2 = mDst / gemMatrixSize;
    
            GemSlot src = array[x, y];
            GemSlot dst = array[x2, y2];

            // Each empty side is logged on its own before the shared early exit below.
            if (null == src)
            {
                Debug.LogErrorFormat("交换宝石，源位置已空：[{0},{1}]", x, y);
            }
            if (null == dst)
            {
                Debug.LogErrorFormat("交换宝石，目标位置已空：[{0},{1}]", x2, y2);
            }
            if (null == src || null == dst)
            {
                // Clearing the flag here means a leftover true cannot make a later swap skip its
                // animation.
                Data.BattleDataMgr.IsExchanged = false;
                mBattle.ExecuteNextBattleAction();
                return;
            }

            // The flag is consumed: it is reset before use, so it applies to one prepare step
            // only.
            if (Data.BattleDataMgr.IsExchanged)
            {
                Data.BattleDataMgr.IsExchanged = false;

                // This is the same commit as BattleProcedureExchangeGem.OnStop: hide the effects,
                // then swap the Positions, "x_y" names and array cells, with no animation.
                src.AllyExchangeEffect.gameObject.SetActive(false);
                dst.AllyExchangeEffect.gameObject.SetActive(false);
                src.EnemyExchangeEffect.gameObject.SetActive(false);
                dst.EnemyExchangeEffect.gameObject.SetActive(false);

                src.Position = mDst;
                dst.Position = mSrc;

                src.name = x2 + "_" + y2;
                dst.name = x + "_" + y;

                array[x, y] = dst;
                array[x2, y2] = src;

                mBattle.ExecuteNextBattleAction();
            }
            else
            {
                // The side of the current turn unit selects the ally or the enemy effect.
                Unit unit = mBattle.GetUnit(Data.BattleDataMgr.CurrentTurnUnitId);
                if (unit.IsAlly)
                {
                    {
                        // ParticleSystem.MainModule is a struct that writes through to its
                        // particle system, so setting simulationSpeed on this local copy takes
                        // effect.
                        var main = src.AllyExchangeEffect.main;
                        main.simulationSpeed = common.Logic.GetBattleSpeedMultiplier();
                    }
                    {
                        var main = dst.AllyExchangeEffect.main;
                        main.simulationSpeed = common.Logic.GetBattleSpeedMultiplier();
                    }
                    src.AllyExchangeEffect.gameObject.SetActive(true);
                    dst.AllyExchangeEffect.gameObject.SetActive(true);
                }
                else
                {
                    {
                        var main = src.EnemyExchangeEffect.main;
                        main.simulationSpeed = common.Logic.GetBattleSpeedMultiplier();
                    }
                    {
                        var main = dst.EnemyExchangeEffect.main;
                        main.simulationSpeed = common.Logic.GetBattleSpeedMultiplier();
                    }
                    src.EnemyExchangeEffect.gameObject.SetActive(true);
                    dst.EnemyExchangeEffect.gameObject.SetActive(true);
                }

                // The wait is IdleFrameBeforeGemExchange converted by GetBattleMultiplierTime,
                // added to the current Time.time. OnUpdate compares each frame against this
                // deadline.
                mEndTime = UnityEngine.Time.time + common.Logic.GetBattleMultiplierTime(Data.BattleDataMgr.Config.IdleFrameBeforeGemExchange);
            }
        }

        protected override void OnUpdate()
        {
            // Time.time is scaled game time, so the wait follows the game's time scale.
            if (UnityEngine.Time.time >= mEndTime)
            {
                mBattle.SwitchProcedure(new BattleProcedureExchangeGem(mBattle, mSrc, mDst));
            }
        }

        protected override void OnStop()
        {
        }

        private int mSrc;
        private int mDst;
        private float mEndTime;
    }
}
