// Stand-in server: daily quests and achievements, the daily sign-in and the evolve rewards. Progress is the player's
// quest/achievement state (seeded, sent in S_INIT_DATA), counted as the player plays; a reward is given once, when the
// required value is reached, as the quest tables list it. The sign-in and the evolve rewards' days are given at log-in.
// A level achievement's progress is the player's level, at log-in and when it changes.
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class Player
    {
        /// <summary>The UTC day (days since 1970) of the last sign-in.</summary>
        public long SignDay;
    }

    public static partial class Handlers
    {
        /// <summary>Counts one of what the player did ("battle_win", "summon", "chapter_clear") toward the daily quests and
        /// achievements that count it (the data file's quest_counts says which: the tables don't), and pushes what moved.</summary>
        static void QuestCount(Client c, string what)
        {
            JToken counts = c.World.SeedSection("quest_counts");
            pb.quest.S_QUEST_UPDATE quests = new pb.quest.S_QUEST_UPDATE();
            quests.quest.AddRange(c.Player.Data.quest.FindAll(q => q.current_value < q.required_value && (string)counts["quest"][q.quest_id.ToString()] == what));
            quests.quest.ForEach(q => q.current_value++);
            pb.quest.S_ACHIEVEMENT_UPDATE achievements = new pb.quest.S_ACHIEVEMENT_UPDATE();
            achievements.achievement.AddRange(c.Player.Data.achievement.FindAll(a => a.current_value < a.required_value && (string)counts["achievement"][a.achievement_id.ToString()] == what));
            achievements.achievement.ForEach(a => a.current_value++);
            if (quests.quest.Count > 0) c.Send(pb.OPCODE.QUEST_S_QUEST_UPDATE, quests);
            if (achievements.achievement.Count > 0) c.Send(pb.OPCODE.QUEST_S_ACHIEVEMENT_UPDATE, achievements);
        }

        /// <summary>The achievements that follow the player's level (quest_counts names them "level") take it, up to their required
        /// value; what moved is pushed, unless S_INIT_DATA is yet to carry it (at log-in).</summary>
        static void QuestLevel(Client c, bool push)
        {
            JToken counts = c.World.SeedSection("quest_counts");
            pb.login.S_INIT_DATA d = c.Player.Data;
            pb.quest.S_ACHIEVEMENT_UPDATE achievements = new pb.quest.S_ACHIEVEMENT_UPDATE();
            achievements.achievement.AddRange(d.achievement.FindAll(a => !a.is_completed && (string)counts["achievement"][a.achievement_id.ToString()] == "level"
                && a.current_value != Math.Min(d.level, a.required_value)));
            achievements.achievement.ForEach(a => a.current_value = Math.Min(d.level, a.required_value));
            if (push && achievements.achievement.Count > 0) c.Send(pb.OPCODE.QUEST_S_ACHIEVEMENT_UPDATE, achievements);
        }

        /// <summary>The first log-in of a (UTC) day signs the player in: the next day of the month's sign-in, with the reward of
        /// the sign_in table's row of that day; it is new (is_signed false) until a log-in has told it.</summary>
        static void SignIn(Client c)
        {
            pb.login.S_INIT_DATA d = c.Player.Data;
            long now = World.UtcNow();
            if (c.Player.SignDay == now / 86400) return;
            c.Player.SignDay = now / 86400;
            DateTime today = DateTime.UtcNow.Date;
            if (d.signin == null || d.signin.reset_utc <= now)
                d.signin = new pb.login.SignData { reset_utc = new DateTimeOffset(new DateTime(today.Year, today.Month, 1).AddMonths(1)).ToUnixTimeSeconds() };
            d.signin.day++;
            d.signin.is_signed = false;
            garravex.SignIn row = World.ShopTable<List<garravex.SignIn>>("sign_in").Find(r => r.month_day == d.signin.day);
            switch (row.reward_type)
            {
                case commdef.SIGNIN_REWARD.SR_GOLD: ShopGiveResource(c, commdef.GAME_RESOURCE_TYPE.GR_GOLD, row.reward_count); break;
                case commdef.SIGNIN_REWARD.SR_DIAMOND: ShopGiveResource(c, commdef.GAME_RESOURCE_TYPE.GR_DIAMOND, row.reward_count); break;
                case commdef.SIGNIN_REWARD.SR_ENERGY: ShopGiveResource(c, commdef.GAME_RESOURCE_TYPE.GR_ENERGY, row.reward_count); break;
                case commdef.SIGNIN_REWARD.SR_SCROLL: ShopGiveScroll(c, row.reward_scroll, row.reward_count); break;
                case commdef.SIGNIN_REWARD.SR_DOUBLE_EXP_HOURS: ShopAddDoubleExp(c, row.reward_double_exp_hour); break;
            }
        }

        /// <summary>A card evolved to 5 or 6 stars opens the evolve rewards its star earns (the player's first 5 star, the first 6
        /// star of its school, every 6 star): a reward of the evolve_reward table a day, for as many days as it lists.</summary>
        static void EvolveReward(Client c, pb.common.Card card)
        {
            List<pb.common.CardEvolveReward> rewards = c.Player.Data.evolve_reward;
            Func<int, string> school = templateId => (string)Dbc.Row("card", templateId)["school"];
            foreach (commdef.EVOLVE_CATEGORY category in new[] { commdef.EVOLVE_CATEGORY.EC_FIRST_5_STAR, commdef.EVOLVE_CATEGORY.EC_SCHOOL_FIRST_6_STAR, commdef.EVOLVE_CATEGORY.EC_6_STAR })
            {
                pb.common.CardEvolveReward e = rewards.Find(x => x.category == category);
                bool earned = category == commdef.EVOLVE_CATEGORY.EC_FIRST_5_STAR ? card.star == 5 && e == null : card.star == 6 && (category == commdef.EVOLVE_CATEGORY.EC_6_STAR
                    || e == null || !e.reward_info.Exists(i => school(i.card_template_id) == school(card.template_id)));
                if (!earned) continue;
                if (e == null) rewards.Add(e = new pb.common.CardEvolveReward { category = category });
                int days = World.ShopTable<Dictionary<commdef.EVOLVE_CATEGORY, garravex.EvolveReward>>("evolve_reward")[category].daily_reward.Length;
                e.reward_info.Add(new pb.common.CardEvolveRewardInfo { card_template_id = card.template_id, star = card.star, awakened = card.awakened, expire_utc = World.UtcNow() + days * 86400L });
            }
            EvolveRewardDays(c);
            pb.quest.S_CARD_EVOLVE_REWARD msg = new pb.quest.S_CARD_EVOLVE_REWARD();
            msg.evolve_reward.AddRange(rewards);
            c.Send(pb.OPCODE.QUEST_S_CARD_EVOLVE_REWARD, msg);
        }

        /// <summary>Each running evolve reward reaches the day since its card evolved (day 1 that day) and gives the day's reward,
        /// which is new until a log-in has told it.</summary>
        static void EvolveRewardDays(Client c)
        {
            long now = World.UtcNow();
            foreach (pb.common.CardEvolveReward e in c.Player.Data.evolve_reward)
            {
                garravex.EvolveReward.Reward[] daily = World.ShopTable<Dictionary<commdef.EVOLVE_CATEGORY, garravex.EvolveReward>>("evolve_reward")[e.category].daily_reward;
                foreach (pb.common.CardEvolveRewardInfo info in e.reward_info)
                {
                    int day = (int)((now - info.expire_utc + daily.Length * 86400L) / 86400) + 1;
                    if (info.expire_utc <= now || day <= info.day) continue;
                    info.day = day;
                    info.is_new = true;
                    garravex.EvolveReward.Reward r = Array.Find(daily, x => x.day == day);
                    switch (r.reward_type)
                    {
                        case commdef.EVOLVE_REWARD.ER_GAME_RESOURCE: ShopGiveResource(c, r.resource_type, r.count); break;
                        case commdef.EVOLVE_REWARD.ER_SCROLL: ShopGiveScroll(c, r.scroll_type, r.count); break;
                        case commdef.EVOLVE_REWARD.ER_RAINBOW3_CARD: ShopGiveCard(c, World.ShopConfig().rainbow_card_template_id, 3, r.count); break;
                        case commdef.EVOLVE_REWARD.ER_RAINBOW4_CARD: ShopGiveCard(c, World.ShopConfig().rainbow_card_template_id, 4, r.count); break;
                    }
                }
            }
        }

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
