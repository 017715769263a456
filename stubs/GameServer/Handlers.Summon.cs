// Stand-in server, summons: scroll summon (exclusive "stone" summons included), piece summon, scroll combine, and the
// exclusive summon list (SUMMON_S_STONE_LIST_UPDATE). Costs come from the config tables (summon, summon_piece by born
// star as the client reads it, scroll_fusion); the new card goes out in CARD_S_ADD and the spent items in USER_S_*
// before the reply. Plainest pick where the real server rolls odds: the first collectable card of the card table whose
// school and born star the row's summon type names (WATER_FIRE_WOOD_345: water/fire/wood, born 3-5; SPECIAL_*: the
// current exclusive list; *_IFRIT: config.fire_ifrit_template_id), at its born star, not awakened. An exclusive list
// that is missing or expired is renewed for a day from the collectable cards born 3 stars or more.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public static partial class Handlers
    {
        static bool Collectable(JProperty card) { return card.Value["normal_data"] != null && (bool?)card.Value["normal_data"]["can_be_collected"] == true; }

        /// <summary>The player's current exclusive summon list, renewed (and pushed) when missing or expired.</summary>
        static pb.common.StoneSummonList StoneList(Client c)
        {
            List<pb.common.StoneSummonList> list = c.Player.Data.stone_list;
            if (list.Count == 0 || list[0].expire_utc <= World.UtcNow())
            {
                pb.common.StoneSummonList current = new pb.common.StoneSummonList { expire_utc = World.NextDayUtc() };
                foreach (JProperty card in ((Dbc.Table("card") as JObject)?.Properties() ?? Enumerable.Empty<JProperty>()))
                    if (Collectable(card) && Dbc.Int(card.Value, "born_star") >= 3) current.card_id.Add(int.Parse(card.Name));
                list.Insert(0, current);
                pb.summon.S_STONE_LIST_UPDATE u = new pb.summon.S_STONE_LIST_UPDATE();
                u.stone_list.AddRange(list);
                c.Send(pb.OPCODE.SUMMON_S_STONE_LIST_UPDATE, u);
            }
            return list[0];
        }

        /// <summary>The card template a summon of the type gives (0 when the card table has none).</summary>
        static int SummonPick(Client c, commdef.SUMMON_TYPE type)
        {
            string[] words = type.ToString().Split('_');
            string stars = words[words.Length - 1];
            if (stars == "IFRIT") return Dbc.Int(Dbc.Table("config"), "fire_ifrit_template_id");
            List<JProperty> cards = ((Dbc.Table("card") as JObject)?.Properties() ?? Enumerable.Empty<JProperty>()).Where(Collectable).ToList();
            if (words[0] == "SPECIAL")
            {
                List<int> pool = StoneList(c).card_id;
                cards = cards.Where(x => pool.Contains(int.Parse(x.Name))).ToList();
            }
            else cards = cards.Where(x => words.Contains(((string)x.Value["school"] ?? "").Replace("SCH_", ""))).ToList();
            JProperty pick = cards.FirstOrDefault(x => stars.Contains(Dbc.Int(x.Value, "born_star").ToString())) ?? cards.FirstOrDefault();
            return pick == null ? 0 : int.Parse(pick.Name);
        }

        /// <summary>Adds a new card of the template at its born star to the bag and sends CARD_S_ADD.</summary>
        static void SummonCard(Client c, int templateId)
        {
            pb.common.Card card = NewCard(c.World, templateId, Dbc.Int(Dbc.Row("card", templateId), "born_star", 1));
            c.Player.Data.card_in_bag.Add(card);
            pb.card.S_ADD add = new pb.card.S_ADD();
            add.card.Add(card);
            c.Send(pb.OPCODE.CARD_S_ADD, add);
            QuestCount(c, "summon");
            if (card.star == 5) Announce(c, pb.chat.MESSAGE_TYPE.SUMMON_BORN_STAR_5, templateId);
        }

        static void SUMMON_C_SUMMON_SCROLL(Client c, pb.summon.C_SUMMON_SCROLL m)
        {
            pb.login.S_INIT_DATA d = c.Player.Data;
            pb.summon.S_SUMMON_SCROLL r = new pb.summon.S_SUMMON_SCROLL { type = m.type };
            JToken row = Dbc.Row("summon", m.type);
            int need = Dbc.Int(row, "need_count", 1), gold = Dbc.Int(row, "gold_cost");
            bool diamond = m.type == commdef.SCROLL_TYPE.SCROLL_DIAMOND;
            pb.common.ScrollInfo scroll = d.scroll.Find(x => x.type == m.type);
            // No code names a scroll shortage (the client checks it first); the nearest, a currency shortage, answers it.
            if (row == null || (!diamond && (scroll == null || scroll.number < need))) r.error_code = pb.summon.S_SUMMON_SCROLL.ERROR_CODE.NOT_ENOUGH_DIAMOND;
            else if (diamond && d.diamond < need) r.error_code = pb.summon.S_SUMMON_SCROLL.ERROR_CODE.NOT_ENOUGH_DIAMOND;
            else if (d.card_in_bag.Count >= d.bag_capacity) r.error_code = pb.summon.S_SUMMON_SCROLL.ERROR_CODE.BAG_SPACE_LIMIT;
            else if (d.level < Dbc.Int(row, "need_level")) r.error_code = pb.summon.S_SUMMON_SCROLL.ERROR_CODE.USER_LEVEL_LIMIT;
            else if (d.gold < gold) r.error_code = pb.summon.S_SUMMON_SCROLL.ERROR_CODE.NOT_ENOUGH_GOLD;
            else
            {
                r.template_id = SummonPick(c, Dbc.Enum<commdef.SUMMON_TYPE>(row, "summon_type"));
                d.gold -= gold;
                if (diamond) d.diamond -= need;
                else
                {
                    scroll.number -= need;
                    pb.user.S_SCROLL_UPDATE su = new pb.user.S_SCROLL_UPDATE();
                    su.scroll.Add(scroll);
                    c.Send(pb.OPCODE.USER_S_SCROLL_UPDATE, su);
                }
                if (r.template_id != 0) SummonCard(c, r.template_id);
                PushUser(c);
            }
            c.Send(pb.OPCODE.SUMMON_S_SUMMON_SCROLL, r);
        }

        static void SUMMON_C_SUMMON_PIECE(Client c, pb.summon.C_SUMMON_PIECE m)
        {
            pb.login.S_INIT_DATA d = c.Player.Data;
            pb.summon.S_SUMMON_PIECE r = new pb.summon.S_SUMMON_PIECE { template_id = m.template_id };
            JToken card = Dbc.Row("card", m.template_id);
            JToken row = card == null ? null : Dbc.Row("summon_piece", Dbc.Int(card, "born_star"));
            int need = Dbc.Int(row, "count_need"), gold = Dbc.Int(row, "gold_cost");
            pb.common.PieceInfo piece = d.piece.Find(x => x.template_id == m.template_id);
            if (row == null || piece == null || piece.number < need) r.error_code = pb.summon.S_SUMMON_PIECE.ERROR_CODE.NOT_ENOUGH_PIECE;
            else if (d.card_in_bag.Count >= d.bag_capacity) r.error_code = pb.summon.S_SUMMON_PIECE.ERROR_CODE.BAG_SPACE_LIMIT;
            else if (d.gold < gold) r.error_code = pb.summon.S_SUMMON_PIECE.ERROR_CODE.NOT_ENOUGH_GOLD;
            else
            {
                d.gold -= gold;
                piece.number -= need;
                pb.user.S_PIECE_UPDATE pu = new pb.user.S_PIECE_UPDATE();
                pu.piece.Add(piece);
                c.Send(pb.OPCODE.USER_S_PIECE_UPDATE, pu);
                SummonCard(c, m.template_id);
                PushUser(c);
            }
            c.Send(pb.OPCODE.SUMMON_S_SUMMON_PIECE, r);
        }

        static void SUMMON_C_COMBINE(Client c, pb.summon.C_COMBINE m)
        {
            pb.login.S_INIT_DATA d = c.Player.Data;
            pb.summon.S_COMBINE r = new pb.summon.S_COMBINE { target_scroll = m };
            JToken row = (Dbc.Table("scroll_fusion") as JArray)?.FirstOrDefault(x => Dbc.Enum<commdef.SCROLL_TYPE>(x, "target_scroll") == m.target_scroll);
            commdef.SCROLL_TYPE materialType = Dbc.Enum<commdef.SCROLL_TYPE>(row, "material_scroll");
            int need = Dbc.Int(row, "material_cost"), gold = Dbc.Int(row, "gold_cost");
            pb.common.ScrollInfo material = d.scroll.Find(x => x.type == materialType);
            if (row == null || material == null || material.number < need) r.error_code = pb.summon.S_COMBINE.ERROR_CODE.NOT_ENOUGH_MATERIAL;
            else if (d.gold < gold) r.error_code = pb.summon.S_COMBINE.ERROR_CODE.NOT_ENOUGH_GOLD;
            else
            {
                d.gold -= gold;
                material.number -= need;
                pb.common.ScrollInfo target = d.scroll.Find(x => x.type == m.target_scroll);
                if (target == null) d.scroll.Add(target = new pb.common.ScrollInfo { type = m.target_scroll });
                target.number++;
                pb.user.S_SCROLL_UPDATE su = new pb.user.S_SCROLL_UPDATE();
                su.scroll.Add(material);
                su.scroll.Add(target);
                c.Send(pb.OPCODE.USER_S_SCROLL_UPDATE, su);
                PushUser(c);
            }
            c.Send(pb.OPCODE.SUMMON_S_COMBINE, r);
        }
    }
}
