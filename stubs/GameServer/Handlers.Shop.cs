// Stand-in server: the shop requests (magic shop, glory shop and techs, diamond shop, guild shop and guild techs).
// Prices and goods come from the config tables (Resources/Dbc/*.json); currencies are checked and spent on the
// in-memory player, and the changed data is pushed before each reply. Pay shop purchases never reach this server:
// they go through the store and the backend's IAP validation, which refuses.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class Player
    {
        /// <summary>Magic shop slots (built from the magic_shop table on first use), its next refresh time and refresh count.</summary>
        public List<pb.shop.MagicShopSlot> MagicShop;
        public long MagicShopRefreshUtc;
        public int MagicShopRefreshCount;
    }

    public partial class World
    {
        static readonly Dictionary<string, object> sShopTables = new Dictionary<string, object>();
        /// <summary>A config table of Resources/Dbc read as the client reads it (null when the file is missing).</summary>
        public static T ShopTable<T>(string name) where T : class
        {
            object t;
            if (!sShopTables.TryGetValue(name, out t))
            {
                string path = Path.Combine(Settings.ResourcesPath(), "Dbc", name + ".json");
                t = File.Exists(path) ? JsonConvert.DeserializeObject<T>(File.ReadAllText(path)) : null;
                sShopTables[name] = t;
            }
            return (T)t;
        }

        public static garravex.Config ShopConfig() { return ShopTable<garravex.Config>("config") ?? new garravex.Config(); }

        /// <summary>A top-level section of the seed file that World.Load does not read (notices, magic shop goods).</summary>
        public JToken SeedSection(string key) { return Seed == null ? null : Seed[key]; }

        /// <summary>The start of the next day (UTC), when limited goods and the magic shop refresh.</summary>
        public static long NextDayUtc() { return (UtcNow() / 86400 + 1) * 86400; }
    }

    public static partial class Handlers
    {
        static void ShopGiveScroll(Client c, commdef.SCROLL_TYPE type, int count)
        {
            pb.common.ScrollInfo s = c.Player.Data.scroll.Find(x => x.type == type);
            if (s == null) c.Player.Data.scroll.Add(s = new pb.common.ScrollInfo { type = type });
            s.number += count;
            pb.user.S_SCROLL_UPDATE msg = new pb.user.S_SCROLL_UPDATE();
            msg.scroll.Add(s);
            c.Send(pb.OPCODE.USER_S_SCROLL_UPDATE, msg);
        }

        static void ShopGiveCard(Client c, int templateId, int star, int count)
        {
            pb.card.S_ADD msg = new pb.card.S_ADD();
            for (int i = 0; i < count; i++)
            {
                pb.common.Card card = new pb.common.Card { id = c.World.NextId(), template_id = templateId, star = star, level = 1 };
                c.Player.Data.card_in_bag.Add(card);
                msg.card.Add(card);
            }
            c.Send(pb.OPCODE.CARD_S_ADD, msg);
        }

        /// <summary>A new rune in the bag; it sells for its star's removal cost (rune_up), the one gold value the tables give a rune.</summary>
        static pb.common.Rune ShopGiveRune(Client c, pb.common.RuneData data)
        {
            pb.common.Rune rune = new pb.common.Rune { id = c.World.NextId(), data = data, price = Dbc.Int(Dbc.Row("rune_up", data.star), "remove_cost") };
            c.Player.Data.rune.Add(rune);
            pb.rune.S_ADD msg = new pb.rune.S_ADD();
            msg.rune.Add(rune);
            c.Send(pb.OPCODE.RUNE_S_ADD, msg);
            return rune;
        }

        static void ShopAddDoubleExp(Client c, int hours)
        {
            pb.login.S_INIT_DATA d = c.Player.Data;
            long from = Math.Max(World.UtcNow(), d.double_exp == null ? 0 : d.double_exp.expired_utc);
            d.double_exp = new pb.common.DoubleExpTime { expired_utc = from + hours * 3600L };
        }

        static bool ShopCardBagFull(Player p) { return p.Data.card_in_bag.Count >= p.Data.bag_capacity; }

        static bool ShopRuneBagFull(Player p) { return p.Data.rune.Count >= World.ShopConfig().rune_bag_capacity_limit; }

        /// <summary>Counts toward a buy limit, reset once its refresh time has passed.</summary>
        static pb.common.ShopSlotInfo ShopLimit(List<pb.common.ShopSlotInfo> list, int slot, commdef.BUY_LIMIT_TYPE type)
        {
            pb.common.ShopSlotInfo s = list.Find(x => x.slot == slot);
            if (s == null) list.Add(s = new pb.common.ShopSlotInfo { slot = slot });
            if (s.refresh_utc != 0 && s.refresh_utc <= World.UtcNow()) s.current_buy_times = 0;
            DateTime now = DateTime.UtcNow.Date;
            DateTime next = type == commdef.BUY_LIMIT_TYPE.BLT_WEEK ? now.AddDays(7 - ((int)now.DayOfWeek + 6) % 7) : new DateTime(now.Year, now.Month, 1).AddMonths(1);
            s.refresh_utc = new DateTimeOffset(next).ToUnixTimeSeconds();
            return s;
        }

        // ---- magic shop ----

        static pb.shop.MagicShopItem MagicShopGoods(Client c, int slot)
        {
            JArray goods = c.World.SeedSection("magic_shop_goods") as JArray;
            if (goods == null || goods.Count == 0) return null;
            return goods[(slot + c.Player.MagicShopRefreshCount) % goods.Count].ToObject<pb.shop.MagicShopItem>();
        }

        static List<pb.shop.MagicShopSlot> MagicShopOf(Client c)
        {
            Player p = c.Player;
            if (p.MagicShop == null)
            {
                p.MagicShop = new List<pb.shop.MagicShopSlot>();
                foreach (garravex.MagicShop row in World.ShopTable<List<garravex.MagicShop>>("magic_shop") ?? new List<garravex.MagicShop>())
                {
                    bool locked = row.unlock_cost > 0;
                    p.MagicShop.Add(new pb.shop.MagicShopSlot
                    {
                        slot = row.slot,
                        state = locked ? commdef.MAGIC_SHOP_STATE.LOCKED : commdef.MAGIC_SHOP_STATE.BUYABLE,
                        goods = locked ? null : MagicShopGoods(c, row.slot),
                    });
                }
                p.MagicShopRefreshUtc = World.NextDayUtc();
            }
            return p.MagicShop;
        }

        static void SHOP_C_LIST_MAGIC_SHOP(Client c, pb.shop.C_LIST_MAGIC_SHOP m)
        {
            pb.shop.S_LIST_MAGIC_SHOP msg = new pb.shop.S_LIST_MAGIC_SHOP();
            msg.slot_info.AddRange(MagicShopOf(c));
            msg.refresh_utc = c.Player.MagicShopRefreshUtc;
            c.Send(pb.OPCODE.SHOP_S_LIST_MAGIC_SHOP, msg);
        }

        static void SHOP_C_REFRESH_MAGIC_SHOP(Client c, pb.shop.C_REFRESH_MAGIC_SHOP m)
        {
            int cost = World.ShopConfig().magic_shop_refresh_cost;
            pb.shop.S_REFRESH_MAGIC_SHOP reply = new pb.shop.S_REFRESH_MAGIC_SHOP();
            if (c.Player.Data.diamond < cost)
            {
                reply.error_code = pb.shop.S_REFRESH_MAGIC_SHOP.ERROR_CODE.NOT_ENOUGH_DIAMOND;
                c.Send(pb.OPCODE.SHOP_S_REFRESH_MAGIC_SHOP, reply);
                return;
            }
            c.Player.Data.diamond -= cost;
            c.Player.MagicShopRefreshCount++;
            pb.shop.S_MAGIC_SHOP_UPDATE update = new pb.shop.S_MAGIC_SHOP_UPDATE();
            foreach (pb.shop.MagicShopSlot s in MagicShopOf(c))
            {
                if (s.state == commdef.MAGIC_SHOP_STATE.LOCKED) continue;
                s.state = commdef.MAGIC_SHOP_STATE.BUYABLE;
                s.goods = MagicShopGoods(c, s.slot);
                update.slot_info.Add(s);
            }
            PushUser(c);
            c.Send(pb.OPCODE.SHOP_S_MAGIC_SHOP_UPDATE, update);
            c.Send(pb.OPCODE.SHOP_S_REFRESH_MAGIC_SHOP, reply);
        }

        static void SHOP_C_MAGIC_SHOP_UNLOCK(Client c, pb.shop.C_MAGIC_SHOP_UNLOCK m)
        {
            pb.shop.S_MAGIC_SHOP_UNLOCK reply = new pb.shop.S_MAGIC_SHOP_UNLOCK();
            pb.shop.MagicShopSlot slot = null;
            foreach (pb.shop.MagicShopSlot s in MagicShopOf(c))
                if (s.state == commdef.MAGIC_SHOP_STATE.LOCKED && (slot == null || s.slot < slot.slot)) slot = s;
            garravex.MagicShop row = slot == null ? null : World.ShopTable<List<garravex.MagicShop>>("magic_shop").Find(r => r.slot == slot.slot);
            pb.login.S_INIT_DATA d = c.Player.Data;
            if (row == null) reply.error_code = pb.shop.S_MAGIC_SHOP_UNLOCK.ERROR_CODE.ALL_UNLOCKED;
            else if (row.unlock_cost_type == commdef.MAGIC_SHOP_UNLOCK_COST.BY_GOLD && d.gold < row.unlock_cost) reply.error_code = pb.shop.S_MAGIC_SHOP_UNLOCK.ERROR_CODE.NOT_ENOUGH_GOLD;
            else if (row.unlock_cost_type == commdef.MAGIC_SHOP_UNLOCK_COST.BY_DIAMOND && d.diamond < row.unlock_cost) reply.error_code = pb.shop.S_MAGIC_SHOP_UNLOCK.ERROR_CODE.NOT_ENOUGH_DIAMOND;
            else
            {
                if (row.unlock_cost_type == commdef.MAGIC_SHOP_UNLOCK_COST.BY_GOLD) d.gold -= row.unlock_cost;
                else d.diamond -= row.unlock_cost;
                slot.state = commdef.MAGIC_SHOP_STATE.BUYABLE;
                slot.goods = MagicShopGoods(c, slot.slot);
                pb.shop.S_MAGIC_SHOP_UPDATE update = new pb.shop.S_MAGIC_SHOP_UPDATE();
                update.slot_info.Add(slot);
                PushUser(c);
                c.Send(pb.OPCODE.SHOP_S_MAGIC_SHOP_UPDATE, update);
            }
            c.Send(pb.OPCODE.SHOP_S_MAGIC_SHOP_UNLOCK, reply);
        }

        static void SHOP_C_MAGIC_SHOP_BUY(Client c, pb.shop.C_MAGIC_SHOP_BUY m)
        {
            pb.shop.S_MAGIC_SHOP_BUY reply = new pb.shop.S_MAGIC_SHOP_BUY();
            pb.shop.MagicShopSlot slot = MagicShopOf(c).Find(s => s.slot == m.slot);
            pb.login.S_INIT_DATA d = c.Player.Data;
            if (slot == null || slot.state != commdef.MAGIC_SHOP_STATE.BUYABLE || slot.goods == null)
            {
                // Nothing on sale in that slot: the list the client shows is stale, so it gets the slot again.
                if (slot != null)
                {
                    pb.shop.S_MAGIC_SHOP_UPDATE stale = new pb.shop.S_MAGIC_SHOP_UPDATE();
                    stale.slot_info.Add(slot);
                    c.Send(pb.OPCODE.SHOP_S_MAGIC_SHOP_UPDATE, stale);
                }
            }
            else if (d.gold < slot.goods.price) reply.error_code = pb.shop.S_MAGIC_SHOP_BUY.ERROR_CODE.NOT_ENOUGH_GOLD;
            else if (slot.goods.type == commdef.MAGIC_SHOP_GOODS.MSG_CARD && ShopCardBagFull(c.Player)) reply.error_code = pb.shop.S_MAGIC_SHOP_BUY.ERROR_CODE.CARD_BAG_FULL;
            else if (slot.goods.type == commdef.MAGIC_SHOP_GOODS.MSG_RUNE && ShopRuneBagFull(c.Player)) reply.error_code = pb.shop.S_MAGIC_SHOP_BUY.ERROR_CODE.RUNE_BAG_FULL;
            else
            {
                d.gold -= slot.goods.price;
                switch (slot.goods.type)
                {
                    case commdef.MAGIC_SHOP_GOODS.MSG_SCROLL: ShopGiveScroll(c, slot.goods.scroll.type, slot.goods.scroll.number); break;
                    case commdef.MAGIC_SHOP_GOODS.MSG_CARD: ShopGiveCard(c, slot.goods.card_template_id, ShopBornStar(slot.goods.card_template_id), 1); break;
                    case commdef.MAGIC_SHOP_GOODS.MSG_RUNE: ShopGiveRune(c, slot.goods.rune); break;
                }
                slot.state = commdef.MAGIC_SHOP_STATE.SOLD_OUT;
                pb.shop.S_MAGIC_SHOP_UPDATE update = new pb.shop.S_MAGIC_SHOP_UPDATE();
                update.slot_info.Add(slot);
                PushUser(c);
                c.Send(pb.OPCODE.SHOP_S_MAGIC_SHOP_UPDATE, update);
            }
            c.Send(pb.OPCODE.SHOP_S_MAGIC_SHOP_BUY, reply);
        }

        /// <summary>A card template's born star from the card table (1 when the table or row is missing).</summary>
        static int ShopBornStar(int templateId)
        {
            JToken cards = World.ShopTable<JToken>("card");
            JToken row = cards is JObject ? cards[templateId.ToString()] : null;
            if (cards is JArray) foreach (JToken r in cards) if ((int?)r["template_id"] == templateId) row = r;
            return row != null && row["born_star"] != null ? (int)row["born_star"] : 1;
        }

        // ---- glory shop and techs ----

        static void SHOP_C_GLORY_SHOP_BUY(Client c, pb.shop.C_GLORY_SHOP_BUY m)
        {
            pb.shop.S_GLORY_SHOP_BUY reply = new pb.shop.S_GLORY_SHOP_BUY();
            garravex.GloryShop row = (World.ShopTable<List<garravex.GloryShop>>("glory_shop") ?? new List<garravex.GloryShop>()).Find(r => r.slot == m.slot);
            pb.login.S_INIT_DATA d = c.Player.Data;
            pb.common.ShopSlotInfo limit = row == null ? null : ShopLimit(d.glory_shop_info, row.slot, row.buy_limit_type);
            if (row == null || d.glory < row.price) reply.error_code = pb.shop.S_GLORY_SHOP_BUY.ERROR_CODE.NOT_ENOUGH_GLORY;
            else if (row.buy_limit_type != commdef.BUY_LIMIT_TYPE.BLT_NONE && limit.current_buy_times >= row.buy_limit_count) reply.error_code = pb.shop.S_GLORY_SHOP_BUY.ERROR_CODE.BUY_COUNT_LIMIT;
            else if (row.goods_type == commdef.GLORY_SHOP_GOODS.GSG_CARD_DEMON && ShopCardBagFull(c.Player)) reply.error_code = pb.shop.S_GLORY_SHOP_BUY.ERROR_CODE.CARD_BAG_FULL;
            else
            {
                d.glory -= row.price;
                limit.current_buy_times++;
                if (row.goods_type == commdef.GLORY_SHOP_GOODS.GSG_SCROLL) ShopGiveScroll(c, row.scroll_type, row.count);
                else if (row.goods_type == commdef.GLORY_SHOP_GOODS.GSG_CARD_DEMON)
                {
                    int demon = World.ShopConfig().demon_card_template_id;
                    ShopGiveCard(c, demon, ShopBornStar(demon), Math.Max(1, row.count));
                }
                pb.shop.S_GLORY_SHOP_UPDATE update = new pb.shop.S_GLORY_SHOP_UPDATE();
                update.glory_shop_info.Add(limit);
                PushUser(c);
                c.Send(pb.OPCODE.SHOP_S_GLORY_SHOP_UPDATE, update);
            }
            c.Send(pb.OPCODE.SHOP_S_GLORY_SHOP_BUY, reply);
        }

        /// <summary>The price of a tech's next level, row [level + 1] as the client reads it (top level Length - 1); -1 at the top level or for an unknown tech.</summary>
        static int ShopTechPrice<T>(string table, int techId, int level, Func<T, int> price) where T : class
        {
            Dictionary<int, T[]> levels = World.ShopTable<Dictionary<int, T[]>>(table);
            T[] rows;
            if (levels == null || !levels.TryGetValue(techId, out rows) || level + 1 >= rows.Length) return -1;
            return price(rows[level + 1]);
        }

        static void SHOP_C_TECH_BUY(Client c, pb.shop.C_TECH_BUY m)
        {
            pb.shop.S_TECH_BUY reply = new pb.shop.S_TECH_BUY();
            pb.login.S_INIT_DATA d = c.Player.Data;
            pb.common.TechInfo tech = d.tech_info.Find(t => t.tech_id == m.tech_id) ?? new pb.common.TechInfo { tech_id = m.tech_id };
            int price = ShopTechPrice<garravex.GloryTechLevel>("glory_tech_level", m.tech_id, tech.level, r => r.price);
            if (price < 0 || d.glory < price) reply.error_code = pb.shop.S_TECH_BUY.ERROR_CODE.NOT_ENOUGH_GLORY;
            else
            {
                d.glory -= price;
                if (!d.tech_info.Contains(tech)) d.tech_info.Add(tech);
                // The max energy tech's param is its level's whole gain: the step from the level below is added.
                garravex.GloryTechLevel[] levels = World.ShopTable<Dictionary<int, garravex.GloryTechLevel[]>>("glory_tech_level")[m.tech_id];
                if (levels[tech.level + 1].tech_type == commdef.TECH_TYPE.TEC_MAX_ENERGY) d.max_energy += levels[tech.level + 1].param - (tech.level > 0 ? levels[tech.level].param : 0);
                tech.level++;
                pb.shop.S_TECH_UPDATE update = new pb.shop.S_TECH_UPDATE();
                update.tech_info.Add(tech);
                PushUser(c);
                c.Send(pb.OPCODE.SHOP_S_TECH_UPDATE, update);
            }
            c.Send(pb.OPCODE.SHOP_S_TECH_BUY, reply);
        }

        // ---- diamond shop ----

        static void ShopUseMisc(Client c, int miscItemId, int count)
        {
            Dictionary<int, garravex.MiscItem> items = World.ShopTable<Dictionary<int, garravex.MiscItem>>("misc_item");
            garravex.MiscItem item;
            if (items == null || !items.TryGetValue(miscItemId, out item)) return;
            pb.login.S_INIT_DATA d = c.Player.Data;
            for (int i = 0; i < count; i++)
            {
                switch (item.type)
                {
                    case commdef.MISC_ITEM_TYPE.MSI_MAX_ENERGY: d.energy += d.max_energy; break;
                    case commdef.MISC_ITEM_TYPE.MSI_MAX_TICKET: d.ticket += d.max_ticket; break;
                    case commdef.MISC_ITEM_TYPE.MSI_GOLD_PACK: d.gold += item.base_gold + item.addition_gold; break;
                    case commdef.MISC_ITEM_TYPE.MSI_DIAMOND_PACK: d.diamond += item.base_diamond + item.addition_diamond; break;
                    case commdef.MISC_ITEM_TYPE.MSI_DOUBLE_EXP: ShopAddDoubleExp(c, item.double_exp_hour); break;
                }
            }
        }

        static void ShopGiveResource(Client c, commdef.GAME_RESOURCE_TYPE type, int count)
        {
            pb.login.S_INIT_DATA d = c.Player.Data;
            switch (type)
            {
                case commdef.GAME_RESOURCE_TYPE.GR_GOLD: d.gold += count; break;
                case commdef.GAME_RESOURCE_TYPE.GR_DIAMOND: d.diamond += count; break;
                case commdef.GAME_RESOURCE_TYPE.GR_ENERGY: d.energy += count; break;
                case commdef.GAME_RESOURCE_TYPE.GR_TICKET: d.ticket += count; break;
                case commdef.GAME_RESOURCE_TYPE.GR_GLORY: d.glory += count; break;
                case commdef.GAME_RESOURCE_TYPE.GR_EXP: d.exp += count; break;
                case commdef.GAME_RESOURCE_TYPE.GR_GUILD_POINT: d.guild_point += count; break;
                case commdef.GAME_RESOURCE_TYPE.GR_RUNE_PREFIX_STONE: d.prefix_stone += count; break;
            }
        }

        static void ShopGiveGift(Client c, int giftPackId)
        {
            Dictionary<int, garravex.GiftPackage> packs = World.ShopTable<Dictionary<int, garravex.GiftPackage>>("gift_package");
            garravex.GiftPackage pack;
            if (packs == null || !packs.TryGetValue(giftPackId, out pack) || pack.item == null) return;
            int rainbow = World.ShopConfig().rainbow_card_template_id, demon = World.ShopConfig().demon_card_template_id;
            foreach (garravex.GiftPackage.ItemInfo it in pack.item)
            {
                switch (it.item_type)
                {
                    case commdef.GIFT_ITEM_TYPE.GIFT_ITEM_RESOURCE: ShopGiveResource(c, it.resource_type, it.count); break;
                    case commdef.GIFT_ITEM_TYPE.GIFT_ITEM_MISC: ShopUseMisc(c, it.misc_item_id, it.count); break;
                    case commdef.GIFT_ITEM_TYPE.GIFT_ITEM_SCROLL: ShopGiveScroll(c, it.scroll_type, it.count); break;
                    case commdef.GIFT_ITEM_TYPE.GIFT_ITEM_CARD_RAINBOW_2: ShopGiveCard(c, rainbow, 2, it.count); break;
                    case commdef.GIFT_ITEM_TYPE.GIFT_ITEM_CARD_RAINBOW_3: ShopGiveCard(c, rainbow, 3, it.count); break;
                    case commdef.GIFT_ITEM_TYPE.GIFT_ITEM_CARD_RAINBOW_4: ShopGiveCard(c, rainbow, 4, it.count); break;
                    case commdef.GIFT_ITEM_TYPE.GIFT_ITEM_CARD_DEMON: ShopGiveCard(c, demon, ShopBornStar(demon), it.count); break;
                    case commdef.GIFT_ITEM_TYPE.GIFT_ITEM_CARD: ShopGiveCard(c, it.card_template_id, ShopBornStar(it.card_template_id), it.count); break;
                }
            }
        }

        static void SHOP_C_DIAMOND_SHOP_BUY(Client c, pb.shop.C_DIAMOND_SHOP_BUY m)
        {
            pb.shop.S_DIAMOND_SHOP_BUY reply = new pb.shop.S_DIAMOND_SHOP_BUY();
            garravex.DiamondShop row = (World.ShopTable<List<garravex.DiamondShop>>("diamond_shop") ?? new List<garravex.DiamondShop>()).Find(r => r.slot == m.slot);
            if (row == null || c.Player.Data.diamond < row.price) reply.error_code = pb.shop.S_DIAMOND_SHOP_BUY.ERROR_CODE.NOT_ENOUGH_DIAMOND;
            else
            {
                c.Player.Data.diamond -= row.price;
                if (row.goods_type == commdef.DIAMOND_SHOP_GOODS.DSG_MISC) ShopUseMisc(c, row.misc_item_id, 1);
                else if (row.goods_type == commdef.DIAMOND_SHOP_GOODS.DSG_GIFT) ShopGiveGift(c, row.gift_pack_id);
                PushUser(c);
            }
            c.Send(pb.OPCODE.SHOP_S_DIAMOND_SHOP_BUY, reply);
        }

        // ---- guild shop and guild techs ----

        static void SHOP_C_GUILD_SHOP_BUY(Client c, pb.shop.C_GUILD_SHOP_BUY m)
        {
            pb.shop.S_GUILD_SHOP_BUY reply = new pb.shop.S_GUILD_SHOP_BUY();
            garravex.GuildShop row = (World.ShopTable<List<garravex.GuildShop>>("guild_shop") ?? new List<garravex.GuildShop>()).Find(r => r.slot == m.slot);
            pb.login.S_INIT_DATA d = c.Player.Data;
            pb.common.ShopSlotInfo limit = row == null ? null : ShopLimit(d.guild_shop_info, row.slot, row.buy_limit_type);
            if (row == null || d.guild_point < row.price) reply.error_code = pb.shop.S_GUILD_SHOP_BUY.ERROR_CODE.NOT_ENOUGH_POINT;
            else if (row.buy_limit_type != commdef.BUY_LIMIT_TYPE.BLT_NONE && limit.current_buy_times >= row.buy_limit_count) reply.error_code = pb.shop.S_GUILD_SHOP_BUY.ERROR_CODE.BUY_COUNT_LIMIT;
            else if (row.goods_type == commdef.GUILD_SHOP_GOODS.GUILDSG_CARD_RAINBOW_4 && ShopCardBagFull(c.Player)) reply.error_code = pb.shop.S_GUILD_SHOP_BUY.ERROR_CODE.CARD_BAG_FULL;
            else
            {
                d.guild_point -= row.price;
                limit.current_buy_times++;
                switch (row.goods_type)
                {
                    case commdef.GUILD_SHOP_GOODS.GUILDSG_SCROLL: ShopGiveScroll(c, row.scroll_type, row.count); break;
                    case commdef.GUILD_SHOP_GOODS.GUILDSG_CARD_RAINBOW_4: ShopGiveCard(c, World.ShopConfig().rainbow_card_template_id, 4, Math.Max(1, row.count)); break;
                    case commdef.GUILD_SHOP_GOODS.GUILDSG_PREFIX_STONE: d.prefix_stone += row.count; break;
                }
                pb.shop.S_GUILD_SHOP_UPDATE update = new pb.shop.S_GUILD_SHOP_UPDATE();
                update.guild_shop_info.Add(limit);
                PushUser(c);
                c.Send(pb.OPCODE.SHOP_S_GUILD_SHOP_UPDATE, update);
            }
            c.Send(pb.OPCODE.SHOP_S_GUILD_SHOP_BUY, reply);
        }

        static void SHOP_C_GUILD_TECH_BUY(Client c, pb.shop.C_GUILD_TECH_BUY m)
        {
            pb.shop.S_GUILD_TECH_BUY reply = new pb.shop.S_GUILD_TECH_BUY();
            pb.login.S_INIT_DATA d = c.Player.Data;
            pb.common.TechInfo tech = d.guild_tech.Find(t => t.tech_id == m.tech_id) ?? new pb.common.TechInfo { tech_id = m.tech_id };
            int price = ShopTechPrice<garravex.GuildTechLevel>("guild_tech_level", m.tech_id, tech.level, r => r.price);
            if (price < 0 || d.guild_point < price) reply.error_code = pb.shop.S_GUILD_TECH_BUY.ERROR_CODE.NOT_ENOUGH_POINT;
            else
            {
                d.guild_point -= price;
                if (!d.guild_tech.Contains(tech)) d.guild_tech.Add(tech);
                tech.level++;
                pb.shop.S_GUILD_TECH_UPDATE update = new pb.shop.S_GUILD_TECH_UPDATE();
                update.guild_tech.Add(tech);
                PushUser(c);
                c.Send(pb.OPCODE.SHOP_S_GUILD_TECH_UPDATE, update);
            }
            c.Send(pb.OPCODE.SHOP_S_GUILD_TECH_BUY, reply);
        }
    }
}
