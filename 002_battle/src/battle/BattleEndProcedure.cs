/*
 * Shared base for every battle-end step; it logs which step is starting and keeps the end panel
 * that each step drives.
 */
using UnityEngine;

namespace battle
{
    public abstract class BattleEndProcedure : Procedure
    {
        protected PanelBattleEnd mManager;

        public BattleEndProcedure(PanelBattleEnd manager)
        {
            Debugger.Log("当前战斗结束过程：" + this.GetType());
            mManager = manager;
        }
    }
}
