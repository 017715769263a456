/*
 * Moves one gem from its current local position to its target with a MoveLocation. On landing, it
 * plays the gem's fall-jump animation at the battle speed.
 */
using UnityEngine;

namespace battle
{
    /// <summary>
    /// 宝石处理——开始下落
    /// </summary>
    public class GemProcessFallStart : GemProcess
    {
        private GemFallInfo mGemFallInfo;
        private MoveLocation mMove;

        public GemProcessFallStart(Battle battle, GemFallInfo gemFallInfo) : base(battle)
        {
            mGemFallInfo = gemFallInfo;
        }

        protected override void OnStart()
        {
            mMove = new MoveLocation(mGemFallInfo.Gem.transform);
            mMove.LocalFrom = mGemFallInfo.Gem.transform.localPosition;
            mMove.LocalTo = mGemFallInfo.LocalTo;
            // A configured speed of zero or less is logged as an error and replaced with 5.
            if (Data.BattleDataMgr.Config.GemFallSpeed <= 0)
            {
                Debugger.LogError("宝石下落速度为零");
                mMove.Speed = 5;
            }
            else
            {
                mMove.Speed = Data.BattleDataMgr.Config.GemFallSpeed;
            }

            // The battle speed multiplier is applied on top of the base speed; the same multiplier
            // sets the animator speed in OnEnd.
            mMove.SpeedMultiplier = common.Logic.GetBattleSpeedMultiplier();
            mMove.Start();
        }

        protected override void OnEnd()
        {
            mGemFallInfo.Gem.AnimatorCtrl.speed = common.Logic.GetBattleSpeedMultiplier();
            // Layer 0 and normalized time 0 restart the clip from its beginning, even if it was
            // already playing.
            mGemFallInfo.Gem.AnimatorCtrl.Play("gem_fall_jump", 0, 0);
        }

        protected override void OnFrame()
        {
            mMove.FrameProcess();

            if (mMove.IsCompleted)
            {
                End();
            }
        }
    }
}
