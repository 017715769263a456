// Stand-in server: daily quest and achievement rewards. Progress is the player's quest/achievement state (seeded,
// sent in S_INIT_DATA); a reward is given once, when the required value is reached, as the quest tables list it.
using System.Collections.Generic;

namespace GameServer
{
    public static partial class Handlers
    {
        static void QUEST_C_QUEST_GET_REWARD(Client c, pb.quest.C_QUEST_GET_REWARD m)
        {
            pb.quest.S_QUEST_GET_REWARD reply = new pb.quest.S_QUEST_GET_REWARD { quest_id = m.quest_id };
            pb.login.S_INIT_DATA d = c.Player.Data;
            pb.common.QuestData quest = d.quest.Find(q => q.quest_id == m.quest_id);
            if (quest == null || quest.is_completed || quest.current_value < quest.required_value)
                reply.error_code = pb.quest.S_QUEST_GET_REWARD.ERROR_CODE.NOT_READY;
            else
            {
                Dictionary<int, garravex.DailyQuest> table = World.ShopTable<Dictionary<int, garravex.DailyQuest>>("quest_daily");
                garravex.DailyQuest row;
                if (table != null && table.TryGetValue(m.quest_id, out row) && row.reward != null)
                {
                    foreach (garravex.DailyQuest.Reward r in row.reward)
                    {
                        switch (r.reward_type)
                        {
                            case commdef.QUEST_REWARD.QR_GOLD: d.gold += r.count; break;
                            case commdef.QUEST_REWARD.QR_DIAMOND: d.diamond += r.count; break;
                            case commdef.QUEST_REWARD.QR_ENERGY: d.energy += r.count; break;
                            case commdef.QUEST_REWARD.QR_TICKET: d.ticket += r.count; break;
                            case commdef.QUEST_REWARD.QR_EXP: d.exp += r.count; break;
                        }
                    }
                }
                quest.is_completed = true;
                pb.quest.S_QUEST_UPDATE update = new pb.quest.S_QUEST_UPDATE();
                update.quest.Add(quest);
                PushUser(c);
                c.Send(pb.OPCODE.QUEST_S_QUEST_UPDATE, update);
            }
            c.Send(pb.OPCODE.QUEST_S_QUEST_GET_REWARD, reply);
        }

        static void QUEST_C_ACHIEVEMENT_GET_REWARD(Client c, pb.quest.C_ACHIEVEMENT_GET_REWARD m)
        {
            pb.quest.S_ACHIEVEMENT_GET_REWARD reply = new pb.quest.S_ACHIEVEMENT_GET_REWARD { achievement_id = m.achievement_id };
            pb.login.S_INIT_DATA d = c.Player.Data;
            pb.common.AchievementData ach = d.achievement.Find(a => a.achievement_id == m.achievement_id);
            if (ach == null || ach.is_completed || ach.current_value < ach.required_value)
                reply.error_code = pb.quest.S_ACHIEVEMENT_GET_REWARD.ERROR_CODE.NOT_READY;
            else
            {
                Dictionary<int, garravex.Achievement> table = World.ShopTable<Dictionary<int, garravex.Achievement>>("quest_achievement");
                garravex.Achievement row;
                if (table != null && table.TryGetValue(m.achievement_id, out row) && row.reward != null)
                {
                    foreach (garravex.Achievement.Reward r in row.reward)
                    {
                        switch (r.reward_type)
                        {
                            case commdef.ACHIEVEMENT_REWARD.AR_GOLD: d.gold += r.count; break;
                            case commdef.ACHIEVEMENT_REWARD.AR_DIAMOND: d.diamond += r.count; break;
                            case commdef.ACHIEVEMENT_REWARD.AR_EXP: d.exp += r.count; break;
                            case commdef.ACHIEVEMENT_REWARD.AR_SCROLL: ShopGiveScroll(c, r.scroll, r.count); break;
                        }
                    }
                }
                ach.is_completed = true;
                pb.quest.S_ACHIEVEMENT_UPDATE update = new pb.quest.S_ACHIEVEMENT_UPDATE();
                update.achievement.Add(ach);
                PushUser(c);
                c.Send(pb.OPCODE.QUEST_S_ACHIEVEMENT_UPDATE, update);
            }
            c.Send(pb.OPCODE.QUEST_S_ACHIEVEMENT_GET_REWARD, reply);
        }
    }
}
