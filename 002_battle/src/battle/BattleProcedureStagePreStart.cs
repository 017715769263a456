/*
 * Clears the board before a new stage. On begin it turns off the auto toggle for arena, guild and
 * world boss battles, empties every gem slot while starting a removal process per gem, and
 * destroys every unit's card and clears the unit list. Each update advances the running removal
 * processes and drops finished ones; once none remain it switches to the stage-start procedure
 * with the same StageStart data.
 */
using System.Collections.Generic;
using UnityEngine;
using static Data;


namespace battle
{
    public class BattleProcedureStagePreStart : BattleProcedure
    {
        private StageStart mStageStart;
        // 当前正在处理的流程
        private List<GemProcess> mPlayList = new List<GemProcess>();

        public BattleProcedureStagePreStart(Battle battle, StageStart stageStart)
            : base(battle)
        {
            mStageStart = stageStart;
        }

        protected override void OnBegin()
        {
            // 取消自动战斗
            CancelAutoFight();
            // 销毁所有宝石
            DestoryAllGem();
            // 销毁所有卡牌
            DestroyAllUnits();
        }

        protected override void OnStop()
        {
        }

        protected override void OnUpdate()
        {
            // Removing at i and stepping back keeps the next process from being skipped: with
            // three processes where the first finishes, index 0 is checked again and now holds the
            // former second.
            for (int i = 0; i < mPlayList.Count; ++i)
            {
                mPlayList[i].FrameProcess();
                if (mPlayList[i].IsCompleted)
                {
                    mPlayList.RemoveAt(i);
                    --i;
                }
            }
            // With no gems on the board the list is empty on the first update, so the switch
            // happens at once.
            if (mPlayList.Count == 0)
            {
                mBattle.SwitchProcedure(new BattleProcedureStageStart(mBattle, mStageStart));
            }
        }

        #region Private Method
        // 取消自动战斗
        private void CancelAutoFight()
        {
            switch (BattleDataMgr.Data.BattleType)
            {
                case commdef.BATTLE_TYPE.PVE_ARENA_NPC:
                case commdef.BATTLE_TYPE.PVE_ARENA_DUEL:
                case commdef.BATTLE_TYPE.PVE_ARENA_REVENGE:
                case commdef.BATTLE_TYPE.PVE_GUILD_BATTLE:
                case commdef.BATTLE_TYPE.PVE_WORLD_BOSS:
                    mBattle.BattleUI.AutoToggle.isOn = false;
                    break;
            }
        }

        // 销毁当前所有宝石
        private void DestoryAllGem()
        {
            GemSlot[,] gemArray = mBattle.BattleUI.GemArray;
            int size = mBattle.BattleUI.GemMatrixSize;
            for (int y = 0; y < size; ++y)
            {
                for (int x = 0; x < size; ++x)
                {
                    GemSlot gem = gemArray[x, y];
                    // Each slot is nulled before its gem's removal starts, so the array is already
                    // empty while gems animate out.
                    gemArray[x, y] = null;
                    if (null != gem)
                    {
                        GemProcessRemoveStart gemProcess = new GemProcessRemoveStart(mBattle, gem);
                        gemProcess.Start();
                        mPlayList.Add(gemProcess);
                    }
                }
            }
        }

        // 销毁当前所有卡牌
        private void DestroyAllUnits()
        {
            for (int i = 0; i < mBattle.UnitList.Count; ++i)
            {
                GameObject.Destroy(mBattle.UnitList[i].Card.gameObject);
            }
            mBattle.UnitList.Clear();
        }
        #endregion
    }
}
