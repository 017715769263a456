/*
 * Floating heal number; on start it writes the amount into FlutterRecovery and plays the recovery
 * sound, which plays even when no prefab was set.
 */
using commdef;
using UnityEngine;

namespace battle
{
    public class FlutterElementRecovery : FlutterElement
    {
        private int mHeal;

        public FlutterElementRecovery(Unit owner, GameObject effectPrefab, int heal) : base(owner, effectPrefab)
        {
            mHeal = heal;
        }

        protected override void OnStart()
        {
            if (null != mEffect)
            {
                mEffect.GetComponent<FlutterRecovery>().Refresh(mHeal);
            }
            SeManager.Play(Data.BattleDataMgr.Config.SeCardRecovery);
        }
    }
}
