/*
 * Runs every caster's part of a spell cast in parallel, then asks the battle for its next action.
 * OnBegin builds one JointAttackManager for the main cast and one for each entry in OtherCastList,
 * skipping casts whose caster is not found. OnUpdate advances all of them each frame and drops the
 * finished ones. Once the list is empty it calls ExecuteNextBattleAction. OnStop logs an error if
 * the SpellCast still holds trigger stack entries.
 */
using System.Collections.Generic;
using UnityEngine;
using pb;
using Debug = UnityEngine.Debugger;

namespace battle
{
    public class BattleProcedureCastSpell : BattleProcedure
    {
        public BattleProcedureCastSpell(Battle battle, SpellCast spellCast)
            : base(battle)
        {
            mSpellCast = spellCast;
        }

        protected override void OnBegin()
        {
            if (null != mSpellCast.MainCast)
            {
                Unit unit = mBattle.GetUnit(mSpellCast.MainCast.CasterId);
                if (null != unit)
                {
                    JointAttackManager mgrTmp = new JointAttackManager(unit, mSpellCast, mSpellCast.MainCast);
                    mgrTmp.Start();
                    mJointAttackManagerList.Add(mgrTmp);
                }
            }

            if (null != mSpellCast.OtherCastList)
            {
                // The logged count includes the main cast, so two other casts log 3.
                UnityEngine.Debugger.Log("联合攻击：" + (mSpellCast.OtherCastList.Count + 1));
                for (int i = 0; i < mSpellCast.OtherCastList.Count; ++i)
                {
                    Unit unit = mBattle.GetUnit(mSpellCast.OtherCastList[i].CasterId);
                    if (null != unit)
                    {
                        JointAttackManager mgrTmp = new JointAttackManager(unit, mSpellCast, mSpellCast.OtherCastList[i]);
                        mgrTmp.Start();
                        mJointAttackManagerList.Add(mgrTmp);
                    }
                }
            }
        }

        protected override void OnStop()
        {
            if (null != mSpellCast.TriggerStackList && mSpellCast.TriggerStackList.Count > 0)
            {
                Debug.LogError("有未处理完的技能叠加数据");
            }
        }

        protected override void OnUpdate()
        {
            // After RemoveAt(i), stepping i back stops the manager that moved into slot i from
            // being skipped this frame.
            for (int i = 0; i < mJointAttackManagerList.Count; ++i)
            {
                mJointAttackManagerList[i].FrameProcess();
                if (mJointAttackManagerList[i].IsCompleted)
                {
                    mJointAttackManagerList.RemoveAt(i);
                    --i;
                }
            }

            // If no caster was found in OnBegin, the list starts empty and the procedure moves on
            // at the first update.
            if (mJointAttackManagerList.Count == 0)
            {
                mBattle.ExecuteNextBattleAction();
            }
        }

        private SpellCast mSpellCast;
        private List<JointAttackManager> mJointAttackManagerList = new List<JointAttackManager>();
    }
}
