// Stand-in game server's world boss: the WORLDBOSS_C_* requests (info, used cards, rank list, challenge) and its
// settlement. A challenge costs the config's energy and is worked out at once: each card deals a damage of 100 per
// level, the player gets a plain gold reward, and WORLDBOSS_S_BATTLE_START carries the result the client replays.
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class Player
    {
        public int WorldBossRemain = 3;
        public int WorldBossDamage;
        public List<int> WorldBossUsedCards = new List<int>();
    }

    public static partial class Handlers
    {
        const int WorldBossMaxCards = 5, WorldBossDamagePerLevel = 100, WorldBossGold = 100;

        static pb.common.WorldBossInfo WorldBossInfo(Player p)
        {
            return p.Data.world_boss_info ?? (p.Data.world_boss_info = new pb.common.WorldBossInfo { state = commdef.WORLD_BOSS_STATE.WBS_OPEN });
        }

        static void SendWorldBossUpdate(Client c)
        {
            c.Send(pb.OPCODE.WORLDBOSS_S_UPDATE, new pb.worldboss.S_UPDATE { world_boss_info = WorldBossInfo(c.Player), remain_challenge_count = c.Player.WorldBossRemain });
        }

        /// <summary>Players who hit the boss, most damage first.</summary>
        static List<Player> WorldBossRanking(Client c)
        {
            List<Player> players = new List<Player>();
            foreach (Player o in c.World.Players.Values) if (o.Data != null && o.WorldBossDamage > 0) players.Add(o);
            players.Sort((a, b) => b.WorldBossDamage.CompareTo(a.WorldBossDamage));
            return players;
        }

        /// <summary>The highest level of world_boss_level whose damage_need the damage reaches.</summary>
        static commdef.WORLD_BOSS_LEVEL WorldBossLevel(int damage)
        {
            commdef.WORLD_BOSS_LEVEL level = commdef.WORLD_BOSS_LEVEL.WBL_IRON;
            foreach (JProperty l in ((JObject)Dbc.Table("world_boss_level")).Properties())
                if (damage >= Dbc.Int(l.Value, "damage_need")) level = (commdef.WORLD_BOSS_LEVEL)Enum.Parse(typeof(commdef.WORLD_BOSS_LEVEL), l.Name);
            return level;
        }

        /// <summary>The world boss's settlement (GM ".boss_settle N"): the boss closes, the settlement ending in N seconds, or with
        /// N 0 it ends: each player who hit the boss gets the reward of the level the damage reached, and the boss opens anew.</summary>
        static void WorldBossSettle(Client c, int seconds)
        {
            long end = seconds > 0 ? World.UtcNow() + seconds : 0;
            foreach (Player p in c.World.Players.Values)
            {
                if (p.Data == null) continue;
                WorldBossInfo(p).state = end > 0 ? commdef.WORLD_BOSS_STATE.WBS_SETTLE : commdef.WORLD_BOSS_STATE.WBS_OPEN;
                WorldBossInfo(p).settle_time = end;
                if (end > 0 || p.WorldBossDamage == 0) continue;
                p.Data.world_boss_settle = new pb.login.WorldBossSettle { level = WorldBossLevel(p.WorldBossDamage) };
                p.Data.diamond += Dbc.Int(Dbc.Row("world_boss_level", p.Data.world_boss_settle.level), "diamond_reward");
                p.WorldBossDamage = 0;
                p.WorldBossUsedCards.Clear();
            }
            foreach (Client o in c.Server.Clients())
            {
                if (o.IsChat || o.Player == null) continue;
                SendWorldBossUpdate(o);
                PushUser(o);
            }
        }

        static void WORLDBOSS_C_QUERY_INFO(Client c, pb.worldboss.C_QUERY_INFO m)
        {
            SendWorldBossUpdate(c);
            pb.worldboss.S_QUERY_INFO r = new pb.worldboss.S_QUERY_INFO { remain_challenge_count = c.Player.WorldBossRemain };
            List<Player> ranking = WorldBossRanking(c);
            // the client reads the current rank always (rank 0: not ranked yet, at the lowest level)
            r.current_rank = new pb.worldboss.RankHistory { world_boss_level = commdef.WORLD_BOSS_LEVEL.WBL_IRON, damage = c.Player.WorldBossDamage, rank = ranking.IndexOf(c.Player) + 1, total_count = ranking.Count };
            c.Send(pb.OPCODE.WORLDBOSS_S_QUERY_INFO, r);
        }

        static void WORLDBOSS_C_QUERY_USED_CARD(Client c, pb.worldboss.C_QUERY_USED_CARD m)
        {
            pb.worldboss.S_QUERY_USED_CARD r = new pb.worldboss.S_QUERY_USED_CARD();
            r.used_cards.AddRange(c.Player.WorldBossUsedCards);
            c.Send(pb.OPCODE.WORLDBOSS_S_QUERY_USED_CARD, r);
        }

        /// <summary>The client sends this opcode with the arena's C_GET_WORLD_RANK_LIST type.</summary>
        static void WORLDBOSS_C_GET_RANK_LIST(Client c, pb.arena.C_GET_WORLD_RANK_LIST m)
        {
            pb.worldboss.S_GET_RANK_LIST r = new pb.worldboss.S_GET_RANK_LIST();
            List<Player> ranking = WorldBossRanking(c);
            for (int i = 0; i < ranking.Count; i++)
            {
                pb.login.S_INIT_DATA d = ranking[i].Data;
                r.rank.Add(new pb.worldboss.RankPlayerInfo { user_id = d.user_id, name = d.name, level = d.level, rank = i + 1, total_damage = ranking[i].WorldBossDamage });
            }
            c.Send(pb.OPCODE.WORLDBOSS_S_GET_RANK_LIST, r);
        }

        static void WORLDBOSS_C_CHALLENGE(Client c, pb.worldboss.C_CHALLENGE m)
        {
            Player p = c.Player;
            pb.worldboss.S_CHALLENGE r = new pb.worldboss.S_CHALLENGE();
            List<pb.common.Card> cards = new List<pb.common.Card>();
            foreach (int id in m.formation)
            {
                pb.common.Card card = FindCard(p, id);
                if (card != null) cards.Add(card);
            }
            if (p.WorldBossRemain <= 0) r.error_code = pb.worldboss.S_CHALLENGE.ERROR_CODE.CHANCE_USED_UP;
            else if (cards.Count == 0 || cards.Count < m.formation.Count) r.error_code = pb.worldboss.S_CHALLENGE.ERROR_CODE.NOT_ENOUGH_CARDS;
            else if (cards.Count > WorldBossMaxCards) r.error_code = pb.worldboss.S_CHALLENGE.ERROR_CODE.TOO_MUCH_CARDS;
            else if (m.formation.Exists(id => p.WorldBossUsedCards.Contains(id))) r.error_code = pb.worldboss.S_CHALLENGE.ERROR_CODE.CAN_FIGHT_ONLY_ONCE;
            else if (p.Data.energy < World.ShopConfig().world_boss_energy_cost) r.error_code = pb.worldboss.S_CHALLENGE.ERROR_CODE.NOT_ENOUGH_ENERGY;
            if (r.error_code != pb.worldboss.S_CHALLENGE.ERROR_CODE.OK)
            {
                c.Send(pb.OPCODE.WORLDBOSS_S_CHALLENGE, r);
                return;
            }
            pb.worldboss.S_BATTLE_START start = new pb.worldboss.S_BATTLE_START { evaluating = commdef.WORLD_BOSS_EVALUATING.WBE_F };
            foreach (pb.common.Card card in cards)
            {
                int damage = WorldBossDamagePerLevel * card.level;
                start.card_contribution.Add(new pb.worldboss.CardContribution { card_id = card.id, damage = damage });
                p.WorldBossDamage += damage;
                p.WorldBossUsedCards.Add(card.id);
            }
            start.challenge_reward.Add(new pb.worldboss.ChallengeReward { loot_gold = WorldBossGold });
            p.Data.gold += WorldBossGold;
            p.Data.energy -= World.ShopConfig().world_boss_energy_cost;
            p.WorldBossRemain--;
            PushUser(c);
            SendWorldBossUpdate(c);
            c.Send(pb.OPCODE.WORLDBOSS_S_CHALLENGE, r);
            c.Send(pb.OPCODE.WORLDBOSS_S_BATTLE_START, start);
        }
    }
}
