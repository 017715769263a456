/*
 * Ends the result flow. Chapter, dungeon, secret and tower battles get a replay panel, and every
 * other battle type returns to the city scene. Each replay case hides the reward, arena score and
 * guild duel blocks, then turns on the shared BattleAgain container plus the part for its own
 * type. No further procedure is switched to from this step.
 */
using commdef;
using static Data;
using UnityEngine;

namespace battle
{
    public class BattleEndProcedureBattleAgain : BattleEndProcedure
    {
        public BattleEndProcedureBattleAgain(PanelBattleEnd manager)
            : base(manager)
        {
        }

        protected override void OnStart()
        {
            // The four replay branches differ only in the type-specific part they turn on, so a
            // new replayable type needs its own case with the same four hide and show calls.
            switch (BattleDataMgr.Data.BattleType)
            {
                case BATTLE_TYPE.PVE_CHAPTER:
                    mManager.BattleReward.gameObject.SetActive(false);
                    mManager.BattleArenaScore.gameObject.SetActive(false);
                    mManager.BattleGuildDuel.gameObject.SetActive(false);
                    mManager.BattleAgain.gameObject.SetActive(true);
                    mManager.BattleAgainChapter.gameObject.SetActive(true);
                    break;
                case BATTLE_TYPE.PVE_DUNGEON:
                    mManager.BattleReward.gameObject.SetActive(false);
                    mManager.BattleArenaScore.gameObject.SetActive(false);
                    mManager.BattleGuildDuel.gameObject.SetActive(false);
                    mManager.BattleAgain.gameObject.SetActive(true);
                    mManager.BattleAgainDungeon.gameObject.SetActive(true);
                    break;
                case BATTLE_TYPE.PVE_SECRET:
                    mManager.BattleReward.gameObject.SetActive(false);
                    mManager.BattleArenaScore.gameObject.SetActive(false);
                    mManager.BattleGuildDuel.gameObject.SetActive(false);
                    mManager.BattleAgain.gameObject.SetActive(true);
                    mManager.BattleAgainSecret.gameObject.SetActive(true);
                    break;
                case BATTLE_TYPE.PVE_TOWER:
                    mManager.BattleReward.gameObject.SetActive(false);
                    mManager.BattleArenaScore.gameObject.SetActive(false);
                    mManager.BattleGuildDuel.gameObject.SetActive(false);
                    mManager.BattleAgain.gameObject.SetActive(true);
                    mManager.BattleAgainTower.gameObject.SetActive(true);
                    break;
                default:
                    // Battle types without a replay panel land here. Examples include
                    // PVE_WORLD_BOSS, PVE_GUILD_BATTLE and PVE_ARENA_NPC.
                    SceneLoader.Load(SceneType.city, SceneType.nil);
                    break;
            }
        }

        protected override void OnUpdate()
        {
        }

        protected override void OnEnd()
        {
        }
    }
}
