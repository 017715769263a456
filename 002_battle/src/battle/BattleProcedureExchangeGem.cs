/*
 * Animates a confirmed swap of two gems and commits it to the board when the procedure stops.
 * OnBegin starts a MoveLocation for each gem toward the other's local position. The speed is the
 * configured exchange speed scaled by the battle speed multiplier. OnUpdate advances both moves
 * and calls ExecuteNextBattleAction once both finish. OnStop then hides the exchange effects and
 * swaps the two slots' Position, name and GemArray cells, so the board data reflects the swap only
 * after the procedure stops.
 */
using UnityEngine;
using pb;
using Debug = UnityEngine.Debugger;

namespace battle
{
    public class BattleProcedureExchangeGem : BattleProcedure
    {
        public BattleProcedureExchangeGem(Battle battle, int src, int dst)
            : base(battle)
        {
            mSrc = src;
            mDst = dst;
        }

        protected override void OnBegin()
        {
            GemSlot[,] array = mBattle.BattleUI.GemArray;
            int gemMatrixSize = mBattle.BattleUI.GemMatrixSize;
            // Column is index % size and row is index / size. For example, with size 6, index 14
            // is cell [2, 2].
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

            // Both moves use the same multiplier, so they take equal time and arrive together.
            mMoveSrc.SpeedMultiplier = common.Logic.GetBattleSpeedMultiplier();
            mMoveDst.SpeedMultiplier = common.Logic.GetBattleSpeedMultiplier();

            mMoveSrc.Start();
            mMoveDst.Start();
        }

        protected override void OnStop()
        {
            GemSlot[,] array = mBattle.BattleUI.GemArray;
            int gemMatrixSize = mBattle.BattleUI.GemMatrixSize;

            int x = mSrc % gemMatrixSize;
            int y = mSrc / gemMatrixSize;
            int x2 = mDst % gemMatrixSize;
            int y2 = mDst / gemMatrixSize;


            // The slots are still read from their original cells, because the array is swapped
            // only at the end of this method.
            GemSlot src = array[x, y];
            GemSlot dst = array[x2, y2];
            // Both ally and enemy effects are hidden, whichever side's effect the prepare step
            // turned on.
            src.AllyExchangeEffect.gameObject.SetActive(false);
            dst.AllyExchangeEffect.gameObject.SetActive(false);
            src.EnemyExchangeEffect.gameObject.SetActive(false);
            dst.EnemyExchangeEffect.gameObject.SetActive(false);

            // Each slot takes the other's flat index and a matching "x_y" name. For example, with
            // size 6 and mDst 14, src becomes Position 14 named "2_2".
            src.Position = mDst;
            dst.Position = mSrc;

            src.name = x2 + "_" + y2;
            dst.name = x + "_" + y;

            // The cells are crossed so lookups by index find the moved gems.
            array[x, y] = dst;
            array[x2, y2] = src;
        }


        protected override void OnUpdate()
        {
            mMoveSrc.FrameProcess();
            mMoveDst.FrameProcess();
            if (mMoveSrc.IsCompleted && mMoveDst.IsCompleted)
            {
                mBattle.ExecuteNextBattleAction();
            }
        }

        private int mSrc;
        private int mDst;
        private MoveLocation mMoveSrc;
        private MoveLocation mMoveDst;
    }
}
