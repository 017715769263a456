/*
 * Holds a spell cast until every unit it will affect has finished dying or reviving, then switches
 * to BattleProcedureCastCharge. OnBegin gathers the units named in each shoot's effect target
 * list, for the main cast and for each other cast. OnUpdate polls those units every frame.
 */
using System.Collections.Generic;
using UnityEngine;
using pb;

namespace battle
{
    public class BattleProcedurePreCastSpell : BattleProcedure
    {
        public BattleProcedurePreCastSpell(Battle battle, SpellCast spellCast)
            : base(battle)
        {
            mSpellCast = spellCast;
        }

        protected override void OnBegin()
        {
            if (null != mSpellCast.MainCast)
            {
               CollectEffectTarget(mSpellCast.MainCast);
            }

            if (null != mSpellCast.OtherCastList)
            {
                for (int i = 0; i < mSpellCast.OtherCastList.Count; ++i)
                {
                    CollectEffectTarget(mSpellCast.OtherCastList[i]);
                }
            }
        }

        protected override void OnStop()
        {
        }

        protected override void OnUpdate()
        {
            // With no targets collected, the check returns false and the switch happens on the
            // first update.
            if (!IsDyingOrReviving())//等待死亡/复活检查完成
            {
                mBattle.SwitchProcedure(new BattleProcedureCastCharge(mBattle, mSpellCast));
            }
        }

        /// <summary>
        /// Returns true as soon as any collected unit is still dying or reviving.
        /// </summary>
        bool IsDyingOrReviving()
        {
            for (int i = 0; i < mUnitList.Count; ++i)
            {
                if (mUnitList[i].IsDyingOrReviving)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Target ids not found in the battle are skipped. A unit named by several shoots is added
        /// once per mention, which only repeats its check.
        /// </summary>
        void CollectEffectTarget(SpellCastInfo castInfo)
        {
            if (null != castInfo.ShootList)
            {
                for (int i = 0; i < castInfo.ShootList.Count; ++i)
                {
                    for(int j=0;j< castInfo.ShootList[i].EffectTargetList.Count; ++j)
                    {
                        Unit unit = mBattle.GetUnit(castInfo.ShootList[i].EffectTargetList[j]);
                        if (null != unit)
                        {
                            mUnitList.Add(unit);
                        }
                    }
                }
            }
        }

        SpellCast mSpellCast;
        List<Unit> mUnitList = new List<Unit>();
    }
}
