/*
 * Plays a mana-type-specific crush effect at one gem's world position and ends when that effect
 * completes. The gem is marked destroyed at the start rather than at the end.
 */
using UnityEngine;

namespace battle
{
    /// <summary>
    /// 宝石过程——开始匹配消除
    /// </summary>
    public class GemProcessMatchCrushStart : GemProcess
    {
        private GemSlot mGem;
        private BattleEffect mMatchEffect;

        public GemProcessMatchCrushStart(Battle battle, GemSlot gem) : base(battle)
        {
            mGem = gem;
        }

        protected override void OnStart()
        {
            GameObject effectPrefab;
            // If the mana type has no entry, TryGetValue leaves the prefab null.
            Data.BattleDataMgr.Config.ManaType2MatchEffect.TryGetValue(mGem.ManaType, out effectPrefab);

            mMatchEffect = common.Logic.BuildBattleNormalEffect(effectPrefab, mBattle.BattleUI.GemEffectLayer, mGem.transform.position);

            mBattle.BattleUI.AddDestroyedGem(mGem);
        }

        protected override void OnEnd()
        {

        }

        protected override void OnFrame()
        {
            // If no effect was built, the process ends on its first frame.
            if (null == mMatchEffect)
            {
                End();
                return;
            }

            mMatchEffect.FrameProcess();

            if (mMatchEffect.IsCompleted)
            {
                End();
            }
        }
    }
}
