/*
 * Puts a new gem of the target mana type into one board cell. It turns the slot index into a
 * centered local position, takes a gem from RetrieveGem at that position, writes it into the board
 * array and plays its transform animation. It ends when that clip's speed-scaled length has
 * passed.
 */
using UnityEngine;

namespace battle
{
    /// <summary>
    /// 宝石过程——开始转变
    /// </summary>
    public class GemProcessTransformStart : GemProcess
    {
        private commdef.MANA mDstMana;
        private int mGemPosition;
        private float mEndTime;

        public GemProcessTransformStart(Battle battle, commdef.MANA dstMana, int gemPosition) : base(battle)
        {
            mDstMana = dstMana;
            mGemPosition = gemPosition;
        }

        protected override void OnStart()
        {
            GemSlot[,] gemArray = mBattle.BattleUI.GemArray;
            int matrixSize = mBattle.BattleUI.GemMatrixSize;
            float gemBin = mBattle.BattleUI.GemGridSize + mBattle.BattleUI.GemGridInterval;

            int x = mGemPosition % matrixSize;
            int y = mGemPosition / matrixSize;
            // The corner offset centers the grid on the origin. With matrix size 8 and gemBin 100,
            // corner is -350, so index 10 (x 2, y 1) lands at (-150, -250).
            float corner = -gemBin * (matrixSize - 1) / 2;
            Vector2 localPosition = new Vector2(corner + x * gemBin, corner + y * gemBin);

            GemSlot gem = mBattle.BattleUI.RetrieveGem(mDstMana, localPosition);
            gem.name = x + "_" + y;
            gem.Position = x + y * matrixSize;
            gemArray[x, y] = gem;

            gem.AnimatorCtrl.speed = common.Logic.GetBattleSpeedMultiplier();
            gem.AnimatorCtrl.Play("gem_transform", 0, 0);

            mEndTime = Time.time + common.Logic.GetAnimationLength(gem.AnimatorCtrl, "gem_transform") / gem.AnimatorCtrl.speed;
        }

        protected override void OnEnd()
        {

        }

        protected override void OnFrame()
        {
            if (Time.time >= mEndTime)
            {
                End();
            }
        }
    }
}
