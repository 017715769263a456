/*
 * Floating number for healing over time; on start it writes the amount into the FlutterHot
 * component if an effect was built.
 */
using commdef;
using UnityEngine;

namespace battle
{
    public class FlutterElementHot : FlutterElement
    {
        private int mHp;

        public FlutterElementHot(Unit owner, GameObject effectPrefab, int hp) : base(owner, effectPrefab)
        {
            mHp = hp;
        }

        protected override void OnStart()
        {
            if (null != mEffect)
            {
                mEffect.GetComponent<FlutterHot>().Refresh(mHp);
            }
        }
    }
}
