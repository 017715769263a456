/*
 * Plays the removal of matched gems. For every slot of every match it spawns a destroy effect and
 * a sound at that slot. It then hands the whole list to a GemMatchManager and ends when that
 * manager completes.
 */
using System.Collections.Generic;
using static Data;
using UnityEngine;
namespace battle
{
    /// <summary>
    /// 矩阵变换-消除流程
    /// </summary>
    public class SpellProcessMatrixDestroy: SpellProcess
    {
        private List<MatchGem> mDestroyList;

        private GemProcess mManaElement;
        public SpellProcessMatrixDestroy(Unit caster, List<MatchGem> destroyList) : base(caster)
        {
            mDestroyList = destroyList;
        }

        protected override void OnStart()
        {
            // Null data leaves mManaElement unset, so OnFrame ends the step on its first frame.
            if (mDestroyList == null)
            {
                Debugger.LogError("消珠数据为null");
                return;
            }
            GemSlot[,] gemArray = mCaster.Battle.BattleUI.GemArray;
            int size = mCaster.Battle.BattleUI.GemMatrixSize;
            for (int i = 0; i < mDestroyList.Count; i++)
            {
                for (int k = 0; k < mDestroyList[i].SlotList.Count; k++)
                {
                    // Slot numbers are column-major: the row is the remainder and the column the
                    // quotient by the matrix size. For example, with size 6, slot 13 is row 1,
                    // column 2.
                    int row = mDestroyList[i].SlotList[k] % size;
                    int col = mDestroyList[i].SlotList[k] / size;

                    GemSlot slot = gemArray[row, col];
                    mCaster.Battle.EffectManager.AddNormalEffect(BattleDataMgr.Config.EffectGemDestroy,
                    mCaster.Battle.BattleUI.GemEffectLayer, slot.transform.position);
                    // The sound plays once per slot, so a three-gem match triggers it three times.
                    SeManager.Play(BattleDataMgr.Config.SeGemDestroy);
                }
            }
            
            // The manager is built after all effects are spawned, with the full list and false as
            // its last argument.
            mManaElement = new GemMatchManager(mCaster.Battle, mDestroyList, false);
            mManaElement.Start();
        }

        protected override void OnEnd()
        {
        }

        protected override void OnFrame()
        {
            if (mManaElement == null)
            {
                End();
                return;
            }
            mManaElement.FrameProcess();
            if (mManaElement.IsCompleted)
            {
                End();
            }
        }
    }
}
