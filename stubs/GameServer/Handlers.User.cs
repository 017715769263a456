// Stand-in server, user: main card, bag and storage capacity, secret tickets, best times, card usage, other players'
// info and detail, account reset; and the helpers the card/rune/summon handlers share (user push, card lookup).
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public static partial class Handlers
    {
        const int CapacityStep = 5;
        // No table of the client's names a recovery interval (it only counts down to next_*_utc): one point each interval.
        const long EnergyInterval = 300, TicketInterval = 1800;

        /// <summary>Energy and arena tickets come back one point an interval up to their max; the next point's time is 0 when full.</summary>
        static void Regenerate(pb.login.S_INIT_DATA d)
        {
            long now = World.UtcNow();
            for (; d.energy < d.max_energy && d.next_energy_utc != 0 && d.next_energy_utc <= now; d.next_energy_utc += EnergyInterval) d.energy++;
            d.next_energy_utc = d.energy >= d.max_energy ? 0 : d.next_energy_utc == 0 ? now + EnergyInterval : d.next_energy_utc;
            for (; d.ticket < d.max_ticket && d.next_ticket_utc != 0 && d.next_ticket_utc <= now; d.next_ticket_utc += TicketInterval) d.ticket++;
            d.next_ticket_utc = d.ticket >= d.max_ticket ? 0 : d.next_ticket_utc == 0 ? now + TicketInterval : d.next_ticket_utc;
        }

        /// <summary>USER_S_UPDATE with the player's absolute values.</summary>
        static void PushUser(Client c)
        {
            pb.login.S_INIT_DATA d = c.Player.Data;
            Regenerate(d);
            c.Send(pb.OPCODE.USER_S_UPDATE, new pb.user.S_UPDATE
            {
                level = d.level, exp = d.exp, gold = d.gold, diamond = d.diamond, friend_point = d.friend_point,
                energy = d.energy, max_energy = d.max_energy, next_energy_utc = d.next_energy_utc, ticket = d.ticket,
                max_ticket = d.max_ticket, next_ticket_utc = d.next_ticket_utc, glory = d.glory, guild_point = d.guild_point,
                prefix_stone = d.prefix_stone, main_card_id = d.main_card_id, bag_capacity = d.bag_capacity,
                storage_capacity = d.storage_capacity, double_exp = d.double_exp,
            });
        }

        /// <summary>The player's card in the bag, else in storage (storage = true); null when neither has it.</summary>
        static pb.common.Card CardOf(Player p, int id, out bool storage)
        {
            pb.common.Card card = p.Data.card_in_bag.Find(x => x.id == id);
            storage = card == null;
            if (card == null) card = p.Data.card_in_storage.Find(x => x.id == id);
            return card;
        }

        /// <summary>CARD_S_UPDATE or CARD_S_STORAGE_UPDATE with the card.</summary>
        static void PushCard(Client c, pb.common.Card card, bool storage)
        {
            if (storage)
            {
                pb.card.S_STORAGE_UPDATE s = new pb.card.S_STORAGE_UPDATE();
                s.card.Add(card);
                c.Send(pb.OPCODE.CARD_S_STORAGE_UPDATE, s);
            }
            else
            {
                pb.card.S_UPDATE u = new pb.card.S_UPDATE();
                u.card.Add(card);
                c.Send(pb.OPCODE.CARD_S_UPDATE, u);
            }
        }

        static bool InArenaDefense(Player p, int cardId) { return p.Data.arena_defense_formation.Any(f => !f.is_aid && f.card_id == cardId); }

        static void USER_C_SET_MAIN_CARD(Client c, pb.user.C_SET_MAIN_CARD m)
        {
            Player p = c.Player;
            if (!p.Data.card_in_bag.Any(x => x.id == m.card_id))
            {
                c.Send(pb.OPCODE.USER_S_SET_MAIN_CARD, new pb.user.S_SET_MAIN_CARD { error_code = pb.user.S_SET_MAIN_CARD.ERROR_CODE.CARD_NOT_EXISTS });
                return;
            }
            p.Data.main_card_id = m.card_id;
            PushUser(c);
            c.Send(pb.OPCODE.USER_S_SET_MAIN_CARD, new pb.user.S_SET_MAIN_CARD { error_code = pb.user.S_SET_MAIN_CARD.ERROR_CODE.OK });
        }

        /// <summary>
        /// Pays for a capacity step at the price of the table's row for the capacity after it (bag_expand / storage_expand):
        /// 0 paid, 1 at the config's limit, 2 short of gold, 3 short of diamonds (the error codes of both replies).
        /// </summary>
        static int Expand(Player p, bool useGold, int capacity, string table, string limit)
        {
            // The client prices a step by the capacity rounded up to the next multiple of five.
            Newtonsoft.Json.Linq.JToken row = Dbc.Row(table, capacity - capacity % CapacityStep + CapacityStep);
            if (capacity >= Dbc.Int(Dbc.Table("config"), limit) || row == null) return 1;
            int gold = Dbc.Int(row, "gold_cost"), diamond = Dbc.Int(row, "diamond_cost");
            if (useGold) { if (p.Data.gold < gold) return 2; p.Data.gold -= gold; }
            else { if (p.Data.diamond < diamond) return 3; p.Data.diamond -= diamond; }
            return 0;
        }

        static void USER_C_EXPAND_BAG_CAPACITY(Client c, pb.user.C_EXPAND_BAG_CAPACITY m)
        {
            int r = Expand(c.Player, m.use_gold, c.Player.Data.bag_capacity, "bag_expand", "card_bag_capacity_limit");
            if (r == 0) { c.Player.Data.bag_capacity += CapacityStep; PushUser(c); }
            c.Send(pb.OPCODE.USER_S_EXPAND_BAG_CAPACITY, new pb.user.S_EXPAND_BAG_CAPACITY { error_code = (pb.user.S_EXPAND_BAG_CAPACITY.ERROR_CODE)r });
        }

        static void USER_C_EXPAND_STORAGE_CAPACITY(Client c, pb.user.C_EXPAND_STORAGE_CAPACITY m)
        {
            int r = Expand(c.Player, m.use_gold, c.Player.Data.storage_capacity, "storage_expand", "storage_capacity_limit");
            if (r == 0) { c.Player.Data.storage_capacity += CapacityStep; PushUser(c); }
            c.Send(pb.OPCODE.USER_S_EXPAND_STORAGE_CAPACITY, new pb.user.S_EXPAND_STORAGE_CAPACITY { error_code = (pb.user.S_EXPAND_STORAGE_CAPACITY.ERROR_CODE)r });
        }

        static void USER_C_USE_SECRET_TICKET(Client c, pb.user.C_USE_SECRET_TICKET m)
        {
            pb.login.S_INIT_DATA d = c.Player.Data;
            pb.common.SecretTicket ticket = d.secret_ticket.Find(x => x.card_template == m.card_template);
            if (ticket == null || ticket.count <= 0)
            {
                c.Send(pb.OPCODE.USER_S_USE_SECRET_TICKET, new pb.user.S_USE_SECRET_TICKET { error_code = pb.user.S_USE_SECRET_TICKET.ERROR_CODE.NO_TICKET });
                return;
            }
            ticket.count--;
            pb.user.S_SECRET_TICKET_UPDATE tu = new pb.user.S_SECRET_TICKET_UPDATE();
            tu.secret_ticket.Add(ticket);
            c.Send(pb.OPCODE.USER_S_SECRET_TICKET_UPDATE, tu);
            // The secret opens for an hour (or an hour more).
            pb.common.SecretOpenInfo open = d.dungeon_secret.Find(x => x.card_template_id == m.card_template);
            if (open == null) d.dungeon_secret.Add(open = new pb.common.SecretOpenInfo { card_template_id = m.card_template });
            open.expired_time = System.Math.Max(open.expired_time, World.UtcNow()) + 3600;
            pb.user.S_SECRET_UPDATE su = new pb.user.S_SECRET_UPDATE();
            su.dungeon_secret.AddRange(d.dungeon_secret);
            c.Send(pb.OPCODE.USER_S_SECRET_UPDATE, su);
            c.Send(pb.OPCODE.USER_S_USE_SECRET_TICKET, new pb.user.S_USE_SECRET_TICKET { error_code = pb.user.S_USE_SECRET_TICKET.ERROR_CODE.OK });
            Announce(c, pb.chat.MESSAGE_TYPE.OPEN_SECRET, m.card_template);
        }

        static void BestTime(List<pb.common.BattleBestTime> list, int battleId, int second)
        {
            pb.common.BattleBestTime t = list.Find(x => x.battle_id == battleId);
            if (t == null) list.Add(new pb.common.BattleBestTime { battle_id = battleId, second = second });
            else if (second < t.second) t.second = second;
        }

        static void USER_C_REPORT_CHAPTER_BEST_TIME(Client c, pb.user.C_REPORT_CHAPTER_BEST_TIME m)
        {
            BestTime(c.Player.Data.chapter_best_time, m.battle_id, m.second);
        }

        static void USER_C_REPORT_DUNGEON_BEST_TIME(Client c, pb.user.C_REPORT_DUNGEON_BEST_TIME m)
        {
            BestTime(c.Player.Data.dungeon_best_time, m.battle_id, m.second);
        }

        static void USER_C_REPORT_SECRET_BEST_TIME(Client c, pb.user.C_REPORT_SECRET_BEST_TIME m)
        {
            List<pb.common.SecretBestTime> list = c.Player.Data.secret_best_time;
            pb.common.SecretBestTime t = list.Find(x => x.card_template_id == m.card_template_id && x.level == m.level);
            if (t == null) list.Add(new pb.common.SecretBestTime { card_template_id = m.card_template_id, level = m.level, second = m.second });
            else if (m.second < t.second) t.second = m.second;
        }

        /// <summary>Which cards players used on the dungeon's won battles (recorded as each battle is won).</summary>
        static void USER_C_GET_CARD_USED(Client c, pb.user.C_GET_CARD_USED m)
        {
            pb.user.S_GET_CARD_USED r = new pb.user.S_GET_CARD_USED { dungeon_type = m.dungeon_type };
            List<pb.user.BattleCardUsed> used;
            if (c.World.CardUsed.TryGetValue(m.dungeon_type, out used)) r.battle_card_used.AddRange(used);
            c.Send(pb.OPCODE.USER_S_GET_CARD_USED, r);
        }

        static void USER_C_QUERY_CHAT_USER_INFO(Client c, pb.user.C_QUERY_CHAT_USER_INFO m)
        {
            Player o = c.World.FindPlayer(m.user_id);
            pb.user.S_QUERY_CHAT_USER_INFO r = new pb.user.S_QUERY_CHAT_USER_INFO { error_code = pb.user.S_QUERY_CHAT_USER_INFO.ERROR_CODE.Ok };
            if (o != null && o.Data != null)
            {
                bool storage;
                pb.common.Card main = CardOf(o, o.Data.main_card_id, out storage);
                r.user_info = new pb.user.ChatUserInfo
                {
                    id = o.Data.user_id, name = o.Data.name, level = o.Data.level, arena_level = o.Data.current_rank.arena_level,
                    card_template_id = main == null ? 0 : main.template_id, card_star = main == null ? 0 : main.star,
                    card_awakened = main != null && main.awakened,
                };
            }
            c.Send(pb.OPCODE.USER_S_QUERY_CHAT_USER_INFO, r);
        }

        /// <summary>Another player's cards: the arena defense formation (or the first bag cards when none is set).</summary>
        static void USER_C_QUERY_PLAYER_DETAIL(Client c, pb.user.C_QUERY_PLAYER_DETAIL m)
        {
            Player o = c.World.FindPlayer(m.player_id);
            pb.user.S_QUERY_PLAYER_DETAIL r = new pb.user.S_QUERY_PLAYER_DETAIL { error_code = pb.user.S_QUERY_PLAYER_DETAIL.ERROR_CODE.OK };
            if (o != null && o.Data != null)
            {
                bool storage;
                foreach (pb.common.FormationInfo f in o.Data.arena_defense_formation)
                {
                    pb.common.Card card = f.is_aid ? null : CardOf(o, f.card_id, out storage);
                    if (card != null) r.card.Add(card);
                }
                if (r.card.Count == 0) r.card.AddRange(o.Data.card_in_bag.Take(5));
            }
            c.Send(pb.OPCODE.USER_S_QUERY_PLAYER_DETAIL, r);
        }

        /// <summary>Starts the account over from the new player's state, keeping its id; once a day. The nickname box names it again.</summary>
        static void USER_C_ACCOUNT_INITIALIZE(Client c, pb.user.C_ACCOUNT_INITIALIZE m)
        {
            Player p = c.Player;
            long now = World.UtcNow();
            if (p.Data.account_initialize_expired_time > now)
            {
                c.Send(pb.OPCODE.USER_S_ACCOUNT_INITIALIZE, new pb.user.S_ACCOUNT_INITIALIZE { error_code = pb.user.S_ACCOUNT_INITIALIZE.ERROR_CODE.TIME_LIMIT });
                return;
            }
            long id = p.Data.user_id;
            p.Data = Newtonsoft.Json.JsonConvert.DeserializeObject<pb.login.S_INIT_DATA>(c.World.NewPlayerJson);
            p.Data.user_id = id;
            p.Data.account_initialize_expired_time = now + 86400;
            c.Send(pb.OPCODE.USER_S_ACCOUNT_INITIALIZE, new pb.user.S_ACCOUNT_INITIALIZE { error_code = pb.user.S_ACCOUNT_INITIALIZE.ERROR_CODE.OK });
        }
    }
}
