/*
 * Handles a gem move made on this client. It sends C_MOVE_GEM with the two flat indices, sets
 * IsExchanged, and animates the two gems trading places. The speed is the configured exchange
 * speed times the battle speed multiplier. When both MoveLocations finish, OnUpdate calls
 * ExecuteNextBattleAction. GemArray is not changed here; BattleProcedureExchangeGemPrepare reads
 * IsExchanged and then commits the swap without animating it again.
 */
using UnityEngine;
using pb;
using Debug = UnityEngine.Debugger;

namespace battle
{
    public class BattleProcedureMoveGem : BattleProcedure
    {
        public BattleProcedureMoveGem(Battle battle, int src, int dst)
            : base(battle)
        {
            mSrc = src;
            mDst = dst;
        }

        protected override void OnBegin()
        {
            pb.battle.C_MOVE_GEM msg = new pb.battle.C_MOVE_GEM()
            {
                src = mSrc,
                dst = mDst,
            };
            Session.SendMessage(pb.OPCODE.BATTLE_C_MOVE_GEM, msg);
            // ExchangeGemPrepare consumes this flag and clears it back to false.
            Data.BattleDataMgr.IsExchanged = true;

            GemSlot[,] array = mBattle.BattleUI.GemArray;
            int gemMatrixSize = mBattle.BattleUI.GemMatrixSize;

            // Column is index % size and row is index / size.
            GemSlot src = array[mSrc % gemMatrixSize, mSrc / gemMatrixSize];
            GemSlot dst = array[mDst % gemMatrixSize, mDst / gemMatrixSize];

            //移动宝石
            {
                mMoveSrc = new MoveLocation(src.transform);
                mMoveSrc.LocalFrom = src.transform.localPosition;
                mMoveSrc.LocalTo = dst.transform.localPosition;

                mMoveDst = new MoveLocation(dst.transform);
                mMoveDst.LocalFrom = dst.transform.localPosition;
                mMoveDst.LocalTo = src.transform.localPosition;
            }

            // A non-positive configured speed is logged and replaced with 5 so the moves can
            // finish.
            if (Data.BattleDataMgr.Config.GemExchangeSpeed <= 0)
            {
                Debug.LogError("宝石交换速度为零");
                mMoveSrc.Speed = 5;
                mMoveDst.Speed = 5;
            }
            else
            {
                mMoveSrc.Speed = Data.BattleDataMgr.Config.GemExchangeSpeed;
                mMoveDst.Speed = Data.BattleDataMgr.Config.GemExchangeSpeed;
            }

            mMoveSrc.SpeedMultiplier = common.Logic.GetBattleSpeedMultiplier();
            mMoveDst.SpeedMultiplier = common.Logic.GetBattleSpeedMultiplier();

            mMoveSrc.Start();
            mMoveDst.Start();
        }

        protected override void OnStop()
        {
        }

        protected override void OnUpdate()
        {
            mMoveSrc.FrameProcess();
            mMoveDst.FrameProcess();
            // The next action runs only on a frame where both gems have arrived.
            if (mMoveSrc.IsCompleted && mMoveDst.IsCompleted)
            {
                mBattle.ExecuteNextBattleAction();
            }
        }

        int mSrc;
        int mDst;
        MoveLocation mMoveSrc;
        MoveLocation mMoveDst;
    }
}
