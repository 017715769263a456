/*
 * Animates two gem slots sliding into each other's places and then switches to
 * BattleProcedureBattleWait. OnBegin points the card click of every living unit at a detail-panel
 * handler. It converts the two flat slot indices into grid cells and starts one MoveLocation per
 * gem toward the other's local position. OnUpdate advances both moves each frame until both report
 * completion. Unlike the exchange procedures, this one leaves GemArray, slot names and Positions
 * unchanged and applies no battle speed multiplier.
 */
using UnityEngine;
using pb;
using Debug = UnityEngine.Debugger;

namespace battle
{
    public class BattleProcedureCannotMoveGem2 : BattleProcedure
    {
        public BattleProcedureCannotMoveGem2(Battle battle, int src, int dst)
            : base(battle)
        {
            mSrc = src;
            mDst = dst;
        }

        protected override void OnBegin()
        {
            GemSlot[,] array = mBattle.BattleUI.GemArray;
            int gemMatrixSize = mBattle.BattleUI.GemMatrixSize;

            // Dead units are skipped, so their cards keep whatever ClickCall they already had.
            for (int i = 0; i < mBattle.UnitList.Count; ++i)
            {
                Unit unit = mBattle.UnitList[i];
                if (unit.IsDead)
                {
                    continue;
                }

                unit.Card.ClickCall = OnCardSlotClick;
            }

            // A flat index maps to column index % size and row index / size. For example, with
            // size 6, index 14 gives array[2, 2].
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

            // A non-positive configured speed is logged and replaced with 5, so both moves still
            // progress and can complete.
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
            // The switch happens on the first frame where both moves report IsCompleted.
            if (mMoveSrc.IsCompleted && mMoveDst.IsCompleted)
            {
                mBattle.SwitchProcedure(new BattleProcedureBattleWait(mBattle));
            }
        }

        /// <summary>
        /// This is the click handler installed in OnBegin. It opens the card detail panel for the
        /// clicked unit, and a click does nothing while auto-fight is on.
        /// </summary>
        void OnCardSlotClick(Unit unit)
        {
            if (!Data.BattleDataMgr.IsAutoFight)
            {
                GameUI.Open(garravex.PanelId.battle_card_detail, unit);
            }
        }

        private int mSrc;
        private int mDst;
        private MoveLocation mMoveSrc;
        private MoveLocation mMoveDst;
    }
}
