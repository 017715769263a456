// Stand-in server, cards: lock, bag <-> storage, power up (experience and spell levels from material cards), evolve,
// awaken and fusion. Costs and levels come from the config tables (config, card, card_level_up, card_level_attr,
// card_max_level, awaken_material, card_fusion); the changed cards, deleted materials and the user's values are pushed
// before each reply. Plainest rules where the client holds none: every power-up and spell-up succeeds, each material of
// the card's family (or the demon card) raises the first spell not yet at its top level by one, and a material card's
// runes go with it.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public static partial class Handlers
    {
        static void CARD_C_SET_LOCK(Client c, pb.card.C_SET_LOCK m)
        {
            bool storage;
            pb.common.Card card = CardOf(c.Player, m.card_id, out storage);
            if (card != null)
            {
                card.locked = !card.locked;
                PushCard(c, card, storage);
            }
            c.Send(pb.OPCODE.CARD_S_SET_LOCK, new pb.card.S_SET_LOCK { error_code = pb.card.S_SET_LOCK.ERROR_CODE.OK });
        }

        static void CARD_C_BAG_TO_STORAGE(Client c, pb.card.C_BAG_TO_STORAGE m)
        {
            pb.login.S_INIT_DATA d = c.Player.Data;
            pb.card.S_BAG_TO_STORAGE r = new pb.card.S_BAG_TO_STORAGE();
            List<pb.common.Card> cards = d.card_in_bag.Where(x => m.card.Contains(x.id)).ToList();
            if (d.card_in_storage.Count + cards.Count > d.storage_capacity) r.error_code = pb.card.S_BAG_TO_STORAGE.ERROR_CODE.NOT_ENOUGH_SPACE;
            else if (cards.Any(x => InArenaDefense(c.Player, x.id))) r.error_code = pb.card.S_BAG_TO_STORAGE.ERROR_CODE.CARD_IN_ARENA_DEFENSE;
            else if (cards.Any(x => x.id == d.main_card_id)) r.error_code = pb.card.S_BAG_TO_STORAGE.ERROR_CODE.IS_MAIN_CARD;
            else
            {
                foreach (pb.common.Card card in cards)
                {
                    d.card_in_bag.Remove(card);
                    d.card_in_storage.Add(card);
                    r.card.Add(card.id);
                }
            }
            c.Send(pb.OPCODE.CARD_S_BAG_TO_STORAGE, r);
        }

        static void CARD_C_STORAGE_TO_BAG(Client c, pb.card.C_STORAGE_TO_BAG m)
        {
            pb.login.S_INIT_DATA d = c.Player.Data;
            pb.card.S_STORAGE_TO_BAG r = new pb.card.S_STORAGE_TO_BAG();
            List<pb.common.Card> cards = d.card_in_storage.Where(x => m.card.Contains(x.id)).ToList();
            if (d.card_in_bag.Count + cards.Count > d.bag_capacity) r.error_code = pb.card.S_STORAGE_TO_BAG.ERROR_CODE.NOT_ENOUGH_SPACE;
            else
            {
                foreach (pb.common.Card card in cards)
                {
                    d.card_in_storage.Remove(card);
                    d.card_in_bag.Add(card);
                    r.card.Add(card.id);
                }
            }
            c.Send(pb.OPCODE.CARD_S_STORAGE_TO_BAG, r);
        }

        /// <summary>The card table's normal or awakened data of the template.</summary>
        static JToken CardData(int templateId, bool awakened)
        {
            JToken row = Dbc.Row("card", templateId);
            return row == null ? null : row[awakened ? "awakened_data" : "normal_data"];
        }

        static int CardMaxLevel(int star) { return Dbc.Int(Dbc.Row("card_max_level", star), "max_level", 10 * star); }

        /// <summary>Experience from the current level to the next (card_level_up[star][level].exp_need).</summary>
        static int CardExpNeed(int star, int level)
        {
            JToken levels = Dbc.Row("card_level_up", star);
            return levels is JArray && level < ((JArray)levels).Count ? Dbc.Int(levels[level], "exp_need") : 0;
        }

        /// <summary>Sets the card's hp, attack and defense as the client previews them: table data scaled by card_level_attr.</summary>
        static void CardLevelAttr(pb.common.Card card)
        {
            JToken data = CardData(card.template_id, card.awakened);
            JToken levels = Dbc.Row("card_level_attr", card.star);
            JToken rate = levels is JArray && card.level < ((JArray)levels).Count ? levels[card.level] : null;
            if (card.base_attr == null) card.base_attr = new pb.common.CardAttr();
            card.base_attr.hp = (int)((long)Dbc.Int(data, "hp") * Dbc.Int(rate, "hp_fix_rate", 10000) / 10000);
            card.base_attr.attack = (int)((long)Dbc.Int(data, "attack") * Dbc.Int(rate, "attack_fix_rate", 10000) / 10000);
            card.base_attr.defense = (int)((long)Dbc.Int(data, "defense") * Dbc.Int(rate, "defense_fix_rate", 10000) / 10000);
        }

        static pb.card.PowerupAttrInfo PowerupAttr(pb.common.Card card)
        {
            pb.common.CardAttr a = card.base_attr ?? new pb.common.CardAttr();
            return new pb.card.PowerupAttrInfo { star = card.star, level = card.level, exp = card.exp, hp = a.hp, attack = a.attack, defense = a.defense };
        }

        static pb.common.CardSpells CopySpells(pb.common.CardSpells s)
        {
            s = s ?? new pb.common.CardSpells();
            return new pb.common.CardSpells { spell_level_1 = s.spell_level_1, spell_level_2 = s.spell_level_2, spell_level_3 = s.spell_level_3 };
        }

        /// <summary>Total experience a card has gained, as the client counts it (every level passed in every star, plus exp).</summary>
        static int CardTotalExp(pb.common.Card card)
        {
            int exp = card.exp;
            for (int star = 1; star <= card.star; ++star)
            {
                int maxLevel = star < card.star ? CardMaxLevel(star) : card.level;
                for (int level = 1; level < maxLevel; ++level) exp += CardExpNeed(star, level);
            }
            return exp;
        }

        /// <summary>
        /// The material cards of a power-up, evolve or fusion: all in the bag, none the card itself, the main card, in the
        /// arena defense or locked. Returns 0 when they pass, else 1 missing, 2 main card, 3 arena defense, 4 locked.
        /// </summary>
        static int CheckMaterials(Player p, int cardId, List<int> ids, out List<pb.common.Card> cards)
        {
            cards = new List<pb.common.Card>();
            foreach (int id in ids.Distinct())
            {
                pb.common.Card card = p.Data.card_in_bag.Find(x => x.id == id);
                if (card == null || id == cardId) return 1;
                if (id == p.Data.main_card_id) return 2;
                if (InArenaDefense(p, id)) return 3;
                if (card.locked) return 4;
                cards.Add(card);
            }
            return 0;
        }

        /// <summary>Removes the material cards and sends CARD_S_DEL.</summary>
        static void DeleteCards(Client c, List<pb.common.Card> cards)
        {
            pb.card.S_DEL del = new pb.card.S_DEL();
            foreach (pb.common.Card card in cards)
            {
                c.Player.Data.card_in_bag.Remove(card);
                del.card_id.Add(card.id);
            }
            c.Send(pb.OPCODE.CARD_S_DEL, del);
        }

        /// <summary>Raises the first of the card's spells below its top level (level_up entries + 1) by one; false when all are at the top.</summary>
        static bool SpellUp(pb.common.Card card)
        {
            JToken data = CardData(card.template_id, card.awakened);
            if (card.spells == null) card.spells = new pb.common.CardSpells();
            for (int i = 1; i <= 3; i++)
            {
                int spellId = Dbc.Int(data, "spell_id_" + i);
                if (spellId == 0) continue;
                JArray levelUp = Dbc.Row("spell", spellId)?["level_up"] as JArray;
                int top = (levelUp == null ? 0 : levelUp.Count) + 1;
                int level = i == 1 ? card.spells.spell_level_1 : i == 2 ? card.spells.spell_level_2 : card.spells.spell_level_3;
                if (level >= top) continue;
                if (i == 1) card.spells.spell_level_1 = level + 1;
                else if (i == 2) card.spells.spell_level_2 = level + 1;
                else card.spells.spell_level_3 = level + 1;
                return true;
            }
            return false;
        }

        static void CARD_C_POWER_UP(Client c, pb.card.C_POWER_UP m)
        {
            Player p = c.Player;
            pb.card.S_POWER_UP r = new pb.card.S_POWER_UP();
            pb.common.Card card = p.Data.card_in_bag.Find(x => x.id == m.card_id);
            List<pb.common.Card> materials;
            int bad = CheckMaterials(p, m.card_id, m.material_card_id, out materials);
            JObject config = Dbc.Table("config") as JObject;
            int cost = Dbc.Int(config, "card_up_cost") * materials.Count;
            int demon = Dbc.Int(config, "demon_card_template_id");
            int family = Dbc.Int(card == null ? null : Dbc.Row("card", card.template_id), "family");
            int maxLevel = card == null ? 0 : CardMaxLevel(card.star);
            if (card == null) r.error_code = pb.card.S_POWER_UP.ERROR_CODE.NO_CARD;
            else if (bad == 1 || m.material_card_id.Count == 0) r.error_code = pb.card.S_POWER_UP.ERROR_CODE.NOT_ENOUGH_MATERIAL;
            else if (bad == 2) r.error_code = pb.card.S_POWER_UP.ERROR_CODE.CANT_BE_MAIN_CARD;
            else if (bad == 3) r.error_code = pb.card.S_POWER_UP.ERROR_CODE.CARD_IN_ARENA_DEFENSE;
            else if (bad == 4) r.error_code = pb.card.S_POWER_UP.ERROR_CODE.CARD_LOCKED;
            else if (p.Data.gold < cost) r.error_code = pb.card.S_POWER_UP.ERROR_CODE.NOT_ENOUGH_GOLD;
            else
            {
                pb.card.PowerupAttrInfo before = PowerupAttr(card);
                pb.common.CardSpells spellBefore = CopySpells(card.spells);
                int spellUps = 0;
                foreach (pb.common.Card x in materials)
                    if ((x.template_id == demon || Dbc.Int(Dbc.Row("card", x.template_id), "family") == family) && SpellUp(card)) spellUps++;
                if (card.level >= maxLevel && spellUps == 0)
                {
                    // At the top level only spells can rise, and no material raised one.
                    r.error_code = pb.card.S_POWER_UP.ERROR_CODE.FULL_LEVEL_AND_SPELL;
                    c.Send(pb.OPCODE.CARD_S_POWER_UP, r);
                    return;
                }
                // Experience: a flat base per material plus the rate (1/10000) of what the materials had gained.
                int exp = Dbc.Int(config, "card_material_base_exp") * materials.Count
                    + (int)((long)materials.Sum(x => CardTotalExp(x)) * Dbc.Int(config, "card_material_exp_rate") / 10000);
                if (card.level < maxLevel)
                {
                    card.exp += exp;
                    for (int need = CardExpNeed(card.star, card.level); card.level < maxLevel && need > 0 && card.exp >= need; need = CardExpNeed(card.star, card.level))
                    {
                        card.exp -= need;
                        card.level++;
                    }
                    if (card.level >= maxLevel) card.exp = 0;
                }
                CardLevelAttr(card);
                p.Data.gold -= cost;
                DeleteCards(c, materials);
                PushCard(c, card, false);
                PushUser(c);
                r.card_id = card.id;
                r.attr_before = before;
                r.attr_after = PowerupAttr(card);
                r.spell_before = spellBefore;
                r.spell_after = CopySpells(card.spells);
            }
            c.Send(pb.OPCODE.CARD_S_POWER_UP, r);
        }

        static void CARD_C_EVOLVE(Client c, pb.card.C_EVOLVE m)
        {
            Player p = c.Player;
            pb.card.S_EVOLVE r = new pb.card.S_EVOLVE { card_id = m.card_id };
            pb.common.Card card = p.Data.card_in_bag.Find(x => x.id == m.card_id);
            List<pb.common.Card> materials;
            int bad = CheckMaterials(p, m.card_id, m.material_card_id, out materials);
            int cost = card == null ? 0 : Dbc.Int(Dbc.Row("card_max_level", card.star), "evolution_cost");
            if (card == null || bad == 1) r.error_code = pb.card.S_EVOLVE.ERROR_CODE.NOT_ENOUGH_MATERIAL;
            else if (bad == 2) r.error_code = pb.card.S_EVOLVE.ERROR_CODE.CANT_BE_MAIN_CARD;
            else if (bad == 3) r.error_code = pb.card.S_EVOLVE.ERROR_CODE.CARD_IN_ARENA_DEFENSE;
            else if (bad == 4) r.error_code = pb.card.S_EVOLVE.ERROR_CODE.CARD_LOCKED;
            else if (card.star >= Dbc.Int(Dbc.Table("config"), "card_max_star", 6)) r.error_code = pb.card.S_EVOLVE.ERROR_CODE.ALREADY_MAX_STAR;
            else if (card.level < CardMaxLevel(card.star)) r.error_code = pb.card.S_EVOLVE.ERROR_CODE.NEED_MAX_LEVEL;
            else if (materials.Count != card.star) r.error_code = pb.card.S_EVOLVE.ERROR_CODE.MATERIAL_COUNT_NOT_MATCH;
            else if (materials.Any(x => x.star != card.star)) r.error_code = pb.card.S_EVOLVE.ERROR_CODE.NEED_SAME_STAR;
            else if (p.Data.gold < cost) r.error_code = pb.card.S_EVOLVE.ERROR_CODE.NOT_ENOUGH_GOLD;
            else
            {
                r.attr_before = PowerupAttr(card);
                r.spell_before = CopySpells(card.spells);
                card.star++;
                card.level = 1;
                card.exp = 0;
                CardLevelAttr(card);
                p.Data.gold -= cost;
                DeleteCards(c, materials);
                PushCard(c, card, false);
                EvolveReward(c, card);
                PushUser(c);
                r.attr_after = PowerupAttr(card);
                r.spell_after = CopySpells(card.spells);
                if (card.star == Dbc.Int(Dbc.Table("config"), "card_max_star", 6)) Announce(c, pb.chat.MESSAGE_TYPE.CARD_STAR_MAX, card.template_id, card.awakened);
            }
            c.Send(pb.OPCODE.CARD_S_EVOLVE, r);
        }

        /// <summary>The essence a card's awakening needs: (type, level) -> count, from awaken_material by born star.</summary>
        static Dictionary<KeyValuePair<commdef.AWAKEN_MATERIAL, commdef.ESSENCE_LEVEL>, int> AwakenCost(int templateId)
        {
            JToken row = Dbc.Row("card", templateId);
            JToken mat = Dbc.Row("awaken_material", Dbc.Int(row, "born_star", 1));
            commdef.AWAKEN_MATERIAL school;
            switch (Dbc.Enum<commdef.SCHOOL>(row, "school"))
            {
                case commdef.SCHOOL.SCH_FIRE: school = commdef.AWAKEN_MATERIAL.ESSENCE_FIRE; break;
                case commdef.SCHOOL.SCH_WATER: school = commdef.AWAKEN_MATERIAL.ESSENCE_WATER; break;
                case commdef.SCHOOL.SCH_WOOD: school = commdef.AWAKEN_MATERIAL.ESSENCE_WOOD; break;
                case commdef.SCHOOL.SCH_LIGHT: school = commdef.AWAKEN_MATERIAL.ESSENCE_LIGHT; break;
                case commdef.SCHOOL.SCH_DARK: school = commdef.AWAKEN_MATERIAL.ESSENCE_DARK; break;
                default: school = commdef.AWAKEN_MATERIAL.ESSENCE_NONE; break;
            }
            var cost = new Dictionary<KeyValuePair<commdef.AWAKEN_MATERIAL, commdef.ESSENCE_LEVEL>, int>();
            string[] names = { "high", "mid", "low" };
            commdef.ESSENCE_LEVEL[] levels = { commdef.ESSENCE_LEVEL.HIGH, commdef.ESSENCE_LEVEL.MID, commdef.ESSENCE_LEVEL.LOW };
            for (int i = 0; i < 3; i++)
            {
                cost[new KeyValuePair<commdef.AWAKEN_MATERIAL, commdef.ESSENCE_LEVEL>(school, levels[i])] = Dbc.Int(mat, names[i] + "_main_essence_count");
                cost[new KeyValuePair<commdef.AWAKEN_MATERIAL, commdef.ESSENCE_LEVEL>(commdef.AWAKEN_MATERIAL.ESSENCE_MAGIC, levels[i])] = Dbc.Int(mat, names[i] + "_magic_essence_count");
            }
            return cost;
        }

        static void CARD_C_AWAKEN(Client c, pb.card.C_AWAKEN m)
        {
            pb.login.S_INIT_DATA d = c.Player.Data;
            pb.card.S_AWAKEN r = new pb.card.S_AWAKEN { card_id = m.card_id };
            bool storage;
            pb.common.Card card = CardOf(c.Player, m.card_id, out storage);
            var cost = card == null ? null : AwakenCost(card.template_id).Where(x => x.Value > 0).ToList();
            if (card == null || cost.Any(x => (d.essence.Find(e => e.type == x.Key.Key && e.level == x.Key.Value)?.number ?? 0) < x.Value))
                r.error_code = pb.card.S_AWAKEN.ERROR_CODE.NOT_ENOUGH_ESSENCE;
            else if (card.awakened) r.error_code = pb.card.S_AWAKEN.ERROR_CODE.ALREADY_AWAKENED;
            else
            {
                pb.user.S_ESSENCE_UPDATE eu = new pb.user.S_ESSENCE_UPDATE();
                foreach (var x in cost)
                {
                    pb.common.EssenceInfo e = d.essence.Find(y => y.type == x.Key.Key && y.level == x.Key.Value);
                    e.number -= x.Value;
                    eu.essence.Add(e);
                }
                card.awakened = true;
                CardLevelAttr(card);
                c.Send(pb.OPCODE.USER_S_ESSENCE_UPDATE, eu);
                PushCard(c, card, storage);
            }
            c.Send(pb.OPCODE.CARD_S_AWAKEN, r);
        }

        static void CARD_C_COMBINE(Client c, pb.card.C_COMBINE m)
        {
            Player p = c.Player;
            pb.card.S_COMBINE r = new pb.card.S_COMBINE { template_id = m.target_card_template };
            JToken fusion = (Dbc.Table("card_fusion") as JArray)?.FirstOrDefault(x => Dbc.Int(x, "target_card_template_id") == m.target_card_template);
            int bornStar = Dbc.Int(Dbc.Row("card", m.target_card_template), "born_star");
            List<int> need = fusion == null ? new List<int>() : fusion["material_card_template_id"].Select(x => (int)x).Where(x => x != 0).ToList();
            List<pb.common.Card> materials;
            int bad = CheckMaterials(p, 0, m.material_card_id, out materials);
            int cost = Dbc.Int(Dbc.Table("config"), bornStar == 4 ? "fusion_cost_born_star_4" : "fusion_cost_born_star_5");
            if (fusion == null) r.error_code = pb.card.S_COMBINE.ERROR_CODE.INVALID_TARGET_CARD_TEMPLATE;
            else if (bad == 1) r.error_code = pb.card.S_COMBINE.ERROR_CODE.MATERIAL_NOT_EXISTS;
            else if (bad == 2) r.error_code = pb.card.S_COMBINE.ERROR_CODE.MATERIAL_BE_MAIN_CARD;
            else if (bad == 3) r.error_code = pb.card.S_COMBINE.ERROR_CODE.MATERIAL_IN_ARENA_DEFENSE;
            else if (bad == 4) r.error_code = pb.card.S_COMBINE.ERROR_CODE.MATERIAL_LOCKED;
            else if (materials.Count != need.Count || need.Any(t => materials.Count(x => x.template_id == t) < need.Count(y => y == t)))
                r.error_code = pb.card.S_COMBINE.ERROR_CODE.NOT_ENOUGH_MATERIAL;
            else if (materials.Any(x => x.star != bornStar)) r.error_code = pb.card.S_COMBINE.ERROR_CODE.MATERIAL_WRONG_STAR;
            else if (materials.Any(x => !x.awakened)) r.error_code = pb.card.S_COMBINE.ERROR_CODE.MATERIAL_NEED_AWAKENED;
            else if (materials.Any(x => x.level < CardMaxLevel(bornStar))) r.error_code = pb.card.S_COMBINE.ERROR_CODE.MATERIAL_NEED_MAX_LEVEL;
            else if (p.Data.gold < cost) r.error_code = pb.card.S_COMBINE.ERROR_CODE.NOT_ENOUGH_GOLD;
            else
            {
                p.Data.gold -= cost;
                DeleteCards(c, materials);
                pb.common.Card card = NewCard(c.World, m.target_card_template, bornStar);
                p.Data.card_in_bag.Add(card);
                pb.card.S_ADD add = new pb.card.S_ADD();
                add.card.Add(card);
                c.Send(pb.OPCODE.CARD_S_ADD, add);
                PushUser(c);
            }
            c.Send(pb.OPCODE.CARD_S_COMBINE, r);
        }
    }
}
