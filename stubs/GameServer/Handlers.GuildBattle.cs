// Stand-in server: the guild side of guild battle (enrol, auto-renew, members, defense, open, the enemy buildings,
// logs, records, ranks, surrender and declare win, the weekly settlement). The attack itself is a battle
// (BATTLE_C_BATTLE_START_GUILD, the battle handlers); they read the rival's rounds with GuildRivalFormation and report
// the result with GuildAttackEnd.
// Phases are plain: a guild that has not enrolled is in the enrol phase; an enrolled guild is in the fighting phase,
// and its leader or vice leader opens a fight against another guild, whose defensers become the enemy buildings. Until
// the weekly settlement's end, every guild is in the settle phase and no fight opens.
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class Guild
    {
        public bool Enrolled, AutoRenew;
        public List<long> Defensers = new List<long>();
        public int BattleChance = -1;
        /// <summary>The current fight: opponent, buildings (the opponent's defensers), attackers and their attacks left.</summary>
        public Guild Opponent;
        public pb.guild.BattleInfo Fight;
        public Dictionary<long, int> Attackers = new Dictionary<long, int>();
        public List<int> KilledCards = new List<int>();
        public int AttackWins, Attacks, DefenseWins, Defenses;
        public List<pb.guild.GuildBattleSummary> Summaries = new List<pb.guild.GuildBattleSummary>();
        public List<pb.guild.GuildBattleRecord> AttackRecords = new List<pb.guild.GuildBattleRecord>();
        public Dictionary<long, List<pb.guild.MemberBattleRecord>> UserAttackRecords = new Dictionary<long, List<pb.guild.MemberBattleRecord>>();
        public Dictionary<long, int> Contribution = new Dictionary<long, int>();
    }

    public partial class World
    {
        /// <summary>A member's defense rounds as rival cards: a seeded player's formation cards, else the data file's "defense" of the guild.</summary>
        public pb.guild.S_QUERY_RIVAL_FORMATION GuildRivalFormation(Guild g, long rivalId)
        {
            pb.guild.S_QUERY_RIVAL_FORMATION msg = new pb.guild.S_QUERY_RIVAL_FORMATION { rival_id = rivalId };
            Player p = FindPlayer(rivalId);
            if (p != null && p.Data != null)
            {
                foreach (pb.guild.MemberCard mc in GuildMemberCards(p, p.Data.guild_defense_formation_round_1))
                    msg.round_1.Add(new pb.guild.RivalCard { position_number = mc.position_number, template_id = mc.template_id, star = mc.star, awakened = mc.awakened, level = mc.level });
                foreach (pb.guild.MemberCard mc in GuildMemberCards(p, p.Data.guild_defense_formation_round_2))
                    msg.round_2.Add(new pb.guild.RivalCard { position_number = mc.position_number, template_id = mc.template_id, star = mc.star, awakened = mc.awakened, level = mc.level });
            }
            else if (g != null && g.Defense != null && g.Defense[rivalId.ToString()] != null)
            {
                JToken d = g.Defense[rivalId.ToString()];
                if (d["round_1"] != null) msg.round_1.AddRange(d["round_1"].ToObject<List<pb.guild.RivalCard>>());
                if (d["round_2"] != null) msg.round_2.AddRange(d["round_2"].ToObject<List<pb.guild.RivalCard>>());
            }
            return msg;
        }

        public static List<pb.guild.MemberCard> GuildMemberCards(Player p, List<pb.common.FormationInfo> round)
        {
            List<pb.guild.MemberCard> cards = new List<pb.guild.MemberCard>();
            foreach (pb.common.FormationInfo f in round)
            {
                pb.common.Card card = p.Data.card_in_bag.Find(x => x.id == f.card_id) ?? p.Data.card_in_storage.Find(x => x.id == f.card_id);
                if (card == null) continue;
                pb.guild.MemberCard mc = new pb.guild.MemberCard
                {
                    position_number = f.position_number, template_id = card.template_id, star = card.star, awakened = card.awakened,
                    level = card.level, base_attr = card.base_attr, extra_attr = card.extra_attr, spells = card.spells,
                };
                mc.rune.AddRange(card.rune);
                cards.Add(mc);
            }
            return cards;
        }

        /// <summary>The share of the enemy buildings' hp destroyed, 0..10000.</summary>
        static int GuildHpRateCurrent(pb.guild.BattleInfo fight)
        {
            if (fight.building.Count == 0) return 0;
            int lost = 0;
            foreach (pb.guild.Building b in fight.building) lost += 10000 - b.hp_rate;
            return lost / fight.building.Count;
        }

        /// <summary>For the battle handlers: an attack on a building ended. A win ruins the building; the attacker spends
        /// one attack; the guild's online members get the building and battle info updates.</summary>
        public void GuildAttackEnd(Player attacker, long rivalId, bool win)
        {
            Guild g = GuildOf(attacker);
            if (g == null || g.Fight == null) return;
            pb.guild.Building b = g.Fight.building.Find(x => x.id == rivalId);
            if (b == null) return;
            long self = attacker.Data.user_id;
            int left;
            if (g.Attackers.TryGetValue(self, out left) && left > 0) g.Attackers[self] = left - 1;
            if (win) b.hp_rate = 0;
            b.attacked_by_self = true;
            g.Attacks++;
            if (win) g.AttackWins++;
            int point = win ? b.extra_guild_point : 0;
            int sum;
            g.Contribution.TryGetValue(self, out sum);
            g.Contribution[self] = sum + point;
            List<pb.guild.MemberBattleRecord> records;
            if (!g.UserAttackRecords.TryGetValue(self, out records)) g.UserAttackRecords[self] = records = new List<pb.guild.MemberBattleRecord>();
            records.Add(new pb.guild.MemberBattleRecord { result = win ? commdef.BATTLE_RESULT.BR_WIN : commdef.BATTLE_RESULT.BR_LOSE, guild_name = g.Opponent.Info.guild_name, name = b.name, level = b.level, reward_guild_point = point });
            g.AttackRecords[g.AttackRecords.Count - 1].member_record.Add(new pb.guild.MemberRecord
            {
                member_name = attacker.Data.name, member_level = attacker.Data.level, rival_name = b.name, rival_level = b.level,
                result = win ? commdef.BATTLE_RESULT.BR_WIN : commdef.BATTLE_RESULT.BR_LOSE, time = UtcNow(),
            });
            g.Fight.hp_rate_current = GuildHpRateCurrent(g.Fight);
            SendGuild(g, 0, pb.OPCODE.GUILD_S_BUILDING_UPDATE, new pb.guild.S_BUILDING_UPDATE { id = b.id, hp_rate = b.hp_rate, attacked_by_self = true });
            SendGuild(g, 0, pb.OPCODE.GUILD_S_BATTLE_INFO_UPDATE, new pb.guild.S_BATTLE_INFO_UPDATE { hp_rate_current = g.Fight.hp_rate_current });
            if (attacker.Game != null && g.Attackers.ContainsKey(self))
                attacker.Game.Send(pb.OPCODE.GUILD_S_BATTLE_INFO_UPDATE, new pb.guild.S_BATTLE_INFO_UPDATE { self_remain_attack_num = g.Attackers[self] });
        }

        /// <summary>Ends the current fight; the guild's score moves by the reward and its members are told (the guild's info and the end).</summary>
        public void GuildFightEnd(Guild g, bool victory)
        {
            int reward = victory ? g.Fight.building.Count * 10 : 0;
            g.Info.guild_score += reward;
            g.Summaries.Insert(0, new pb.guild.GuildBattleSummary { opponent_guild_name = g.Opponent.Info.guild_name, is_victory = victory, reward_score = reward, time = UtcNow() });
            g.Opponent.Summaries.Insert(0, new pb.guild.GuildBattleSummary { opponent_guild_name = g.Info.guild_name, is_defense = true, is_victory = !victory, time = UtcNow() });
            g.Opponent.Defenses++;
            if (!victory) g.Opponent.DefenseWins++;
            pb.guild.S_BATTLE_END_NOTIFY end = new pb.guild.S_BATTLE_END_NOTIFY { opponent_guild_name = g.Opponent.Info.guild_name, is_victory = victory, current_guild_score = g.Info.guild_score, guild_score_reward = reward };
            g.Fight = null;
            g.Opponent = null;
            g.Attackers.Clear();
            g.KilledCards.Clear();
            SyncGuild(g);
            SendGuild(g, 0, pb.OPCODE.GUILD_S_INFO_UPDATE, new pb.guild.S_INFO_UPDATE { guild_info = g.Info });
            SendGuild(g, 0, pb.OPCODE.GUILD_S_BATTLE_END_NOTIFY, end);
            SendGuild(g, 0, pb.OPCODE.GUILD_S_BATTLE_STATE_UPDATE, new pb.guild.S_BATTLE_STATE_UPDATE());
        }
    }

    public static partial class Handlers
    {
        static int GuildBattleChance(Guild g)
        {
            if (g.BattleChance < 0) g.BattleChance = World.ShopConfig().guild_battle_chance_limit;
            return g.BattleChance;
        }

        static bool GuildDefensePlaced(World w, Guild g, long userId)
        {
            Player p = w.FindPlayer(userId);
            if (p != null && p.Data != null) return p.Data.guild_defense_formation_round_1.Count > 0;
            return g.Defense != null && g.Defense[userId.ToString()] != null;
        }

        static void GUILD_C_GET_BATTLE_INFO(Client c, pb.guild.C_GET_BATTLE_INFO m)
        {
            pb.guild.S_GET_BATTLE_INFO msg = new pb.guild.S_GET_BATTLE_INFO { state = commdef.GUILD_BATTLE_STATE.GBS_NONE };
            Guild g = c.World.GuildOf(c.Player);
            if (g != null)
            {
                long settleEnd = c.Player.Data.guild_battle_weekly_settle_end_utc;
                msg.state = settleEnd > World.UtcNow() ? commdef.GUILD_BATTLE_STATE.GBS_SETTLE : g.Enrolled ? commdef.GUILD_BATTLE_STATE.GBS_FIGHTIING : commdef.GUILD_BATTLE_STATE.GBS_ENROLL;
                if (msg.state == commdef.GUILD_BATTLE_STATE.GBS_SETTLE) msg.settle_expire_time = settleEnd;
                msg.is_enrolled = g.Enrolled;
                msg.battle_chance = GuildBattleChance(g);
                msg.next_battle_chance_utc = World.NextDayUtc();
                msg.enroll_expire_time = World.NextDayUtc();
                msg.base_defenser = g.Defensers.Count;
                if (g.Fight != null)
                {
                    int left;
                    g.Fight.self_joined_battle = g.Attackers.TryGetValue(c.Player.Data.user_id, out left);
                    g.Fight.self_remain_attack_num = left;
                    msg.battle_info = g.Fight;
                }
            }
            c.Send(pb.OPCODE.GUILD_S_GET_BATTLE_INFO, msg);
        }

        static void GUILD_C_SET_DEFENSE(Client c, pb.guild.C_SET_DEFENSE m)
        {
            pb.guild.S_SET_DEFENSE reply = new pb.guild.S_SET_DEFENSE();
            pb.login.S_INIT_DATA d = c.Player.Data;
            List<pb.common.FormationInfo> all = new List<pb.common.FormationInfo>(m.round_1);
            all.AddRange(m.round_2);
            HashSet<int> ids = new HashSet<int>(), positions1 = new HashSet<int>(), positions2 = new HashSet<int>();
            foreach (pb.common.FormationInfo f in all)
            {
                if (f.is_aid) continue;
                if (d.card_in_bag.Find(x => x.id == f.card_id) == null && d.card_in_storage.Find(x => x.id == f.card_id) == null) reply.error_code = pb.guild.S_SET_DEFENSE.ERROR_CODE.CARD_NOT_EXISTS;
                else if (!ids.Add(f.card_id)) reply.error_code = pb.guild.S_SET_DEFENSE.ERROR_CODE.CARD_ID_DUPLICATION;
            }
            foreach (pb.common.FormationInfo f in m.round_1) if (!positions1.Add(f.position_number)) reply.error_code = pb.guild.S_SET_DEFENSE.ERROR_CODE.WRONG_POSITION;
            foreach (pb.common.FormationInfo f in m.round_2) if (!positions2.Add(f.position_number)) reply.error_code = pb.guild.S_SET_DEFENSE.ERROR_CODE.WRONG_POSITION;
            if (m.round_1.Count == 0) reply.error_code = pb.guild.S_SET_DEFENSE.ERROR_CODE.WRONG_CARD_COUNT;
            if (reply.error_code == pb.guild.S_SET_DEFENSE.ERROR_CODE.OK)
            {
                d.guild_defense_formation_round_1.Clear();
                d.guild_defense_formation_round_1.AddRange(m.round_1);
                d.guild_defense_formation_round_2.Clear();
                d.guild_defense_formation_round_2.AddRange(m.round_2);
                pb.guild.S_DEFENSE_UPDATE update = new pb.guild.S_DEFENSE_UPDATE();
                update.round_1.AddRange(m.round_1);
                update.round_2.AddRange(m.round_2);
                c.Send(pb.OPCODE.GUILD_S_DEFENSE_UPDATE, update);
            }
            c.Send(pb.OPCODE.GUILD_S_SET_DEFENSE, reply);
        }

        static void GUILD_C_BATTLE_ENROLL(Client c, pb.guild.C_BATTLE_ENROLL m)
        {
            pb.guild.S_BATTLE_ENROLL reply = new pb.guild.S_BATTLE_ENROLL();
            Guild g = c.World.GuildOf(c.Player);
            garravex.Config cfg = World.ShopConfig();
            if (g == null) reply.error_code = pb.guild.S_BATTLE_ENROLL.ERROR_CODE.SELF_NOT_IN_GUILD;
            else if (!GuildManager(g, c.Player)) reply.error_code = pb.guild.S_BATTLE_ENROLL.ERROR_CODE.NO_AUTHORITY;
            else if (g.Fight != null) reply.error_code = pb.guild.S_BATTLE_ENROLL.ERROR_CODE.WRONG_TIME;
            else if (m.defense_users.Count < cfg.guild_battle_defenser_count_min) reply.error_code = pb.guild.S_BATTLE_ENROLL.ERROR_CODE.NOT_ENOUGH_MEMBERS;
            else if (m.defense_users.Count > cfg.guild_battle_defenser_count_max) reply.error_code = pb.guild.S_BATTLE_ENROLL.ERROR_CODE.TOO_MUCH_MEMBERS;
            else if (m.defense_users.Exists(id => g.Member(id) == null)) reply.error_code = pb.guild.S_BATTLE_ENROLL.ERROR_CODE.MEMBER_NOT_EXISTS;
            else if (m.defense_users.Exists(id => !GuildDefensePlaced(c.World, g, id))) reply.error_code = pb.guild.S_BATTLE_ENROLL.ERROR_CODE.NO_DEFENSE_FORMATION;
            else
            {
                g.Enrolled = true;
                g.Defensers.Clear();
                g.Defensers.AddRange(m.defense_users);
                reply.enroll_member_count = g.Defensers.Count;
                c.World.SendGuild(g, 0, pb.OPCODE.GUILD_S_BATTLE_STATE_UPDATE, new pb.guild.S_BATTLE_STATE_UPDATE());
            }
            c.Send(pb.OPCODE.GUILD_S_BATTLE_ENROLL, reply);
        }

        /// <summary>The request carries nothing: it switches auto-renewal of the enrolment.</summary>
        static void GUILD_C_SET_ENROLL_AUTO_RENEW(Client c, pb.guild.C_SET_ENROLL_AUTO_RENEW m)
        {
            pb.guild.S_SET_ENROLL_AUTO_RENEW reply = new pb.guild.S_SET_ENROLL_AUTO_RENEW();
            Guild g = c.World.GuildOf(c.Player);
            if (g == null) reply.error_code = pb.guild.S_SET_ENROLL_AUTO_RENEW.ERROR_CODE.SELF_NOT_IN_GUILD;
            else if (!GuildManager(g, c.Player)) reply.error_code = pb.guild.S_SET_ENROLL_AUTO_RENEW.ERROR_CODE.NO_AUTHORITY;
            else if (!g.AutoRenew && g.Defensers.Count < World.ShopConfig().guild_battle_defenser_count_min) reply.error_code = pb.guild.S_SET_ENROLL_AUTO_RENEW.ERROR_CODE.NOT_ENOUGH_DEFENSE_MEMBER;
            else g.AutoRenew = !g.AutoRenew;
            if (g != null) reply.auto_renew = g.AutoRenew;
            c.Send(pb.OPCODE.GUILD_S_SET_ENROLL_AUTO_RENEW, reply);
        }

        static void GUILD_C_GET_BATTLE_MEMBER(Client c, pb.guild.C_GET_BATTLE_MEMBER m)
        {
            pb.guild.S_GET_BATTLE_MEMBER msg = new pb.guild.S_GET_BATTLE_MEMBER();
            Guild g = c.World.GuildOf(c.Player);
            if (g != null)
            {
                msg.enroll_auto_renew = g.AutoRenew;
                foreach (pb.common.GuildMemberInfo member in g.Members)
                {
                    int left;
                    bool attacker = g.Attackers.TryGetValue(member.user_id, out left);
                    msg.battle_member.Add(new pb.guild.BattleMember
                    {
                        id = member.user_id, is_defense_placed = GuildDefensePlaced(c.World, g, member.user_id),
                        is_defenser = g.Defensers.Contains(member.user_id), is_attacker = attacker, remain_attack_num = left,
                    });
                }
            }
            c.Send(pb.OPCODE.GUILD_S_GET_BATTLE_MEMBER, msg);
        }

        static void GUILD_C_QUERY_MEMBER_FORMATION(Client c, pb.guild.C_QUERY_MEMBER_FORMATION m)
        {
            pb.guild.S_QUERY_MEMBER_FORMATION reply = new pb.guild.S_QUERY_MEMBER_FORMATION { member_id = m.member_id };
            Guild g = c.World.GuildOf(c.Player);
            Player p = c.World.FindPlayer(m.member_id);
            if (g == null) reply.error_code = pb.guild.S_QUERY_MEMBER_FORMATION.ERROR_CODE.SELF_NOT_IN_GUILD;
            else if (g.Member(m.member_id) == null) reply.error_code = pb.guild.S_QUERY_MEMBER_FORMATION.ERROR_CODE.MEMBER_NOT_EXISTS;
            else if (p != null && p.Data != null)
            {
                reply.round_1.AddRange(World.GuildMemberCards(p, p.Data.guild_defense_formation_round_1));
                reply.round_2.AddRange(World.GuildMemberCards(p, p.Data.guild_defense_formation_round_2));
            }
            c.Send(pb.OPCODE.GUILD_S_QUERY_MEMBER_FORMATION, reply);
        }

        static void GUILD_C_QUERY_RIVAL_FORMATION(Client c, pb.guild.C_QUERY_RIVAL_FORMATION m)
        {
            Guild g = c.World.GuildOf(c.Player);
            c.Send(pb.OPCODE.GUILD_S_QUERY_RIVAL_FORMATION, c.World.GuildRivalFormation(g == null ? null : g.Opponent, m.rival_id));
        }

        static void GUILD_C_QUERY_USER_ATTACK_RECORD(Client c, pb.guild.C_QUERY_USER_ATTACK_RECORD m)
        {
            pb.guild.S_QUERY_USER_ATTACK_RECORD msg = new pb.guild.S_QUERY_USER_ATTACK_RECORD { user_id = m.user_id };
            Guild g = c.World.GuildOf(c.Player);
            List<pb.guild.MemberBattleRecord> records;
            if (g != null && g.UserAttackRecords.TryGetValue(m.user_id, out records)) msg.record.AddRange(records);
            c.Send(pb.OPCODE.GUILD_S_QUERY_USER_ATTACK_RECORD, msg);
        }

        /// <summary>Attacks on the user's building: the other guilds' records of attacks against this member.</summary>
        static void GUILD_C_QUERY_USER_DEFENSE_RECORD(Client c, pb.guild.C_QUERY_USER_DEFENSE_RECORD m)
        {
            pb.guild.S_QUERY_USER_DEFENSE_RECORD msg = new pb.guild.S_QUERY_USER_DEFENSE_RECORD { user_id = m.user_id };
            Guild own = c.World.GuildOf(c.Player);
            pb.common.GuildMemberInfo member = own == null ? null : own.Member(m.user_id);
            if (member != null)
            {
                foreach (Guild g in c.World.Guilds.Values)
                    foreach (KeyValuePair<long, List<pb.guild.MemberBattleRecord>> kv in g.UserAttackRecords)
                        foreach (pb.guild.MemberBattleRecord r in kv.Value)
                        {
                            Player attacker = c.World.FindPlayer(kv.Key);
                            if (r.guild_name == own.Info.guild_name && r.name == member.user_name && attacker != null)
                                msg.record.Add(new pb.guild.MemberBattleRecord { result = r.result == commdef.BATTLE_RESULT.BR_WIN ? commdef.BATTLE_RESULT.BR_LOSE : commdef.BATTLE_RESULT.BR_WIN, guild_name = g.Info.guild_name, name = attacker.Data.name, level = attacker.Data.level });
                        }
            }
            c.Send(pb.OPCODE.GUILD_S_QUERY_USER_DEFENSE_RECORD, msg);
        }

        static pb.guild.GuildBattleHistory GuildHistory(World w, Guild g)
        {
            List<Guild> ranked = new List<Guild>(w.Guilds.Values);
            ranked.Sort((a, b) => b.Info.guild_score.CompareTo(a.Info.guild_score));
            int rank = ranked.IndexOf(g) + 1;
            return new pb.guild.GuildBattleHistory
            {
                guild_level = g.Info.guild_level, rank = rank, rank_rate = rank * 10000 / ranked.Count, guild_score = g.Info.guild_score,
                attack_victory_count = g.AttackWins, total_attack_count = g.Attacks, defense_victory_count = g.DefenseWins, total_defense_count = g.Defenses,
            };
        }

        /// <summary>The stand-in keeps no past weeks: last week is unranked, and the highest is the current one.</summary>
        static void GUILD_C_QUERY_GUILD_BATTLE_HISTORY(Client c, pb.guild.C_QUERY_GUILD_BATTLE_HISTORY m)
        {
            Guild g = c.World.GuildOf(c.Player);
            pb.guild.GuildBattleHistory none = new pb.guild.GuildBattleHistory { guild_level = commdef.GUILD_LEVEL.GL_NONE };
            pb.guild.GuildBattleHistory current = g == null ? none : GuildHistory(c.World, g);
            c.Send(pb.OPCODE.GUILD_S_QUERY_GUILD_BATTLE_HISTORY, new pb.guild.S_QUERY_GUILD_BATTLE_HISTORY { current_rank = current, last_week_rank = none, highest_rank = current });
        }

        static void GUILD_C_QUERY_GUILD_ATTACK_RECORD(Client c, pb.guild.C_QUERY_GUILD_ATTACK_RECORD m)
        {
            pb.guild.S_QUERY_GUILD_ATTACK_RECORD msg = new pb.guild.S_QUERY_GUILD_ATTACK_RECORD();
            Guild g;
            if (c.World.Guilds.TryGetValue(m.guild_id, out g)) msg.record.AddRange(g.AttackRecords);
            c.Send(pb.OPCODE.GUILD_S_QUERY_GUILD_ATTACK_RECORD, msg);
        }

        /// <summary>Defense records are the other guilds' attack records against this guild.</summary>
        static void GUILD_C_QUERY_GUILD_DEFENSE_RECORD(Client c, pb.guild.C_QUERY_GUILD_DEFENSE_RECORD m)
        {
            pb.guild.S_QUERY_GUILD_DEFENSE_RECORD msg = new pb.guild.S_QUERY_GUILD_DEFENSE_RECORD();
            Guild own;
            if (c.World.Guilds.TryGetValue(m.guild_id, out own))
            {
                foreach (Guild g in c.World.Guilds.Values)
                    foreach (pb.guild.GuildBattleRecord r in g.AttackRecords)
                        if (r.opponent_guild_name == own.Info.guild_name)
                        {
                            pb.guild.GuildBattleRecord record = new pb.guild.GuildBattleRecord { opponent_guild_name = g.Info.guild_name };
                            record.member_record.AddRange(r.member_record);
                            msg.record.Add(record);
                        }
            }
            c.Send(pb.OPCODE.GUILD_S_QUERY_GUILD_DEFENSE_RECORD, msg);
        }

        static void GUILD_C_QUERY_GUILD_BATTLE_SUMMRAY(Client c, pb.guild.C_QUERY_GUILD_BATTLE_SUMMRAY m)
        {
            pb.guild.S_QUERY_GUILD_BATTLE_SUMMRAY msg = new pb.guild.S_QUERY_GUILD_BATTLE_SUMMRAY();
            Guild g;
            if (c.World.Guilds.TryGetValue(m.guild_id, out g)) msg.result.AddRange(g.Summaries);
            c.Send(pb.OPCODE.GUILD_S_QUERY_GUILD_BATTLE_SUMMRAY, msg);
        }

        static void GUILD_C_QUERY_MEMBER_CONTRIBUTION(Client c, pb.guild.C_QUERY_MEMBER_CONTRIBUTION m)
        {
            pb.guild.S_QUERY_MEMBER_CONTRIBUTION msg = new pb.guild.S_QUERY_MEMBER_CONTRIBUTION();
            Guild g = c.World.GuildOf(c.Player);
            if (g != null)
            {
                int total = 0;
                foreach (int v in g.Contribution.Values) total += v;
                foreach (pb.common.GuildMemberInfo member in g.Members)
                {
                    int points;
                    g.Contribution.TryGetValue(member.user_id, out points);
                    msg.result.Add(new pb.guild.MemberContribution { name = member.user_name, level = member.user_level, total_reward_guild_point = points, contribution_rate = total == 0 ? 0 : points * 10000 / total });
                }
            }
            c.Send(pb.OPCODE.GUILD_S_QUERY_MEMBER_CONTRIBUTION, msg);
        }

        static void GUILD_C_QUERY_RANK(Client c, pb.guild.C_QUERY_RANK m)
        {
            pb.guild.S_QUERY_RANK msg = new pb.guild.S_QUERY_RANK();
            List<Guild> ranked = new List<Guild>(c.World.Guilds.Values);
            ranked.Sort((a, b) => b.Info.guild_score.CompareTo(a.Info.guild_score));
            for (int i = 0; i < ranked.Count; i++) msg.result.Add(new pb.guild.Rank { rank = i + 1, guild_name = ranked[i].Info.guild_name, score = ranked[i].Info.guild_score });
            c.Send(pb.OPCODE.GUILD_S_QUERY_RANK, msg);
        }

        static void GUILD_C_QUERY_KILLED_CARD(Client c, pb.guild.C_QUERY_KILLED_CARD m)
        {
            pb.guild.S_QUERY_KILLED_CARD msg = new pb.guild.S_QUERY_KILLED_CARD();
            Guild g = c.World.GuildOf(c.Player);
            if (g != null) msg.killed_card_id.AddRange(g.KilledCards);
            c.Send(pb.OPCODE.GUILD_S_QUERY_KILLED_CARD, msg);
        }

        static void GUILD_C_OPEN_BATTLE(Client c, pb.guild.C_OPEN_BATTLE m)
        {
            pb.guild.S_OPEN_BATTLE reply = new pb.guild.S_OPEN_BATTLE();
            Guild g = c.World.GuildOf(c.Player);
            Guild opponent = null;
            if (g != null)
                foreach (Guild other in c.World.Guilds.Values)
                    if (other != g && opponent == null && other.Members.Count > 0) opponent = other;
            if (g == null) reply.error_code = pb.guild.S_OPEN_BATTLE.ERROR_CODE.SELF_NOT_IN_GUILD;
            else if (!GuildManager(g, c.Player)) reply.error_code = pb.guild.S_OPEN_BATTLE.ERROR_CODE.NO_AUTHORITY;
            else if (c.Player.Data.guild_battle_weekly_settle_end_utc > World.UtcNow()) reply.error_code = pb.guild.S_OPEN_BATTLE.ERROR_CODE.WRONG_TIME;
            else if (!g.Enrolled) reply.error_code = pb.guild.S_OPEN_BATTLE.ERROR_CODE.NO_ENROLL;
            else if (g.Fight != null) reply.error_code = pb.guild.S_OPEN_BATTLE.ERROR_CODE.IS_FIGHING;
            else if (GuildBattleChance(g) <= 0) reply.error_code = pb.guild.S_OPEN_BATTLE.ERROR_CODE.NO_BATTLE_CHANCE;
            else if (m.attack_member.Count != g.Defensers.Count) reply.error_code = pb.guild.S_OPEN_BATTLE.ERROR_CODE.WRONG_ATTACKER_COUNT;
            else if (m.attack_member.Exists(id => g.Member(id) == null)) reply.error_code = pb.guild.S_OPEN_BATTLE.ERROR_CODE.ATTACKER_NOT_EXISTS;
            else if (opponent == null) reply.error_code = pb.guild.S_OPEN_BATTLE.ERROR_CODE.CANT_FIND_OPPENENT_GUILD;
            else
            {
                g.BattleChance--;
                g.Opponent = opponent;
                g.Fight = new pb.guild.BattleInfo
                {
                    opponent_guild_id = opponent.Info.guild_id, opponent_guild_name = opponent.Info.guild_name, opponent_guild_score = opponent.Info.guild_score,
                    hp_rate_victory = 5000, start_utc = World.UtcNow(), end_utc = World.NextDayUtc(),
                };
                foreach (pb.common.GuildMemberInfo member in opponent.Members)
                {
                    if (opponent.Defensers.Count > 0 && !opponent.Defensers.Contains(member.user_id)) continue;
                    g.Fight.building.Add(new pb.guild.Building
                    {
                        id = member.user_id, name = member.user_name, level = member.user_level, arena_level = member.arena_level,
                        extra_guild_point = member.user_level, hp_rate = 10000,
                    });
                }
                g.Attackers.Clear();
                foreach (long id in m.attack_member) g.Attackers[id] = World.ShopConfig().guild_battle_attack_number;
                g.AttackRecords.Insert(0, new pb.guild.GuildBattleRecord { opponent_guild_name = opponent.Info.guild_name });
                c.World.SendGuild(g, 0, pb.OPCODE.GUILD_S_BATTLE_OPEN_NOTIFY, new pb.guild.S_BATTLE_OPEN_NOTIFY { opponent_guild_name = opponent.Info.guild_name });
                c.World.SendGuild(g, 0, pb.OPCODE.GUILD_S_BATTLE_STATE_UPDATE, new pb.guild.S_BATTLE_STATE_UPDATE());
            }
            c.Send(pb.OPCODE.GUILD_S_OPEN_BATTLE, reply);
        }

        static void GUILD_C_SURRENDER(Client c, pb.guild.C_SURRENDER m)
        {
            pb.guild.S_SURRENDER reply = new pb.guild.S_SURRENDER();
            Guild g = c.World.GuildOf(c.Player);
            if (g == null) reply.error_code = pb.guild.S_SURRENDER.ERROR_CODE.SELF_NOT_IN_GUILD;
            else if (!GuildManager(g, c.Player)) reply.error_code = pb.guild.S_SURRENDER.ERROR_CODE.NO_AUTHORITY;
            else if (g.Fight == null) reply.error_code = pb.guild.S_SURRENDER.ERROR_CODE.NO_BATTLE;
            else if (World.UtcNow() < g.Fight.start_utc + World.ShopConfig().guild_battle_surrender_lock_seconds) reply.error_code = pb.guild.S_SURRENDER.ERROR_CODE.TIME_LIMIT;
            else c.World.GuildFightEnd(g, false);
            c.Send(pb.OPCODE.GUILD_S_SURRENDER, reply);
        }

        /// <summary>The weekly settlement (GM ".guild_settle N"): it starts, ending in N seconds (fights under way end by their
        /// hp, guild battles are broken off), or with N 0 it ends: the members of the guilds that fought get the reward of the
        /// guild's level, and only the guilds with auto-renew stay enrolled.</summary>
        static void GuildWeekSettle(Client c, int seconds)
        {
            World w = c.World;
            long end = seconds > 0 ? World.UtcNow() + seconds : 0;
            foreach (Player p in w.Players.Values) if (p.Data != null) p.Data.guild_battle_weekly_settle_end_utc = end;
            foreach (Guild g in w.Guilds.Values)
            {
                if (end > 0 && g.Fight != null) w.GuildFightEnd(g, g.Fight.hp_rate_current >= g.Fight.hp_rate_victory);
                if (end > 0 || g.Summaries.Count == 0) continue;
                int total = 0;
                foreach (int v in g.Contribution.Values) total += v;
                foreach (pb.common.GuildMemberInfo member in g.Members)
                {
                    Player p = w.FindPlayer(member.user_id);
                    int points;
                    g.Contribution.TryGetValue(member.user_id, out points);
                    if (p != null && p.Data != null)
                        p.Data.guild_battle_settle = new pb.login.GuildBattleSettle
                        {
                            level = g.Info.guild_level, contribution_rate = total == 0 ? 0 : points * 10000 / total,
                            summon_stone_reward = Dbc.Int(Dbc.Row("guild_level", g.Info.guild_level), "summon_stone_reward"),
                        };
                }
                g.Enrolled = g.AutoRenew;
                if (!g.AutoRenew) g.Defensers.Clear();
                g.BattleChance = -1;
                g.Summaries.Clear();
                g.Contribution.Clear();
            }
            foreach (Client o in c.Server.Clients())
            {
                if (o.IsChat || o.Player == null) continue;
                BattleSim b = o.Player.Battle;
                if (end > 0 && b != null && b.Type == commdef.BATTLE_TYPE.PVE_GUILD_BATTLE)
                {
                    o.Player.Battle = null;
                    o.Send(pb.OPCODE.BATTLE_S_INTERRUPT, new pb.battle.S_INTERRUPT { interrupt_type = pb.battle.S_INTERRUPT.INTERRUPT_TYPE.GUILD_WAR_SETTLE });
                }
                if (end > 0) o.Send(pb.OPCODE.GUILD_S_WEEKLY_SETTLE_START, new pb.guild.S_WEEKLY_SETTLE_START { end_utc = end });
                else o.Send(pb.OPCODE.GUILD_S_WEEKLY_SETTLE_END, new pb.guild.S_WEEKLY_SETTLE_END { guild_battle_settle = o.Player.Data.guild_battle_settle });
            }
        }

        static void GUILD_C_DECLARE_WIN(Client c, pb.guild.C_DECLARE_WIN m)
        {
            pb.guild.S_DECLARE_WIN reply = new pb.guild.S_DECLARE_WIN();
            Guild g = c.World.GuildOf(c.Player);
            if (g == null) reply.error_code = pb.guild.S_DECLARE_WIN.ERROR_CODE.SELF_NOT_IN_GUILD;
            else if (!GuildManager(g, c.Player)) reply.error_code = pb.guild.S_DECLARE_WIN.ERROR_CODE.NO_AUTHORITY;
            else if (g.Fight == null || g.Fight.hp_rate_current < g.Fight.hp_rate_victory) reply.error_code = pb.guild.S_DECLARE_WIN.ERROR_CODE.NO_BATTLE;
            else c.World.GuildFightEnd(g, true);
            c.Send(pb.OPCODE.GUILD_S_DECLARE_WIN, reply);
        }
    }
}
