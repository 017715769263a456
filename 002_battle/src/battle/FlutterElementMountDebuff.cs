/*
 * Floating effect for a debuff being applied. It uses the same FlutterMountBuff component and buff
 * sound as the buff element, and differs only in the prefab its handler passes.
 */
using commdef;
using UnityEngine;

namespace battle
{
    public class FlutterElementMountDebuff : FlutterElement
    {
        private BUFF_TYPE mType;

        public FlutterElementMountDebuff(Unit owner, GameObject effectPrefab, BUFF_TYPE type) : base(owner, effectPrefab)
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
