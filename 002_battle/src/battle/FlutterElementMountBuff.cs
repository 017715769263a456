/*
 * Floating effect for a buff being applied; on start it shows the buff type through
 * FlutterMountBuff and plays the buff sound, which plays even without a prefab.
 */
using commdef;
using UnityEngine;

namespace battle
{
    public class FlutterElementMountBuff : FlutterElement
    {
        private BUFF_TYPE mType;

        public FlutterElementMountBuff(Unit owner, GameObject effectPrefab, BUFF_TYPE type) : base(owner, effectPrefab)
        {
            mType = type;
        }

        protected override void OnStart()
        {
            if (null != mEffect)
            {
                mEffect.GetComponent<FlutterMountBuff>().Refresh(mType);
            }
            SeManager.Play(Data.BattleDataMgr.Config.SeCardBuff);
        }
    }
}
