/*
 * Queues floating effects on the owner unit for buff-related events. Each public method only
 * appends one element to the inherited wait list, and FlutterHandler.FrameProcess later starts
 * them one at a time in call order. Starts are spaced by the buff-specific frame interval from
 * config, not the default interval the damage and spell handlers use.
 */
using UnityEngine;
using garravex;
using commdef;
using static Data;

namespace battle
{
    public class BuffCategoryHandler : FlutterHandler
    {
        public BuffCategoryHandler(Unit owner) : base(owner)
        {
            mFlutterInterval = BattleDataMgr.Config.BuffFlutterFrameInterval;
        }

        public void MountBuff(BUFF_TYPE type)
        {
            // Buff type values above 100 get the debuff element and prefab, and 100 or below get
            // the buff element. Both write through the same FlutterMountBuff component and play
            // the same sound.
            if ((int)type > 100)
            {
                mWaitList.Add(new FlutterElementMountDebuff(mOwner, BattleDataMgr.Config.FlutterEffectMountDebuff, type));
            }
            else
            {
                mWaitList.Add(new FlutterElementMountBuff(mOwner, BattleDataMgr.Config.FlutterEffectMountBuff, type));
            }
        }

        public void EffectResist(BUFF_RESIST_TYPE type)
        {
            mWaitList.Add(new FlutterElementEffectResist(mOwner, BattleDataMgr.Config.FlutterEffectEffectResist, type));
        }

        /// <summary>
        /// The remaining methods each queue a FlutterElementGeneral, which only plays the given
        /// config prefab and shows no value.
        /// </summary>
        public void Counter()
        {
            mWaitList.Add(new FlutterElementGeneral(mOwner, BattleDataMgr.Config.FlutterEffectCounter));
        }

        public void GainStep()
        {
            mWaitList.Add(new FlutterElementGeneral(mOwner, BattleDataMgr.Config.FlutterEffectGainStep));
        }

        public void LostStep()
        {
            mWaitList.Add(new FlutterElementGeneral(mOwner, BattleDataMgr.Config.FlutterEffectLostStep));
        }

        public void GainMana()
        {
            mWaitList.Add(new FlutterElementGeneral(mOwner, BattleDataMgr.Config.FlutterEffectGainMana));
        }

        public void LostMana()
        {
            mWaitList.Add(new FlutterElementGeneral(mOwner, BattleDataMgr.Config.FlutterEffectLostMana));
        }

        public void HealPrevent()
        {
            mWaitList.Add(new FlutterElementGeneral(mOwner, BattleDataMgr.Config.FlutterEffectRecoveryPrevent));
        }

        /// <summary>
        /// Heal prevention and heal-over-time prevention both show the recovery-prevent prefab.
        /// </summary>
        public void HotPrevent()
        {
            mWaitList.Add(new FlutterElementGeneral(mOwner, BattleDataMgr.Config.FlutterEffectRecoveryPrevent));
        }

        public void BombRisist()
        {
            mWaitList.Add(new FlutterElementGeneral(mOwner, BattleDataMgr.Config.FlutterEffectBombResist));
        }

        public void GainTurn()
        {
            mWaitList.Add(new FlutterElementGeneral(mOwner, BattleDataMgr.Config.FlutterEffectGainTurn));
        }

        public void Endure()
        {
            mWaitList.Add(new FlutterElementGeneral(mOwner, BattleDataMgr.Config.FlutterEffectEndure));
        }

        public void IgnoreDefense()
        {
            mWaitList.Add(new FlutterElementGeneral(mOwner, BattleDataMgr.Config.FlutterEffectIgnoreDefense));
        }
    }
}
