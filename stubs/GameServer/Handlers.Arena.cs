// Stand-in game server's arena: the ARENA_C_* requests (defense team, duel list and refresh, revenge list, a
// rival's formation, world rank list) and the arena side of a battle's settlement. Rivals are the other players
// of the world; the revenge records come from the player's "arena_revenge" list in seed.json.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class Player
    {
        /// <summary>The current duel opponents; null until first asked for.</summary>
        public List<pb.arena.DuelPlayer> ArenaDuel;
        public long ArenaDuelRefreshUtc;
        /// <summary>Who attacked the player's defense; null until first read from the seed.</summary>
        public List<pb.arena.RevengePlayer> ArenaRevenge;
    }

    public static partial class Handlers
    {
        const int DuelListSize = 5, DuelRefreshSeconds = 600, NpcRefreshSeconds = 3600;

        /// <summary>The player's own entry of seed.json's "players" (by account), or null.</summary>
        static JToken SeedOf(Player p)
        {
            JObject seed = JObject.Parse(File.ReadAllText(Settings.SeedPath()));
            foreach (JToken s in seed["players"] ?? new JArray())
                if ((string)s["account"] == p.Account) return s;
            return null;
        }

        /// <summary>A text of lang_global, in its first language (the server has no language of its own).</summary>
        static string GlobalText(int langId)
        {
            JToken row = Dbc.Row("lang_global", langId);
            return row == null ? "" : (string)row["text"][0];
        }

        static pb.common.ArenaHistory ArenaCurrent(Player p)
        {
            return p.Data.current_rank ?? (p.Data.current_rank = new pb.common.ArenaHistory { arena_level = commdef.ARENA_LEVEL.AL_IRON });
        }

        static List<pb.arena.DuelPlayer> ArenaDuelList(Client c)
        {
            if (c.Player.ArenaDuel == null) RefreshDuel(c);
            return c.Player.ArenaDuel;
        }

        static void RefreshDuel(Client c)
        {
            List<pb.arena.DuelPlayer> list = new List<pb.arena.DuelPlayer>();
            foreach (Player o in c.World.Players.Values)
            {
                if (o == c.Player || o.Data == null || list.Count >= DuelListSize) continue;
                list.Add(new pb.arena.DuelPlayer { uid = o.Data.user_id, name = o.Data.name, level = o.Data.level, arena_point = ArenaCurrent(o).arena_point });
            }
            c.Player.ArenaDuel = list;
            c.Player.ArenaDuelRefreshUtc = World.UtcNow() + DuelRefreshSeconds;
        }

        static List<pb.arena.RevengePlayer> ArenaRevengeList(Client c)
        {
            Player p = c.Player;
            if (p.ArenaRevenge != null) return p.ArenaRevenge;
            p.ArenaRevenge = new List<pb.arena.RevengePlayer>();
            JToken seed = SeedOf(p);
            foreach (JToken r in (seed == null ? null : seed["arena_revenge"]) ?? new JArray())
            {
                Player rival;
                if (!c.World.Players.TryGetValue((long)r["user_id"], out rival)) continue;
                p.ArenaRevenge.Add(new pb.arena.RevengePlayer
                {
                    id = (int)r["id"], user_id = rival.Data.user_id, name = rival.Data.name, level = rival.Data.level,
                    arena_point = ArenaCurrent(rival).arena_point, defense_utc = World.UtcNow() - (long)(r["seconds_ago"] ?? 3600),
                    defense_victory = (bool)(r["defense_victory"] ?? false),
                });
            }
            return p.ArenaRevenge;
        }

        static void SendDuelList(Client c)
        {
            pb.arena.S_UPDATE_DUEL_LIST m = new pb.arena.S_UPDATE_DUEL_LIST();
            m.player.AddRange(ArenaDuelList(c));
            m.next_refresh_utc = c.Player.ArenaDuelRefreshUtc;
            c.Send(pb.OPCODE.ARENA_S_UPDATE_DUEL_LIST, m);
        }

        static void ARENA_C_SET_DEFENSE(Client c, pb.arena.C_SET_DEFENSE m)
        {
            pb.arena.S_SET_DEFENSE r = new pb.arena.S_SET_DEFENSE();
            if (c.Player.Data.arena_weekly_settle_end_utc > 0) r.error_code = pb.arena.S_SET_DEFENSE.ERROR_CODE.CANT_SET_WHEN_SETTLE;
            else if (m.formation.Count == 0) r.error_code = pb.arena.S_SET_DEFENSE.ERROR_CODE.WRONG_CARD_COUNT;
            else if (m.formation.Exists(f => f.is_aid || FindCard(c.Player, f.card_id) == null)) r.error_code = pb.arena.S_SET_DEFENSE.ERROR_CODE.CARD_NOT_EXISTS;
            if (r.error_code == pb.arena.S_SET_DEFENSE.ERROR_CODE.OK)
            {
                c.Player.Data.arena_defense_formation.Clear();
                c.Player.Data.arena_defense_formation.AddRange(m.formation);
                pb.arena.S_DEFENSE_UPDATE up = new pb.arena.S_DEFENSE_UPDATE();
                up.formation.AddRange(m.formation);
                c.Send(pb.OPCODE.ARENA_S_DEFENSE_UPDATE, up);
            }
            c.Send(pb.OPCODE.ARENA_S_SET_DEFENSE, r);
        }

        static void ARENA_C_GET_DUEL_LIST(Client c, pb.arena.C_GET_DUEL_LIST m)
        {
            pb.arena.S_GET_DUEL_LIST r = new pb.arena.S_GET_DUEL_LIST();
            if (c.Player.Data.arena_defense_formation.Count == 0) r.error_code = pb.arena.S_GET_DUEL_LIST.ERROR_CODE.DEFENSE_NOT_SET;
            else SendDuelList(c);
            c.Send(pb.OPCODE.ARENA_S_GET_DUEL_LIST, r);
        }

        static void ARENA_C_REFRESH_DUEL_LIST(Client c, pb.arena.C_REFRESH_DUEL_LIST m)
        {
            pb.arena.S_REFRESH_DUEL_LIST r = new pb.arena.S_REFRESH_DUEL_LIST();
            if (c.Player.Data.arena_defense_formation.Count == 0) r.error_code = pb.arena.S_REFRESH_DUEL_LIST.ERROR_CODE.DEFENSE_NOT_SET;
            else if (c.Player.ArenaDuel != null && World.UtcNow() < c.Player.ArenaDuelRefreshUtc) r.error_code = pb.arena.S_REFRESH_DUEL_LIST.ERROR_CODE.TIME_LIMIT;
            else
            {
                RefreshDuel(c);
                SendDuelList(c);
            }
            c.Send(pb.OPCODE.ARENA_S_REFRESH_DUEL_LIST, r);
        }

        static void ARENA_C_GET_REVENGE_LIST(Client c, pb.arena.C_GET_REVENGE_LIST m)
        {
            pb.arena.S_GET_REVENGE_LIST r = new pb.arena.S_GET_REVENGE_LIST();
            r.player.AddRange(ArenaRevengeList(c));
            c.Send(pb.OPCODE.ARENA_S_GET_REVENGE_LIST, r);
        }

        static void ARENA_C_GET_ENEMY_FORMATION(Client c, pb.arena.C_GET_ENEMY_FORMATION m)
        {
            pb.arena.S_GET_ENEMY_FORMATION r = new pb.arena.S_GET_ENEMY_FORMATION();
            Player rival = Rival(c, m.user_id);
            List<BattleUnit> units = new List<BattleUnit>();
            if (rival != null) AddRivalCards(units, rival, rival.Data.arena_defense_formation);
            if (units.Count == 0) r.error_code = pb.arena.S_GET_ENEMY_FORMATION.ERROR_CODE.FORMATION_NOT_EXISTS;
            foreach (BattleUnit u in units)
                r.formation.Add(new pb.arena.EnemyCard { position_number = u.Position, template_id = u.TemplateId, star = u.Star, awakened = u.Awakened, level = u.Level });
            c.Send(pb.OPCODE.ARENA_S_GET_ENEMY_FORMATION, r);
        }

        /// <summary>Every player by arena point, highest first; each one's rank is the place in that order.</summary>
        static List<Player> ArenaRanking(World w)
        {
            List<Player> players = new List<Player>();
            foreach (Player o in w.Players.Values) if (o.Data != null) players.Add(o);
            players.Sort((a, b) => ArenaCurrent(b).arena_point.CompareTo(ArenaCurrent(a).arena_point));
            for (int i = 0; i < players.Count; i++) ArenaCurrent(players[i]).rank = i + 1;
            return players;
        }

        static void ARENA_C_GET_WORLD_RANK_LIST(Client c, pb.arena.C_GET_WORLD_RANK_LIST m)
        {
            pb.arena.S_GET_WORLD_RANK_LIST r = new pb.arena.S_GET_WORLD_RANK_LIST();
            foreach (Player o in ArenaRanking(c.World))
                r.rank.Add(new pb.arena.RankPlayerInfo { user_id = o.Data.user_id, name = o.Data.name, level = o.Data.level, arena_piont = ArenaCurrent(o).arena_point, arena_rank = ArenaCurrent(o).rank });
            c.Send(pb.OPCODE.ARENA_S_CURRENT_HISTORY_UPDATE, new pb.arena.S_CURRENT_HISTORY_UPDATE { history = ArenaCurrent(c.Player) });
            c.Send(pb.OPCODE.ARENA_S_WORLD_RANK_UTC_UPDATE, new pb.arena.S_WORLD_RANK_UTC_UPDATE { next_refresh_utc = c.Player.Data.arena_rank_refresh_utc });
            c.Send(pb.OPCODE.ARENA_S_GET_WORLD_RANK_LIST, r);
        }

        /// <summary>The weekly settlement (GM ".arena_settle N"): for every player it starts, ending in N seconds, or with N 0 it
        /// ends: the week's rank is the last week's history, and its level's reward (arena_level) is given.</summary>
        static void ArenaWeekSettle(Client c, int seconds)
        {
            long end = seconds > 0 ? World.UtcNow() + seconds : 0;
            foreach (Player p in ArenaRanking(c.World))
            {
                p.Data.arena_weekly_settle_end_utc = end;
                if (end > 0) continue;
                p.Data.last_week_rank = ProtoBuf.Serializer.DeepClone(ArenaCurrent(p));
                p.Data.weekly_arena_reward = new pb.login.ArenaWeekSettle { level = p.Data.last_week_rank.arena_level };
                p.Data.diamond += Dbc.Int(Dbc.Row("arena_level", p.Data.last_week_rank.arena_level), "diamond_reward");
            }
            foreach (Client o in c.Server.Clients())
            {
                if (o.IsChat || o.Player == null) continue;
                // An arena battle under way is broken off by the settlement.
                BattleSim b = o.Player.Battle;
                if (end > 0 && b != null && (b.Type == commdef.BATTLE_TYPE.PVE_ARENA_NPC || b.Type == commdef.BATTLE_TYPE.PVE_ARENA_DUEL || b.Type == commdef.BATTLE_TYPE.PVE_ARENA_REVENGE))
                {
                    o.Player.Battle = null;
                    o.Send(pb.OPCODE.BATTLE_S_INTERRUPT, new pb.battle.S_INTERRUPT { interrupt_type = pb.battle.S_INTERRUPT.INTERRUPT_TYPE.ARENA_WEEK_SETTLE });
                }
                if (end > 0) o.Send(pb.OPCODE.ARENA_S_WEEK_SETTLE_START, new pb.arena.S_WEEK_SETTLE_START { end_utc = end });
                else
                {
                    o.Send(pb.OPCODE.ARENA_S_LAST_WEEK_HISTORY_UPDATE, new pb.arena.S_LAST_WEEK_HISTORY_UPDATE { history = o.Player.Data.last_week_rank });
                    PushUser(o);
                    o.Send(pb.OPCODE.ARENA_S_WEEK_SETTLE_END, new pb.arena.S_WEEK_SETTLE_END());
                }
            }
        }

        /// <summary>Arena points, glory and the opponent's state after an arena battle; pushes the changes.</summary>
        static pb.battle.ArenaResult ArenaSettle(Client c, BattleSim b, bool win)
        {
            Player p = c.Player;
            pb.common.ArenaHistory h = ArenaCurrent(p);
            pb.battle.ArenaResult r = new pb.battle.ArenaResult { arena_point_win = ArenaPointWin, arena_point_lose = ArenaPointLose, glory_reward = win ? LootGlory : 0 };
            Player rival = Rival(c, b.RivalUserId);
            if (rival != null)
            {
                r.rival_name = rival.Data.name;
                r.rival_level = rival.Data.level;
                r.rival_arena_point = ArenaCurrent(rival).arena_point;
            }
            if (b.Type == commdef.BATTLE_TYPE.PVE_ARENA_NPC)
            {
                r.rival_name = GlobalText(Dbc.Int(Dbc.Row("arena_npc", b.BattleId), "name_lang_id"));
                r.rival_level = p.Data.level;
                pb.common.ArenaNpc npc = p.Data.arena_npc.Find(n => n.id == b.BattleId);
                if (npc != null)
                {
                    npc.ready = false;
                    npc.refresh_utc = World.UtcNow() + NpcRefreshSeconds;
                    c.Send(pb.OPCODE.ARENA_S_NPC_UPDATE, new pb.arena.S_NPC_UPDATE { npc = npc });
                }
            }
            h.arena_point = Math.Max(0, h.arena_point + (win ? ArenaPointWin : -ArenaPointLose));
            if (b.Type != commdef.BATTLE_TYPE.PVE_ARENA_NPC)
            {
                h.total_duel_count++;
                if (win) h.duel_victory_count++;
            }
            r.my_arena_point = h.arena_point;
            if (win) p.Data.glory += LootGlory;
            if (b.Type == commdef.BATTLE_TYPE.PVE_ARENA_DUEL && win)
            {
                pb.arena.DuelPlayer d = ArenaDuelList(c).Find(x => x.uid == b.RivalUserId);
                if (d != null) d.is_voctory = true;
                SendDuelList(c);
            }
            if (b.Type == commdef.BATTLE_TYPE.PVE_ARENA_REVENGE)
            {
                pb.arena.RevengePlayer rec = ArenaRevengeList(c).Find(x => x.id == b.RevengeId);
                if (rec != null) rec.revenge_result = win ? pb.arena.RevengePlayer.REVENGE_RESULT.VICTORY : pb.arena.RevengePlayer.REVENGE_RESULT.DEFEATED;
            }
            c.Send(pb.OPCODE.ARENA_S_CURRENT_HISTORY_UPDATE, new pb.arena.S_CURRENT_HISTORY_UPDATE { history = h });
            if (p.Data.highest_rank == null || h.arena_point > p.Data.highest_rank.arena_point)
            {
                p.Data.highest_rank = new pb.common.ArenaHistory { arena_level = h.arena_level, rank = h.rank, arena_point = h.arena_point, duel_victory_count = h.duel_victory_count, total_duel_count = h.total_duel_count, defense_victory_count = h.defense_victory_count, total_defense_count = h.total_defense_count };
                c.Send(pb.OPCODE.ARENA_S_HIGHEST_HISTORY_UPDATE, new pb.arena.S_HIGHEST_HISTORY_UPDATE { history = p.Data.highest_rank });
            }
            return r;
        }
    }
}
