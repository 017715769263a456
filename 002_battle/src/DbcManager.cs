/*
 * Holds the game's configuration tables as private static fields and fills them by reflection from
 * text or binary assets. The static constructor builds a map from each resource folder ("dbcboot"
 * or "dbc") to a map from table file name to field name. The Load methods use that map to find
 * each field by name, deserialize the asset into the field's declared type, and store the result.
 * After loading, PostInitialize must run to build the battle and dungeon indexes from the loaded
 * chapter and dungeon tables. The Get methods then read the tables; localized-text getters pick
 * the string for the language currently set in GamePrefs.
 */
using garravex;
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Reflection;
using commdef;

public static class DbcManager
{
    /// <summary>
    /// Outer key is the lower-cased resource folder and the inner map goes from table file name to
    /// field name, for example "dbc" → "card_level_up" → "mCardLevelUp". It is filled once by the
    /// static constructor and only read afterwards.
    /// </summary>
    private static Dictionary<string, Dictionary<string, string>> mPath2DbcName2FieldName = new Dictionary<string, Dictionary<string, string>>();

    /// <summary>
    /// Every table field below is found by reflection under the name BuildVariableNames derives
    /// from its file name, so renaming a field makes its table log an error and stay unloaded. The
    /// field's declared type is also the target type for JSON parsing.
    /// </summary>
    static Config mConfig = null;
    static List<IntroSubrip> mIntroSubrip = null;
    static List<FilterText> mFilterText = null;
    static Dictionary<int, StoreExpand> mBagExpand = null;
    static Dictionary<int, StoreExpand> mStorageExpand = null;
    static Dictionary<LoadingSceneType, LoadingScene> mLoadingScene = null;
    static Dictionary<int, Description> mLoadingTip = null;
    static List<Help> mHelp = null;
    static Dictionary<int, NameDescription> mHelpContent = null;
    static Dictionary<Language, LanguageName> mLangOption = null;
    static Dictionary<int, Lang> mLangGlobal = null;
    static Dictionary<UIText, Lang> mLangUi = null;
    static Dictionary<UITextTitle, Lang> mLangTitleUi = null;
    static Dictionary<ATTR_TYPE, Name> mAttrName = null;
    static Dictionary<MainButtonId, Name> mMainButtonName = null;
    static Dictionary<SPELL_LEVEL_UP_EFFECT, Description> mSpellLevelUpDesc = null;
    static Dictionary<AwakenEffect, AwakenEffectDesc> mAwakenEffectDesc = null;
    static Dictionary<RUNE_QUALITY, Name> mRuneQualityName = null;
    static Dictionary<AWAKEN_MATERIAL, EssenceDesc> mEssenceDesc = null;
    static Dictionary<BUFF_RESIST_TYPE, Description> mEffectResistDesc = null;
    static Dictionary<MAIL_DESC, Description> mMailGiftDesc = null;
    static Dictionary<DayOfWeek, Description> mDungeonOpenDesc = null;
    static Dictionary<int, NewbieGuide[]> mNewbieGuide = null;
    static Dictionary<int, NpcDialog[]> mNpcDialog = null;
    static Dictionary<int, DialogNpc> mDialogNpc = null;
    static Dictionary<FunctionType, FunctionOpen> mFunctionOpen = null;
    static Dictionary<int, PlayerLevel> mPlayerLevel = null;
    static Dictionary<PanelId, Panel> mPanel = null;
    static Dictionary<PanelId, garravex.PanelTable[]> mPanelTable = null;
    static Dictionary<GAME_RESOURCE_TYPE, GameResource> mGameResource = null;
    static Dictionary<int, GiftPackage> mGiftPackage = null;
    static Dictionary<int, MiscItem> mMiscItem = null;
    static List<MagicShop> mMagicShop = null;
    static List<GloryShop> mGloryShop = null;
    static List<GloryTech> mGloryTech = null;
    static Dictionary<int, GloryTechLevel[]> mGloryTechLevel = null;
    static List<DiamondShop> mDiamondShop = null;
    static List<PayShop> mPayShop = null;
    static Dictionary<int, PayPrice> mPayPrice = null;
    static Dictionary<int, PayProduct> mPayProduct = null;
    static List<GuildShop> mGuildShop = null;
    static List<GloryTech> mGuildTech = null;
    static Dictionary<int, GuildTechLevel[]> mGuildTechLevel = null;
    static List<SignIn> mSignIn = null;
    static Dictionary<int, DailyQuest> mQuestDaily = null;
    static Dictionary<int, Achievement> mQuestAchievement = null;
    static Dictionary<EVOLVE_CATEGORY, EvolveReward> mEvolveReward = null;
    static Dictionary<SCROLL_TYPE, Summon> mSummon = null;
    static Dictionary<int, SummonPiece> mSummonPiece = null;
    static Dictionary<SUMMON_TYPE, SummonRange> mSummonRange = null;
    static Dictionary<int, Card> mCard = null;
    static Dictionary<int, CardLevelUp[]> mCardLevelUp = null;
    static Dictionary<int, CardLevelAttr[]> mCardLevelAttr = null;
    static Dictionary<int, CardMaxLevel> mCardMaxLevel = null;
    static Dictionary<int, CardEnergy> mCardEnergy = null;
    static Dictionary<int, AwakenMaterial> mAwakenMaterial = null;
    static Dictionary<RUNE_TYPE, Rune> mRune = null;
    static Dictionary<RUNE_PREFIX, RunePrefix> mRunePrefix = null;
    static Dictionary<int, RuneUp> mRuneUp = null;
    static Dictionary<int, RuneLevelUpAttr[]> mRuneLevelUpAttr = null;
    static Dictionary<int, Spell> mSpell = null;
    static Dictionary<int, SpellPrefab> mSpellPrefab = null;
    static Dictionary<int, LeaderSpell> mLeaderSpell = null;
    static Dictionary<LEADER_SPELL_TYPE, LeaderSpellType> mLeaderSpellType = null;
    static Dictionary<BUFF_TYPE, Buff> mBuff = null;
    static Dictionary<FORMATION_TYPE, BattleFormation> mBattleFormation = null;
    static Dictionary<int, MonsterPack> mMonsterPack = null;
    static Dictionary<int, MonsterPackTower> mMonsterPackTower = null;
    static Dictionary<int, CardLootPack> mLootPackCard = null;
    static Dictionary<int, ScrollLootPack> mLootPackScroll = null;
    static Dictionary<BATTLE_TYPE, BattleType> mBattleType = null;
    static Dictionary<int, ChapterBattle> mChapterBattle = null;
    /// <summary>
    /// Indexed directly by chapter id: GetChapter reads mChapter[id], and BattleId2ChapterId
    /// records the array index as the chapter id.
    /// </summary>
    static Chapter[] mChapter = null;
    static ArenaConfig mArenaConfig = null;
    static Dictionary<ARENA_LEVEL, ArenaLevel> mArenaLevel = null;
    static Dictionary<int, ArenaNpc> mArenaNpc = null;
    /// <summary>
    /// Indexed directly by id in GetDungeonBattle(int), and walked in array order by
    /// DungeonType2BattleId.
    /// </summary>
    static DungeonBattle[] mDungeonBattle = null;
    static Dictionary<DUNGEON_TYPE, Dungeon> mDungeon = null;
    static Dictionary<int, SecretBattle[]> mSecretBattle = null;
    static Dictionary<SECRET_TYPE, Secret> mSecret = null;
    static List<HelpSection> mSecretTicketHelp = null;
    /// <summary>
    /// Indexed directly by id in GetTowerBattle.
    /// </summary>
    static TowerBattle[] mTowerBattle = null;
    static Dictionary<TOWER_LOOT_TYPE, TowerStageLoot> mTowerStageLoot = null;
    static Dictionary<int, GameActivity> mGameActivity = null;
    static Dictionary<int, GameSubactivity> mGameSubactivity = null;
    static Dictionary<GAME_ACTIVITY_TYPE, GameActivityType> mGameActivityType = null;
    static Dictionary<int, PayActivity> mPayActivity = null;
    static List<CardFusion> mCardFusion = null;
    static List<ScrollFusion> mScrollFusion = null;
    static Dictionary<GUILD_LEVEL, GuildLevel> mGuildLevel = null;
    static List<HelpSection> mGuildBattleHelp = null;
    static Dictionary<WORLD_BOSS_LEVEL, WorldBossLevel> mWorldBossLevel = null;
    static Dictionary<WORLD_BOSS_EVALUATING, WorldBossLoot> mWorldBossLoot = null;

    /// <summary>
    /// Public flag that the shown code of this class neither sets nor reads; callers manage it
    /// around loading the boot folder.
    /// </summary>
    public static bool IsBootDbcInitialized
    {
        get; 
        set; 
    }

    /// <summary>
    /// Public flag that the shown code of this class neither sets nor reads; callers manage it
    /// around loading the run folder.
    /// </summary>
    public static bool IsRunDbcInitialized{
        get; 
        set; 
    } 

    /// <summary>
    /// These properties return the loaded collections themselves, not copies, and return null until
    /// the matching table has been loaded.
    /// </summary>
    public static List<IntroSubrip> IntroSubrip 
    { 
        get 
        { 
            return mIntroSubrip; 
        } 
    }

    public static List<FilterText> FilterText 
    { 
        get 
        { 
            return mFilterText; 
        } 
    }

    public static List<Help> Help 
    { 
        get 
        { 
            return mHelp; 
        } 
    }

    public static Dictionary<PanelId, Panel> Panel 
    { 
        get 
        { 
            return mPanel; 
        } 
    }
    
    public static List<MagicShop> MagicShop
    {
        get
        {
            return mMagicShop;
        }
    }

    public static List<GloryShop> GloryShop
    {
        get
        {
            return mGloryShop;
        }
    }

    public static List<GloryTech> GloryTech
    {
        get
        {
            return mGloryTech;
        }
    }

    public static List<DiamondShop> DiamondShop
    {
        get
        {
            return mDiamondShop;
        }
    }

    public static List<PayShop> PayShop
    {
        get
        {
            return mPayShop;
        }
    }

    public static List<GuildShop> GuildShop
    {
        get
        {
            return mGuildShop;
        }
    }

    /// <summary>
    /// Exposes mGuildTech, whose elements are declared as GloryTech, so guild tech rows are parsed
    /// into the same element type as glory tech.
    /// </summary>
    public static List<GloryTech> GuildTech
    {
        get
        {
            return mGuildTech;
        }
    }

    public static Dictionary<int, PayProduct> PayProduct
    {
        get
        {
            return mPayProduct;
        }
    }

    public static List<SignIn> SignIn
    {
        get
        {
            return mSignIn;
        }
    }

    public static Dictionary<int, Card> Card
    {
        get
        {
            return mCard;
        }
    }

    public static Chapter[] Chapter
    {
        get
        {
            return mChapter;
        }
    }

    public static TowerBattle[] TowerBattle
    {
        get
        {
            return mTowerBattle;
        }
    }

    public static List<CardFusion> CardFusion
    {
        get
        {
            return mCardFusion;
        }
    }

    public static List<ScrollFusion> ScrollFusion
    {
        get
        {
            return mScrollFusion;
        }
    }

    public static List<HelpSection> SecretTicketHelp
    {
        get
        {
            return mSecretTicketHelp;
        }
    }

    public static List<HelpSection> GuildBattleHelp
    {
        get
        {
            return mGuildBattleHelp;
        }
    }

    /// <summary>
    /// Runs before any member is first used, so the name map already exists when the first Load
    /// call reaches GetDbcName2FieldName.
    /// </summary>
    static DbcManager()
    {
        BuildVariableNames();
    }


    /// <summary>
    /// Derives each field name by splitting the file name on '_', upper-casing the first character
    /// of each part that starts with a letter, joining the parts and prefixing "m". Example:
    /// "lang_title_ui" → ["Lang","Title","Ui"] → "mLangTitleUi". Empty parts from doubled
    /// underscores are skipped, and a part starting with a digit stays unchanged, so "a_2b" becomes
    /// "mA2b".
    /// </summary>
    static void BuildVariableNames()
    {
        // Tables needed before the main set. Both "lang_title_ui" and "panel" also appear in the
        // run list, so loading both folders fills those two fields twice and the later load
        // replaces the earlier one.
        string[] bootFiles = new string[]//boot
		{
            "lang_title_ui",
            "panel"          
        };
                
        string[] dbcFiles = new string[]//run
		{
			"config",
			"intro_subrip",
            "filter_text",
			"bag_expand",
			"storage_expand",
			"loading_scene",
			"loading_tip",
            "help",
            "help_content",
			"lang_option",
			"lang_global",
            "lang_ui",
            "lang_title_ui",
            "attr_name",
            "main_button_name",
            "spell_level_up_desc",
            "awaken_effect_desc",
            "rune_quality_name",
            "essence_desc",
            "effect_resist_desc",
            "mail_gift_desc",
            "dungeon_open_desc",
            "newbie_guide",
            "npc_dialog",
            "dialog_npc",
            "function_open",
            "player_level",
            "panel",
            "panel_table",
            "game_resource",
            "gift_package",
            "misc_item",
            "magic_shop",
            "glory_shop",
            "glory_tech",
            "glory_tech_level",
            "diamond_shop",
            "pay_shop",
            "pay_price",
            "pay_product",
            "guild_shop",
            "guild_tech",
            "guild_tech_level",
            "sign_in",
            "quest_daily",
            "quest_achievement",
            "evolve_reward",
            "summon",
            "summon_piece",
            "summon_range",
            "card",
            "card_level_up",
            "card_level_attr",
            "card_max_level",
            "card_energy",
            "awaken_material",
            "rune",
            "rune_prefix",
            "rune_up",
            "rune_level_up_attr",
            "spell",
            "spell_prefab",
            "leader_spell",
            "leader_spell_type",
            "buff",
            "battle_formation",
		    "monster_pack",
			"monster_pack_tower",
			"loot_pack_card",
			"loot_pack_scroll",
			"battle_type",
			"chapter_battle",
			"chapter",
            "arena_config",
			"arena_level",
			"arena_npc",
			"dungeon_battle",
			"dungeon",
			"secret_battle",
			"secret",
            "secret_ticket_help",
            "tower_battle",
            "tower_stage_loot",
            "game_activity",
            "game_subactivity",
            "game_activity_type",
            "pay_activity",
            "card_fusion",
            "scroll_fusion",
            "guild_level",
            "guild_battle_help",
            "world_boss_level",
            "world_boss_loot"
        };
        
        // Keys are lower case because GetDbcName2FieldName lower-cases the requested path before
        // looking it up.
        Dictionary<string, string[]> path2DbcName = new Dictionary<string, string[]>()
        {
            {"dbcboot", bootFiles},
            {"dbc", dbcFiles},

        };

        foreach (var item in path2DbcName)
        {
            Dictionary<string, string> dbcName2FieldName = new Dictionary<string, string>();
            foreach (var t in item.Value)
            {
                string[] words = t.Split('_');
                for(int i=0;i<words.Length;i++)
                {
                    if(words[i].Length == 0)
                    {
                        continue;
                    }
                    if(char.IsLetter(words[i][0]))
                    {
                        words[i] = words[i].Substring(0, 1).ToUpper() + words[i].Substring(1);
                    }
                }
                // Add throws on a repeated file name within one list. Each folder gets its own
                // inner dictionary, so a name shared by both lists is allowed.
                dbcName2FieldName.Add(t, "m" + string.Concat(words));
            }
            mPath2DbcName2FieldName.Add(item.Key, dbcName2FieldName);
        }
    }

    /// <summary>
    /// Loads every table of one folder from JSON, in the dictionary's enumeration order. A table
    /// with no matching field is logged and skipped. A field that already holds data is reported
    /// and then overwritten. When the asset is missing, FromJson returns null and the field is
    /// reset to null.
    /// </summary>
    public static void LoadAllFormJson(string path)
    {
        Dictionary<string, string> dbcName2FieldName = GetDbcName2FieldName(path);

        Type type = typeof(DbcManager);
        foreach (var item in dbcName2FieldName)
        {
            //找到文件对应的变量名
            FieldInfo info = type.GetField(item.Value, BindingFlags.NonPublic | BindingFlags.Static);
            if(null == info)
            {
                Debugger.LogError("未找到DBC文件对应的变量名，文件名：" + item.Key);
                continue;
            }
            if(null != info.GetValue(null))
            {
                Debugger.Print(Color.blue, "DbcManager::LoadAllFormJson:已经加载过了:" + item.Value);
            }
            // The field type is passed so the JSON parser knows the concrete target type, for
            // example Dictionary<int, Card> for mCard.
            object value = FromJson(path, item.Key, info.FieldType);
            info.SetValue(null, value);
        }
    }

    /// <summary>
    /// Binary counterpart of LoadAllFormJson. The deserialized object is stored as is, so its
    /// runtime type must be assignable to the field; otherwise FieldInfo.SetValue throws.
    /// </summary>
    public static void LoadAllFromBytes(string path)
    {
        Dictionary<string, string> dbcName2FieldName = GetDbcName2FieldName(path);

        Type type = typeof(DbcManager);
        foreach (var item in dbcName2FieldName)
        {
            //找到文件对应的变量名
            FieldInfo info = type.GetField(item.Value, BindingFlags.NonPublic | BindingFlags.Static);
            if((null == info))
            {
                Debugger.LogError("未找到DBC文件对应的变量名，文件名：" + item.Key);
                continue;
            }
            if(null != info.GetValue(null))
            {
                Debugger.Print(Color.blue, "DbcManager::LoadAllFormBytes:已经加载过了:" + item.Value);
            }
            object value = FromBytes(path, item.Key);
            info.SetValue(null, value);
        }
    }

    /// <summary>
    /// Fills one table from JSON text the caller already holds, instead of loading it as a
    /// resource. dbcName must be a file name listed for the given folder, such as "card" under
    /// "dbc".
    /// </summary>
    public static void LoadIndividualFromJson(string path, string dbcName, string text)
    {
        Dictionary<string, string> dbcName2FieldName = GetDbcName2FieldName(path);

        string fieldName = "";
        dbcName2FieldName.TryGetValue(dbcName, out fieldName);
        Type type = typeof(DbcManager);
        FieldInfo info = type.GetField(fieldName, BindingFlags.NonPublic | BindingFlags.Static);
        if((null == info))
        {
            Debugger.LogError("未找到DBC文件对应的变量名，文件名：" + dbcName);
            return;
        }
        if(null != info.GetValue(null))
        {
            Debugger.Print(Color.blue, "DbcManager::LoadIndividualFromJson:已经加载过了:" + fieldName);
        }
        object value = FromJson(text, info.FieldType);
        info.SetValue(null, value);
    }

    /// <summary>
    /// Binary counterpart of LoadIndividualFromJson. Unlike the other loaders, it gives no notice
    /// when the field already holds data; the old value is replaced.
    /// </summary>
    public static void LoadIndividualFromBytes(string path, string dbcName, byte[] bytes)
    {
        Dictionary<string, string> dbcName2FieldName = GetDbcName2FieldName(path);

        string fieldName = "";
        dbcName2FieldName.TryGetValue(dbcName, out fieldName);
        Type type = typeof(DbcManager);
        FieldInfo info = type.GetField(fieldName, BindingFlags.NonPublic | BindingFlags.Static);
        if((null == info))
        {
            Debugger.LogError("未找到DBC文件对应的变量名，文件名：" + dbcName);
            return;
        }
        object value = FromBytes(bytes);
        info.SetValue(null, value);
    }

    //在所有的数据加载出去了之后调用这个接口
    public static void PostInitialize()
    {
        BattleId2ChapterId();
        ChapterBattleId2Index();
        DungeonType2BattleId();
    }

    /// <summary>
    /// Folder names match regardless of case. An unknown folder is logged and yields a new empty
    /// map, so the Load methods then do nothing.
    /// </summary>
    public static Dictionary<string, string> GetDbcName2FieldName(string path)
    {
        Dictionary<string, string> dbcName2FieldName;
        if (mPath2DbcName2FieldName.TryGetValue(path.ToLower(), out dbcName2FieldName))
        {
            return dbcName2FieldName;
        };

        Debugger.LogError("DbcManager::GetDbcName2FieldName:为找到对应的dbcName2FieldName，path=" + path);
        return new Dictionary<string, string>();
    }

    public static Config GetConfig()
    {
        return mConfig;
    }

    /// <summary>
    /// Same pattern as most getters below: TryGetValue leaves t at its default (null for reference
    /// types) when the key is absent. The dictionary itself must already be loaded, because it is
    /// used without a null check.
    /// </summary>
    public static StoreExpand GetBagExpand(int count)
    {
        StoreExpand t;mBagExpand.TryGetValue(count, out t);
        return t;
    }

    public static StoreExpand GetStorageExpand(int count)
    {
        StoreExpand t;mStorageExpand.TryGetValue(count, out t);
        return t;
    }

    public static LoadingScene GetLoadingScene(LoadingSceneType type)
    {
        LoadingScene t;mLoadingScene.TryGetValue(type, out t);
        return t;
    }

    /// <summary>
    /// Looks up the Description record and resolves its desc_lang_id through GetGlobalText. The id
    /// must exist, because t is dereferenced directly.
    /// </summary>
    public static string GetLoadingTip(int id) 
    {
    	Description t;mLoadingTip.TryGetValue(id, out t);
        return GetGlobalText(t.desc_lang_id);
    }

    public static NameDescription GetHelpContent(int id)
    {
        NameDescription t; mHelpContent.TryGetValue(id, out t);
        return t;
    }

	/// <summary>
	/// Returns the name field of the LanguageName record, so the language key must be present in
	/// mLangOption.
	/// </summary>
	public static string GetLangOption(Language type)
	{
        LanguageName t; mLangOption.TryGetValue(type, out t);
        return t.name;
	}

    /// <summary>
    /// Casts the enum to its integer value and uses the int overload, so enum values must equal the
    /// ids in lang_global.
    /// </summary>
    public static string GetGlobalText(GLOBAL_TEXT id)
    {
        return GetGlobalText((int)id);
    }

    /// <summary>
    /// Each Lang record holds one string per language, and the language enum's integer value is the
    /// index. Text is returned only when the id exists and the index is inside the array; otherwise
    /// the result is empty. "{n}" markers become line breaks. Example: with language value 1 and
    /// text ["A","B{n}C"], the result is "B\nC". With language value 2 on that same two-element
    /// array, the result is empty.
    /// </summary>
    public static string GetGlobalText(int id)
    {
        Lang t;
        if (mLangGlobal.TryGetValue(id, out t))
        {
            // The language is read on every call, so changing it in GamePrefs affects the next
            // lookup without reloading any table.
            Language lanType = GamePrefs.GetLanguage();
            if ((int)lanType < t.text.Length)
            {
                string temp = t.text[(int)lanType];
                if (!System.String.IsNullOrEmpty(temp))
                {
                    temp = temp.Replace("{n}", "\n");
                }
                return (System.String.IsNullOrEmpty(temp)) ? System.String.Empty : temp;
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// Unlike GetGlobalText, this returns empty when its table is not loaded yet instead of
    /// dereferencing a null dictionary.
    /// </summary>
    public static string GetUIText(UIText id)
    {
        if (null == mLangUi)
        {
            return string.Empty;
        }
        Lang t;
        if (mLangUi.TryGetValue(id, out t))
        {
            Language lanType = GamePrefs.GetLanguage();
            if ((int)lanType < t.text.Length)
            {
                string temp = t.text[(int)lanType];
                if (!System.String.IsNullOrEmpty(temp))
                {
                    temp = temp.Replace("{n}", "\n");
                }
                return (System.String.IsNullOrEmpty(temp)) ? System.String.Empty : temp;
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// Reads the title table, which is in the boot folder, so these strings can be used before the
    /// run folder is loaded.
    /// </summary>
    public static string GetUIText(UITextTitle id)
    {
        if (null == mLangTitleUi)
        {
            return string.Empty;
        }
        Lang t;
        if (mLangTitleUi.TryGetValue(id, out t))
        {
            Language lanType = GamePrefs.GetLanguage();
            if ((int)lanType < t.text.Length)
            {
                string temp = t.text[(int)lanType];
                if (!System.String.IsNullOrEmpty(temp))
                {
                    temp = temp.Replace("{n}", "\n");
                }
                return (System.String.IsNullOrEmpty(temp)) ? System.String.Empty : temp;
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// Resolves the Name record's name_lang_id through GetGlobalText, so both the attribute entry
    /// and the global text table must be loaded.
    /// </summary>
    public static string GetAttrName(ATTR_TYPE type)
    {
        Name t;mAttrName.TryGetValue(type, out t);
        return GetGlobalText(t.name_lang_id);
    }

    public static string GetMainButtonName(MainButtonId id)
    {
        Name t; mMainButtonName.TryGetValue(id, out t);
        return GetGlobalText(t.name_lang_id);
    }

    public static string GetSpellLevelUpDesc(SPELL_LEVEL_UP_EFFECT effect)
    {
        Description t; mSpellLevelUpDesc.TryGetValue(effect, out t);
        return GetGlobalText(t.desc_lang_id);
    }

    public static AwakenEffectDesc GetAwakenEffectDesc(AwakenEffect type)
    {
        AwakenEffectDesc t; mAwakenEffectDesc.TryGetValue(type, out t);
        return t;
    }

    public static string GetRuneQualityName(RUNE_QUALITY quality)
    {
        Name t; mRuneQualityName.TryGetValue(quality, out t);
        return GetGlobalText(t.name_lang_id);
    }

    public static EssenceDesc GetEssenceDesc(AWAKEN_MATERIAL type)
    {
        EssenceDesc t; mEssenceDesc.TryGetValue(type, out t);
        return t;
    }

    public static string GetEffectResistDesc(BUFF_RESIST_TYPE type)
    {
        Description t; mEffectResistDesc.TryGetValue(type, out t);
        return GetGlobalText(t.desc_lang_id);
    }

    public static string GetMailGiftDesc(MAIL_DESC type)
    {
        Description t; mMailGiftDesc.TryGetValue(type, out t);
        return GetGlobalText(t.desc_lang_id);
    }

    public static string GetDungeonOpenDesc(DayOfWeek weekday)
    {
        Description t; mDungeonOpenDesc.TryGetValue(weekday, out t);
        return GetGlobalText(t.desc_lang_id);
    }

    /// <summary>
    /// Returns the whole array of guide steps for the group, or null when the group is absent.
    /// </summary>
    public static NewbieGuide[] GetNewbieGuide(int group)
    {
        NewbieGuide[] t; mNewbieGuide.TryGetValue(group, out t);
        return t;
    }

    public static NpcDialog[] GetNpcDialog(int id)
    {
        NpcDialog[] t; mNpcDialog.TryGetValue(id, out t);
        return t;
    }

    public static DialogNpc GetDialogNpc(int id)
    {
        DialogNpc t; mDialogNpc.TryGetValue(id, out t);
        return t;
    }

    public static FunctionOpen GetFunctionOpen(FunctionType type)
    {
        FunctionOpen t;mFunctionOpen.TryGetValue(type, out t);
        return t;
    }

    public static PlayerLevel GetPlayerLevel(int level)
    {
        PlayerLevel t; mPlayerLevel.TryGetValue(level, out t);
        return t;
    }

    public static Panel GetPanel(PanelId id)
    {
        Panel t; mPanel.TryGetValue(id, out t);
        return t;
    }

    public static garravex.PanelTable[] GetPanelTable(PanelId id)
    {
        garravex.PanelTable[] t; mPanelTable.TryGetValue(id, out t);
        return t;
    }

    public static GameResource GetGameResource(GAME_RESOURCE_TYPE type)
    {
        GameResource t; mGameResource.TryGetValue(type, out t);
        return t;
    }

    public static GiftPackage GetGiftPackage(int id)
    {
        GiftPackage t; mGiftPackage.TryGetValue(id, out t);
        return t;
    }

    public static MiscItem GetMiscItem(int id)
    {
        MiscItem t; mMiscItem.TryGetValue(id, out t);
        return t;
    }

    /// <summary>
    /// Level entries are stored by array position and position 0 counts, so the maximum level is
    /// Length - 1; six entries give a maximum level of 5. The id must exist.
    /// </summary>
    public static int GetGloryTechMaxLevel(int id)
    {
        GloryTechLevel[] t; mGloryTechLevel.TryGetValue(id, out t);
        return t.Length - 1;
    }

    /// <summary>
    /// level is a direct array index, valid from 0 to the value returned by GetGloryTechMaxLevel.
    /// </summary>
    public static GloryTechLevel GetGloryTechLevel(int id, int level)
    {
        GloryTechLevel[] t; mGloryTechLevel.TryGetValue(id, out t);
        return t[level];
    }

    public static PayPrice GetPayPrice(int id)
    {
        PayPrice t; mPayPrice.TryGetValue(id, out t);
        return t;
    }

    public static PayProduct GetPayProduct(int id)
    {
        PayProduct t; mPayProduct.TryGetValue(id, out t);
        return t;
    }

    /// <summary>
    /// Same rule as glory tech: the maximum level is the array length minus one, and the id must
    /// exist.
    /// </summary>
    public static int GetGuildTechMaxLevel(int id)
    {
        GuildTechLevel[] t; mGuildTechLevel.TryGetValue(id, out t);
        return t.Length - 1;
    }

    /// <summary>
    /// level is a direct array index into the tech's level rows.
    /// </summary>
    public static GuildTechLevel GetGuildTechLevel(int id, int level)
    {
        GuildTechLevel[] t; mGuildTechLevel.TryGetValue(id, out t);
        return t[level];
    }

    public static DailyQuest GetDailyQuest(int id)
    {
        DailyQuest t; mQuestDaily.TryGetValue(id, out t);
        return t;
    }

    public static Achievement GetAchievementQuest(int id)
    {
        Achievement t; mQuestAchievement.TryGetValue(id, out t);
        return t;
    }

    public static EvolveReward GetEvolveReward(EVOLVE_CATEGORY type)
    {
        EvolveReward t; mEvolveReward.TryGetValue(type, out t);
        return t;
    }

    public static Summon GetSummon(SCROLL_TYPE type)
    {
        Summon t; mSummon.TryGetValue(type, out t);
        return t;
    }

    /// <summary>
    /// Keyed by born star, not by a piece id.
    /// </summary>
    public static SummonPiece GetSummonPiece(int born_star)
    {
        SummonPiece t; mSummonPiece.TryGetValue(born_star, out t);
        return t;
    }

    public static SummonRange GetSummonRange(SUMMON_TYPE type)
    {
        SummonRange t; mSummonRange.TryGetValue(type, out t);
        return t;
    }

    public static Card GetCard(int id)
    {
        Card t; mCard.TryGetValue(id, out t);
        return t;
    }

    /// <summary>
    /// Returns the exp_need for the given level of a star's table, or 0 once level reaches the
    /// array length. For example, with 30 rows, level 29 returns a value and level 30 returns 0.
    /// The star must exist.
    /// </summary>
    public static int GetCardLevelUp(int star, int level)
    {
        CardLevelUp[] t; mCardLevelUp.TryGetValue(star, out t);
        return level < t.Length ? t[level].exp_need : 0;
    }

    /// <summary>
    /// level indexes the star's rows directly, without the bounds check that GetCardLevelUp
    /// applies.
    /// </summary>
    public static CardLevelAttr GetCardLevelAttr(int star, int level)
    {
        CardLevelAttr[] t; mCardLevelAttr.TryGetValue(star, out t);
        return t[level];
    }

    public static CardMaxLevel GetCardMaxLevel(int star)
    {
        CardMaxLevel t; mCardMaxLevel.TryGetValue(star, out t);
        return t;
    }

    /// <summary>
    /// Returns only energy_cost; the bornStar key must be present because the record is
    /// dereferenced directly.
    /// </summary>
    public static int GetCardEnergy(int bornStar)
    {
        CardEnergy t; mCardEnergy.TryGetValue(bornStar, out t);
        return t.energy_cost;
    }

    public static AwakenMaterial GetAwakenMaterial(int bornStar)
    {
        AwakenMaterial t; mAwakenMaterial.TryGetValue(bornStar, out t);
        return t;
    }

    /// <summary>
    /// Picks a count by material and essence level. ESSENCE_MAGIC reads the magic counts and every
    /// other material value reads the main counts. Within each group, HIGH and MID pick their own
    /// fields and any other level falls to the low count.
    /// </summary>
    public static int GetAwakenMaterialCount(int bornStar, AWAKEN_MATERIAL type, ESSENCE_LEVEL level)
    {
        AwakenMaterial mater = GetAwakenMaterial(bornStar);
        switch(type)
        {
            default:
            {
                switch(level)
                {
                    case ESSENCE_LEVEL.HIGH:
                        return mater.high_main_essence_count;
                    case ESSENCE_LEVEL.MID:
                        return mater.mid_main_essence_count;
                    default:
                        return mater.low_main_essence_count;
                }
            }
            case AWAKEN_MATERIAL.ESSENCE_MAGIC:
            {
                switch (level)
                {
                    case ESSENCE_LEVEL.HIGH:
                        return mater.high_magic_essence_count;
                    case ESSENCE_LEVEL.MID:
                        return mater.mid_magic_essence_count;
                    default:
                        return mater.low_magic_essence_count;
                }
            }
        }
    }

    public static Rune GetRune(RUNE_TYPE type)
    {
        Rune t; mRune.TryGetValue(type, out t);
        return t;
    }

    public static RunePrefix GetRunePrefix(RUNE_PREFIX type)
    {
        RunePrefix t; mRunePrefix.TryGetValue(type, out t);
        return t;
    }

    public static RuneUp GetRuneUp(int star)
    {
        RuneUp t; mRuneUp.TryGetValue(star, out t);
        return t;
    }

    /// <summary>
    /// The star's array is indexed by the ATTR_TYPE value, and each element carries a per-level
    /// array. A missing star or an empty attribute slot gives 0. The attribute index and level must
    /// be inside their arrays.
    /// </summary>
    public static int GetRuneLevelUpAttr(int star, ATTR_TYPE type, int level)
    {
        RuneLevelUpAttr[] t; mRuneLevelUpAttr.TryGetValue(star, out t);
        return (t == null || t[(int)type] == null) ? 0 : t[(int)type].level[level];
    }

    public static Spell GetSpell(int id)
    {
        Spell t; mSpell.TryGetValue(id, out t);
        return t;
    }

    public static SpellPrefab GetSpellPrefab(int id)
    {
        SpellPrefab t; mSpellPrefab.TryGetValue(id, out t);
        return t;
    }

    public static LeaderSpell GetLeaderSpell(int id)
    {
        LeaderSpell t; mLeaderSpell.TryGetValue(id, out t);
        return t;
    }

    public static LeaderSpellType GetLeaderSpellType(LEADER_SPELL_TYPE type)
    {
        LeaderSpellType t; mLeaderSpellType.TryGetValue(type, out t);
        return t;
    }

    public static Buff GetBuff(BUFF_TYPE type)
    {
        Buff t; mBuff.TryGetValue(type, out t);
        return t;
    }

    public static BattleFormation GetBattleFormation(FORMATION_TYPE type)
    {
        BattleFormation t; mBattleFormation.TryGetValue(type, out t);
        return t;
    }

    public static MonsterPack GetMonsterPack(int id)
    {
        MonsterPack t; mMonsterPack.TryGetValue(id, out t);
        return t;
    }

    public static MonsterPackTower GetMonsterPackTower(int id)
    {
        MonsterPackTower t; mMonsterPackTower.TryGetValue(id, out t);
        return t;
    }

    public static CardLootPack GetCardLootPack(int id)
    {
        CardLootPack t; mLootPackCard.TryGetValue(id, out t);
        return t;
    }

    public static ScrollLootPack GetScrollLootPack(int id)
    {
        ScrollLootPack t; mLootPackScroll.TryGetValue(id, out t);
        return t;
    }

    public static BattleType GetBattleType(BATTLE_TYPE type)
    {
        BattleType t; mBattleType.TryGetValue(type, out t);
        return t;
    }

    public static ChapterBattle GetChapterBattle(int id)
    {
        ChapterBattle t; mChapterBattle.TryGetValue(id, out t);
        return t;
    }

    /// <summary>
    /// Reads the array slot directly, so id must be from 0 to Length - 1, and the slot may hold
    /// null.
    /// </summary>
    public static Chapter GetChapter(int id)
    {
        Chapter t = mChapter[id];
        return t;
    }

	public static ArenaConfig GetArenaConfig()
	{
		return mArenaConfig;
	}

	public static ArenaLevel GetArenaLevel(ARENA_LEVEL type)
	{
		ArenaLevel t;mArenaLevel.TryGetValue(type, out t);
		return t;
	}

	public static ArenaNpc GetArenaNpc(int id)
	{
		ArenaNpc t;mArenaNpc.TryGetValue(id, out t);
		return t;
	}

	public static DungeonBattle GetDungeonBattle(int id)
	{
		DungeonBattle t = mDungeonBattle[id];
		return t;
	}

	public static Dungeon GetDungeon(DUNGEON_TYPE type)
	{
		Dungeon t;mDungeon.TryGetValue(type, out t);
		return t;
	}

	/// <summary>
	/// Returns every basement entry for the star, or null when the star is absent.
	/// </summary>
	public static SecretBattle[] GetSecretBattle(int star)
	{
		SecretBattle[] t;mSecretBattle.TryGetValue(star, out t);
		return t;
	}

	/// <summary>
	/// basement is a direct index into the star's array, and the star must exist.
	/// </summary>
	public static SecretBattle GetSecretBattle(int star, int basement)
	{
		SecretBattle[] t;mSecretBattle.TryGetValue(star, out t);
		return t[basement];
	}

	public static Secret GetSecret(SECRET_TYPE type)
	{
		Secret t;mSecret.TryGetValue(type, out t);
		return t;
	}

    public static TowerBattle GetTowerBattle(int id)
    {
        TowerBattle t = mTowerBattle[id];
        return t;
    }

    public static TowerStageLoot GetTowerStageLoot(TOWER_LOOT_TYPE type)
    {
        TowerStageLoot t;mTowerStageLoot.TryGetValue(type, out t);
        return t;
    }

    public static GameActivity GetGameActivity(int id)
    {
        GameActivity t; mGameActivity.TryGetValue(id, out t);
        return t;
    }

    /// <summary>
    /// Linear scan that returns the first activity with the given main type in the dictionary's
    /// enumeration order, or null if none has it.
    /// </summary>
    public static GameActivity GetGameActivity(MainActivityType type)
    {
        foreach (var iter in mGameActivity)
        {
            GameActivity t = iter.Value;
            if (t.main_activity_type == type)
            {
                return t;
            }
        }
        return null;
    }

    public static GameSubactivity GetGameSubactivity(int id)
    {
        GameSubactivity t; mGameSubactivity.TryGetValue(id, out t);
        return t;
    }

    public static  GameActivityType GetGameActivityType(GAME_ACTIVITY_TYPE type)
    {
        GameActivityType t; mGameActivityType.TryGetValue(type, out t);
        return t;
    }

    public static PayActivity GetPayActivity(int id)
    {
        PayActivity t; mPayActivity.TryGetValue(id, out t);
        return t;
    }

    /// <summary>
    /// Linear scan over pay activities; the first match in enumeration order wins, and null means
    /// none has the type.
    /// </summary>
    public static PayActivity GetPayActivity(PayActivityType type)
    {        
        foreach(var iter in mPayActivity)
        { 
            PayActivity t = iter.Value;
            if (t.type == type)
            {
                return t;
            }
        }
        return null;
    }

    /// <summary>
    /// Same scan as GetPayActivity(PayActivityType), returning only the id, and 0 when no activity
    /// has the type.
    /// </summary>
    public static int GetPayActivityId(PayActivityType type)
    {
        foreach (var iter in mPayActivity)
        {
            PayActivity t = iter.Value;
            if (t.type == type)
            {
                return t.id;
            }
        }
        return 0;
    }

    /// <summary>
    /// Matches the argument against target_card_template_id, so the id is the card produced by
    /// fusion. The first match in list order is returned, or null.
    /// </summary>
    public static CardFusion GetCardFusion(int id)
    {
        for (int i = 0; i < mCardFusion.Count; i++)
        {
            CardFusion t = mCardFusion[i];
            if (id == t.target_card_template_id)
            {
                return t;
            }
        }

        return null;
    }

    /// <summary>
    /// Matches on the scroll used as material, returning the first matching recipe in list order,
    /// or null.
    /// </summary>
    public static ScrollFusion GetScrollFusion(SCROLL_TYPE materialType)
    {
        for (int i = 0; i < mScrollFusion.Count; i++)
        {
            ScrollFusion t = mScrollFusion[i];
            if (materialType == t.material_scroll)
            {
                return t;
            }
        }

        return null;
    }

    public static GuildLevel GetGuildLevel(GUILD_LEVEL type)
    {
        GuildLevel t; mGuildLevel.TryGetValue(type, out t);
        return t;
    }

    public static WorldBossLevel GetWorldBossLevel(WORLD_BOSS_LEVEL type)
    {
        WorldBossLevel t; mWorldBossLevel.TryGetValue(type, out t);
        return t;
    }

    public static WorldBossLoot GetWorldBossLoot(WORLD_BOSS_EVALUATING type)
    {
        WorldBossLoot t; mWorldBossLoot.TryGetValue(type, out t);
        return t;
    }

    /// <summary>
    /// Built by PostInitialize; it stays null until then, and GetChapterId uses it without a check.
    /// </summary>
    private static Dictionary<int, int> mBattleId2ChapterId;
    /// <summary>
    /// Walks every non-null chapter slot, every difficulty entry and every battle id, mapping each
    /// non-zero battle id to the chapter's array index. Example: chapter slot 3 with battle_id
    /// [101, 0, 103] adds 101→3 and 103→3. A zero battle id marks an empty slot and is skipped.
    /// </summary>
    static void BattleId2ChapterId()
    {
        mBattleId2ChapterId = new Dictionary<int, int>();
        for (int i = 0; mChapter != null && i < mChapter.Length; i++)
        {
            if (null == mChapter[i])
            {
                continue;
            }
            foreach (var iter in mChapter[i].difficulty)
            {
                for (int index = 0; index < iter.Value.battle_id.Length; index++)
                {
                    if (0 == iter.Value.battle_id[index])
                    {
                        continue;
                    }
                    // Add throws if a non-zero battle id appears more than once across all
                    // chapters and difficulties, so battle ids must be unique there.
                    mBattleId2ChapterId.Add(iter.Value.battle_id[index], i);
                }
            }
        }
    }
    static Dictionary<int, int> mChapterBattleId2Index;
    /// <summary>
    /// Same walk as BattleId2ChapterId, but it records the battle's position inside its battle_id
    /// array. Zero slots still count toward positions: [101, 0, 103] gives 101→0 and 103→2.
    /// </summary>
    static void ChapterBattleId2Index()
    {
        mChapterBattleId2Index = new Dictionary<int, int>();
        for (int i = 0; mChapter != null && i < mChapter.Length; i++)
        {
            if (null == mChapter[i])
            {
                continue;
            }
            foreach (var iter in mChapter[i].difficulty)
            {
                for (int index = 0; index < iter.Value.battle_id.Length; index++)
                {
                    if (0 == iter.Value.battle_id[index])
                    {
                        continue;
                    }
                    mChapterBattleId2Index.Add(iter.Value.battle_id[index], index);
                }
            }
        }
    }
    /// <summary>
    /// An unknown battle id returns 0, the same value as a battle in chapter index 0.
    /// </summary>
    public static int GetChapterId(int battleId)
    {
        int id;
        mBattleId2ChapterId.TryGetValue(battleId, out id);
        return id;
    }

    /// <summary>
    /// An unknown battle id returns 0, the same value as the first battle position.
    /// </summary>
    public static int GetChapterBattleIndex(int battleId)
    {
        int id;
        mChapterBattleId2Index.TryGetValue(battleId, out id);
        return id;
    }

    private static Dictionary<DUNGEON_TYPE, List<int>> mDungeonType2BattleId;
    /// <summary>
    /// Groups battle ids by dungeon_type in the array order of mDungeonBattle. Each list therefore
    /// keeps that order, and GetDungeonBattleIndex reports positions within it. Null slots are
    /// skipped.
    /// </summary>
    static void DungeonType2BattleId()
    {
        mDungeonType2BattleId = new Dictionary<DUNGEON_TYPE, List<int>>();
        for (int i = 0; mDungeonBattle != null && i < mDungeonBattle.Length; i++)
        {
            if (null == mDungeonBattle[i])
            {
                continue;
            }
            List<int> list;
            if (mDungeonType2BattleId.TryGetValue(mDungeonBattle[i].dungeon_type, out list))
            {
                list.Add(mDungeonBattle[i].battle_id);
            }
            else
            {
                list = new List<int> { mDungeonBattle[i].battle_id };
                mDungeonType2BattleId.Add(mDungeonBattle[i].dungeon_type, list);
            }
        }
    }

    /// <summary>
    /// Returns the shared list itself, or null when no battle has this dungeon type.
    /// </summary>
    public static List<int> GetDungeonBattle(DUNGEON_TYPE type)
    {
        List<int> list;
        mDungeonType2BattleId.TryGetValue(type, out list);
        return list;
    }

    /// <summary>
    /// Returns the battle's position within its dungeon type's list. Not finding it returns 0, the
    /// same as the first position. The type must have a list, because the list is used without a
    /// null check.
    /// </summary>
    public static int GetDungeonBattleIndex(DUNGEON_TYPE type, int battleId)
    {
        List<int> list;
        mDungeonType2BattleId.TryGetValue(type, out list);
        for (int i = 0; i < list.Count; i++)
        {
            if (battleId == list[i])
            {
                return i;
            }
        }
        return 0;
    }

    /// <summary>
    /// Loads the named TextAsset through ResourceManager and parses its text as T. A missing asset
    /// is logged and yields default(T).
    /// </summary>
    static T FromJson<T>(string path, string dbcName)
    {
        T dbc = default(T);
        TextAsset asset = ResourceManager.Load(path, dbcName) as TextAsset;
        if(null == asset)
        {
            Debugger.LogErrorFormat("配置文件[{0}]不存在, path={1}",dbcName, path);
            return dbc;
        }
        Utility.TryFromJson<T>(asset.text, out dbc);
        return dbc;
    }

    static T FromJson<T>(string text)
    {
        T dbc = default(T);
        Utility.TryFromJson<T>(text, out dbc);
        return dbc;
    }

    /// <summary>
    /// Non-generic form used by LoadAllFormJson, where the target type is known only at run time
    /// from the field. A missing asset is logged and yields null.
    /// </summary>
    static object FromJson(string path, string dbcName, Type type)
    {
        object dbc = null;
        TextAsset asset = ResourceManager.Load(path, dbcName) as TextAsset;
        if (null == asset)
        {
            Debugger.LogErrorFormat("配置文件[{0}]不存在, path={1}", dbcName, path);
            return dbc;
        }
        return FromJson(asset.text, type);
    }

    /// <summary>
    /// Public, so other code can parse any JSON text into a given type. The result is whatever
    /// Utility.TryFromJson writes to its out argument.
    /// </summary>
    public static object FromJson(string text, Type type)
    {
        object dbc = null;
        Utility.TryFromJson(text, type, out dbc);
        return dbc;
    }

    /// <summary>
    /// Reads the asset's raw bytes with BinaryFormatter and casts the result to T. Any failure,
    /// including a failed cast, is logged and yields default(T).
    /// </summary>
    static T FromBytes<T>(string path, string dbcName)
    {
        T dbc = default(T);
        TextAsset asset = ResourceManager.Load(path, dbcName) as TextAsset;
        if (null == asset)
        {
            Debugger.LogErrorFormat("配置文件[{0}]不存在, path={1}", dbcName, path);
            return dbc;
        }

        try
        {
            MemoryStream ms = new MemoryStream(asset.bytes);
            BinaryFormatter bf = new BinaryFormatter();
            dbc = (T)bf.Deserialize(ms);
            ms.Close();
        }
        catch(Exception exp)
        {
            Debugger.LogException(exp);
        }
        return dbc;
    }

    /// <summary>
    /// Same as the path overload, but starting from bytes the caller already holds.
    /// </summary>
    static T FromBytes<T>(byte[] bytes)
    {
        try
        {
            MemoryStream ms = new MemoryStream(bytes);
            BinaryFormatter bf = new BinaryFormatter();
            T dbc = (T)bf.Deserialize(ms);
            ms.Close();
            return dbc;
        }
        catch (Exception exp)
        {
            Debugger.LogException(exp);
            return default(T);
        }
    }

    /// <summary>
    /// Non-generic form used by LoadAllFromBytes. A missing asset is logged and yields null.
    /// </summary>
    static object FromBytes(string path, string dbcName)
    {
        object dbc = null;
        TextAsset asset = ResourceManager.Load(path, dbcName) as TextAsset;
        if (null == asset)
        {
            Debugger.LogErrorFormat("配置文件[{0}]不存在, path={1}", dbcName, path);
            return dbc;
        }

        return FromBytes(asset.bytes);
    }

    /// <summary>
    /// Deserializes whatever object graph the bytes contain, without a target type. Exceptions are
    /// logged and turn into a null result, which the caller then stores in the field.
    /// </summary>
    static object FromBytes(byte[] bytes)
    {
        object dbc = null;
        try
        {
            MemoryStream ms = new MemoryStream(bytes);
            BinaryFormatter bf = new BinaryFormatter();
            dbc = bf.Deserialize(ms);
            ms.Close();
        }
        catch (Exception exp)
        {
            Debugger.LogException(exp);
        }
        return dbc;
    }
}
