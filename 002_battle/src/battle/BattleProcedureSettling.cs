/*
 * Final battle procedure: on begin it opens the battle_end panel with the best time given at
 * construction, and its update and stop do nothing, so it never switches onward itself.
 */
using UnityEngine;


namespace battle
{
    public class BattleProcedureSettling : BattleProcedure
    {
        private int mBattleBestTime;
        public BattleProcedureSettling(Battle battle, int battleBestTime)
            : base(battle)
        {
            mBattleBestTime = battleBestTime;
        }

        protected override void OnBegin()
        {
            GameUI.Open(garravex.PanelId.battle_end, new object[] { mBattleBestTime });
        }

        protected override void OnStop()
        {
        }

        protected override void OnUpdate()
        {
        }
    }
}
