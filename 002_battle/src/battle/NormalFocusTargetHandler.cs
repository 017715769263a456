/*
 * Checks every frame and clears the shared focus target id once the focused unit is dead. An id
 * that matches no unit in the battle is left as it is, and OnStart does nothing.
 */
using commdef;
using UnityEngine;
using static Data;

namespace battle
{
    /** 普通模式聚焦处理 */
    public class NormalFocusTargetHandler : FocusTargetHandler
    {
        public NormalFocusTargetHandler(Battle battle) : base(battle) { }

        protected override void OnStart()
        {
        }

        protected override void OnFrame()
        {
            // 聚焦目标死亡
            if (BattleDataMgr.FocusTargetId != 0)
            {
                Unit unit = mBattle.GetUnit(BattleDataMgr.FocusTargetId);
                if (null != unit && unit.IsDead)
                {
                    BattleDataMgr.FocusTargetId = 0;
                }
            }
        }
    }
}
