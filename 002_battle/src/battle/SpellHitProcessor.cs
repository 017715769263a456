/*
 * Applies one shoot's results and then plays the follow-up processes the shoot carries. OnStart
 * first calls Battle.HitProcess with the caster, shoot and cast. It then starts a process for each
 * optional payload present on the shoot: soul restrict, summoned units, removed units and
 * rune-prefix matrix effects. These run in parallel from mPlayList; OnFrame drops finished ones
 * and ends once none remain, so a shoot with no payloads ends on the first frame.
 */
using System.Collections.Generic;
using UnityEngine;

namespace battle
{
    /// <summary>
    /// 伤害数值、护盾等处理
    /// </summary>
    public class SpellHitProcessor : SpellProcess
    {
        private SpellShoot mSpellShoot;
        private SpellCast mSpellCast;

        private List<SpellProcess> mPlayList = new List<SpellProcess>();

        public SpellHitProcessor(Unit caster, SpellShoot spellShoot, SpellCast spellCast) : base(caster)
        {
            mSpellShoot = spellShoot;
            mSpellCast = spellCast;
        }

        protected override void OnStart()
        {
            // Called synchronously, before any of the payload processes below are created.
            mCaster.Battle.HitProcess(mCaster.UnitData.UnitId, mSpellShoot, mSpellCast);

            //当伤害计算完毕时，检索箭上的魂匣限制施加到敌方上
            if(mSpellShoot.SoulRestrict != null)
            {
                SpellProcessUnitRestrict spellProcessUnitRestrict = new SpellProcessUnitRestrict(mCaster, mSpellShoot.SoulRestrict);
                spellProcessUnitRestrict.Start();
                mPlayList.Add(spellProcessUnitRestrict);
            }

            //当伤害计算完毕时，检索箭上的绘卷召唤施加到敌方的战斗上
            if (mSpellShoot.SummonUnitList != null)
            {
                SpellProcessUnitSummon spellProcessUnitSummon = new SpellProcessUnitSummon(mCaster, mSpellShoot.SummonUnitList);
                spellProcessUnitSummon.Start();
                mPlayList.Add(spellProcessUnitSummon);
            }

            //当伤害计算完毕时，调用移除卡牌的处理
            if (mSpellShoot.RemoveUnitIdList != null)
            {
                SpellProcessUnitRemove spellProcessUnitRemove = new SpellProcessUnitRemove(mCaster, mSpellShoot.RemoveUnitIdList);
                spellProcessUnitRemove.Start();
                mPlayList.Add(spellProcessUnitRemove);
            }

            // 播放pb消息，符文抽取到的矩阵效果（transform、explode、destroy）
            if (mSpellShoot.RunePrefixMatrixList != null)
            {
                // Each entry becomes its own process. For example, a list of TRANSFORM then
                // EXPLODE gives one transform and one explode process running side by side.
                for (int i = 0; i < mSpellShoot.RunePrefixMatrixList.Count; i++)
                {
                    SpellProcess spellProcessMatrix = null;
                    switch (mSpellShoot.RunePrefixMatrixList[i].EffectType)
                    {
                        // CREATE and TRANSFORM share the transform process, as they do in
                        // MatrixEffectProcessor.
                        case pb.battle.MATRIX_EFFECT.CREATE:
                        case pb.battle.MATRIX_EFFECT.TRANSFORM:
                            spellProcessMatrix = new SpellProcessMatrixTransform(mCaster, mSpellShoot.RunePrefixMatrixList[i].Transform);
                            break;
                        case pb.battle.MATRIX_EFFECT.EXPLODE:
                            spellProcessMatrix = new SpellProcessMatrixExplode(mCaster, mSpellShoot.RunePrefixMatrixList[i].Explode);
                            break;
                        case pb.battle.MATRIX_EFFECT.DESTROY:
                            spellProcessMatrix = new SpellProcessMatrixDestroy(mCaster, mSpellShoot.RunePrefixMatrixList[i].DestroyList);
                            break;
                        // An unhandled type is logged and skipped, and the remaining entries are
                        // still processed.
                        default:
                            Debugger.LogError("SpellHitProcessor，矩阵效果类型未处理：" + mSpellShoot.RunePrefixMatrixList[i].EffectType);
                            break;
                    }

                    if (spellProcessMatrix != null)
                    {
                        spellProcessMatrix.Start();
                        mPlayList.Add(spellProcessMatrix);
                    }
                }
            }
        }

        protected override void OnEnd()
        {
        }

        protected override void OnFrame()
        {
            // Stepping i back after RemoveAt keeps the element shifted into slot i from being
            // skipped.
            for (int i = 0; i < mPlayList.Count; i++)
            {
                mPlayList[i].FrameProcess();
                if (mPlayList[i].IsCompleted)
                {
                    mPlayList.RemoveAt(i);
                    --i;
                }
            }

            if (mPlayList.Count == 0)
                End();
        }
    }
}
