/*
 * Plays one matrix effect and then hands its flutter data to the battle. OnStart picks a child
 * process by effect type, with CREATE and TRANSFORM both using the transform process. OnFrame
 * advances the child and ends when it completes, after which OnEnd calls Battle.FlutterProcess
 * with the caster's unit id.
 */
using UnityEngine;
using pb;

namespace battle
{
    public class MatrixEffectProcessor:SpellProcess
    {
        private MatrixEffect mMatrixEffect;
        /// <summary>
        /// Optional; it defaults to null and is passed to FlutterProcess unchanged.
        /// </summary>
        private FlutterData mFlutterData;

        private SpellProcess mSpellProcessMatrix;
        
        public MatrixEffectProcessor(Unit caster, MatrixEffect matrixEffect, FlutterData flutterData = null) : base(caster)
        {
            mMatrixEffect = matrixEffect;
            mFlutterData = flutterData;
        }

        protected override void OnStart()
        {
            switch (mMatrixEffect.EffectType)
            {
                case pb.battle.MATRIX_EFFECT.CREATE:
                case pb.battle.MATRIX_EFFECT.TRANSFORM:
                    mSpellProcessMatrix = new SpellProcessMatrixTransform(mCaster, mMatrixEffect.Transform);
                    break;
                case pb.battle.MATRIX_EFFECT.EXPLODE:
                    mSpellProcessMatrix = new SpellProcessMatrixExplode(mCaster, mMatrixEffect.Explode);
                    break;
                case pb.battle.MATRIX_EFFECT.DESTROY:
                    mSpellProcessMatrix = new SpellProcessMatrixDestroy(mCaster, mMatrixEffect.DestroyList);
                    break;
                // An unhandled type leaves mSpellProcessMatrix null, so the first OnFrame ends at
                // once and OnEnd still runs the flutter step.
                default:
                    Debugger.LogError("MatrixEffectProcessor，矩阵效果类型未处理：" + mMatrixEffect.EffectType);
                    break;
            }
            if (mSpellProcessMatrix != null)
                mSpellProcessMatrix.Start();
        }

        protected override void OnEnd()
        {
            mCaster.Battle.FlutterProcess(mFlutterData, mCaster.UnitData.UnitId, null);
        }

        protected override void OnFrame()
        {
            // Guards the case left by the default branch, ending without advancing anything.
            if (mSpellProcessMatrix == null)
            {
                End();
                return;
            }
            mSpellProcessMatrix.FrameProcess();
            if (mSpellProcessMatrix.IsCompleted)
                End();
        }
    }
}
