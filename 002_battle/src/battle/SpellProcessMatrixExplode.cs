/*
 * Plays a gem explosion. Each centre slot gets an explode effect and a sound. Any gems matched by
 * the blast are then handed to a GemMatchManager, and the step ends when that manager completes,
 * or at once when there is none.
 */
using static Data;
using UnityEngine;
namespace battle
{
    /// <summary>
    /// 矩阵爆珠流程
    /// </summary>
    public class SpellProcessMatrixExplode: SpellProcess
    {
        private ExplodeGem mExplodeGem;

        private GemProcess mManaElement;
        public SpellProcessMatrixExplode(Unit caster, ExplodeGem explodeGem) : base(caster)
        {
            mExplodeGem = explodeGem;
        }

        protected override void OnStart()
        {
            if (mExplodeGem == null)
            {
                Debugger.LogError("爆珠数据为null");
                return;
            }
            GemSlot[,] gemArray = mCaster.Battle.BattleUI.GemArray;
            int size = mCaster.Battle.BattleUI.GemMatrixSize;
            for (int i = 0; i < mExplodeGem.CenterList.Count; i++)
            {
                // Centre indexes use the same column-major mapping as the other matrix steps; for
                // example, with size 5, index 7 gives row 2, column 1.
                int row = mExplodeGem.CenterList[i] % size;
                int col = mExplodeGem.CenterList[i] / size;

                GemSlot slot = gemArray[row, col];
                mCaster.Battle.EffectManager.AddNormalEffect(BattleDataMgr.Config.EffectGemExplode,
                    mCaster.Battle.BattleUI.GemExplodeEffectLayer, slot.transform.position);
                SeManager.Play(BattleDataMgr.Config.SeGemExplode);
            }
            // With no MatchList only the visuals play; mManaElement stays null and OnFrame ends
            // the step on the next frame.
            if (mExplodeGem.MatchList != null)
            {
                mManaElement = new GemMatchManager(mCaster.Battle, mExplodeGem.MatchList, false);
                mManaElement.Start();
            }
        }

        protected override void OnEnd()
        {
        }

        protected override void OnFrame()
        {
            // Also reached after null explode data, which returns from OnStart before any manager
            // is made.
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
