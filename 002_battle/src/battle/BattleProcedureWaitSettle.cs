/*
 * Adds the elapsed time to the battle's running seconds and waits until the settlement arrives. It
 * then works out the best clear time and passes it to the settling step. On a win in a chapter,
 * dungeon or secret battle, a new record updates the player's local best-time table and is sent to
 * the server; otherwise the stored best is returned. Any other result or battle type yields 0.
 */
using commdef;
using static Data;
using pb;
using pb.user;
using System.Collections.Generic;
using UnityEngine;

namespace battle
{
    public class BattleProcedureWaitSettle : BattleProcedure
    {
        /// <summary>
        /// Holds the value returned by SendBattleBestTime. It is only read when it is passed to
        /// BattleProcedureSettling.
        /// </summary>
        private int mBattleBestTime;

        public BattleProcedureWaitSettle(Battle battle)
            : base(battle)
        {
        }

        protected override void OnBegin()
        {
            // The difference is cast to int before it is added, so it is stacked onto any seconds
            // already held in BattleSeconds.
            BattleDataMgr.BattleSeconds += (int)(PlayerDataMgr.GetUtcNow() - BattleDataMgr.BattleStartTime);
        }

        protected override void OnStop()
        {
        }

        protected override void OnUpdate()
        {
            // Settlement is polled on each update, and nothing happens until it is non-null.
            if (BattleDataMgr.Settlement != null)
            {
                mBattleBestTime = SendBattleBestTime();
                mBattle.SwitchProcedure(new BattleProcedureSettling(mBattle, mBattleBestTime));
            }
        }

        private int SendBattleBestTime()
        {
            // Losses and draws never report or return a best time.
            if (BattleDataMgr.Settlement.Result != BATTLE_RESULT.BR_WIN)
            {
                return 0;
            }

            int lastTime;
            int result = 0;
            // nowTime is the total counted in BattleSeconds, including the part added in OnBegin.
            int nowTime = BattleDataMgr.BattleSeconds;
            switch (BattleDataMgr.Data.BattleType)
            {
                case BATTLE_TYPE.PVE_CHAPTER:
                    // A new record is either the first clear of this battle id or a strictly
                    // faster one. For example, with a stored best of 90 a time of 85 is stored and
                    // sent, while 90 or 95 is not sent and 90 is returned.
                    if (!PlayerDataMgr.User.ChapterBattleId2BestTime.TryGetValue(BattleDataMgr.Data.BattleId, out lastTime) || nowTime < lastTime)
                    {
                        result = nowTime;
                        PlayerDataMgr.User.ChapterBattleId2BestTime[BattleDataMgr.Data.BattleId] = result;
                        Session.SendMessage<C_REPORT_CHAPTER_BEST_TIME>(OPCODE.USER_C_REPORT_CHAPTER_BEST_TIME, new C_REPORT_CHAPTER_BEST_TIME() {
                            battle_id = BattleDataMgr.Data.BattleId,
                            second = nowTime
                        });
                    }
                    else
                    {
                        // This branch only runs when nowTime is not below lastTime, so it returns
                        // lastTime, the existing best.
                        result = Mathf.Min(nowTime, lastTime);
                    }
                    break;
                case BATTLE_TYPE.PVE_DUNGEON:
                    if (!PlayerDataMgr.User.DungeonBattleId2BestTime.TryGetValue(BattleDataMgr.Data.BattleId, out lastTime) || nowTime < lastTime)
                    {
                        result = nowTime;
                        PlayerDataMgr.User.DungeonBattleId2BestTime[BattleDataMgr.Data.BattleId] = result;
                        Session.SendMessage<C_REPORT_DUNGEON_BEST_TIME>(OPCODE.USER_C_REPORT_DUNGEON_BEST_TIME, new C_REPORT_DUNGEON_BEST_TIME() {
                            battle_id = BattleDataMgr.Data.BattleId,
                            second = nowTime
                        });
                    }
                    else
                    {
                        // As in the chapter case, this returns the stored best unchanged.
                        result = Mathf.Min(nowTime, lastTime);
                    }
                    break;
                case BATTLE_TYPE.PVE_SECRET:
                    Dictionary<int, int> level2time;
                    // Secret best times are keyed first by card template id, then by
                    // SecretBasement level. The inner dictionary is created on the first clear for
                    // that card.
                    if (!PlayerDataMgr.User.CardTemplateId2SecretBestTime.TryGetValue(BattleDataMgr.Data.SecretCardTemplateId, out level2time))
                    {
                        result = nowTime;
                        PlayerDataMgr.User.CardTemplateId2SecretBestTime.Add(BattleDataMgr.Data.SecretCardTemplateId, new Dictionary<int, int>() { { BattleDataMgr.Data.SecretBasement, nowTime } });
                        Session.SendMessage<C_REPORT_SECRET_BEST_TIME>(OPCODE.USER_C_REPORT_SECRET_BEST_TIME, new C_REPORT_SECRET_BEST_TIME() {
                            card_template_id = BattleDataMgr.Data.SecretCardTemplateId,
                            level = BattleDataMgr.Data.SecretBasement,
                            second = nowTime
                        });
                    }
                    else if (!level2time.TryGetValue(BattleDataMgr.Data.SecretBasement, out lastTime) || nowTime < lastTime)
                    {
                        result = nowTime;
                        // level2time is the inner dictionary object from the outer table, so
                        // writing to it updates the player's data directly.
                        level2time[BattleDataMgr.Data.SecretBasement] = result;
                        Session.SendMessage<C_REPORT_SECRET_BEST_TIME>(OPCODE.USER_C_REPORT_SECRET_BEST_TIME, new C_REPORT_SECRET_BEST_TIME() {
                            card_template_id = BattleDataMgr.Data.SecretCardTemplateId,
                            level = BattleDataMgr.Data.SecretBasement,
                            second = nowTime
                        });
                    }
                    else
                    {
                        // This returns the stored best for this card and level, since nowTime is
                        // not faster.
                        result = Mathf.Min(nowTime, lastTime);
                    }
                    break;
            }
            // Battle types other than these three fall through the switch and return 0.
            return result;
        }
    }
}
