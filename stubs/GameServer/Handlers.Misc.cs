// Stand-in server, newbie guide progress and GM commands (".gold N", ".diamond N", ".energy N", ".level N",
// ".card TEMPLATE [STAR [LEVEL [AWAKENED]]]": AWAKENED 1 awakens it, ".scroll TYPE N": N scrolls of the SCROLL_TYPE
// number, ".arena_settle SECONDS": the arena's weekly settlement, 0 ends it, ".guild_settle SECONDS": the
// guild battle's, ".boss_settle SECONDS": the world boss's, ".maintain SECONDS": the server's maintenance, 0 ends it; in
// battle ".mana 1": the allies' mana is full, ".defeat 1": the enemies defeat the allies (revive offered), each at the
// end of the next move), and the online-energy activity's present, mailed once a window to a player who logs in while
// it runs.
using System;

namespace GameServer
{
    public static partial class Handlers
    {
        static void NEWBIE_C_SAVE_PROGRESS(Client c, pb.newbie.C_SAVE_PROGRESS m)
        {
            pb.login.S_INIT_DATA d = c.Player.Data;
            d.newbie_progress = m.progress;
            // Past the group's last step (the table's list, indexed by step) the group is done: the table's next group follows,
            // from its first step as the client starts a triggered group; after the last one the guide is over.
            Newtonsoft.Json.Linq.JArray steps = Dbc.Row("newbie_guide", d.newbie_group_id) as Newtonsoft.Json.Linq.JArray;
            if (steps != null && m.progress >= steps.Count)
            {
                bool next = Dbc.Row("newbie_guide", d.newbie_group_id + 1) != null;
                d.newbie_group_id = next ? d.newbie_group_id + 1 : 0;
                d.newbie_progress = next ? 1 : 0;
                if (next) c.Send(pb.OPCODE.NEWBIE_S_GROUP_TRIGGER, new pb.newbie.S_GROUP_TRIGGER { group_id = d.newbie_group_id });
            }
        }

        static void GM_C_COMMAND_REQUEST(Client c, pb.gm.C_COMMAND_REQUEST m)
        {
            pb.login.S_INIT_DATA d = c.Player.Data;
            string[] w = (m.text ?? "").Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            int n = 0, star = 0, level = 0, count = 0;
            bool ok = d.is_gm && w.Length >= 2 && int.TryParse(w[1], out n);
            if (ok)
            {
                switch (w[0])
                {
                    case ".gold": d.gold = n; break;
                    case ".diamond": d.diamond = n; break;
                    case ".energy": d.energy = n; break;
                    case ".level": d.level = n; d.exp = 0; QuestLevel(c, true); break;
                    case ".arena_settle": ArenaWeekSettle(c, n); break;
                    case ".guild_settle": GuildWeekSettle(c, n); break;
                    case ".boss_settle": WorldBossSettle(c, n); break;
                    case ".maintain": Maintain(c, n); break;
                    case ".mana": ok = c.Player.Battle != null; if (ok) c.Player.Battle.FillMana = true; break;
                    case ".defeat": ok = c.Player.Battle != null; if (ok) c.Player.Battle.Defeat = true; break;
                    case ".card":
                        if (w.Length < 3 || !int.TryParse(w[2], out star)) star = Dbc.Int(Dbc.Row("card", n), "born_star", 1);
                        ok = Dbc.Row("card", n) != null;
                        if (ok)
                        {
                            pb.common.Card card = NewCard(c.World, n, star);
                            if (w.Length > 3 && int.TryParse(w[3], out level))
                            {
                                card.level = level;
                                card.awakened = w.Length > 4 && w[4] == "1";
                                CardLevelAttr(card);
                            }
                            d.card_in_bag.Add(card);
                            pb.card.S_ADD add = new pb.card.S_ADD();
                            add.card.Add(card);
                            c.Send(pb.OPCODE.CARD_S_ADD, add);
                        }
                        break;
                    case ".scroll":
                        ok = w.Length >= 3 && int.TryParse(w[2], out count) && Enum.IsDefined(typeof(commdef.SCROLL_TYPE), n);
                        if (ok) ShopGiveScroll(c, (commdef.SCROLL_TYPE)n, count);
                        break;
                    default: ok = false; break;
                }
            }
            if (ok) PushUser(c);
            c.Send(pb.OPCODE.GM_S_COMMAND_RESPONSE, new pb.gm.S_COMMAND_RESPONSE { success = ok, info = ok ? m.text : "unknown command: " + m.text });
        }

        /// <summary>The server's maintenance (GM ".maintain N"): from now for N seconds the backend says the server is maintaining,
        /// and the players online are told; with N 0 it ends.</summary>
        static void Maintain(Client c, int seconds)
        {
            Backend.MaintainRemainingSecond = seconds;
            foreach (Client o in c.Server.Clients())
                if (seconds > 0 && !o.IsChat && o.Player != null)
                    o.Send(pb.OPCODE.USER_S_SERVER_MAINTAIN_NOTIFY, new pb.user.S_SERVER_MAINTAIN_NOTIFY { start_utc = World.UtcNow(), duration_second = seconds });
        }

        /// <summary>The online-energy activity's energy (its sub-activity's param) as an activity mail, once for each window.</summary>
        static void OnlineEnergy(Client c)
        {
            pb.activity.GameActivityInfo a = c.World.OpenActivity(commdef.GAME_ACTIVITY_TYPE.GAT_ONLINE_PRESENT_ENERGY);
            int energy = c.World.ActivityParam(commdef.GAME_ACTIVITY_TYPE.GAT_ONLINE_PRESENT_ENERGY, 0);
            if (a == null || energy <= 0 || c.Player.OnlineEnergyUtc == a.activity_info.expire_utc) return;
            c.Player.OnlineEnergyUtc = a.activity_info.expire_utc;
            c.Player.Mail.Add(new pb.mail.MailData { mail_id = c.World.NextId(), item_type = commdef.MAIL_ITEM_TYPE.MI_ENERGY, item_count = energy,
                expire_utc = a.activity_info.expire_utc, desc_type = commdef.MAIL_DESC.MD_ACTIVITY });
        }

        /// <summary>A new level-1 card of the template, with its table attrs and its spells at level 1.</summary>
        static pb.common.Card NewCard(World w, int templateId, int star)
        {
            Newtonsoft.Json.Linq.JToken row = Dbc.Row("card", templateId);
            Newtonsoft.Json.Linq.JToken attr = row == null ? null : row["normal_data"];
            return new pb.common.Card
            {
                id = w.NextId(), template_id = templateId, star = star, level = 1,
                base_attr = new pb.common.CardAttr
                {
                    hp = Dbc.Int(attr, "hp", 1000), attack = Dbc.Int(attr, "attack", 100), defense = Dbc.Int(attr, "defense", 50),
                    speed = Dbc.Int(attr, "speed", 100), crit_rate = Dbc.Int(attr, "crit_rate", 15), crit_damage = Dbc.Int(attr, "crit_damage", 50),
                    resistance = Dbc.Int(attr, "resistance", 15), accuracy = Dbc.Int(attr, "accuracy"),
                },
                extra_attr = new pb.common.CardAttr(),
                spells = new pb.common.CardSpells { spell_level_1 = 1, spell_level_2 = Dbc.Int(attr, "spell_id_2") > 0 ? 1 : 0, spell_level_3 = Dbc.Int(attr, "spell_id_3") > 0 ? 1 : 0 },
            };
        }
    }
}
