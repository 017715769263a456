/*
 * Static helpers the game client calls to turn player state, battle state and config tables into
 * sorted lists, yes/no checks, localized text, colors, sprites and battle effect objects. Player
 * data is read from Data.PlayerDataMgr, battle settings from Data.BattleDataMgr, and config rows
 * from DbcManager. The class keeps no fields, so each call works from whatever those shared
 * sources hold at that moment. Card and rune lists share two nested comparers. Rate values are
 * formatted through Percent against Const.PercentRate, and every sprite helper loads through
 * LoadSprite. Many helpers use the config row they fetch without a null check, so the row for the
 * given id or enum must exist.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using pb;

namespace common
{
    /// <summary>
    /// Has only static members and no state, so nothing needs to be created or set up before any
    /// helper is called.
    /// </summary>
    public class Logic
    {
        // 访问类的静态成员调用：Logic.CLASS_MEMBER

        /// <summary>
        /// 获得当前服务器Id
        /// 如果有保存游戏选择的服务器Id，则返回；否则返回默认服务器Id
        /// </summary>
        /// <returns></returns>
        public static ServerId GetCurrentServerId()
        {
            // A saved choice of ServerId.nil means no server has been picked yet. That case falls
            // through to the default below.
            ServerId serverId = GamePrefs.GetServerId();
            if (serverId == ServerId.nil)
            {
                // With no saved choice, the result is ServerId.us, so callers never receive nil
                // from this method.
                return ServerId.us;
            }

            return serverId;
        }

        /// <summary>
        /// 获取服务器名称
        /// </summary>
        /// <returns></returns>
        public static string GetServerName(ServerId id)
        {
            // Both nil and us map to the same "Global" label, so an unset server and the default
            // server look the same in the UI.
            switch (id)
            {
                case ServerId.nil:
                case ServerId.us:
                    return "Global";

                case ServerId.cn:
                    return "中国";

                default:
                    // An enum value with no case here is logged and still labelled "Global", so
                    // the UI always gets non-empty text. A new ServerId needs its own case to get
                    // its own name.
                    Debugger.LogError("GetServerName:遗漏的ServerId:" + id);
                    return "Global";
            }
        }

        /// <summary>
        /// 加载图片
        /// </summary>
        /// <param name="path">图片所在文件夹的path，如"Prefab/Icon/Common"</param>
        /// <param name="name">图片名称，如"icon_arena_level_iron"</param>
        /// <returns></returns>
        public static Sprite LoadSprite(string path, string name)
        {
            // 校验参数：name
            if (string.IsNullOrEmpty(name))
            {
                // A null or empty name returns null before any load is tried. Callers that assign
                // the result to an Image must handle null.
                Debugger.LogError("LoadSprite：name is null");
                return null;
            }

            // 加载图片
            UnityEngine.Object obj = ResourceManager.Load(path, name);
            // ResourceManager.Load takes the folder and the asset name separately. For example,
            // path "Prefab/Icon/Common" and name "icon_arena_level_iron" name one prefab.
            if (null == obj)
            {
                Debugger.LogError("未找到Sprite: " + name);
                return null;
            }

            // 获取SpriteRenderer组件，然后返回其中的Sprite
            GameObject go = obj as GameObject;
            // The asset is expected to be a prefab GameObject with a SpriteRenderer, and the
            // Sprite is read from that component instead of being loaded as a Sprite asset. Icon
            // prefabs must be built that way for this to work.
            return go.GetComponent<SpriteRenderer>().sprite;
        }
        /// <summary>
        /// Treats val as parts of Const.PercentRate. A val equal to Const.PercentRate prints
        /// "100%", and half of it prints "50%".
        /// </summary>
        public static string Percent(long val, string format = "0.#")
        {
            return Percent(val, Const.PercentRate, format);
        }
        /// <summary>
        /// Formats val/maxVal as a percentage with the given numeric format. The default "0.#"
        /// keeps at most one decimal digit and drops a trailing zero.
        /// </summary>
        public static string Percent(long val, long maxVal, string format = "0.#")
        {
            // 校验参数：maxVal
            if (0 == maxVal)
            {
                // A zero denominator returns "0%" in the requested format. Doing the double
                // division here would give Infinity or NaN, which would format as non-numeric
                // text.
                Debugger.LogWarning("计算百分比，分母为0");
                return 0.ToString(format) + "%";
            }

            // Worked numbers: val 1, maxVal 3 gives 33.333..., which prints "33.3%". Val 5, maxVal
            // 10 gives 50, which prints "50%" because the optional "#" digit is dropped.
            return (val * 100d / maxVal).ToString(format) + "%";
        }
        public static int PercentValue(long val, long rate)
        {
            // Scales val by rate, where rate is in Const.PercentRate units, using long integer
            // math. Multiplying before dividing keeps precision, the result is truncated toward
            // zero, and the cast to int keeps only the low 32 bits of a larger result. For
            // example, val 3 with rate equal to half of PercentRate gives 1.
            return (int)(val * rate / Const.PercentRate);
        }

        /// <summary>
        /// Orders cards for display: higher Star first, then higher Level, then awakened before not
        /// awakened, then higher TemplateId. The final key is lower Id first, which makes the order
        /// total for distinct ids, so the unstable List.Sort still gives a repeatable order.
        /// </summary>
        sealed class CardSortCompare : IComparer<CardInfo>
        {
            public int Compare(CardInfo a, CardInfo b)
            {
                // Returning a negative value puts a before b, so these two branches sort stars in
                // descending order. A 5-star card comes before a 4-star card whatever its level.
                if (a.Star > b.Star)
                {
                    return -1;
                }
                else if (a.Star < b.Star)
                {
                    return 1;
                }

                if (a.Level > b.Level)
                {
                    return -1;
                }
                else if (a.Level < b.Level)
                {
                    return 1;
                }

                // Only decides the order when stars and levels are equal. For two 5-star level-40
                // cards, the awakened one comes first.
                if (a.Awakened && !b.Awakened)
                {
                    return -1;
                }
                else if (!a.Awakened && b.Awakened)
                {
                    return 1;
                }

                if (a.TemplateId > b.TemplateId)
                {
                    return -1;
                }
                else if (a.TemplateId < b.TemplateId)
                {
                    return 1;
                }

                // Unlike the keys above, Id is compared in ascending order. Cards that share every
                // display key keep a fixed order by Id.
                if (a.Id < b.Id)
                {
                    return -1;
                }
                else if (a.Id > b.Id)
                {
                    return 1;
                }

                return 0;
            }
        }

        /// <summary>
        /// 卡牌排序
        /// </summary>
        /// <returns></returns>
        public static List<CardInfo> SortBagCard()
        {
            // Builds a new list from the bag dictionary's values on each call, so sorting the list
            // does not reorder or change the dictionary.
            List<CardInfo> sortList = new List<CardInfo>();
            foreach (KeyValuePair<int, CardInfo> pair in Data.PlayerDataMgr.User.CardId2BagCardInfo)
            {
                CardInfo cardInfo = pair.Value;
                sortList.Add(cardInfo);
            }

            // Lists with zero or one entry are already in order, so the comparer is not created
            // for them.
            if (sortList.Count > 1)
            {
                sortList.Sort(new CardSortCompare());
            }
              
            return sortList;
        }

        /// <summary>
        /// 仓库卡牌排序
        /// </summary>
        /// <returns></returns>
        public static List<CardInfo> SortStorageCard()
        {
            // Same procedure as SortBagCard, but over the storage dictionary. Both use
            // CardSortCompare, so bag and storage lists follow the same order.
            List<CardInfo> sortList = new List<CardInfo>();
            foreach (KeyValuePair<int, CardInfo> pair in Data.PlayerDataMgr.User.CardId2StorageCardInfo)
            {
                CardInfo cardInfo = pair.Value;
                sortList.Add(cardInfo);
            }

            if (sortList.Count > 1)
            {
                sortList.Sort(new CardSortCompare());
            }

            return sortList;
        }
        /// <summary>
        /// 获取阵型卡牌
        /// </summary>
        /// <returns></returns>
        public static List<CardInfo> SortFormationCard()
        {
            // Builds the list of cards offered for a formation from the bag only. The rainbow and
            // demon template ids from the global config are filtered out first, so they never show
            // up as choices.
            List<CardInfo> sortList = new List<CardInfo>();
            foreach (KeyValuePair<int, CardInfo> pair in Data.PlayerDataMgr.User.CardId2BagCardInfo)
            {
                CardInfo cardInfo = pair.Value;

                // 过滤彩虹/恶魔卡牌
                if (IsRainbowOrDemonCard(cardInfo.TemplateId))
                {
                    continue;
                }

                sortList.Add(cardInfo);
            }

            if (sortList.Count > 1)
            {
                sortList.Sort(new CardSortCompare());
            }

            return sortList;
        }

        /// <summary>
        /// Orders runes: higher Data.Star first, then higher Data.Level, then higher Data.Quality.
        /// Then comes lower Data.Type and finally lower Id, so within equal stats the order follows
        /// the type enum and then the id.
        /// </summary>
        sealed class RuneSortCompare : IComparer<RuneInfo>
        {
            public int Compare(RuneInfo a, RuneInfo b)
            {
                if (a.Data.Star > b.Data.Star)
                {
                    return -1;
                }
                else if (a.Data.Star < b.Data.Star)
                {
                    return 1;
                }

                if (a.Data.Level > b.Data.Level)
                {
                    return -1;
                }
                else if (a.Data.Level < b.Data.Level)
                {
                    return 1;
                }

                if (a.Data.Quality > b.Data.Quality)
                {
                    return -1;
                }
                else if (a.Data.Quality < b.Data.Quality)
                {
                    return 1;
                }

                // Type is the first key compared in ascending order. It groups equal-stat runes by
                // type in enum order instead of ranking them.
                if (a.Data.Type < b.Data.Type)
                {
                    return -1;
                }
                else if (a.Data.Type > b.Data.Type)
                {
                    return 1;
                }

                if (a.Id < b.Id)
                {
                    return -1;
                }
                else if (a.Id > b.Id)
                {
                    return 1;
                }

                return 0;
            }
        }

        /// <summary>
        /// Groups the bag runes of one RUNE_TYPE by slot and sorts each slot's list with
        /// RuneSortCompare. A slot with no runes gets no key, so callers should use TryGetValue. A
        /// type the player has no runes of gives an empty dictionary.
        /// </summary>
        public static Dictionary<commdef.RUNE_SLOT, List<RuneInfo>> SortRune(commdef.RUNE_TYPE type)
        {
            Dictionary<commdef.RUNE_SLOT, List<RuneInfo>> slot2RuneInfoList = new Dictionary<commdef.RUNE_SLOT, List<RuneInfo>>();
            Dictionary<int, RuneInfo> runeId2RuneInfo;
            // RuneType2RuneInfoList maps a type to an inner dictionary keyed by rune id. A missing
            // type skips the loop and leaves the result empty.
            if (Data.PlayerDataMgr.User.RuneType2RuneInfoList.TryGetValue(type, out runeId2RuneInfo))
            {
                foreach (KeyValuePair<int, RuneInfo> pairSlot2RuneInfo in runeId2RuneInfo)
                {
                    RuneInfo runeInfo = pairSlot2RuneInfo.Value;

                    List<RuneInfo> runeInfoList;
                    // The first rune seen for a slot creates that slot's list, and later runes for
                    // the same slot are appended to it.
                    if (slot2RuneInfoList.TryGetValue(runeInfo.Data.SlotId, out runeInfoList))
                    {
                        runeInfoList.Add(runeInfo);
                    }
                    else
                    {
                        runeInfoList = new List<RuneInfo> { runeInfo };
                        slot2RuneInfoList.Add(runeInfo.Data.SlotId, runeInfoList);
                    }
                }
            }

            // 排序
            foreach (KeyValuePair<commdef.RUNE_SLOT, List<RuneInfo>> pairSlot2RuneInfo in slot2RuneInfoList)
            {
                // Sorting runs after all grouping is done, and each slot's list is sorted on its
                // own. Sort changes a list while the dictionary is being enumerated, which is
                // allowed because the dictionary itself is not changed.
                pairSlot2RuneInfo.Value.Sort(new RuneSortCompare());
            }

            return slot2RuneInfoList;
        }

        /// <summary>
        /// Like SortRune(type), but scans every rune type and keeps runes whose PrefixType equals
        /// the given prefix. Passing RP_NONE therefore collects the runes that have no prefix.
        /// </summary>
        public static Dictionary<commdef.RUNE_SLOT, List<RuneInfo>> SortRune(commdef.RUNE_PREFIX prefix)
        {
            Dictionary<commdef.RUNE_SLOT, List<RuneInfo>> slot2RuneInfoList = new Dictionary<commdef.RUNE_SLOT, List<RuneInfo>>();

            foreach (KeyValuePair<commdef.RUNE_TYPE, Dictionary<int, RuneInfo>> pairRuneType in Data.PlayerDataMgr.User.RuneType2RuneInfoList)
            {
                Dictionary<int, RuneInfo> runeId2RuneInfo = pairRuneType.Value;

                foreach (KeyValuePair<int, RuneInfo> pairSlot2RuneInfo in runeId2RuneInfo)
                {
                    RuneInfo runeInfo = pairSlot2RuneInfo.Value;

                    // The prefix filter is applied before grouping, so slots whose runes all carry
                    // other prefixes get no key in the result.
                    if (prefix != runeInfo.Data.PrefixType)
                    {
                        continue;
                    }

                    List<RuneInfo> runeInfoList;
                    if (slot2RuneInfoList.TryGetValue(runeInfo.Data.SlotId, out runeInfoList))
                    {
                        runeInfoList.Add(runeInfo);
                    }
                    else
                    {
                        runeInfoList = new List<RuneInfo> { runeInfo };
                        slot2RuneInfoList.Add(runeInfo.Data.SlotId, runeInfoList);
                    }
                }
            }

            // 排序
            foreach (KeyValuePair<commdef.RUNE_SLOT, List<RuneInfo>> pairSlot2RuneInfo in slot2RuneInfoList)
            {
                pairSlot2RuneInfo.Value.Sort(new RuneSortCompare());
            }

            return slot2RuneInfoList;
        }
        /// <summary>
        /// Fetches the global config on each call and compares the template id with its two
        /// configured special template ids. SortFormationCard calls this once per bag card.
        /// </summary>
        public static bool IsRainbowOrDemonCard(int templateId)
        {
            garravex.Config dbcConfig = DbcManager.GetConfig();

            return dbcConfig.rainbow_card_template_id == templateId || dbcConfig.demon_card_template_id == templateId;
        }

        /// <summary>
        /// 获取符文文本颜色
        /// </summary>
        /// <param name="quality"></param>
        /// <returns></returns>
        public static Color GetRuneColor(commdef.RUNE_QUALITY quality)
        {
            // Returns white while the player config or its color map is not loaded, so callers
            // always get a usable Color.
            if (null == Data.PlayerDataMgr.Config
                || null == Data.PlayerDataMgr.Config.Quality2RuneColor)
            {
                return Color.white;
            }

            Color color;
            // A quality with no entry in Quality2RuneColor also returns white, the same result as
            // an unloaded config.
            if (Data.PlayerDataMgr.Config.Quality2RuneColor.TryGetValue(quality, out color))
            {
                return color;
            }
            else
            {
                return Color.white;
            }
        }

        /// <summary>
        /// Same lookup and white fallback as GetRuneColor, but reads the Quality2RuneOutline map,
        /// so text color and outline color are configured separately.
        /// </summary>
        public static Color GetRuneOutline(commdef.RUNE_QUALITY quality)
        {
            if (null == Data.PlayerDataMgr.Config
                || null == Data.PlayerDataMgr.Config.Quality2RuneOutline)
            {
                return Color.white;
            }

            Color color;
            if (Data.PlayerDataMgr.Config.Quality2RuneOutline.TryGetValue(quality, out color))
            {
                return color;
            }
            else
            {
                return Color.white;
            }
        }

        /// <summary>
        /// Produces the "before discount" price in the store's own format. The discounted store
        /// price is scaled by the ratio of the configured original price to the configured actual
        /// price, and the number inside the store's price string is then swapped for the result.
        /// </summary>
        public static string GetIapOriginalPriceString(int productId)
        {
            garravex.PayProduct dbcPayProduct = DbcManager.GetPayProduct(productId);
            // Both config rows are fetched before the SDK is asked, because the original-price row
            // is also the fallback when the SDK has no price string.
            garravex.PayPrice dbcOriginalPayPrice = DbcManager.GetPayPrice(dbcPayProduct.original_price_id);

            string priceString = UnityPay.Instance.GetPriceString(dbcPayProduct.product_id);
            Debugger.LogFormat("common::Logic::GetIapOriginalPriceString, product_id:{0}, priceString:{1}",
                dbcPayProduct.product_id, priceString);
            // An empty SDK string returns the configured original price name. The scaling below
            // runs only when a store price string exists.
            if (string.IsNullOrEmpty(priceString))
            {
                // 如果SDK的价格字符串为空，则使用配置的价格
                return dbcOriginalPayPrice.rmb_name;
            }

            // 由于SDK不提供折扣价，所以实际折扣价是通过原价和实际价格计算出来的
            garravex.PayPrice dbcPrice = DbcManager.GetPayPrice(dbcPayProduct.price_id);
            decimal price = UnityPay.Instance.GetPrice(dbcPayProduct.product_id);
            // Worked example: store price 4.99, configured actual rmb_price 30 and original
            // rmb_price 60 give 4.99 / 30 * 60 = 9.98. The configured actual price must not be
            // zero, because decimal division by zero throws.
            decimal originalPrice = price / dbcPrice.rmb_price * dbcOriginalPayPrice.rmb_price;
            Debugger.LogFormat("common::Logic::GetIapOriginalPriceString, product_id:{0}, price:{1}, originalPrice:{2}",
                dbcPayProduct.product_id, price, originalPrice);

            // 先四舍五入到正整数，然后再把原价转成和实际价格相同的字符格式
            string originalPriceString = price.ToString().Contains(".")
                ? originalPrice.ToString("0.00")
                : ((long)originalPrice).ToString();
            // The swap needs priceString to contain price.ToString() exactly as printed. With
            // "$4.99" this gives "$9.98". If the text does not match, the store string comes back
            // unchanged.
            return priceString.Replace(price.ToString(), originalPriceString);
        }
        /// <summary>
        /// Returns the store's formatted price for the product, or the configured price name when
        /// the SDK has none. Unlike the original-price variant, it does no calculation.
        /// </summary>
        public static string GetIapPriceString(int productId)
        {
            garravex.PayProduct dbcPayProduct = DbcManager.GetPayProduct(productId);
            garravex.PayPrice dbcPrice = DbcManager.GetPayPrice(dbcPayProduct.price_id);

            // 获取SDK的价格字符串，如果SDK的价格字符串为空，则使用配置的价格
            string priceString = UnityPay.Instance.GetPriceString(dbcPayProduct.product_id);
            Debugger.LogFormat("common::Logic::GetIapPriceString, product_id:{0}, priceString:{1}",
                dbcPayProduct.product_id, priceString);
            // The config row is looked up before the SDK check, so a missing pay product or price
            // row fails here even when the SDK does have a price string.
            return string.IsNullOrEmpty(priceString) ? dbcPrice.rmb_name : priceString;
        }
        /// <summary>
        /// Returns fixed English labels, not localized text. Any difficulty not listed falls back
        /// to "Normal".
        /// </summary>
        public static string GetTowerDifficultyName(commdef.TOWER_DIFFICULTY difficulty)
        {
            switch (difficulty)
            {
                case commdef.TOWER_DIFFICULTY.TD_NORMAL: return "Normal";
                case commdef.TOWER_DIFFICULTY.TD_HARD: return "Hard";
            }

            // 如果有新增的难度，后面新难度的文本没确定才会走这里
            return "Normal";
        }

        /// <summary>
        /// Same open test as IsFunctionOpened, but also builds the "not open yet" description. The
        /// description is filled in before the result is known, so callers get it whether the
        /// function is open or not, and it stays null for unhandled open types.
        /// </summary>
        public static bool IsFunctionOpenedWithDesc(garravex.FunctionType functionType, out string unopenDesc)
        {
            unopenDesc = null;

            garravex.FunctionOpen dbcFunctionOpen = DbcManager.GetFunctionOpen(functionType);
            switch (dbcFunctionOpen.open_type)
            {
                case garravex.FunctionOpenType.chapter_clear:
                    {
                        // dbcFunctionOpen.value is read as a chapter id for chapter_clear, but as
                        // a required user level for user_level. The same field holds different
                        // things depending on open_type.
                        garravex.Chapter dbcChapter = DbcManager.GetChapter(dbcFunctionOpen.value);
                        // The unopen text takes the chapter's localized name as its only format
                        // argument, so the configured text for chapter_clear rows should contain a
                        // single {0} placeholder.
                        unopenDesc = string.Format(DbcManager.GetGlobalText(dbcFunctionOpen.unopen_desc_lang_id), DbcManager.GetGlobalText(dbcChapter.name_lang_id));

                        ChapterProgress progress;
                        if (Data.PlayerDataMgr.User.ChapterId2Progress.TryGetValue(dbcFunctionOpen.value, out progress))
                        {
                            // A chapter counts as cleared only when the recorded difficulty is
                            // above LEVEL_NORMAL. A chapter with no progress entry counts as not
                            // cleared.
                            return commdef.DIFFICULTY.LEVEL_NORMAL < progress.Difficulty;
                        }

                        return false;
                    }

                case garravex.FunctionOpenType.user_level:
                    // For user_level, the required level number itself is the format argument. For
                    // example, value 15 fills the text with "15".
                    unopenDesc = string.Format(DbcManager.GetGlobalText(dbcFunctionOpen.unopen_desc_lang_id), dbcFunctionOpen.value);
                    // The function opens at exactly the required level: with value 15, level 15
                    // passes and level 14 does not.
                    return Data.PlayerDataMgr.User.BaseAttr.Level >= dbcFunctionOpen.value;

                default:
                    Debugger.LogError("功能开放类型未处理: " + dbcFunctionOpen.open_type);
                    return false;
            }
        }
        /// <summary>
        /// Open check without the description. Its rules match IsFunctionOpenedWithDesc case by
        /// case, so a change to one should be made to the other.
        /// </summary>
        public static bool IsFunctionOpened(garravex.FunctionType functionType)
        {
            garravex.FunctionOpen dbcFunctionOpen = DbcManager.GetFunctionOpen(functionType);
            switch (dbcFunctionOpen.open_type)
            {
                case garravex.FunctionOpenType.chapter_clear:
                    {
                        ChapterProgress progress;
                        if (Data.PlayerDataMgr.User.ChapterId2Progress.TryGetValue(dbcFunctionOpen.value, out progress))
                        {
                            // Clearing needs a recorded difficulty above LEVEL_NORMAL. A chapter
                            // with no progress entry returns false below.
                            return commdef.DIFFICULTY.LEVEL_NORMAL < progress.Difficulty;
                        }

                        return false;
                    }

                case garravex.FunctionOpenType.user_level:
                    return Data.PlayerDataMgr.User.BaseAttr.Level >= dbcFunctionOpen.value;

                default:
                    Debugger.LogError("功能开放类型未处理: " + dbcFunctionOpen.open_type);
                    return false;
            }
        }
        /// <summary>
        /// Opens the level-up panel with every level gained since LastLevel. For example, LastLevel
        /// 3 and Level 6 gives [4, 5, 6]. LastLevel is only read here and not changed.
        /// </summary>
        public static void CheckUserLevelUp()
        {
            if (Data.PlayerDataMgr.User.BaseAttr.LastLevel != Data.PlayerDataMgr.User.BaseAttr.Level)
            {
                List<int> userLevels = new List<int>();
                // The loop starts one above LastLevel, so the level the player already had is not
                // listed again.
                for (int l = Data.PlayerDataMgr.User.BaseAttr.LastLevel + 1; l <= Data.PlayerDataMgr.User.BaseAttr.Level; l++)
                {
                    userLevels.Add(l);
                }
                GameUI.Open(garravex.PanelId.user_level_up, userLevels);
            }
        }
        /// <summary>
        /// Turns a system chat message into notice text. Each type chooses its own UI text and
        /// format arguments, and any type not listed, such as ordinary player chat, returns an
        /// empty string.
        /// </summary>
        public static string GetChatNotice(ChatMessage chatMsg)
        {
            // 频道提示信息，添加频道信息文本
            switch (chatMsg.Type)
            {
                case ChatMessageType.enter_general_channel:
                    // Only the general-channel notice includes the channel id. The guild-channel
                    // notice below has no arguments.
                    return string.Format(DbcManager.GetUIText(garravex.UIText.chat_notice_enter_general_channel), chatMsg.ChannelId);

                case ChatMessageType.enter_guild_channel:
                    return DbcManager.GetUIText(garravex.UIText.chat_notice_enter_guild_channel);

                case ChatMessageType.chat_server_disconnected:
                    return DbcManager.GetUIText(garravex.UIText.chat_notice_chat_server_disconnect);

                case ChatMessageType.chat_server_connect_failed:
                    return DbcManager.GetUIText(garravex.UIText.chat_notice_chat_server_connect_failed);

                case ChatMessageType.guild_battle_start:
                    return string.Format(DbcManager.GetUIText(garravex.UIText.chat_notice_guild_battle_start), chatMsg.OpponentGuildName);

                case ChatMessageType.guild_battle_victory:
                    return string.Format(DbcManager.GetUIText(garravex.UIText.chat_notice_guild_battle_victory), chatMsg.OpponentGuildName);

                case ChatMessageType.guild_battle_defeated:
                    return string.Format(DbcManager.GetUIText(garravex.UIText.chat_notice_guild_battle_defeated), chatMsg.OpponentGuildName);

                case ChatMessageType.guild_duel_start:
                    // Duel notices pass two arguments, the member name then the rival name, so the
                    // configured texts expect {0} and {1} in that order.
                    return string.Format(DbcManager.GetUIText(garravex.UIText.chat_notice_guild_duel_start), chatMsg.GuildDuelMemberName, chatMsg.GuildDuelRivalName);

                case ChatMessageType.guild_duel_win:
                    return string.Format(DbcManager.GetUIText(garravex.UIText.chat_notice_guild_duel_win), chatMsg.GuildDuelMemberName, chatMsg.GuildDuelRivalName);

                case ChatMessageType.guild_duel_lose:
                    return string.Format(DbcManager.GetUIText(garravex.UIText.chat_notice_guild_duel_lose), chatMsg.GuildDuelMemberName, chatMsg.GuildDuelRivalName);

                case ChatMessageType.guild_duel_draw:
                    return string.Format(DbcManager.GetUIText(garravex.UIText.chat_notice_guild_duel_draw), chatMsg.GuildDuelMemberName, chatMsg.GuildDuelRivalName);
            }

            return string.Empty;
        }
        /// <summary>
        /// Masks each configured word with "***" in list order. The replacement is always three
        /// characters whatever the word length, so "badword" with entry "bad" becomes "***word". An
        /// earlier replacement can change what later entries match.
        /// </summary>
        public static string FilterText(string text, List<garravex.FilterText> dbcFilterTextList)
        {
            StringBuilder filterText = new StringBuilder(text);
            for (int i = 0; i < dbcFilterTextList.Count; i++)
            {
                // StringBuilder.Replace is case-sensitive and replaces every occurrence. It throws
                // on an empty content string, so every filter entry must have text.
                filterText = filterText.Replace(dbcFilterTextList[i].content, "***");
            }
            return filterText.ToString();
        }
        /// <summary>
        /// Maps each of the five elements to its UI text. An unknown value is logged and returns an
        /// empty string instead of throwing.
        /// </summary>
        public static string GetSchoolName(commdef.SCHOOL school)
        {
            switch (school)
            {
                case commdef.SCHOOL.SCH_FIRE: return DbcManager.GetUIText(garravex.UIText.text_fire_property);
                case commdef.SCHOOL.SCH_WATER: return DbcManager.GetUIText(garravex.UIText.text_water_property);
                case commdef.SCHOOL.SCH_WOOD: return DbcManager.GetUIText(garravex.UIText.text_wood_property);
                case commdef.SCHOOL.SCH_LIGHT: return DbcManager.GetUIText(garravex.UIText.text_light_property);
                case commdef.SCHOOL.SCH_DARK: return DbcManager.GetUIText(garravex.UIText.text_dark_property);

                default:
                    Debugger.LogError("卡牌主色类型错误: " + school);
                    return string.Empty;
            }
        }
        /// <summary>
        /// Builds the purchase-limit text for each limit type. The month-card case passes a fixed
        /// 30 as the day count ahead of limitCount, so its text expects the days in {0} and the
        /// count in {1}.
        /// </summary>
        public static string GetBuyLimitDesc(commdef.BUY_LIMIT_TYPE limitType, int limitCount)
        {
            switch (limitType)
            {
                case commdef.BUY_LIMIT_TYPE.BLT_WEEK:
                    return string.Format(DbcManager.GetUIText(garravex.UIText.text_buy_xxx_times_limit_every_week), limitCount);

                case commdef.BUY_LIMIT_TYPE.BLT_MONTH:
                    return string.Format(DbcManager.GetUIText(garravex.UIText.text_buy_xxx_times_limit_every_month), limitCount);

                case commdef.BUY_LIMIT_TYPE.BLT_MONTH_CARD:
                    return string.Format(DbcManager.GetUIText(garravex.UIText.text_buy_xxx_times_limit_every_xxx_day), 30, limitCount);
            }

            // A limit type with no case, such as one without a limit, returns an empty string so
            // the caller can hide the label.
            return string.Empty;
        }
        /// <summary>
        /// Describes how long ago utcCurrent was, in seconds relative to utcNow. Each band uses the
        /// largest whole unit: 7200 seconds reads as 2 hours, 90000 seconds as 1 day.
        /// </summary>
        public static string GetTimeAgo(long utcNow, long utcCurrent)
        {
            // 已经过的时间，单位：秒
            int elapsedTime = Mathf.Max(0, (int)(utcNow - utcCurrent));

            if (elapsedTime < 60)
            {
                return string.Format(DbcManager.GetUIText(garravex.UIText.time_just_now), elapsedTime / 60);
            }
            else if (elapsedTime < 3600)
            {
                // Integer division truncates, so 3599 seconds shows as 59 minutes, not 60.
                return string.Format(DbcManager.GetUIText(garravex.UIText.time_some_minute_ago), elapsedTime / 60);
            }
            else if (elapsedTime < 86400)
            {
                return string.Format(DbcManager.GetUIText(garravex.UIText.time_some_hour_ago), elapsedTime / 3600);
            }
            else
            {
                return string.Format(DbcManager.GetUIText(garravex.UIText.time_some_day_ago), elapsedTime / 86400);
            }
        }
        /// <summary>
        /// Describes the time left until expiredUtc in refresh wording. The bands are under a
        /// minute, under an hour, under a day and otherwise, and each shows whole units.
        /// </summary>
        public static string GetExpiredTime(long utcNow, long expiredUtc)
        {
            // 剩余时间，单位：秒
            int remainTime = Mathf.Max(0, (int)(expiredUtc - utcNow));

            if (remainTime < 60)
            {
                return string.Format(DbcManager.GetUIText(garravex.UIText.time_refresh_after_some_second), remainTime);
            }
            else if (remainTime < 3600)
            {
                return string.Format(DbcManager.GetUIText(garravex.UIText.time_refresh_after_some_minute), remainTime / 60);
            }
            else if (remainTime < 86400)
            {
                // Example: 86399 seconds left is still below a day, so it shows 23 hours after
                // truncation.
                return string.Format(DbcManager.GetUIText(garravex.UIText.time_refresh_after_some_hour), remainTime / 3600);
            }
            else
            {
                return string.Format(DbcManager.GetUIText(garravex.UIText.time_refresh_after_some_day), remainTime / 86400);
            }
        }
        /// <summary>
        /// Same remaining-time bands as GetExpiredTime, with "remaining" wording. The thresholds
        /// and clamping match, so a change to the bands should be made to all three remaining-time
        /// methods.
        /// </summary>
        public static string GetRemainingTime(long utcNow, long expiredUtc)
        {
            // 剩余时间，单位：秒
            int remainTime = Mathf.Max(0, (int)(expiredUtc - utcNow));

            if (remainTime < 60)
            {
                return string.Format(DbcManager.GetUIText(garravex.UIText.time_some_second_remaining), remainTime);
            }
            else if (remainTime < 3600)
            {
                return string.Format(DbcManager.GetUIText(garravex.UIText.time_some_minute_remaining), remainTime / 60);
            }
            else if (remainTime < 86400)
            {
                return string.Format(DbcManager.GetUIText(garravex.UIText.time_some_hour_remaining), remainTime / 3600);
            }
            else
            {
                return string.Format(DbcManager.GetUIText(garravex.UIText.time_some_day_remaining), remainTime / 86400);
            }
        }
        /// <summary>
        /// Short form of GetRemainingTime that uses the bare unit texts. For example, 5400 seconds
        /// shows as 1 hour.
        /// </summary>
        public static string GetRemainingTimeShort(long utcNow, long expiredUtc)
        {
            // 剩余时间，单位：秒
            int remainTime = Mathf.Max(0, (int)(expiredUtc - utcNow));

            if (remainTime < 60)
            {
                return string.Format(DbcManager.GetUIText(garravex.UIText.time_some_second), remainTime);
            }
            else if (remainTime < 3600)
            {
                return string.Format(DbcManager.GetUIText(garravex.UIText.time_some_minute), remainTime / 60);
            }
            else if (remainTime < 86400)
            {
                return string.Format(DbcManager.GetUIText(garravex.UIText.time_some_hour), remainTime / 3600);
            }
            else
            {
                return string.Format(DbcManager.GetUIText(garravex.UIText.time_some_day), remainTime / 86400);
            }
        }
        /// <summary>
        /// Builds text like "+3 Prefix Type(2)-Quality". The level part is left out at level 0, and
        /// the prefix part is left out for RP_NONE. The slot is shown as its enum number.
        /// </summary>
        public static string GetRuneFullName(commdef.RUNE_TYPE type, commdef.RUNE_QUALITY quality, commdef.RUNE_SLOT slot, commdef.RUNE_PREFIX prefix, int level)
        {
            // The rune row is used without a null check, so type must have a config row. A prefix
            // row is fetched only when there is a prefix.
            garravex.Rune dbcRune = DbcManager.GetRune(type);

            // Levels of 0 or below add no "+N " part. Level 3 gives "+3 ".
            string upgradedText = level > 0 ? "+" + level + " " : string.Empty;
            string prefixText = string.Empty;
            if (prefix != commdef.RUNE_PREFIX.RP_NONE)
            {
                garravex.RunePrefix dbcRunePrefix = DbcManager.GetRunePrefix(prefix);
                prefixText = DbcManager.GetGlobalText(dbcRunePrefix.long_name_lang_id) + " ";
            }

            string typeText = DbcManager.GetGlobalText(dbcRune.long_name_lang_id);
            // Casts the slot enum to int, so the label shows the enum's number, not a localized
            // slot name.
            string slotText = ((int)slot).ToString();
            string qualityText = DbcManager.GetRuneQualityName(quality);

            return string.Format("{0}{1}{2}({3})-{4}", upgradedText, prefixText, typeText, slotText, qualityText);
        }
        /// <summary>
        /// Fills the rune's set-bonus description with its value. Fixed-amount attributes and the
        /// immune-turn attribute print the raw number, while every other attribute is a rate
        /// formatted by Percent. A type with no config row gives an empty string.
        /// </summary>
        public static string GetRuneDesc(commdef.RUNE_TYPE type)
        {
            garravex.Rune dbcRune = DbcManager.GetRune(type);
            if (null == dbcRune)
            {
                return string.Empty;
            }

            switch (dbcRune.attr_type)
            {
                case commdef.ATTR_TYPE.ATTACK_FIXED:
                case commdef.ATTR_TYPE.DEFENSE_FIXED:
                case commdef.ATTR_TYPE.HP_FIXED:
                case commdef.ATTR_TYPE.SPEED_FIXED:
                case commdef.ATTR_TYPE.IMMUNE_TURN:
                    return string.Format(DbcManager.GetGlobalText(dbcRune.desc_lang_id), dbcRune.value);

                default:
                    // The default branch treats dbcRune.value as parts of Const.PercentRate, so a
                    // new fixed-amount attribute must be added to the list above or it will print
                    // as a percentage.
                    return string.Format(DbcManager.GetGlobalText(dbcRune.desc_lang_id), Percent(dbcRune.value));
            }
        }
        /// <summary>
        /// Puts the "N-piece set:" label from set_count in front of the description. GetRuneDesc
        /// fetches the same row again.
        /// </summary>
        public static string GetRuneDescWithColon(commdef.RUNE_TYPE type)
        {
            garravex.Rune dbcRune = DbcManager.GetRune(type);
            if (null == dbcRune)
            {
                return string.Empty;
            }

            return string.Format(DbcManager.GetUIText(garravex.UIText.text_xxx_rune_set_with_colon), dbcRune.set_count) + GetRuneDesc(type);
        }
        /// <summary>
        /// Each group of prefixes formats different parameters. Some take param_1 as a percentage,
        /// some take no arguments, some take param_1 as a plain number, and two take two
        /// parameters, so a config text must match its group's placeholders.
        /// </summary>
        public static string GetRunePrefixDesc(commdef.RUNE_PREFIX type)
        {
            garravex.RunePrefix dbcRunePrefix = DbcManager.GetRunePrefix(type);
            if (null == dbcRunePrefix)
            {
                return string.Empty;
            }

            switch (dbcRunePrefix.type)
            {
                case commdef.RUNE_PREFIX.RP_ADVANTAGE:
                case commdef.RUNE_PREFIX.RP_SURGE:
                case commdef.RUNE_PREFIX.RP_FERTILITY:
                case commdef.RUNE_PREFIX.RP_PHOENIX:
                case commdef.RUNE_PREFIX.RP_SWIFT:
                    return string.Format(DbcManager.GetGlobalText(dbcRunePrefix.desc_lang_id), Logic.Percent(dbcRunePrefix.param_1));

                case commdef.RUNE_PREFIX.RP_PURGE:
                case commdef.RUNE_PREFIX.RP_EXTRA:
                case commdef.RUNE_PREFIX.RP_DESTRUCTION:
                    // Formatting with no arguments still turns doubled braces into single braces,
                    // and the text must not contain numbered placeholders.
                    return string.Format(DbcManager.GetGlobalText(dbcRunePrefix.desc_lang_id));

                case commdef.RUNE_PREFIX.RP_EDGE:
                case commdef.RUNE_PREFIX.RP_CREATION:
                case commdef.RUNE_PREFIX.RP_MAGIC:
                    return string.Format(DbcManager.GetGlobalText(dbcRunePrefix.desc_lang_id), dbcRunePrefix.param_1);

                case commdef.RUNE_PREFIX.RP_TROLL:
                    return string.Format(DbcManager.GetGlobalText(dbcRunePrefix.desc_lang_id), Logic.Percent(dbcRunePrefix.param_1), Logic.Percent(dbcRunePrefix.param_2));

                case commdef.RUNE_PREFIX.RP_SKELETON:
                    // The skeleton prefix mixes styles: param_1 is printed as a percentage and
                    // param_2 as a plain number.
                    return string.Format(DbcManager.GetGlobalText(dbcRunePrefix.desc_lang_id), Logic.Percent(dbcRunePrefix.param_1), dbcRunePrefix.param_2);
            }

            // RP_NONE and any prefix not listed above return an empty string.
            return string.Empty;
        }
        public static string GetRunePrefixDescWithColon(commdef.RUNE_PREFIX type)
        {
            garravex.RunePrefix dbcRunePrefix = DbcManager.GetRunePrefix(type);
            if (null == dbcRunePrefix)
            {
                return string.Empty;
            }

            // Same label-plus-description layout as GetRuneDescWithColon, with the prefix's own
            // set_count.
            return string.Format(DbcManager.GetUIText(garravex.UIText.text_xxx_rune_set_with_colon), dbcRunePrefix.set_count) + GetRunePrefixDesc(type);
        }

        /// <summary>
        /// 获取已激活的符文类型
        /// </summary>
        /// <param name="runeSlotId2Rune"></param>
        /// <returns></returns>
        public static List<commdef.RUNE_TYPE> GetActivatedRuneType(Dictionary<commdef.RUNE_SLOT, RuneInfo> runeSlotId2Rune)
        {
            // runeType对应已激活符文数量
            Dictionary<commdef.RUNE_TYPE, int> runeType2Count = new Dictionary<commdef.RUNE_TYPE, int>();
            // Counts equipped runes per type across the slot map. A type appears in the count only
            // if at least one equipped rune has it.
            foreach (KeyValuePair<commdef.RUNE_SLOT, RuneInfo> pairRuneSlot2Rune in runeSlotId2Rune)
            {
                if (runeType2Count.ContainsKey(pairRuneSlot2Rune.Value.Data.Type))
                {
                    runeType2Count[pairRuneSlot2Rune.Value.Data.Type]++;
                }
                else
                {
                    runeType2Count[pairRuneSlot2Rune.Value.Data.Type] = 1;
                }
            }

            // 计算激活的符文
            List<commdef.RUNE_TYPE> activatedRuneType = new List<commdef.RUNE_TYPE>();
            // Walks the type enum from ENERGY up to but not including integer value 16, so the
            // result is grouped in enum order. Types with values of 16 or more are never reported.
            for (commdef.RUNE_TYPE runeType = commdef.RUNE_TYPE.ENERGY; (int)runeType < 16; runeType++)
            {
                int count;
                if (!runeType2Count.TryGetValue(runeType, out count))
                {
                    continue;
                }

                garravex.Rune dbcRune = DbcManager.GetRune(runeType);
                // Each complete set counts once. With set_count 2, five runes of one type give 2
                // entries and the fifth rune adds nothing. A set_count of 0 would throw
                // DivideByZeroException.
                int activatedCount = count / dbcRune.set_count;
                for (int i = 0; i < activatedCount; i++)
                {
                    activatedRuneType.Add(runeType);
                }
            }

            return activatedRuneType;
        }
        /// <summary>
        /// Same set count as the dictionary overload, but reads the network rune messages'
        /// data.type. The two overloads must give the same result for the same runes.
        /// </summary>
        public static List<commdef.RUNE_TYPE> GetActivatedRuneType(List<pb.common.Rune> runeList)
        {
            // runeType对应已激活符文数量
            Dictionary<commdef.RUNE_TYPE, int> runeType2Count = new Dictionary<commdef.RUNE_TYPE, int>();
            for (int i = 0; i < runeList.Count; i++)
            {
                if (runeType2Count.ContainsKey(runeList[i].data.type))
                {
                    runeType2Count[runeList[i].data.type]++;
                }
                else
                {
                    runeType2Count[runeList[i].data.type] = 1;
                }
            }

            // 计算激活的符文
            List<commdef.RUNE_TYPE> activatedRuneType = new List<commdef.RUNE_TYPE>();
            for (commdef.RUNE_TYPE runeType = commdef.RUNE_TYPE.ENERGY; (int)runeType < 16; runeType++)
            {
                int count;
                if (!runeType2Count.TryGetValue(runeType, out count))
                {
                    continue;
                }

                garravex.Rune dbcRune = DbcManager.GetRune(runeType);
                int activatedCount = count / dbcRune.set_count;
                for (int i = 0; i < activatedCount; i++)
                {
                    activatedRuneType.Add(runeType);
                }
            }

            return activatedRuneType;
        }

        /// <summary>
        /// 获取已激活的符文前缀信息
        /// </summary>
        /// <param name="runeSlotId2Rune"></param>
        /// <returns></returns>
        public static List<ActivatedRunePrefixInfo> GetActivatedRunePrefixInfo(Dictionary<commdef.RUNE_SLOT, RuneInfo> runeSlotId2Rune)
        {
            // runePrefixType对应的没有前缀效果的符文数量
            Dictionary<commdef.RUNE_PREFIX, int> runePrefixType2Count = new Dictionary<commdef.RUNE_PREFIX, int>();
            // Runes without a prefix are skipped, so only prefixed runes are counted per prefix.
            foreach (KeyValuePair<commdef.RUNE_SLOT, RuneInfo> pairRuneSlotId2Rune in runeSlotId2Rune)
            {
                if (commdef.RUNE_PREFIX.RP_NONE == pairRuneSlotId2Rune.Value.Data.PrefixType)
                {
                    continue;
                }

                if (runePrefixType2Count.ContainsKey(pairRuneSlotId2Rune.Value.Data.PrefixType))
                {
                    runePrefixType2Count[pairRuneSlotId2Rune.Value.Data.PrefixType]++;
                }
                else
                {
                    runePrefixType2Count[pairRuneSlotId2Rune.Value.Data.PrefixType] = 1;
                }
            }

            List<ActivatedRunePrefixInfo> prefixInfoList = new List<ActivatedRunePrefixInfo>();
            // Scans prefixes from RP_ADVANTAGE up to but not including integer value 14, in enum
            // order. One entry is added per complete set, plus one partial entry for the
            // remainder.
            for (commdef.RUNE_PREFIX runePrefixType = commdef.RUNE_PREFIX.RP_ADVANTAGE; (int)runePrefixType < 14; runePrefixType++)
            {
                int count;
                if (!runePrefixType2Count.TryGetValue(runePrefixType, out count))
                {
                    continue;
                }

                garravex.RunePrefix dbcRunePrefix = DbcManager.GetRunePrefix(runePrefixType);
                // Example with set_count 4 and 6 runes: one activated entry (Count 4, MaxCount 4)
                // and one unactivated entry (Count 2, MaxCount 4). With exactly 4 runes, no
                // partial entry is added.
                int activatedCount = count / dbcRunePrefix.set_count;
                int remainingCount = count % dbcRunePrefix.set_count;
                for (int i = 0; i < activatedCount; i++)
                {
                    prefixInfoList.Add(new ActivatedRunePrefixInfo
                    {
                        PrefixType = runePrefixType,
                        IsActivated = true,
                        Count = dbcRunePrefix.set_count,
                        MaxCount = dbcRunePrefix.set_count,
                    });
                }

                if (0 != remainingCount)
                {
                    prefixInfoList.Add(new ActivatedRunePrefixInfo
                    {
                        PrefixType = runePrefixType,
                        IsActivated = false,
                        Count = remainingCount,
                        MaxCount = dbcRunePrefix.set_count,
                    });
                }
            }

            return prefixInfoList;
        }
        /// <summary>
        /// Network-message form of GetActivatedRunePrefixInfo. The prefix sits in a nested
        /// rune_prefix message, and the grouping and counting match the dictionary overload.
        /// </summary>
        public static List<ActivatedRunePrefixInfo> GetActivatedRunePrefixInfo(List<pb.common.Rune> runeList)
        {
            // runePrefixType对应的没有前缀效果的符文数量
            Dictionary<commdef.RUNE_PREFIX, int> runePrefixType2Count = new Dictionary<commdef.RUNE_PREFIX, int>();
            for (int i = 0; i < runeList.Count; i++)
            {
                // A missing prefix message is treated the same as RP_NONE.
                if (null == runeList[i].data.rune_prefix || commdef.RUNE_PREFIX.RP_NONE == runeList[i].data.rune_prefix.prefix)
                {
                    continue;
                }

                if (runePrefixType2Count.ContainsKey(runeList[i].data.rune_prefix.prefix))
                {
                    runePrefixType2Count[runeList[i].data.rune_prefix.prefix]++;
                }
                else
                {
                    runePrefixType2Count[runeList[i].data.rune_prefix.prefix] = 1;
                }
            }

            List<ActivatedRunePrefixInfo> prefixInfoList = new List<ActivatedRunePrefixInfo>();
            for (commdef.RUNE_PREFIX runePrefixType = commdef.RUNE_PREFIX.RP_ADVANTAGE; (int)runePrefixType < 14; runePrefixType++)
            {
                int count;
                if (!runePrefixType2Count.TryGetValue(runePrefixType, out count))
                {
                    continue;
                }

                garravex.RunePrefix dbcRunePrefix = DbcManager.GetRunePrefix(runePrefixType);
                int activatedCount = count / dbcRunePrefix.set_count;
                int remainingCount = count % dbcRunePrefix.set_count;
                for (int i = 0; i < activatedCount; i++)
                {
                    prefixInfoList.Add(new ActivatedRunePrefixInfo
                    {
                        PrefixType = runePrefixType,
                        IsActivated = true,
                        Count = dbcRunePrefix.set_count,
                        MaxCount = dbcRunePrefix.set_count,
                    });
                }

                if (0 != remainingCount)
                {
                    prefixInfoList.Add(new ActivatedRunePrefixInfo
                    {
                        PrefixType = runePrefixType,
                        IsActivated = false,
                        Count = remainingCount,
                        MaxCount = dbcRunePrefix.set_count,
                    });
                }
            }

            return prefixInfoList;
        }
        /// <summary>
        /// Searches every type's dictionary for the rune id and returns the first match, or null.
        /// Only the bag map is searched, not the slot maps inside cards.
        /// </summary>
        public static RuneInfo GetBagRune(int id)
        {
            foreach (KeyValuePair<commdef.RUNE_TYPE, Dictionary<int, RuneInfo>> pairRuneType in Data.PlayerDataMgr.User.RuneType2RuneInfoList)
            {
                RuneInfo runeInfo;
                if (pairRuneType.Value.TryGetValue(id, out runeInfo))
                {
                    return runeInfo;
                }
            }

            return null;
        }
        /// <summary>
        /// Adds up the sizes of the per-type dictionaries, giving the number of runes in the bag.
        /// Runes held in card slots are not counted.
        /// </summary>
        public static int GetBagRuneCount()
        {
            int count = 0;
            foreach (KeyValuePair<commdef.RUNE_TYPE, Dictionary<int, RuneInfo>> pairRuneType in Data.PlayerDataMgr.User.RuneType2RuneInfoList)
            {
                count += pairRuneType.Value.Count;
            }

            return count;
        }

        /// <summary>
        /// 获取符文对象
        /// </summary>
        /// <param name="runeInfo"></param>
        /// <returns></returns>
        public static RuneInfo GetRuneByRuneInfo(MixedRuneInfo runeInfo)
        {
            // A null descriptor returns null before any lookup.
            if (null == runeInfo)
            {
                return null;
            }

            RuneInfo rune = null;
            // RuneBelong decides the source. Bag runes are found by type and id, and runes in bag
            // or storage cards by card id and slot id. Any lookup that misses leaves rune null.
            switch (runeInfo.RuneBelong)
            {
                case MixedRuneInfo.Belong.rune:
                    Dictionary<int, RuneInfo> runeId2RuneInfo;
                    if (Data.PlayerDataMgr.User.RuneType2RuneInfoList.TryGetValue(runeInfo.RuneType, out runeId2RuneInfo))
                    {
                        // TryGetValue sets rune to null on a miss, so the method returns null
                        // instead of a stale value.
                        runeId2RuneInfo.TryGetValue(runeInfo.RuneId, out rune);
                    }
                    break;

                case MixedRuneInfo.Belong.bag_card:
                    CardInfo cardInfo;
                    if (Data.PlayerDataMgr.User.CardId2BagCardInfo.TryGetValue(runeInfo.CardId, out cardInfo))
                    {
                        cardInfo.RuneSlotId2RuneInfo.TryGetValue(runeInfo.SlotId, out rune);
                    }
                    break;

                case MixedRuneInfo.Belong.storage_card:
                    CardInfo changeInfo;
                    if (Data.PlayerDataMgr.User.CardId2StorageCardInfo.TryGetValue(runeInfo.CardId, out changeInfo))
                    {
                        changeInfo.RuneSlotId2RuneInfo.TryGetValue(runeInfo.SlotId, out rune);
                    }
                    break;
            }

            return rune;
        }

        /// <summary>
        /// 获取卡牌技能，用于显示卡牌信息界面和选择列表界面
        /// </summary>
        /// <param name="dbcCardData"></param>
        /// <returns></returns>
        public static List<int> GetCardSpell(garravex.Card.Data dbcCardData)
        {
            // 校验参数
            List<int> spellIdList = new List<int>();
            // A null row returns an empty list, not null, so callers can iterate the result
            // without checking.
            if (null == dbcCardData)
            {
                Debugger.LogError("Common::Logic:GetBossSpell, dbcBossData为null");
                return spellIdList;
            }

            // A spell id of 0 marks an empty slot and is left out. The remaining ids keep slot
            // order 1, 2, 3.
            if (0 != dbcCardData.spell_id_1)
            {
                spellIdList.Add(dbcCardData.spell_id_1);
            }

            if (0 != dbcCardData.spell_id_2)
            {
                spellIdList.Add(dbcCardData.spell_id_2);
            }

            if (0 != dbcCardData.spell_id_3)
            {
                spellIdList.Add(dbcCardData.spell_id_3);
            }

            return spellIdList;
        }
        /// <summary>
        /// 获取怪物技能，用于显示怪物信息界面和选择列表界面
        /// </summary>
        /// <returns></returns>
        public static List<int> GetBossSpell(garravex.Card.BossData dbcBossData)
        {
            // 校验参数
            List<int> spellIdList = new List<int>();
            // Same rule as the card version across eight spell slots. For example, ids {5, 0, 7,
            // 0, 0, 0, 0, 0} give [5, 7].
            if (null == dbcBossData)
            {
                Debugger.LogError("Common::Logic:GetBossSpell, dbcBossData为null");
                return spellIdList;
            }

            if (0 != dbcBossData.spell_id_1)
            {
                spellIdList.Add(dbcBossData.spell_id_1);
            }

            if (0 != dbcBossData.spell_id_2)
            {
                spellIdList.Add(dbcBossData.spell_id_2);
            }

            if (0 != dbcBossData.spell_id_3)
            {
                spellIdList.Add(dbcBossData.spell_id_3);
            }

            if (0 != dbcBossData.spell_id_4)
            {
                spellIdList.Add(dbcBossData.spell_id_4);
            }

            if (0 != dbcBossData.spell_id_5)
            {
                spellIdList.Add(dbcBossData.spell_id_5);
            }

            if (0 != dbcBossData.spell_id_6)
            {
                spellIdList.Add(dbcBossData.spell_id_6);
            }

            if (0 != dbcBossData.spell_id_7)
            {
                spellIdList.Add(dbcBossData.spell_id_7);
            }

            if (0 != dbcBossData.spell_id_8)
            {
                spellIdList.Add(dbcBossData.spell_id_8);
            }

            return spellIdList;
        }

        /// <summary>
        /// 获取卡牌技能，用于战斗模块
        /// </summary>
        /// <param name="cardTemplateId"></param>
        /// <param name="awakened"></param>
        /// <param name="spell1Level"></param>
        /// <param name="spell2Level"></param>
        /// <param name="spell3Level"></param>
        /// <returns></returns>
        public static List<SpellInfo> GetCardSpell(int cardTemplateId, bool awakened, int spell1Level, int spell2Level, int spell3Level)
        {
            // Builds battle spell entries from the awakened or normal card data. The card row is
            // used without a null check, so the template id must exist.
            List<SpellInfo> spellInfoList = new List<SpellInfo>();

            garravex.Card dbcCard = DbcManager.GetCard(cardTemplateId);
            garravex.Card.Data dbcData = awakened ? dbcCard.awakened_data : dbcCard.normal_data;

            // The id and level arrays are lined up by slot, so each level stays with its own slot
            // even when an earlier slot is empty. Ids {101, 0, 103} with levels {2, 5, 1} give
            // (101, 2) and (103, 1).
            int[] spellId = new int[] { dbcData.spell_id_1, dbcData.spell_id_2, dbcData.spell_id_3 };
            int[] spellLevel = new int[] { spell1Level, spell2Level, spell3Level };
            for (int i = 0; i < spellLevel.Length; i++)
            {
                if (0 != spellId[i])
                {
                    spellInfoList.Add(new SpellInfo
                    {
                        Id = spellId[i],
                        Level = spellLevel[i]
                    });
                }
            }

            return spellInfoList;
        }

        /// <summary>
        /// 获取技能魔法消耗数
        /// </summary>
        /// <param name="spellId"></param>
        /// <param name="level"></param>
        /// <returns></returns>
        public static int GetSpellManaCost(int spellId, int level)
        {
            // An unknown spell costs 0 mana.
            garravex.Spell dbcSpell = DbcManager.GetSpell(spellId);
            if (null == dbcSpell)
            {
                return 0;
            }

            int manaCost = dbcSpell.mana_cost;

            // 考虑技能升级效果
            for (int i = 0; i < dbcSpell.level_up.Length; i++)
            {
                if (dbcSpell.level_up[i].level > level)
                {
                    break;
                }

                // Only DECREASE_SPELL_MANA_COST entries change the cost. Other effects at or below
                // the level are passed over without stopping the loop.
                switch (dbcSpell.level_up[i].effect)
                {
                    case commdef.SPELL_LEVEL_UP_EFFECT.DECREASE_SPELL_MANA_COST:
                        manaCost -= dbcSpell.level_up[i].param;
                        break;
                }
            }

            return manaCost;
        }
        /// <summary>
        /// Appends a bracketed type label for skull, passive, mana and four-link spells. Other
        /// spell types show the bare localized name, and an unknown spell gives an empty string.
        /// </summary>
        public static string GetSpellName(int spellId)
        {
            garravex.Spell dbcSpell = DbcManager.GetSpell(spellId);
            if (null == dbcSpell)
            {
                return string.Empty;
            }

            switch (dbcSpell.spell_type)
            {
                case commdef.SPELL_TYPE.SPELL_SKULL:
                    return DbcManager.GetGlobalText(dbcSpell.name_lang_id) + string.Format("({0})", DbcManager.GetUIText(garravex.UIText.text_skull_spell));
                case commdef.SPELL_TYPE.SPELL_PASSIVE:
                    return DbcManager.GetGlobalText(dbcSpell.name_lang_id) + string.Format("({0})", DbcManager.GetUIText(garravex.UIText.text_passive_spell));
                case commdef.SPELL_TYPE.SPELL_MANA:
                    return DbcManager.GetGlobalText(dbcSpell.name_lang_id) + string.Format("({0})", DbcManager.GetUIText(garravex.UIText.text_mana_spell));
                case commdef.SPELL_TYPE.SPELL_COMBO4:
                    return DbcManager.GetGlobalText(dbcSpell.name_lang_id) + string.Format("({0})", DbcManager.GetUIText(garravex.UIText.text_four_link_spell));
                default:
                    return DbcManager.GetGlobalText(dbcSpell.name_lang_id);
            }

        }
        /// <summary>
        /// Builds the spell description for the given level by applying the level-up entries up to
        /// that level to the base parameters, then replacing the {p}, {h}, {s}, {c} and {e}
        /// markers. Instruction and cooldown lines are appended afterwards.
        /// </summary>
        public static string GetSpellDesc(int spellId, int level)
        {
            garravex.Spell dbcSpell = DbcManager.GetSpell(spellId);
            if (null == dbcSpell)
            {
                return string.Empty;
            }

            // 技能描述参数
            int p = dbcSpell.extra_trigger_rate;
            // heal_rate and shield_rate are in ten-thousandths, so 2000 becomes 0.2, which is
            // later printed as 20%.
            double h = dbcSpell.heal_rate / 10000d;
            double s = dbcSpell.shield_rate / 10000d;
            int c = dbcSpell.create_mana_count;
            int e = dbcSpell.explode_mana_count;
            int cooldown = dbcSpell.cooldown;

            // 考虑技能升级效果
            for (int i = 0; i < dbcSpell.level_up.Length; i++)
            {
                if (dbcSpell.level_up[i].level > level)
                {
                    break;
                }

                // The cooldown check sits outside the switch, so each entry is tested against
                // both. An entry can change only one value because it has a single effect.
                if (commdef.SPELL_LEVEL_UP_EFFECT.DECREASE_COOLDOWN_TURN == dbcSpell.level_up[i].effect)
                {
                    cooldown -= dbcSpell.level_up[i].param;
                }

                switch (dbcSpell.level_up[i].effect)
                {
                    case commdef.SPELL_LEVEL_UP_EFFECT.WEAKEN_EFFECT_TRIGGER_RATE:
                        // The trigger rate p stays in Const.PercentRate units and is formatted by
                        // Percent, while h and s are fractions multiplied by 100 directly.
                        p += dbcSpell.level_up[i].param;
                        break;
                    case commdef.SPELL_LEVEL_UP_EFFECT.INCREASE_HEAL_PERCENT:
                        // The param is a fraction of the base rate in ten-thousandths. heal_rate
                        // 2000 with param 5000 adds 2000 * 5000 / 1e8 = 0.1, raising h from 0.2 to
                        // 0.3, which prints as "30%".
                        h += dbcSpell.heal_rate * dbcSpell.level_up[i].param / 100e6;
                        break;
                    case commdef.SPELL_LEVEL_UP_EFFECT.INCREASE_SHIELD_PERCENT:
                        s += dbcSpell.shield_rate * dbcSpell.level_up[i].param / 100e6;
                        break;
                    case commdef.SPELL_LEVEL_UP_EFFECT.INCREASE_GEM_CREATE_COUNT:
                        c += dbcSpell.level_up[i].param;
                        break;
                    case commdef.SPELL_LEVEL_UP_EFFECT.INCREASE_GEM_EXPLODE_COUNT:
                        e += dbcSpell.level_up[i].param;
                        break;
                }
            }

            // 替换技能描述参数
            Dictionary<string, string> paramString = new Dictionary<string, string>
            {
                { "{p}", Logic.Percent(p) },
                { "{h}", (h * 100d).ToString("0.#") + "%" },
                { "{s}", (s * 100d).ToString("0.#") + "%" },
                { "{c}", c.ToString() },
                { "{e}", e.ToString() },
            };
            string spellDesc = DbcManager.GetGlobalText(dbcSpell.desc_lang_id);
            foreach (KeyValuePair<string, string> pair in paramString)
            {
                // Plain string replacement is used instead of string.Format, so braces other than
                // the five markers stay as written in the description.
                spellDesc = spellDesc.Replace(pair.Key, pair.Value);
            }

            switch (dbcSpell.spell_type)
            {
                case commdef.SPELL_TYPE.SPELL_SKULL:
                    spellDesc += "\n" + string.Format("({0})", DbcManager.GetUIText(garravex.UIText.tip_skull_spell_instruction));
                    break;

                case commdef.SPELL_TYPE.SPELL_COMBO4:
                    spellDesc += "\n" + string.Format("({0})", DbcManager.GetUIText(garravex.UIText.tip_four_link_spell_instruction));
                    break;
            }

            // A cooldown of 1 or less, including one lowered by level-ups, adds no cooldown line.
            if (cooldown > 1)
            {
                spellDesc += "\n" + string.Format("({0})", string.Format(DbcManager.GetUIText(garravex.UIText.tip_spell_cooldown_turn), cooldown));
            }

            return spellDesc;
        }
        /// <summary>
        /// Splits the spell's level-up effects into those reached at the given level and those
        /// still ahead. Each side is built as "Lv.N text" lines joined by newlines, and a side with
        /// no entries stays null.
        /// </summary>
        public static void GetSpellLevelupDesc(int spellId, int level, out string spellLevelActivated, out string spellLevelUnactivated)
        {
            spellLevelActivated = null;
            spellLevelUnactivated = null;

            garravex.Spell dbcSpell = DbcManager.GetSpell(spellId);
            if (null == dbcSpell)
            {
                return;
            }

            for (int i = 0; i < dbcSpell.level_up.Length; i++)
            {
                // LV_UP_EFFECT_NONE entries are placeholders in the fixed-size level_up array and are skipped.
                if (commdef.SPELL_LEVEL_UP_EFFECT.LV_UP_EFFECT_NONE == dbcSpell.level_up[i].effect)
                {
                    continue;
                }

                // An entry counts as activated when its level is at or below the current level.
                // For level 3, entries at levels 2 and 3 are activated and level 5 is not.
                if (dbcSpell.level_up[i].level <= level)
                {
                    if (string.IsNullOrEmpty(spellLevelActivated))
                    {
                        spellLevelActivated = "Lv.";
                    }
                    else
                    {
                        spellLevelActivated += "\nLv.";
                    }
                    // The effect's template text from DbcManager is formatted with the value from
                    // GetSpellLevelUpEffectValue, so percentage effects and count effects print in
                    // different styles.
                    spellLevelActivated += dbcSpell.level_up[i].level + " " + string.Format(DbcManager.GetSpellLevelUpDesc(dbcSpell.level_up[i].effect), GetSpellLevelUpEffectValue(dbcSpell.level_up[i].effect, dbcSpell.level_up[i].param));
                }
                else
                {
                    if (string.IsNullOrEmpty(spellLevelUnactivated))
                    {
                        spellLevelUnactivated = "Lv.";
                    }
                    else
                    {
                        spellLevelUnactivated += "\nLv.";
                    }
                    spellLevelUnactivated += dbcSpell.level_up[i].level + " " + string.Format(DbcManager.GetSpellLevelUpDesc(dbcSpell.level_up[i].effect), GetSpellLevelUpEffectValue(dbcSpell.level_up[i].effect, dbcSpell.level_up[i].param));
                }
            }
        }
        /// <summary>
        /// Percentage effects format param through Percent, meaning param is in Const.PercentRate
        /// units. Count and turn effects print param as a plain integer, and an unknown effect logs
        /// and returns "0".
        /// </summary>
        public static string GetSpellLevelUpEffectValue(commdef.SPELL_LEVEL_UP_EFFECT effect, int param)
        {
            switch (effect)
            {
                case commdef.SPELL_LEVEL_UP_EFFECT.INCREASE_DAMAGE_PERCENT:
                case commdef.SPELL_LEVEL_UP_EFFECT.INCREASE_HEAL_PERCENT:
                case commdef.SPELL_LEVEL_UP_EFFECT.WEAKEN_EFFECT_TRIGGER_RATE:
                case commdef.SPELL_LEVEL_UP_EFFECT.INCREASE_SHIELD_PERCENT:
                    return Logic.Percent(param);

                case commdef.SPELL_LEVEL_UP_EFFECT.DECREASE_SPELL_MANA_COST:
                case commdef.SPELL_LEVEL_UP_EFFECT.DECREASE_COOLDOWN_TURN:
                case commdef.SPELL_LEVEL_UP_EFFECT.INCREASE_GEM_EXPLODE_COUNT:
                case commdef.SPELL_LEVEL_UP_EFFECT.INCREASE_GEM_CREATE_COUNT:
                    return param.ToString();

                default:
                    Debugger.LogError("技能升级效果类型错误: " + effect);
                    return "0";
            }
        }
        /// <summary>
        /// 获取觉醒增加的技能id
        /// </summary>
        /// <param name="templateId"></param>
        /// <returns></returns>
        public static int GetAwakenNewSpellId(int templateId)
        {
            // Finds the spell that awakening adds: the first slot that is empty in the normal data
            // but filled in the awakened data. Normal {11, 12, 0} with awakened {11, 12, 13} gives
            // 13.
            garravex.Card dbcCard = DbcManager.GetCard(templateId);
            int[] normalSpellId = new int[] { dbcCard.normal_data.spell_id_1, dbcCard.normal_data.spell_id_2, dbcCard.normal_data.spell_id_3 };
            int[] awakenedSpellId = new int[] { dbcCard.awakened_data.spell_id_1, dbcCard.awakened_data.spell_id_2, dbcCard.awakened_data.spell_id_3 };
            for (int i = 0; i < normalSpellId.Length; i++)
            {
                if (0 == normalSpellId[i] && 0 != awakenedSpellId[i])
                {
                    return awakenedSpellId[i];
                }
            }

            // If no slot changes from empty to filled, the config is logged as an error and 0 is
            // returned.
            Debugger.LogError("卡牌觉醒效果配置错误，卡牌templateId: " + templateId);
            return 0;
        }
        /// <summary>
        /// 获取觉醒强化的技能id
        /// </summary>
        /// <param name="templateId"></param>
        public static void GetAwakenPowerupSpellId(int templateId, out int spellId, out int powerupSpellId)
        {
            // Both outputs start at 0 and stay 0 if no slot qualifies.
            spellId = 0;
            powerupSpellId = 0;

            garravex.Card dbcCard = DbcManager.GetCard(templateId);
            int[] normalSpellId = new int[] { dbcCard.normal_data.spell_id_1, dbcCard.normal_data.spell_id_2, dbcCard.normal_data.spell_id_3 };
            int[] awakenedSpellId = new int[] { dbcCard.awakened_data.spell_id_1, dbcCard.awakened_data.spell_id_2, dbcCard.awakened_data.spell_id_3 };
            for (int i = 0; i < normalSpellId.Length; i++)
            {
                // Finds the first slot filled in both data sets with different ids, meaning the
                // spell is replaced on awakening. Normal {11, 12, 0} with awakened {11, 22, 13}
                // gives spellId 12 and powerupSpellId 22.
                if (0 != normalSpellId[i] && 0 != awakenedSpellId[i] && normalSpellId[i] != awakenedSpellId[i])
                {
                    spellId = normalSpellId[i];
                    powerupSpellId = awakenedSpellId[i];
                    return;
                }
            }

            Debugger.LogError("卡牌觉醒效果配置错误，卡牌templateId: " + templateId);
        }
        /// <summary>
        /// Linear scan of the arena defense formation for the card id. Returns true on the first
        /// match.
        /// </summary>
        public static bool IsCardInArenaDefense(int cardId)
        {
            for (int i = 0; i < Data.PlayerDataMgr.User.ArenaInfo.DefenseFormation.Count; i++)
            {
                if (cardId == Data.PlayerDataMgr.User.ArenaInfo.DefenseFormation[i].CardId)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 判断一张卡是否在公会战防守阵型出现
        /// </summary>
        /// <param name="cardId"></param>
        /// <returns></returns>
        public static bool IsCardInGuildDefense(int cardId)
        {
            // Checks the first round's defense formation, then the second. Membership in either
            // round counts.
            for (int i = 0; i < Data.PlayerDataMgr.User.GuildInfo.DefenseFormationRound1.Count; i++)
            {
                if (cardId == Data.PlayerDataMgr.User.GuildInfo.DefenseFormationRound1[i].CardId)
                {
                    return true;
                }
            }
            for (int i = 0; i < Data.PlayerDataMgr.User.GuildInfo.DefenseFormationRound2.Count; i++)
            {
                if (cardId == Data.PlayerDataMgr.User.GuildInfo.DefenseFormationRound2[i].CardId)
                {
                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// Collects the pack's monster entries. Slots with template_id 0 are empty and skipped.
        /// </summary>
        public static List<garravex.Monster> GetMonsterByPackId(int monsterPackId)
        {
            List<garravex.Monster> monsterList = new List<garravex.Monster>();

            garravex.MonsterPack dbcMonsterPack = DbcManager.GetMonsterPack(monsterPackId);
            for (int i = 0; i < dbcMonsterPack.monster.Length; i++)
            {
                garravex.Monster dbcMonster = dbcMonsterPack.monster[i];
                if (0 == dbcMonster.template_id)
                {
                    continue;
                }

                // A monster with level 0 or below is logged with its 1-based slot index but still
                // returned, so the caller gets the full list.
                if (0 >= dbcMonster.level)
                {
                    Debugger.LogErrorFormat("怪物包中怪物等级为0，怪物包Id：{0}，怪物索引：{1}", monsterPackId, i + 1);
                }

                monsterList.Add(dbcMonster);
            }

            // An empty result is logged as a config error, and the empty list is returned, not
            // null.
            if (0 == monsterList.Count)
            {
                Debugger.LogError("怪物包中所有怪物无效，怪物包Id: " + monsterPackId);
            }

            return monsterList;
        }

        /// <summary>
        /// 获取礼包中的有效物品信息
        /// </summary>
        /// <param name="dbcGiftPackage"></param>
        /// <returns></returns>
        public static List<garravex.GiftPackage.ItemInfo> GetPackageItem(garravex.GiftPackage dbcGiftPackage)
        {
            // Keeps item entries that are non-null and have an item type other than
            // GIFT_ITEM_NONE, in array order.
            List<garravex.GiftPackage.ItemInfo> itemInfoList = new List<garravex.GiftPackage.ItemInfo>();

            for (int i = 0; i < dbcGiftPackage.item.Length; i++)
            {
                garravex.GiftPackage.ItemInfo itemInfo = dbcGiftPackage.item[i];
                if (null != itemInfo && commdef.GIFT_ITEM_TYPE.GIFT_ITEM_NONE != itemInfo.item_type)
                {
                    itemInfoList.Add(itemInfo);
                }
            }

            return itemInfoList;
        }
        public static List<garravex.PayActivity.Gift> GetPayActivityValidGift(garravex.PayActivity dbcPayActivity)
        {
            List<garravex.PayActivity.Gift> validGiftList = new List<garravex.PayActivity.Gift>();

            for (int i = 0; i < dbcPayActivity.gift.Length; i++)
            {
                garravex.PayActivity.Gift gift = dbcPayActivity.gift[i];
                // A gift counts as valid only with a non-null entry, a nonzero number and a
                // nonzero gift_id. Entries missing any of these are treated as empty slots.
                if (null != gift && 0 != gift.number && 0 != gift.gift_id)
                {
                    validGiftList.Add(gift);
                }
            }

            return validGiftList;
        }
        public static List<garravex.GameSubactivity.Info> GetGameSubactivityValidInfo(int subactivityId)
        {
            List<garravex.GameSubactivity.Info> validInfoList = new List<garravex.GameSubactivity.Info>();

            // The subactivity row is used without a null check, so the id must exist in the
            // config.
            garravex.GameSubactivity dbcGameSubactivity = DbcManager.GetGameSubactivity(subactivityId);
            for (int i = 0; i < dbcGameSubactivity.activity_info.Length; i++)
            {
                garravex.GameSubactivity.Info info = dbcGameSubactivity.activity_info[i];

                // 跳过无效数据
                if (commdef.GAME_ACTIVITY_TYPE.GAT_NONE == info.type)
                {
                    continue;
                }

                validInfoList.Add(info);
            }

            // 说明配置有错误，有必要输出错误信息
            if (0 == validInfoList.Count)
            {
                Debugger.LogError("子活动表中所有子活动无效，子活动Id: " + subactivityId);
            }

            return validInfoList;
        }

        /// <summary>
        /// 获取特效的持续时间
        /// </summary>
        /// <param name="effect"></param>
        /// <returns></returns>
        public static float GetEffectDuration(GameObject effect)
        {
            // 校验参数
            if (null == effect)
            {
                Debugger.LogError("特效不存在");
                return 0;
            }

            // GetComponentsInChildren without an argument includes the root but only active
            // objects, so particle systems on inactive children do not count toward the duration.
            ParticleSystem[] particleSystem = effect.GetComponentsInChildren<ParticleSystem>();
            float maxDuration = 0;
            for (int i = 0; i < particleSystem.Length; i++)
            {
                // Systems with emission turned off and looping systems are logged and skipped. A
                // looping system has no end, so it is left out of the maximum.
                if (!particleSystem[i].emission.enabled)
                {
                    Debugger.LogError("发现无法播放的特效: " + particleSystem[i].name);
                    continue;
                }

                if (particleSystem[i].main.loop)
                {
                    Debugger.LogError("发现循环特效: " + particleSystem[i].name);
                    continue;
                }

                // Each system lasts as long as the larger of its main duration and its start
                // lifetime multiplier, and the effect lasts as long as its longest system. Systems
                // with durations 1.0 and lifetime 1.5, and 2.0 and lifetime 0.5, give 2.0.
                float duration = Mathf.Max(particleSystem[i].main.duration, particleSystem[i].main.startLifetimeMultiplier);
                if (duration > maxDuration)
                {
                    maxDuration = duration;
                }
            }

            return maxDuration;
        }

        /// <summary>
        /// 获取动画时长，目前只能获取较为简单的动画，比如没有别的动画组成的layer动画
        /// </summary>
        /// <param name="animator"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static float GetAnimationLength(Animator animator, string name)
        {
            // 校验参数：animator
            if (null == animator)
            {
                Debugger.LogError("Animator不存在");
                return 0;
            }

            // 校验参数：animator.enabled
            if (!animator.isActiveAndEnabled)
            {
                Debugger.LogError("Animator不可用，预制体: " + animator.name);
                return 0;
            }

            // 校验参数，animator.runtimeAnimatorController
            if (null == animator.runtimeAnimatorController)
            {
                Debugger.LogError("AnimatorController不存在，预制体: " + animator.name);
                return 0;
            }

            // 校验参数，animator.runtimeAnimatorController.animationClips
            AnimationClip[] animationClip = animator.runtimeAnimatorController.animationClips;
            if (null == animationClip || 0 == animationClip.Length)
            {
                Debugger.LogErrorFormat("预制体动画[{0}]不存在，预制体：{1}", name, animator.name);
                return 0;
            }

            // 返回动画时长
            for (int i = 0; i < animationClip.Length; i++)
            {
                // Clips are matched by exact name, and the first match wins. Null entries in the
                // controller's clip array are skipped.
                if (null != animationClip[i]
                    && name == animationClip[i].name)
                {
                    // A looping clip is logged but still returns its length, which is the length
                    // of one cycle.
                    if (WrapMode.Loop == animationClip[i].wrapMode)
                    {
                        Debugger.LogErrorFormat("获取动画长度时，预制体动画[{0}]为循环动画，预制体：{1}", name, animator.name);
                    }
                    return animationClip[i].length;
                }
            }

            Debugger.LogErrorFormat("预制体动画[{0}]不存在，预制体：{1}", name, animator.name);
            return 0;
        }
        /// <summary>
        /// Returns the length of the first clip in the controller's list. The animator must be
        /// non-null, because it is used without the checks GetAnimationLength makes.
        /// </summary>
        public static float GetFirstAnimationLength(Animator animator)
        {
            // 校验参数，animator.runtimeAnimatorController
            if (null == animator.runtimeAnimatorController)
            {
                Debugger.LogError("AnimatorController不存在，预制体: " + animator.name);
                return 0;
            }

            // 校验参数，animator.runtimeAnimatorController.animationClips
            AnimationClip[] animationClip = animator.runtimeAnimatorController.animationClips;
            if (null == animationClip || 0 == animationClip.Length)
            {
                Debugger.LogError("预制体动画不存在，预制体: " + animator.name);
                return 0;
            }

            return animationClip[0].length;
        }

        /// <summary>
        /// 获取特效中的最大SortingOrder
        /// </summary>
        /// <param name="effect"></param>
        /// <returns></returns>
        public static int GetEffectSortingOrder(GameObject effect)
        {
            // 校验参数：effect
            if (null == effect)
            {
                Debugger.LogError("GetEffectSortingOrder，effect为null");
                return 0;
            }

            // 如果effect不属于Canvas内，那么返回0，意味着其获得的SortingOrder和Canvas内所有物体重合
            Canvas parCanvas = effect.GetComponentInParent<Canvas>();
            if (null == parCanvas)
            {
                return 0;
            }

            // Starts one above the canvas order so the effect draws above the canvas even with no
            // renderers. With canvas order 10 and renderer orders 5 and 14 the result is 14, and
            // with only 5 it is 11.
            int maxSortingOrder = parCanvas.sortingOrder + 1;
            // Passing true includes particle systems on inactive children, so effects that switch
            // on later still raise the sorting order.
            ParticleSystem[] particleSystem = effect.GetComponentsInChildren<ParticleSystem>(true);
            for (int i = 0; i < particleSystem.Length; i++)
            {
                // 跳过为通过代码Disable的特效
                if (!particleSystem[i].emission.enabled)
                {
                    continue;
                }

                Renderer renderer = particleSystem[i].GetComponent<Renderer>();
                // Renderers that are missing or disabled add nothing to the maximum.
                if (null != renderer && renderer.enabled)
                {
                    maxSortingOrder = Mathf.Max(maxSortingOrder, renderer.sortingOrder);
                }
            }

            return maxSortingOrder;
        }

        /// <summary>
        /// 构建战斗中的普通特效(指在某unit特定位置冒出一个特效，不会飞行，也不会随unit移动)
        /// </summary>
        /// <param name="effectPrefab"></param>
        /// <param name="parent"></param>
        /// <param name="position"></param>
        /// <returns></returns>
        public static battle.BattleEffect BuildBattleNormalEffect(GameObject effectPrefab, Transform parent, Vector3 position)
        {
            // 校验效果
            if (null == effectPrefab)
            {
                Debugger.LogWarning("特效不存在");
                return null;
            }

            // 创建特效
            GameObject effect = UnityEngine.Object.Instantiate(effectPrefab);
            effect.transform.SetParent(parent);
            effect.transform.localScale = Vector3.one;
            effect.transform.position = position;

            // The returned NormalEffect wraps the new instance. The effect stays where it was
            // placed and does not follow the unit.
            return new battle.NormalEffect(effect);
        }

        /// <summary>
        /// 构建战斗中沿直线移动的特效
        /// </summary>
        /// <param name="effectPrefab"></param>
        /// <param name="parent"></param>
        /// <param name="position"></param>
        /// <param name="rotation"></param>
        /// <param name="worldTo"></param>
        /// <param name="speed"></param>
        /// <returns></returns>
        public static battle.BattleEffect BuildBattleMoveLocationEffect(GameObject effectPrefab, Transform parent, Vector3 position, Vector3 rotation, Vector3 worldTo, int speed, int speedIncrement)
        {
            // 校验效果
            if (null == effectPrefab)
            {
                Debugger.LogWarning("特效不存在");
                return null;
            }

            // 创建特效
            GameObject effect = UnityEngine.Object.Instantiate(effectPrefab);
            effect.transform.SetParent(parent);
            effect.transform.localScale = Vector3.one;
            effect.transform.position = position;
            // Rotate applies the Euler angles in degrees on top of the prefab's current rotation,
            // in local space, after the position is set.
            effect.transform.Rotate(rotation);

            // MoveLocationEffect receives the world target together with the base speed and speed
            // increment.
            return new battle.MoveLocationEffect(effect, worldTo, speed, speedIncrement);
        }

        /// <summary>
        /// 构建战斗中沿贝塞尔曲线移动的特效
        /// </summary>
        /// <param name="effectPrefab"></param>
        /// <param name="parent"></param>
        /// <param name="position"></param>
        /// <param name="worldTo"></param>
        /// <param name="speed"></param>
        /// <returns></returns>
        public static battle.BattleEffect BuildBattleMoveBezierEffect(GameObject effectPrefab, Transform parent, Vector3 position, Vector3 worldTo, int speed, int speedIncrement, int startDistPercent, float startAngle)
        {
            // 校验效果
            if (null == effectPrefab)
            {
                Debugger.LogWarning("特效不存在");
                return null;
            }

            // 创建特效
            GameObject effect = UnityEngine.Object.Instantiate(effectPrefab);
            effect.transform.SetParent(parent);
            effect.transform.localScale = Vector3.one;
            effect.transform.position = position;

            // The bezier effect gets no extra rotation. Its start distance percentage and start
            // angle are passed to MoveBezierEffect along with the target and speeds.
            return new battle.MoveBezierEffect(effect, worldTo, speed, speedIncrement, startDistPercent, startAngle);
        }

        /// <summary>
        /// 获取竞技场层级的类型和星数
        /// </summary>
        /// <param name="type"></param>
        /// <param name="starCount"></param>
        /// <returns></returns>
        public static garravex.ArenaLevelType GetArenaLevelType(commdef.ARENA_LEVEL type, out int starCount)
        {
            // Splits an arena level into a tier and a star count. Copper, silver, gold and red
            // have 1 to 3 stars, while iron and legend have 0. An unmapped level returns nil with
            // 0 stars.
            starCount = 0;
            switch (type)
            {
                case commdef.ARENA_LEVEL.AL_IRON:
                    starCount = 0;
                    return garravex.ArenaLevelType.iron;

                case commdef.ARENA_LEVEL.AL_COPPER_1:
                    starCount = 1;
                    return garravex.ArenaLevelType.copper;

                case commdef.ARENA_LEVEL.AL_COPPER_2:
                    starCount = 2;
                    return garravex.ArenaLevelType.copper;

                case commdef.ARENA_LEVEL.AL_COPPER_3:
                    starCount = 3;
                    return garravex.ArenaLevelType.copper;


                case commdef.ARENA_LEVEL.AL_SILVER_1:
                    starCount = 1;
                    return garravex.ArenaLevelType.silver;

                case commdef.ARENA_LEVEL.AL_SILVER_2:
                    starCount = 2;
                    return garravex.ArenaLevelType.silver;

                case commdef.ARENA_LEVEL.AL_SILVER_3:
                    starCount = 3;
                    return garravex.ArenaLevelType.silver;

                case commdef.ARENA_LEVEL.AL_GOLD_1:
                    starCount = 1;
                    return garravex.ArenaLevelType.gold;

                case commdef.ARENA_LEVEL.AL_GOLD_2:
                    starCount = 2;
                    return garravex.ArenaLevelType.gold;

                case commdef.ARENA_LEVEL.AL_GOLD_3:
                    starCount = 3;
                    return garravex.ArenaLevelType.gold;

                case commdef.ARENA_LEVEL.AL_RED_1:
                    starCount = 1;
                    return garravex.ArenaLevelType.red;

                case commdef.ARENA_LEVEL.AL_RED_2:
                    starCount = 2;
                    return garravex.ArenaLevelType.red;

                case commdef.ARENA_LEVEL.AL_RED_3:
                    starCount = 3;
                    return garravex.ArenaLevelType.red;

                case commdef.ARENA_LEVEL.AL_LEGEND:
                    starCount = 0;
                    return garravex.ArenaLevelType.legend;
            }

            return garravex.ArenaLevelType.nil;
        }
        /// <summary>
        /// Loads the bar background for a tier from "Prefab/Icon/Common". nil and any unmapped tier
        /// give null without a load.
        /// </summary>
        public static Sprite GetArenaLevelBarBg(garravex.ArenaLevelType levelType)
        {
            switch (levelType)
            {
                case garravex.ArenaLevelType.legend: return Logic.LoadSprite("Prefab/Icon/Common", "bg_arena_level_bar_legend");
                case garravex.ArenaLevelType.red: return Logic.LoadSprite("Prefab/Icon/Common", "bg_arena_level_bar_red");
                case garravex.ArenaLevelType.gold: return Logic.LoadSprite("Prefab/Icon/Common", "bg_arena_level_bar_gold");
                case garravex.ArenaLevelType.silver: return Logic.LoadSprite("Prefab/Icon/Common", "bg_arena_level_bar_silver");
                case garravex.ArenaLevelType.copper: return Logic.LoadSprite("Prefab/Icon/Common", "bg_arena_level_bar_copper");
                case garravex.ArenaLevelType.iron: return Logic.LoadSprite("Prefab/Icon/Common", "bg_arena_level_bar_iron");
                default: return null;
            }
        }
        public static Sprite GetArenaLevelIcon(garravex.ArenaLevelType levelType)
        {
            switch (levelType)
            {
                case garravex.ArenaLevelType.legend: return Logic.LoadSprite("Prefab/Icon/Common", "icon_arena_level_legend");
                case garravex.ArenaLevelType.red: return Logic.LoadSprite("Prefab/Icon/Common", "icon_arena_level_red");
                case garravex.ArenaLevelType.gold: return Logic.LoadSprite("Prefab/Icon/Common", "icon_arena_level_gold");
                case garravex.ArenaLevelType.silver: return Logic.LoadSprite("Prefab/Icon/Common", "icon_arena_level_silver");
                case garravex.ArenaLevelType.copper: return Logic.LoadSprite("Prefab/Icon/Common", "icon_arena_level_copper");
                case garravex.ArenaLevelType.iron: return Logic.LoadSprite("Prefab/Icon/Common", "icon_arena_level_iron");
                default: return null;
            }
        }
        public static Sprite GetArenaLevelStarIcon(garravex.ArenaLevelType levelType)
        {
            switch (levelType)
            {
                case garravex.ArenaLevelType.legend: return Logic.LoadSprite("Prefab/Icon/Common", "icon_arena_level_star_legend");
                case garravex.ArenaLevelType.red: return Logic.LoadSprite("Prefab/Icon/Common", "icon_arena_level_star_red");
                case garravex.ArenaLevelType.gold: return Logic.LoadSprite("Prefab/Icon/Common", "icon_arena_level_star_gold");
                case garravex.ArenaLevelType.silver: return Logic.LoadSprite("Prefab/Icon/Common", "icon_arena_level_star_silver");
                case garravex.ArenaLevelType.copper: return Logic.LoadSprite("Prefab/Icon/Common", "icon_arena_level_star_copper");
                case garravex.ArenaLevelType.iron: return Logic.LoadSprite("Prefab/Icon/Common", "icon_arena_level_star_iron");
                default: return null;
            }
        }
        /// <summary>
        /// Color channels are given as 0–255 values divided by 255 to fit Unity's 0–1 range, with
        /// alpha left at 1. Silver and unmapped tiers use plain white.
        /// </summary>
        public static Color GetArenaLevelColor(garravex.ArenaLevelType levelType)
        {
            switch (levelType)
            {
                case garravex.ArenaLevelType.legend: return new Color(229 / 255f, 108 / 255f, 223 / 255f); // 紫
                case garravex.ArenaLevelType.red: return new Color(245 / 255f, 84 / 255f, 84 / 255f); // 红
                case garravex.ArenaLevelType.gold: return new Color(229 / 255f, 222 / 255f, 134 / 255f); // 金
                case garravex.ArenaLevelType.silver: return Color.white; // 白
                case garravex.ArenaLevelType.copper: return new Color(237 / 255f, 185 / 255f, 145 / 255f); // 黄
                case garravex.ArenaLevelType.iron: return new Color(154 / 255f, 143 / 255f, 137 / 255f); // 灰
                default: return Color.white;
            }
        }

        /// <summary>
        /// 获取公会层级的类型和星数
        /// </summary>
        /// <param name="type"></param>
        /// <param name="starCount"></param>
        /// <returns></returns>
        public static garravex.GuildLevelType GetGuildLevelType(commdef.GUILD_LEVEL type, out int starCount)
        {
            // Guild levels have no iron tier. Copper is the lowest tier and has 0 stars, and
            // legend also has 0.
            starCount = 0;
            switch (type)
            {
                case commdef.GUILD_LEVEL.GL_COPPER:
                    starCount = 0;
                    return garravex.GuildLevelType.copper;


                case commdef.GUILD_LEVEL.GL_SILVER_1:
                    starCount = 1;
                    return garravex.GuildLevelType.silver;

                case commdef.GUILD_LEVEL.GL_SILVER_2:
                    starCount = 2;
                    return garravex.GuildLevelType.silver;

                case commdef.GUILD_LEVEL.GL_SILVER_3:
                    starCount = 3;
                    return garravex.GuildLevelType.silver;

                case commdef.GUILD_LEVEL.GL_GOLD_1:
                    starCount = 1;
                    return garravex.GuildLevelType.gold;

                case commdef.GUILD_LEVEL.GL_GOLD_2:
                    starCount = 2;
                    return garravex.GuildLevelType.gold;

                case commdef.GUILD_LEVEL.GL_GOLD_3:
                    starCount = 3;
                    return garravex.GuildLevelType.gold;

                case commdef.GUILD_LEVEL.GL_RED_1:
                    starCount = 1;
                    return garravex.GuildLevelType.red;

                case commdef.GUILD_LEVEL.GL_RED_2:
                    starCount = 2;
                    return garravex.GuildLevelType.red;

                case commdef.GUILD_LEVEL.GL_RED_3:
                    starCount = 3;
                    return garravex.GuildLevelType.red;

                case commdef.GUILD_LEVEL.GL_LEGEND:
                    starCount = 0;
                    return garravex.GuildLevelType.legend;
            }

            return garravex.GuildLevelType.nil;
        }
        /// <summary>
        /// Guild tiers reuse the arena bar, icon and star assets, so changing those sprites changes
        /// both screens.
        /// </summary>
        public static Sprite GetGuildLevelBarBg(garravex.GuildLevelType levelType)
        {
            switch (levelType)
            {
                case garravex.GuildLevelType.legend: return Logic.LoadSprite("Prefab/Icon/Common", "bg_arena_level_bar_legend");
                case garravex.GuildLevelType.red: return Logic.LoadSprite("Prefab/Icon/Common", "bg_arena_level_bar_red");
                case garravex.GuildLevelType.gold: return Logic.LoadSprite("Prefab/Icon/Common", "bg_arena_level_bar_gold");
                case garravex.GuildLevelType.silver: return Logic.LoadSprite("Prefab/Icon/Common", "bg_arena_level_bar_silver");
                case garravex.GuildLevelType.copper: return Logic.LoadSprite("Prefab/Icon/Common", "bg_arena_level_bar_copper");
                default: return null;
            }
        }
        public static Sprite GetGuildLevelIcon(garravex.GuildLevelType levelType)
        {
            switch (levelType)
            {
                case garravex.GuildLevelType.legend: return Logic.LoadSprite("Prefab/Icon/Common", "icon_arena_level_legend");
                case garravex.GuildLevelType.red: return Logic.LoadSprite("Prefab/Icon/Common", "icon_arena_level_red");
                case garravex.GuildLevelType.gold: return Logic.LoadSprite("Prefab/Icon/Common", "icon_arena_level_gold");
                case garravex.GuildLevelType.silver: return Logic.LoadSprite("Prefab/Icon/Common", "icon_arena_level_silver");
                case garravex.GuildLevelType.copper: return Logic.LoadSprite("Prefab/Icon/Common", "icon_arena_level_copper");
                default: return null;
            }
        }
        public static Sprite GetGuildLevelStarIcon(garravex.GuildLevelType levelType)
        {
            switch (levelType)
            {
                case garravex.GuildLevelType.legend: return Logic.LoadSprite("Prefab/Icon/Common", "icon_arena_level_star_legend");
                case garravex.GuildLevelType.red: return Logic.LoadSprite("Prefab/Icon/Common", "icon_arena_level_star_red");
                case garravex.GuildLevelType.gold: return Logic.LoadSprite("Prefab/Icon/Common", "icon_arena_level_star_gold");
                case garravex.GuildLevelType.silver: return Logic.LoadSprite("Prefab/Icon/Common", "icon_arena_level_star_silver");
                case garravex.GuildLevelType.copper: return Logic.LoadSprite("Prefab/Icon/Common", "icon_arena_level_star_copper");
                default: return null;
            }
        }
        /// <summary>
        /// Uses the same RGB values as the arena tiers but has no iron case.
        /// </summary>
        public static Color GetGuildLevelColor(garravex.GuildLevelType levelType)
        {
            switch (levelType)
            {
                case garravex.GuildLevelType.legend: return new Color(229 / 255f, 108 / 255f, 223 / 255f); // 紫
                case garravex.GuildLevelType.red: return new Color(245 / 255f, 84 / 255f, 84 / 255f); // 红
                case garravex.GuildLevelType.gold: return new Color(229 / 255f, 222 / 255f, 134 / 255f); // 金
                case garravex.GuildLevelType.silver: return Color.white; // 白
                case garravex.GuildLevelType.copper: return new Color(237 / 255f, 185 / 255f, 145 / 255f); // 黄
                default: return Color.white;
            }
        }

        /// <summary>
        /// 获取世界Boss层级的类型和星数
        /// </summary>
        /// <param name="type"></param>
        /// <param name="starCount"></param>
        /// <returns></returns>
        public static garravex.WorldBossLevelType GetWorldBossLevelType(commdef.WORLD_BOSS_LEVEL type, out int starCount)
        {
            // Mirrors GetArenaLevelType tier for tier for world boss levels, including 0 stars for
            // iron and legend and nil for unmapped levels.
            starCount = 0;
            switch (type)
            {
                case commdef.WORLD_BOSS_LEVEL.WBL_IRON:
                    starCount = 0;
                    return garravex.WorldBossLevelType.iron;

                case commdef.WORLD_BOSS_LEVEL.WBL_COPPER_1:
                    starCount = 1;
                    return garravex.WorldBossLevelType.copper;

                case commdef.WORLD_BOSS_LEVEL.WBL_COPPER_2:
                    starCount = 2;
                    return garravex.WorldBossLevelType.copper;

                case commdef.WORLD_BOSS_LEVEL.WBL_COPPER_3:
                    starCount = 3;
                    return garravex.WorldBossLevelType.copper;


                case commdef.WORLD_BOSS_LEVEL.WBL_SILVER_1:
                    starCount = 1;
                    return garravex.WorldBossLevelType.silver;

                case commdef.WORLD_BOSS_LEVEL.WBL_SILVER_2:
                    starCount = 2;
                    return garravex.WorldBossLevelType.silver;

                case commdef.WORLD_BOSS_LEVEL.WBL_SILVER_3:
                    starCount = 3;
                    return garravex.WorldBossLevelType.silver;

                case commdef.WORLD_BOSS_LEVEL.WBL_GOLD_1:
                    starCount = 1;
                    return garravex.WorldBossLevelType.gold;

                case commdef.WORLD_BOSS_LEVEL.WBL_GOLD_2:
                    starCount = 2;
                    return garravex.WorldBossLevelType.gold;

                case commdef.WORLD_BOSS_LEVEL.WBL_GOLD_3:
                    starCount = 3;
                    return garravex.WorldBossLevelType.gold;

                case commdef.WORLD_BOSS_LEVEL.WBL_RED_1:
                    starCount = 1;
                    return garravex.WorldBossLevelType.red;

                case commdef.WORLD_BOSS_LEVEL.WBL_RED_2:
                    starCount = 2;
                    return garravex.WorldBossLevelType.red;

                case commdef.WORLD_BOSS_LEVEL.WBL_RED_3:
                    starCount = 3;
                    return garravex.WorldBossLevelType.red;

                case commdef.WORLD_BOSS_LEVEL.WBL_LEGEND:
                    starCount = 0;
                    return garravex.WorldBossLevelType.legend;
            }

            return garravex.WorldBossLevelType.nil;
        }
        public static Sprite GetWorldBossLevelBarBg(garravex.WorldBossLevelType levelType)
        {
            switch (levelType)
            {
                case garravex.WorldBossLevelType.legend: return Logic.LoadSprite("Prefab/Icon/Common", "bg_arena_level_bar_legend");
                case garravex.WorldBossLevelType.red: return Logic.LoadSprite("Prefab/Icon/Common", "bg_arena_level_bar_red");
                case garravex.WorldBossLevelType.gold: return Logic.LoadSprite("Prefab/Icon/Common", "bg_arena_level_bar_gold");
                case garravex.WorldBossLevelType.silver: return Logic.LoadSprite("Prefab/Icon/Common", "bg_arena_level_bar_silver");
                case garravex.WorldBossLevelType.copper: return Logic.LoadSprite("Prefab/Icon/Common", "bg_arena_level_bar_copper");
                case garravex.WorldBossLevelType.iron: return Logic.LoadSprite("Prefab/Icon/Common", "bg_arena_level_bar_iron");
                default: return null;
            }
        }
        public static Sprite GetWorldBossLevelIcon(garravex.WorldBossLevelType levelType)
        {
            switch (levelType)
            {
                case garravex.WorldBossLevelType.legend: return Logic.LoadSprite("Prefab/Icon/Common", "icon_arena_level_legend");
                case garravex.WorldBossLevelType.red: return Logic.LoadSprite("Prefab/Icon/Common", "icon_arena_level_red");
                case garravex.WorldBossLevelType.gold: return Logic.LoadSprite("Prefab/Icon/Common", "icon_arena_level_gold");
                case garravex.WorldBossLevelType.silver: return Logic.LoadSprite("Prefab/Icon/Common", "icon_arena_level_silver");
                case garravex.WorldBossLevelType.copper: return Logic.LoadSprite("Prefab/Icon/Common", "icon_arena_level_copper");
                case garravex.WorldBossLevelType.iron: return Logic.LoadSprite("Prefab/Icon/Common", "icon_arena_level_iron");
                default: return null;
            }
        }
        /// <summary>
        /// Unlike the bar and icon, the world boss star icons load their own
        /// "icon_world_boss_level_star_" assets instead of the arena ones.
        /// </summary>
        public static Sprite GetWorldBossLevelStarIcon(garravex.WorldBossLevelType levelType)
        {
            switch (levelType)
            {
                case garravex.WorldBossLevelType.legend: return Logic.LoadSprite("Prefab/Icon/Common", "icon_world_boss_level_star_legend");
                case garravex.WorldBossLevelType.red: return Logic.LoadSprite("Prefab/Icon/Common", "icon_world_boss_level_star_red");
                case garravex.WorldBossLevelType.gold: return Logic.LoadSprite("Prefab/Icon/Common", "icon_world_boss_level_star_gold");
                case garravex.WorldBossLevelType.silver: return Logic.LoadSprite("Prefab/Icon/Common", "icon_world_boss_level_star_silver");
                case garravex.WorldBossLevelType.copper: return Logic.LoadSprite("Prefab/Icon/Common", "icon_world_boss_level_star_copper");
                case garravex.WorldBossLevelType.iron: return Logic.LoadSprite("Prefab/Icon/Common", "icon_world_boss_level_star_iron");
                default: return null;
            }
        }
        public static Color GetWorldBossLevelColor(garravex.WorldBossLevelType levelType)
        {
            switch (levelType)
            {
                case garravex.WorldBossLevelType.legend: return new Color(229 / 255f, 108 / 255f, 223 / 255f); // 紫
                case garravex.WorldBossLevelType.red: return new Color(245 / 255f, 84 / 255f, 84 / 255f); // 红
                case garravex.WorldBossLevelType.gold: return new Color(229 / 255f, 222 / 255f, 134 / 255f); // 金
                case garravex.WorldBossLevelType.silver: return Color.white; // 白
                case garravex.WorldBossLevelType.copper: return new Color(237 / 255f, 185 / 255f, 145 / 255f); // 黄
                case garravex.WorldBossLevelType.iron: return new Color(154 / 255f, 143 / 255f, 137 / 255f); // 灰
                default: return Color.white;
            }
        }

        /// <summary>
        /// 获取Unit的方阵同阵营单位id
        /// </summary>
        /// <param name="uintId"></param>
        /// <param name="unitIdList"></param>
        /// <returns></returns>
        public static List<int> GetSameCampTarget(battle.Battle battle, int uintId, List<int> unitIdList)
        {
            // Keeps the ids from unitIdList that battle.IsSameCamp pairs with uintId, in their
            // original order. The input list is not changed.
            List<int> targetIdList = new List<int>();
            for (int i = 0; i < unitIdList.Count; i++)
            {
                if (!battle.IsSameCamp(uintId, unitIdList[i]))
                {
                    continue;
                }
                targetIdList.Add(unitIdList[i]);
            }

            return targetIdList;
        }

        /// <summary>
        /// 获取Unit的方阵敌对阵营单位id
        /// </summary>
        /// <param name="uintId"></param>
        /// <param name="unitIdList"></param>
        /// <returns></returns>
        public static List<int> GetRivalCampTarget(battle.Battle battle, int uintId, List<int> unitIdList)
        {
            // Exact complement of GetSameCampTarget. Every id in the list lands in exactly one of
            // the two results.
            List<int> targetIdList = new List<int>();
            for (int i = 0; i < unitIdList.Count; i++)
            {
                if (battle.IsSameCamp(uintId, unitIdList[i]))
                {
                    continue;
                }

                targetIdList.Add(unitIdList[i]);
            }

            return targetIdList;
        }

        /// <summary>
        /// 将worldPoint转为局部坐标并生成新的localPoint
        /// </summary>
        /// <param name="rect"></param>
        /// <param name="worldPoint"></param>
        /// <param name="camera"></param>
        /// <param name="localPoint"></param>
        public static bool WorldToLocalPoint(RectTransform rect, Vector3 worldPoint, Camera camera, out Vector2 localPoint)
        {
            // localPoint is zeroed first so it has a defined value on every failure path.
            localPoint = Vector2.zero;

            // 校验参数
            if (null == rect)
            {
                Debug.LogError("rect为空");
                return false;
            }
            if (null == camera)
            {
                Debug.LogError("camera为空");
                return false;
            }

            // Projects the world point to screen space with the camera, then maps that screen
            // point into the rect's local space with the same camera. The camera used for both
            // steps must be the one that renders the rect.
            Vector2 screenPoint = RectTransformUtility.WorldToScreenPoint(camera, worldPoint);
            // The mapping fails when the screen ray cannot hit the rect's plane, and the call then
            // returns false.
            if (!RectTransformUtility.ScreenPointToLocalPointInRectangle(rect, screenPoint, camera, out localPoint))
            {
                Debug.LogError("Error...");
                return false;
            }

            return true;
        }

        /// <summary>
        /// 将世界坐标worldPoint转为局部坐标
        /// </summary>
        /// <param name="target"></param>
        /// <param name="worldPoint"></param>
        /// <param name="camera"></param>
        /// <returns></returns>
        public static Vector2 GetLocalPointByWorld(Transform target, Vector3 worldPoint, Camera camera)
        {
            // Converts into the parent's space because localPosition is relative to the parent. A
            // parent that is not a RectTransform becomes null, the conversion fails, and the
            // current localPosition is returned unchanged.
            RectTransform parent = target.parent as RectTransform;
            Vector2 localPoint;
            if (WorldToLocalPoint(parent, worldPoint, camera, out localPoint))
            {
                return localPoint;
            }

            return target.localPosition;
        }
        /// <summary>
        /// Data.BattleDataMgr.SpeedMultiplier is a 1-based choice, clamped into the configured
        /// array. With {1, 2, 3}, a choice of 5 uses index 2 and gets 3, and a choice of 0 uses
        /// index 0.
        /// </summary>
        public static float GetBattleSpeedMultiplier()
        {
            // 校验配置
            if (0 == Data.BattleDataMgr.Config.BattleSpeedMultiplier.Length)
            {
                // An empty multiplier array is logged and gives normal speed, 1, so callers never
                // divide by a missing value.
                Debugger.LogError("Common.Logic::GetBattleSpeedMultiplier:Data.BattleDataMgr.Config.BattleSpeedMultiplier.Length==0");
                return 1;
            }

            int epoch = Mathf.Clamp(Data.BattleDataMgr.SpeedMultiplier - 1, 0, Data.BattleDataMgr.Config.BattleSpeedMultiplier.Length - 1);
            return Data.BattleDataMgr.Config.BattleSpeedMultiplier[epoch];
        }
        /// <summary>
        /// Turns a frame count into real seconds at the current battle speed. 60 frames at
        /// multiplier 2 take as long as 30 frames at normal speed.
        /// </summary>
        public static float GetBattleMultiplierTime(int frame)
        {
            // 1帧耗时1/30秒
            return frame * Const.FrameTime / Logic.GetBattleSpeedMultiplier();
        }
        /// <summary>
        /// Picks the battle background name by battle type. Chapter, dungeon, secret and tower
        /// battles resolve it from the current battle data, and the arena, guild and world-boss
        /// types read it from the battle type row.
        /// </summary>
        public static string GetBattleBgName(commdef.BATTLE_TYPE battleType)
        {
            switch (battleType)
            {
                case commdef.BATTLE_TYPE.PVE_CHAPTER:
                    {
                        // For chapter battles the chapter is found from the battle id, so
                        // Data.BattleDataMgr.Data.BattleId must be set before this is called.
                        int chapterId = DbcManager.GetChapterId(Data.BattleDataMgr.Data.BattleId);
                        garravex.Chapter dbcChapter = DbcManager.GetChapter(chapterId);
                        return dbcChapter.battle_bg;
                    }

                case commdef.BATTLE_TYPE.PVE_DUNGEON:
                    {
                        garravex.DungeonBattle dbcDungeonBattle = DbcManager.GetDungeonBattle(Data.BattleDataMgr.Data.BattleId);
                        garravex.Dungeon dbcDungeon = DbcManager.GetDungeon(dbcDungeonBattle.dungeon_type);
                        return dbcDungeon.battle_bg;
                    }

                case commdef.BATTLE_TYPE.PVE_SECRET:
                    {
                        garravex.Card dbcCard = DbcManager.GetCard(Data.BattleDataMgr.Data.SecretCardTemplateId);
                        // Secret battles are keyed by the card's born_star together with the
                        // current basement, so both values in the battle data must match a secret
                        // battle row.
                        garravex.SecretBattle dbcSecretBattle = DbcManager.GetSecretBattle(dbcCard.born_star, Data.BattleDataMgr.Data.SecretBasement);
                        garravex.Secret dbcSecret = DbcManager.GetSecret(dbcSecretBattle.type);
                        return dbcSecret.battle_bg;
                    }

                case commdef.BATTLE_TYPE.PVE_ARENA_NPC:
                case commdef.BATTLE_TYPE.PVE_ARENA_DUEL:
                case commdef.BATTLE_TYPE.PVE_ARENA_REVENGE:
                case commdef.BATTLE_TYPE.PVE_GUILD_BATTLE:
                case commdef.BATTLE_TYPE.PVE_WORLD_BOSS:
                    {
                        garravex.BattleType dbcBattleType = DbcManager.GetBattleType(battleType);
                        return dbcBattleType.battle_bg;
                    }

                case commdef.BATTLE_TYPE.PVE_TOWER:
                    {
                        garravex.TowerBattle dbcTowerBattle = DbcManager.GetTowerBattle(Data.BattleDataMgr.Data.BattleId);
                        return dbcTowerBattle.battle_bg;
                    }
            }

            // A battle type with no case is logged, and an empty name is returned.
            Debugger.LogError("未实现");
            return string.Empty;
        }

        /// <summary>
        /// 通过numberInPack获取对应站位的信息
        /// </summary>
        /// <param name="dbcBattleFormation"></param>
        /// <param name="mumberInPack"></param>
        /// <returns></returns>
        public static garravex.BattleFormation.UnitInfo GetFormationUnitInfoByNumberInPack(garravex.BattleFormation dbcBattleFormation, int mumberInPack)
        {
            // Returns the first non-null unit entry whose number_in_pack matches. When nothing
            // matches it logs the formation type and returns null.
            for (int i = 0; i < dbcBattleFormation.unit_info.Length; i++)
            {
                garravex.BattleFormation.UnitInfo unitInfo = dbcBattleFormation.unit_info[i];
                if (null != unitInfo
                    && mumberInPack == unitInfo.number_in_pack)
                {
                    return unitInfo;
                }
            }

            Debugger.LogErrorFormat("未找到单位显示类型，formationType：{0}，mumberInPack：{1}", dbcBattleFormation.formation_type, mumberInPack);
            return null;
        }
        /// <summary>
        /// Same scan as the number-in-pack lookup, but matches position_number. The two numbers are
        /// separate fields of each unit entry.
        /// </summary>
        public static garravex.BattleFormation.UnitInfo GetFormationUnitInfoByPositionNumber(garravex.BattleFormation dbcBattleFormation, int positionNumber)
        {
            for (int i = 0; i < dbcBattleFormation.unit_info.Length; i++)
            {
                garravex.BattleFormation.UnitInfo unitInfo = dbcBattleFormation.unit_info[i];
                if (null != unitInfo
                    && positionNumber == unitInfo.position_number)
                {
                    return unitInfo;
                }
            }

            Debugger.LogErrorFormat("未找到单位显示类型，formationType：{0}，positionNumber：{1}", dbcBattleFormation.formation_type, positionNumber);
            return null;
        }
        /// <summary>
        /// Reads the first length entries of section, which must not be more than the array holds.
        /// Zero ids are skipped, and a blank line separates the sections that are added.
        /// </summary>
        public static StringBuilder BuildHelpContent(int[] section, int length)
        {
            StringBuilder helpContent = new StringBuilder();
            for (int i = 0; i < length; i++)
            {
                if (0 == section[i])
                {
                    continue;
                }

                // 添加换行
                if (helpContent.Length > 0)
                {
                    helpContent.Append("\n\n");
                }

                garravex.NameDescription dbcNameDescription = DbcManager.GetHelpContent(section[i]);

                // The colored title, at size 26, is added only when the localized name is
                // non-empty. The description, at size 24, is always added.
                string name = DbcManager.GetGlobalText(dbcNameDescription.name_lang_id);
                if (!string.IsNullOrEmpty(name))
                {
                    helpContent.Append(UIUtility.EncodeColor(118, 160, 184, "<size=26>" + name + "</size>\n"));
                }
                helpContent.Append(UIUtility.EncodeColor(140, 156, 172, "<size=24>" + DbcManager.GetGlobalText(dbcNameDescription.desc_lang_id) + "</size>"));
            }

            return helpContent;
        }
        /// <summary>
        /// Only logs ids at or below zero. It neither throws nor returns a result, so the caller
        /// carries on either way.
        /// </summary>
        public static void CheckId(long id)
        {
            if (id <= 0)
            {
                Debugger.LogError("Id无效，id: " + id);
            }
        }
        /// <summary>
        /// Returns false as soon as s contains any listed character, and true otherwise. s must be
        /// non-null, and an empty string passes.
        /// </summary>
        public static bool CheckValid(string s)
        {
            // 非法字符
            char[] illegalChars = new char[]
            {
                '　',

                // 名字和公会名称
                '|',
                '｜',

                // 聊天信息
                '@',
                '&',
                '\\',
            };

            int n = illegalChars.Length;
            // The bound is cached in c, and the loop stops at the first illegal character it
            // finds.
            for (int i = 0, c = n; i < c; i++)
            {
                if (s.IndexOf(illegalChars[i]) > -1)
                {
                    return false;
                }
            }

            return true;
        }
    }
}
