/*
 * Shows the end-of-stage prompt and waits for it. On begin it listens for panel closes and, for
 * guild battles only, opens the battle_stage_end panel with the StageEnd data; other battle types
 * mark the prompt finished at once. Every update after that flag is set calls the battle's next
 * action.
 */
using UnityEngine;
using static Data;

namespace battle
{
    public class BattleProcedureStageEnd : BattleProcedure
    {
        private StageEnd mStageEnd;
        private bool mStagePromptFinish = false;

        public BattleProcedureStageEnd(Battle battle, StageEnd stageEnd)
            : base(battle)
        {
            mStageEnd = stageEnd;
        }

        protected override void OnBegin()
        {
            // Registered before the panel opens, so its close event is caught.
            RegisterGlobalEvent<garravex.PanelId>(GameEvent.PanelClose, OnPanelClose);
            BuildStagePrompt();
        }

        protected override void OnStop()
        {
        }

        protected override void OnUpdate()
        {
            if (mStagePromptFinish)
            {
                mBattle.ExecuteNextBattleAction();
            }
        }

        #region Private Method
        // 关卡结束提示UI关闭回调
        private void OnPanelClose(garravex.PanelId panelId)
        {
            // Closes of any other panel are ignored.
            if (panelId == garravex.PanelId.battle_stage_end)
            {
                mStagePromptFinish = true;
            }
        }

        // 构建关卡结束提示UI
        private void BuildStagePrompt()
        {
            switch (BattleDataMgr.Data.BattleType)
            {
                case commdef.BATTLE_TYPE.PVE_GUILD_BATTLE:
                    GameUI.Open(garravex.PanelId.battle_stage_end, new object[] { mStageEnd });
                    break;
                default:
                    mStagePromptFinish = true;
                    break;
            }
        }
        #endregion
    }
}
