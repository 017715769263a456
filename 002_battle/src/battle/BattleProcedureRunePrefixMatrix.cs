/*
 * Plays rune prefix matrix effects for the current turn unit one after another, then asks the
 * battle for its next action. OnBegin wraps each MatrixEffect in a MatrixEffectProcessor and
 * starts the first one. OnUpdate advances the current processor. When it completes, OnUpdate
 * starts the next one from the front of mPlayList.
 */
using System.Collections.Generic;
using UnityEngine;
using pb;

namespace battle
{
    /// <summary>
    /// 	符文前缀
    /// </summary>
    public class BattleProcedureRunePrefixMatrix : BattleProcedure
    {
        public BattleProcedureRunePrefixMatrix(Battle battle, List<MatrixEffect> runePrefixMatrixList)
            : base(battle)
        {
            mRunePrefixMatrixList = runePrefixMatrixList;
        }

        protected override void OnBegin()
        {
            Unit unit = mBattle.GetUnit(Data.BattleDataMgr.CurrentTurnUnitId);
            // If the current unit is not found, nothing is queued and mCurrentPlay stays null.
            if (null != unit)
            {
                for (int i = 0; i < mRunePrefixMatrixList.Count; ++i)
                {
                    mPlayList.Add(new MatrixEffectProcessor(unit, mRunePrefixMatrixList[i], null));
                }
            }

            if (mPlayList.Count > 0)
            {
                mCurrentPlay = mPlayList[0];
                mPlayList.RemoveAt(0);
                mCurrentPlay.Start();
            }
        }

        protected override void OnStop()
        {
        }

        protected override void OnUpdate()
        {
            // A null current processor means nothing was queued, so the procedure moves straight
            // on.
            if (null == mCurrentPlay)
            {
                mBattle.ExecuteNextBattleAction();
                return;
            }

            mCurrentPlay.FrameProcess();
            if (mCurrentPlay.IsCompleted)
            {
                // Processors run strictly in list order; the next one starts only on the frame the
                // current one completes.
                if (mPlayList.Count > 0)
                {
                    mCurrentPlay = mPlayList[0];
                    mPlayList.RemoveAt(0);
                    mCurrentPlay.Start();
                }
                else
                {
                    mBattle.ExecuteNextBattleAction();
                }
            }
        }

        List<MatrixEffect> mRunePrefixMatrixList;
        SpellProcess mCurrentPlay;
        List<SpellProcess> mPlayList = new List<SpellProcess>();
    }
}
