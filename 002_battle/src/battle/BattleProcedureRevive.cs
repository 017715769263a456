/*
 * Opens the revive panel with the battle and the revive cost. OnUpdate does nothing, so this
 * procedure stays active until another one is switched in.
 */
using UnityEngine;
using pb;

namespace battle
{
    /// <summary>
    /// 复活弹窗
    /// </summary>
    public class BattleProcedureRevive : BattleProcedure
    {
        public BattleProcedureRevive(Battle battle, int reviveCost) : base(battle)
        {
            mReviveCost = reviveCost;
        }

        protected override void OnBegin()
        {
            GameUI.Open(garravex.PanelId.battle_revive, mBattle, mReviveCost);
        }

        protected override void OnStop() { }

        protected override void OnUpdate() { }

        int mReviveCost;
    }
}
