// Stand-in server, runes: sell, engrave, remove from a bag or storage card, power up (bag rune, bag card rune, storage
// card rune) and prefix transform (the same three). Costs come from the config tables (config, rune_up,
// rune_level_up_attr, rune_prefix); a bag rune's change goes out in RUNE_S_ADD/DEL/UPDATE and an engraved rune's in
// its card's CARD_S_UPDATE / CARD_S_STORAGE_UPDATE, before the reply. Plainest rules where the client holds none: a
// power-up always succeeds (main attribute to the table's value at the new level; every third level an extra attribute
// appears or rises), a prefix transform gives the next prefix of the rune_prefix table, a sale pays the rune's price,
// and a rune engraved over another destroys the old one.
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public static partial class Handlers
    {
        /// <summary>The rune engraved in the slot of the player's bag card (storage = false) or storage card (storage = true).</summary>
        static pb.common.Rune EngravedRune(Player p, int cardId, commdef.RUNE_SLOT slot, bool storage, out pb.common.Card card)
        {
            card = (storage ? p.Data.card_in_storage : p.Data.card_in_bag).Find(x => x.id == cardId);
            return card == null ? null : card.rune.Find(x => x.data != null && x.data.position == slot);
        }

        static void PushRune(Client c, pb.common.Rune rune)
        {
            pb.rune.S_UPDATE u = new pb.rune.S_UPDATE();
            u.rune.Add(rune);
            c.Send(pb.OPCODE.RUNE_S_UPDATE, u);
        }

        static void DelRune(Client c, pb.common.Rune rune)
        {
            c.Player.Data.rune.Remove(rune);
            pb.rune.S_DEL del = new pb.rune.S_DEL();
            del.rune_id.Add(rune.id);
            c.Send(pb.OPCODE.RUNE_S_DEL, del);
        }

        static void RUNE_C_SELL(Client c, pb.rune.C_SELL m)
        {
            pb.common.Rune rune = c.Player.Data.rune.Find(x => x.id == m.rune_id);
            if (rune != null)
            {
                c.Player.Data.gold += rune.price;
                DelRune(c, rune);
                PushUser(c);
            }
            c.Send(pb.OPCODE.RUNE_S_SELL, new pb.rune.S_SELL());
        }

        static void RUNE_C_ENGRAVE(Client c, pb.rune.C_ENGRAVE m)
        {
            pb.rune.S_ENGRAVE r = new pb.rune.S_ENGRAVE();
            pb.common.Card card = c.Player.Data.card_in_bag.Find(x => x.id == m.card_id);
            pb.common.Rune rune = c.Player.Data.rune.Find(x => x.id == m.rune_id);
            if (card == null || rune == null || rune.data == null)
            {
                // The reply has no error but OK: an impossible engrave gets no reply the client could mistake for success.
                return;
            }
            card.rune.RemoveAll(x => x.data != null && x.data.position == rune.data.position);
            card.rune.Add(rune);
            DelRune(c, rune);
            PushCard(c, card, false);
            r.slot = new pb.rune.EngraveSlot { slot = rune.data.position };
            c.Send(pb.OPCODE.RUNE_S_ENGRAVE, r);
        }

        /// <summary>Takes the rune out of the card into the bag: 0 done, 1 short of gold, 2 rune bag full, 3 no such rune.</summary>
        static int RemoveRune(Client c, int cardId, commdef.RUNE_SLOT slot, bool storage)
        {
            pb.login.S_INIT_DATA d = c.Player.Data;
            pb.common.Card card;
            pb.common.Rune rune = EngravedRune(c.Player, cardId, slot, storage, out card);
            if (rune == null) return 3;
            int cost = c.World.OpenActivity(commdef.GAME_ACTIVITY_TYPE.GAT_RUNE_REMOVE_FREE) != null ? 0 : Dbc.Int(Dbc.Row("rune_up", rune.data.star), "remove_cost");
            if (d.gold < cost) return 1;
            if (d.rune.Count >= Dbc.Int(Dbc.Table("config"), "rune_bag_capacity_limit", 200)) return 2;
            d.gold -= cost;
            card.rune.Remove(rune);
            d.rune.Add(rune);
            pb.rune.S_ADD add = new pb.rune.S_ADD();
            add.rune.Add(rune);
            c.Send(pb.OPCODE.RUNE_S_ADD, add);
            PushCard(c, card, storage);
            PushUser(c);
            return 0;
        }

        static void RUNE_C_REMOVE(Client c, pb.rune.C_REMOVE m)
        {
            int r = RemoveRune(c, m.card_id, m.slot, false);
            if (r == 3) return;
            c.Send(pb.OPCODE.RUNE_S_REMOVE, new pb.rune.S_REMOVE { error_code = (pb.rune.S_REMOVE.ERROR_CODE)r });
        }

        static void RUNE_C_STORAGE_REMOVE(Client c, pb.rune.C_STORAGE_REMOVE m)
        {
            RemoveRune(c, m.card_id, m.slot, true);
            c.Send(pb.OPCODE.RUNE_S_STORAGE_REMOVE, new pb.rune.S_STORAGE_REMOVE());
        }

        /// <summary>An attribute's value on a rune of the star at the level (rune_level_up_attr), or otherwise when the table has none.</summary>
        static int RuneAttrValue(int star, commdef.ATTR_TYPE type, int level, int otherwise)
        {
            JToken row = Dbc.Row("rune_level_up_attr", star);
            JToken attr = row is JArray && (int)type < ((JArray)row).Count ? row[(int)type] : null;
            JArray levels = attr == null || attr.Type == JTokenType.Null ? null : attr["level"] as JArray;
            return levels != null && level < levels.Count ? (int)levels[level] : otherwise;
        }

        /// <summary>A new level-0 rune of the type and star in slot 1, whose main attribute is a fixed attack of the table's value.</summary>
        static pb.common.RuneData NewRuneData(commdef.RUNE_TYPE type, int star)
        {
            return new pb.common.RuneData { type = type, position = commdef.RUNE_SLOT.RS_1, star = star,
                main_attr = new pb.common.RuneAttrData { attr_type = commdef.ATTR_TYPE.ATTACK_FIXED, value = RuneAttrValue(star, commdef.ATTR_TYPE.ATTACK_FIXED, 0, 10) } };
        }

        /// <summary>One power-up step of the rune: 0 done, 1 no rune (or at the top level), 2 short of gold. Every third level
        /// (as the client's hint says) an extra attribute appears, the first type the rune lacks at the table's first value,
        /// or, once there, the one of that rank rises by that value; up tells which.</summary>
        static int RuneUp(Client c, pb.common.Rune rune, out pb.rune.AttrPowerup up)
        {
            Player p = c.Player;
            up = null;
            if (rune == null || rune.data == null || rune.data.level >= Dbc.Int(Dbc.Table("config"), "rune_max_level", 15)) return 1;
            JArray costs = Dbc.Row("rune_up", rune.data.star)?["up_cost"] as JArray;
            int cost = costs != null && rune.data.level < costs.Count ? (int)costs[rune.data.level] : 0;
            if (p.Data.gold < cost) return 2;
            p.Data.gold -= cost;
            rune.data.level++;
            if (rune.data.level == Dbc.Int(Dbc.Table("config"), "rune_max_level", 15)) Announce(c, pb.chat.MESSAGE_TYPE.RUNE_LEVEL_MAX, rune: rune.data);
            if (rune.data.main_attr != null) rune.data.main_attr.value = RuneAttrValue(rune.data.star, rune.data.main_attr.attr_type, rune.data.level, rune.data.main_attr.value);
            if (rune.data.level % 3 != 0) return 0;
            int rank = rune.data.level / 3 - 1;
            if (rank < rune.data.extra_attr.Count)
            {
                pb.common.RuneAttrData extra = rune.data.extra_attr[rank];
                extra.value += RuneAttrValue(rune.data.star, extra.attr_type, 0, 1);
                up = new pb.rune.AttrPowerup { attr_index = rank };
                return 0;
            }
            commdef.ATTR_TYPE type = ((commdef.ATTR_TYPE[])System.Enum.GetValues(typeof(commdef.ATTR_TYPE))).First(t => t != commdef.ATTR_TYPE.NONE
                && (rune.data.main_attr == null || t != rune.data.main_attr.attr_type) && !rune.data.extra_attr.Exists(x => x.attr_type == t));
            rune.data.extra_attr.Add(new pb.common.RuneAttrData { attr_type = type, value = RuneAttrValue(rune.data.star, type, 0, 1) });
            up = new pb.rune.AttrPowerup { attr_index = rune.data.extra_attr.Count - 1, is_new_attr = true };
            return 0;
        }

        static void RUNE_C_POWER_UP(Client c, pb.rune.C_POWER_UP m)
        {
            pb.common.Rune rune = c.Player.Data.rune.Find(x => x.id == m.rune_id);
            pb.rune.AttrPowerup up;
            int r = RuneUp(c, rune, out up);
            if (r == 0) { PushRune(c, rune); PushUser(c); }
            c.Send(pb.OPCODE.RUNE_S_POWER_UP, new pb.rune.S_POWER_UP { error_code = (pb.rune.S_POWER_UP.ERROR_CODE)r, success = r == 0, attr_powerup = up });
        }

        static void RUNE_C_CARD_POWER_UP(Client c, pb.rune.C_CARD_POWER_UP m)
        {
            pb.common.Card card;
            pb.common.Rune rune = EngravedRune(c.Player, m.card_id, m.slot, false, out card);
            pb.rune.S_CARD_POWER_UP.ERROR_CODE e = card == null ? pb.rune.S_CARD_POWER_UP.ERROR_CODE.NO_CARD : pb.rune.S_CARD_POWER_UP.ERROR_CODE.NO_RUNE;
            pb.rune.AttrPowerup up = null;
            int r = card == null ? 1 : RuneUp(c, rune, out up);
            if (r == 0) { e = pb.rune.S_CARD_POWER_UP.ERROR_CODE.OK; PushCard(c, card, false); PushUser(c); }
            else if (r == 2) e = pb.rune.S_CARD_POWER_UP.ERROR_CODE.NOT_ENOUGH_GOLD;
            c.Send(pb.OPCODE.RUNE_S_CARD_POWER_UP, new pb.rune.S_CARD_POWER_UP { error_code = e, success = r == 0, attr_powerup = up });
        }

        static void RUNE_C_STORAGE_CARD_POWER_UP(Client c, pb.rune.C_STORAGE_CARD_POWER_UP m)
        {
            pb.common.Card card;
            pb.common.Rune rune = EngravedRune(c.Player, m.card_id, m.slot, true, out card);
            pb.rune.S_STORAGE_CARD_POWER_UP.ERROR_CODE e = card == null ? pb.rune.S_STORAGE_CARD_POWER_UP.ERROR_CODE.NO_CARD : pb.rune.S_STORAGE_CARD_POWER_UP.ERROR_CODE.NO_RUNE;
            pb.rune.AttrPowerup up = null;
            int r = card == null ? 1 : RuneUp(c, rune, out up);
            if (r == 0) { e = pb.rune.S_STORAGE_CARD_POWER_UP.ERROR_CODE.OK; PushCard(c, card, true); PushUser(c); }
            else if (r == 2) e = pb.rune.S_STORAGE_CARD_POWER_UP.ERROR_CODE.NOT_ENOUGH_GOLD;
            c.Send(pb.OPCODE.RUNE_S_STORAGE_CARD_POWER_UP, new pb.rune.S_STORAGE_CARD_POWER_UP { error_code = e, success = r == 0, attr_powerup = up });
        }

        /// <summary>
        /// Gives the rune the prefix after its own in the rune_prefix table, for a stone and the gold of
        /// config.rune_prefix_transform_cost: 0 done, 1 short of gold, 2 no stone, 3 no such rune. old/new are the prefixes.
        /// </summary>
        static int TransformPrefix(Player p, pb.common.Rune rune, out pb.common.RunePrefixData old, out pb.common.RunePrefixData now)
        {
            old = now = null;
            if (rune == null || rune.data == null) return 3;
            if (p.Data.prefix_stone < 1) return 2;
            int cost = Dbc.Int(Dbc.Table("config"), "rune_prefix_transform_cost");
            if (p.Data.gold < cost) return 1;
            JObject table = Dbc.Table("rune_prefix") as JObject;
            var prefixes = table == null ? new System.Collections.Generic.List<commdef.RUNE_PREFIX>()
                : table.Properties().Select(x => (commdef.RUNE_PREFIX)System.Enum.Parse(typeof(commdef.RUNE_PREFIX), x.Name)).ToList();
            commdef.RUNE_PREFIX current = rune.data.rune_prefix == null ? commdef.RUNE_PREFIX.RP_NONE : rune.data.rune_prefix.prefix;
            if (prefixes.Count == 0) return 3;
            p.Data.prefix_stone--;
            p.Data.gold -= cost;
            old = new pb.common.RunePrefixData { prefix = current };
            now = new pb.common.RunePrefixData { prefix = prefixes[(prefixes.IndexOf(current) + 1) % prefixes.Count] };
            rune.data.rune_prefix = new pb.common.RunePrefixData { prefix = now.prefix };
            return 0;
        }

        static void RUNE_C_TRANSFORM_PREFIX(Client c, pb.rune.C_TRANSFORM_PREFIX m)
        {
            pb.common.Rune rune = c.Player.Data.rune.Find(x => x.id == m.rune_id);
            pb.common.RunePrefixData old, now;
            int r = TransformPrefix(c.Player, rune, out old, out now);
            if (r == 3) return;
            if (r == 0) { PushRune(c, rune); PushUser(c); }
            c.Send(pb.OPCODE.RUNE_S_TRANSFORM_PREFIX, new pb.rune.S_TRANSFORM_PREFIX { error_code = (pb.rune.S_TRANSFORM_PREFIX.ERROR_CODE)r, old_prefix = old, new_prefix = now });
        }

        static void RUNE_C_CARD_TRANSFORM_PREFIX(Client c, pb.rune.C_CARD_TRANSFORM_PREFIX m)
        {
            pb.common.Card card;
            pb.common.Rune rune = EngravedRune(c.Player, m.card_id, m.slot, false, out card);
            pb.common.RunePrefixData old, now;
            int r = TransformPrefix(c.Player, rune, out old, out now);
            if (r == 3) return;
            if (r == 0) { PushCard(c, card, false); PushUser(c); }
            c.Send(pb.OPCODE.RUNE_S_CARD_TRANSFORM_PREFIX, new pb.rune.S_CARD_TRANSFORM_PREFIX { error_code = (pb.rune.S_CARD_TRANSFORM_PREFIX.ERROR_CODE)r, old_prefix = old, new_prefix = now });
        }

        static void RUNE_C_STORAGE_CARD_TRANSFORM_PREFIX(Client c, pb.rune.C_STORAGE_CARD_TRANSFORM_PREFIX m)
        {
            pb.common.Card card;
            pb.common.Rune rune = EngravedRune(c.Player, m.card_id, m.slot, true, out card);
            pb.common.RunePrefixData old, now;
            int r = TransformPrefix(c.Player, rune, out old, out now);
            if (r == 3) return;
            if (r == 0) { PushCard(c, card, true); PushUser(c); }
            c.Send(pb.OPCODE.RUNE_S_STORAGE_CARD_TRANSFORM_PREFIX, new pb.rune.S_STORAGE_CARD_TRANSFORM_PREFIX { error_code = (pb.rune.S_STORAGE_CARD_TRANSFORM_PREFIX.ERROR_CODE)r, old_prefix = old, new_prefix = now });
        }
    }
}
