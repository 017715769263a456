/*
 * Floating number for leeched health; on start it writes the amount into the FlutterLeech
 * component when the effect exists.
 */
using commdef;
using UnityEngine;

namespace battle
{
    public class FlutterElementLeech : FlutterElement
    {
        private int mLeech;

        public FlutterElementLeech(Unit owner, GameObject effectPrefab, int leech) : base(owner, effectPrefab)
        {
            mLeech = leech;
        }

        protected override void OnStart()
        {
            if (null != mEffect)
            {
                mEffect.GetComponent<FlutterLeech>().Refresh(mLeech);
            }
        }
    }
}
