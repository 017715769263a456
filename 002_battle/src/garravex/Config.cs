/*
 * Holds the client's process-wide configuration in static objects and defines the data records the
 * game reads from its tables. GameConfig's Set* methods copy fields from snake_case source records
 * into its nested classes, which start with default values until those setters run. Along the way
 * EscapePath expands path tokens, SetRemoteConfig routes through SetGameServerIp, and
 * SetLocalConfig also switches logging. GetUrl builds on RemoteCfg.UrlBackend, so SetRemoteConfig
 * should run before it. Data keeps shared manager instances, Const keeps fixed numbers, and the
 * garravex namespace declares [Serializable] row classes, many of which pair a string with an int
 * lang id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Static holder: every setter overwrites the shared instance fields in place, so callers that read
/// GameConfig.NetworkCfg and the other fields see new values at once, without re-fetching.
/// </summary>
public class GameConfig
{
    /// <summary>
    /// Filled one-to-one by SetNetworkConfig from the matching _ms fields of network_config. No
    /// unit conversion happens, so values stay in the source record's unit.
    /// </summary>
    public class NetworkConfig
    {
        public int WWWTimeoutms;
        public int ConnectTimeoutms;
        public int RequestTimeoutms;
        public int ReconnectMaskDurationms;
        public int WaitResponseDurationms;
        public int ConnectRetryIntervalms;
        public int PingPongIntervalms;
        public int SdkResponseDurationms;
    }
    public class PatchConfig
    {
        /// <summary>
        /// Stored after EscapePath, so any $...$ tokens are already expanded; the three file names
        /// below are copied raw.
        /// </summary>
        public string PatchPath;
        public string DbcPatchInfoFileName;
        public string IntroFileName;
        public string ABLoadConfigFileName;
    }
    /// <summary>
    /// SetPHPConfig fills these URL strings as given; nothing here joins them with UrlBackend.
    /// </summary>
    public class PHPConfig
    {
        public string UrlGetServerState;
        public string UrlReportCrash;
        public string UrlCheckAppUpgrade;
        public string UrlCheckDbcUpdate;
        public string UrlValidateGooglePlay;
        public string UrlValidateAppStore;
        public string UrlGetAuthKey;
        public string UrlAuthAccount;
        public string UrlAuthFB;
        public string UrlAuthQQ;
        public string UrlAuthWX;
        public string UrlLinkDevice;
        public string UrlBindFB;
        public string UrlBindQQ;
        public string UrlBindWX;
        public string UrlUploadReviewScreenshot;
    }
    public class FixedConfig
    {
        /// <summary>
        /// Set to a new List built from the source collection, so later changes to that collection
        /// do not show here. The List constructor throws ArgumentNullException if the source is
        /// null.
        /// </summary>
        public List<string> UrlGetPrimaryConfigs;
    }
    public class RemoteConfig
    {
        /// <summary>
        /// GameServerIpOrDns and GameServerPort are written only through SetGameServerIp, which
        /// SetRemoteConfig calls and which can also be called alone to change the game server
        /// address.
        /// </summary>
        public string GameServerIpOrDns;
        public int GameServerPort;
        public string ChatServerIpOrDns;
        public int ChatServerPort;
        /// <summary>
        /// Base that GetUrl combines with relative paths; null until SetRemoteConfig runs.
        /// </summary>
        public string UrlBackend;
    }
    public class LocalConfig
    {
        public string DeveloperTeamId;
        public bool GetPrimaryConfig;
        public bool CheckAppVersion;
        public bool CheckDbcUpdate;
        public bool UseAssetBundle;
        public bool CheckServerState;
        public bool UseAccountPassword;
        public bool ShowFps;
        /// <summary>
        /// Besides being stored, is_debug also sets UnityEngine.Debugger.logEnabled in
        /// SetLocalConfig, so the flag and the logging switch change together.
        /// </summary>
        public bool IsDebug;
    }
    public class DevelopConfig
    {
        public int ZoneId;
        public string SecretKey;
    }

    /// <summary>
    /// Starts empty and is filled by SetSortingLayerConfig with Dictionary.Add. A second call
    /// throws ArgumentException on the first duplicate key and leaves the existing entries as they
    /// were.
    /// </summary>
    public static Dictionary<SortingLayer, int> SortingLayer2OrderStart = new Dictionary<SortingLayer, int>();
    /// <summary>
    /// Instances are created when the type initializes, so reading a field before its setter runs
    /// gives 0, false or null.
    /// </summary>
    public static NetworkConfig NetworkCfg = new NetworkConfig();
    public static PatchConfig PatchCfg = new PatchConfig();
    public static PHPConfig PHPCfg = new PHPConfig();
    public static FixedConfig FixedCfg = new FixedConfig();
    public static RemoteConfig RemoteCfg = new RemoteConfig();
    public static LocalConfig LocalCfg = new LocalConfig();
    public static DevelopConfig DevelopCfg = new DevelopConfig();

    /// <summary>
    /// Replaces five tokens in turn with Unity application paths and the platform name from
    /// Utility.GetPlatformName. For example "$persistent_data_path$/patch/$platform$" becomes
    /// persistentDataPath + "/patch/" + that name. A null or empty input is returned unchanged.
    /// String.Replace swaps every occurrence of a token, and text without tokens passes through as
    /// is.
    /// </summary>
    public static string EscapePath(string path)
    {
        if (!System.String.IsNullOrEmpty(path)) {
            path = path.Replace("$data_path$", UnityEngine.Application.dataPath);
            path = path.Replace("$persistent_data_path$", UnityEngine.Application.persistentDataPath);
            path = path.Replace("$streaming_assets_path$", UnityEngine.Application.streamingAssetsPath);
            path = path.Replace("$temporary_cache_path$", UnityEngine.Application.temporaryCachePath);
            path = path.Replace("$platform$", Utility.GetPlatformName());
        }
        return path;
    }

    /// <summary>
    /// Adds six layer entries. battle_mini_chat takes its value from battle_mini_chat_layer_order,
    /// while the other five take the matching *_order_start field.
    /// </summary>
    public static void SetSortingLayerConfig(sorting_layer_config sortingLayerCfg)
    {
        SortingLayer2OrderStart.Add(SortingLayer.normal, sortingLayerCfg.normal_layer_order_start);
        SortingLayer2OrderStart.Add(SortingLayer.newbie, sortingLayerCfg.newbie_layer_order_start);
        SortingLayer2OrderStart.Add(SortingLayer.battle_mini_chat, sortingLayerCfg.battle_mini_chat_layer_order);
        SortingLayer2OrderStart.Add(SortingLayer.chat, sortingLayerCfg.chat_layer_order_start);
        SortingLayer2OrderStart.Add(SortingLayer.alert, sortingLayerCfg.alert_layer_order_start);
        SortingLayer2OrderStart.Add(SortingLayer.prompt, sortingLayerCfg.prompt_layer_order_start);
    }

    /// <summary>
    /// Plain field copy with no range checks; zero or negative values pass through unchanged.
    /// </summary>
    public static void SetNetworkConfig(network_config networkCfg)
    {
        NetworkCfg.WWWTimeoutms = networkCfg.www_timeout_ms;
        NetworkCfg.ConnectTimeoutms = networkCfg.connect_timeout_ms;
        NetworkCfg.RequestTimeoutms = networkCfg.request_timeout_ms;
        NetworkCfg.ReconnectMaskDurationms = networkCfg.reconnect_mask_duration_ms;
        NetworkCfg.WaitResponseDurationms = networkCfg.wait_response_duration_ms;
        NetworkCfg.ConnectRetryIntervalms = networkCfg.connect_retry_interval_ms;
        NetworkCfg.PingPongIntervalms = networkCfg.ping_pong_interval_ms;
        NetworkCfg.SdkResponseDurationms = networkCfg.sdk_response_duration_ms;
    }

    /// <summary>
    /// Only patch_path goes through EscapePath; the three file names are kept as given.
    /// </summary>
    public static void SetPatchConfig(patch_config patchCfg)
    {
        PatchCfg.PatchPath = EscapePath(patchCfg.patch_path);
        PatchCfg.DbcPatchInfoFileName = patchCfg.dbc_patch_info_file_name;
        PatchCfg.IntroFileName = patchCfg.intro_file_name;
        PatchCfg.ABLoadConfigFileName = patchCfg.ab_load_config_file_name;
    }

    public static void SetPHPConfig(php_config phpCfg)
    {
        PHPCfg.UrlGetServerState = phpCfg.url_get_server_state;
        PHPCfg.UrlReportCrash = phpCfg.url_report_crash;
        PHPCfg.UrlCheckAppUpgrade = phpCfg.url_check_app_upgrade;
        PHPCfg.UrlCheckDbcUpdate = phpCfg.url_check_dbc_update;
        PHPCfg.UrlValidateGooglePlay = phpCfg.url_validate_goole_play;
        PHPCfg.UrlValidateAppStore = phpCfg.url_validate_app_store;
        PHPCfg.UrlGetAuthKey = phpCfg.url_get_auth_key;
        PHPCfg.UrlAuthAccount = phpCfg.url_auth_account;
        PHPCfg.UrlAuthFB = phpCfg.url_auth_fb;
        PHPCfg.UrlAuthQQ = phpCfg.url_auth_qq;
        PHPCfg.UrlAuthWX = phpCfg.url_auth_wx;
        PHPCfg.UrlLinkDevice = phpCfg.url_link_device;
        PHPCfg.UrlBindFB = phpCfg.url_bind_fb;
        PHPCfg.UrlBindQQ = phpCfg.url_bind_qq;
        PHPCfg.UrlBindWX = phpCfg.url_bind_wx;
        PHPCfg.UrlUploadReviewScreenshot = phpCfg.url_upload_review_screenshot;
    }
    
    /// <summary>
    /// Writes address and port together so the two never come from different sources; neither value
    /// is validated.
    /// </summary>
    public static void SetGameServerIp(string gameServerIp, int port)
    {
        RemoteCfg.GameServerIpOrDns = gameServerIp;
        RemoteCfg.GameServerPort = port;
    }

    /// <summary>
    /// Replaces the whole list object rather than adding to it, so repeated calls do not accumulate
    /// URLs.
    /// </summary>
    public static void SetFixedConfig(fixed_config fixedCfg)
    {
        FixedCfg.UrlGetPrimaryConfigs = new List<string>(fixedCfg.url_get_primary_config);
    }

    /// <summary>
    /// Game server fields go through SetGameServerIp; the chat server and backend fields are
    /// assigned directly.
    /// </summary>
    public static void SetRemoteConfig(remote_config remoteCfg)
    {
        SetGameServerIp(remoteCfg.game_server_ip_or_dns, remoteCfg.game_server_port);
        RemoteCfg.ChatServerIpOrDns = remoteCfg.chat_server_ip_or_dns;
        RemoteCfg.ChatServerPort = remoteCfg.chat_server_port;
        RemoteCfg.UrlBackend = remoteCfg.url_backend;
    }

    public static void SetLocalConfig(local_config localCfg)
    {
        LocalCfg.DeveloperTeamId = localCfg.developer_team_id;
        LocalCfg.GetPrimaryConfig = localCfg.get_primary_config;
        LocalCfg.CheckAppVersion = localCfg.check_app_version;
        LocalCfg.CheckDbcUpdate = localCfg.check_dbc_update;
        LocalCfg.UseAssetBundle = localCfg.use_asset_bundle;
        LocalCfg.CheckServerState = localCfg.check_server_state;
        LocalCfg.UseAccountPassword = localCfg.use_account_password;
        LocalCfg.ShowFps = localCfg.show_fps;
        LocalCfg.IsDebug = localCfg.is_debug;
        UnityEngine.Debugger.logEnabled = localCfg.is_debug;
    }

    public static void SetDevelopConfig(develop_config developCfg)
    {
        DevelopCfg.ZoneId = developCfg.zone_id;
        DevelopCfg.SecretKey = developCfg.secret_key;
    }

    /// <summary>
    /// Joins RemoteCfg.UrlBackend with the given relative url through FileUtility.PathCombine. The
    /// result depends on SetRemoteConfig having run first.
    /// </summary>
    static public string GetUrl(string url)
    {
        return FileUtility.PathCombine(RemoteCfg.UrlBackend, url);
    }

    /// <summary>
    /// Returns true when there is no saved setting, when its AppVersion is null or empty, or when
    /// it differs from Application.version. It returns false only when the saved version equals the
    /// running one. For example, a saved "1.2.0" against a running "1.2.1" gives true. The null
    /// check comes first, so setting.AppVersion is never read on a null setting.
    /// </summary>
    static public bool IsSubmitVersion()
    {
        GameSave.RemoteConfigUrlSetting setting = GamePrefs.GetRemoteConfigUrlSetting();
        return setting == null || System.String.IsNullOrEmpty(setting.AppVersion) || setting.AppVersion != UnityEngine.Application.version;
    }
}
/// <summary>
/// Shared static manager instances; ReconnectCache and PlayerDataMgr are created when the type
/// initializes.
/// </summary>
public class Data
{
    /// <summary>
    /// Has no initializer, so it stays null until other code assigns it.
    /// </summary>
    public static BattleDataManager BattleDataMgr;
    /// <summary>
    /// Built with pb.OPCODE.LOGIN_S_PONG passed to its constructor.
    /// </summary>
    public static ReconnectCacheManager ReconnectCache = new ReconnectCacheManager(pb.OPCODE.LOGIN_S_PONG);
    public static PlayerDataManager PlayerDataMgr = new PlayerDataManager();
}
public class Const
{
    /// <summary>
    /// FrameTime is written as a separate literal, 1f/30f, about 0.0333, rather than derived from
    /// FrameFrequency. Changing one without the other leaves them out of step.
    /// </summary>
    public const int FrameFrequency = 30;
    public const float FrameTime = 1f / 30f;
    /// <summary>
    /// Example: a rate stored as 2500 divided by PercentRate is 0.25, that is 25%. Because the
    /// constant is a long, int operands are promoted when combined with it.
    /// </summary>
    public const long PercentRate = 10000; //万分比
    /// <summary>
    /// Example: if one group starts at order 100, the next group starts at 120.
    /// </summary>
    public const int UISortingOrderIncrement = 20; //UI每组的下一组间隔值
}
/// <summary>
/// Names one spell by id and level, with IsLeaderSpell marking whether the id refers to a leader
/// spell rather than a normal one.
/// </summary>
public class SpellIdInfo
{
    public bool IsLeaderSpell;
    public int SpellId;
    public int SpellLevel;
}
/// <summary>
/// Describes one rune together with where it sits; RuneBelong selects among a free rune, one on a
/// card in the bag, or one on a card in storage.
/// </summary>
public class MixedRuneInfo
{
    public enum Belong
    {
        rune,
        bag_card,
        storage_card
    }
    public Belong RuneBelong;
    public commdef.RUNE_TYPE RuneType;
    public commdef.RUNE_SLOT SlotId;
    public int RuneId;
    public int CardId; //RuneBelong为rune时，CardId为0；否则是符文持有者CardId
}
/// <summary>
/// Integrity record for one patched file: a hash string and a byte count as a long.
/// </summary>
public class PatchInfo
{
    public string hash;
    public long bytes;
}
/// <summary>
/// One download job pairing a source Url with a local SavePath. Bytes is a long, so sizes above int
/// range fit.
/// </summary>
public class FileDownload
{
    public string Url;
    public string SavePath;
    public long Bytes;
}
public class CommonConfig
{
    /// <summary>
    /// Counted in frames; at Const.FrameFrequency of 30, a value of 15 spans half a second.
    /// </summary>
    public int CardExpBarIncreaseFrame;
    public BackgroundMusic BgmMain;
    public SoundEffect SeUIButton01;
    public SoundEffect SeUIButton02;
    public SoundEffect SeUIButton03;
    public SoundEffect SeUIButton04;
    public SoundEffect SeUILevelUp;
    public SoundEffect SeUIQuestComplete;
    public SoundEffect SeUIEventCreate;
    public SoundEffect SeComGetItem;
    public SoundEffect SeComDailyClear;
    public SoundEffect SeComRuneSuit;
    public SoundEffect SeComSell;
    public SoundEffect SeResultCheck;
    /// <summary>
    /// These dictionaries have no initializers and stay null until assigned.
    /// </summary>
    public Dictionary<commdef.BATTLE_TYPE, BackgroundMusic> BattleType2Bgm;
    public Dictionary<commdef.RUNE_QUALITY, Color> Quality2RuneColor;
    public Dictionary<commdef.RUNE_QUALITY, Color> Quality2RuneOutline;
    public Dictionary<int, Vector3> FamilyId2SecretCardPoint;
}

namespace garravex
{
    /// <summary>
    /// Table row of game-wide limits and costs, all plain ints. The field names mix units (ms,
    /// hours, seconds, days), so convert before comparing values across fields.
    /// </summary>
    [Serializable]
    public class Config
    {
        public int player_max_level;
        public int account_initialize_cooldown;
        public int card_bag_initial_capacity;
        public int card_bag_capacity_limit;
        public int storage_initial_capacity;
        public int storage_capacity_limit;
        public int rune_bag_capacity_limit;
        public int rainbow_card_template_id;
        public int demon_card_template_id;
        public int fire_ifrit_template_id;
        public int card_max_star;
        public int rune_max_level;
        public int card_up_cost;
        public int card_material_base_exp;
        public int card_material_exp_rate;
        public int arena_ticket_cost;
        public int rune_prefix_transform_cost;
        public int mail_expired_days;
        public int magic_shop_refresh_cost;
        public int fusion_cost_born_star_4;
        public int fusion_cost_born_star_5;
        public int chat_content_max_length;
        public int chat_history_max_count;
        public int chat_interval_min_ms;
        public int make_guild_cost_gold;
        public int make_guild_need_user_level;
        public int guild_vice_leader_count_max;
        public int guild_member_count_max;
        public int quit_guild_cooldown_hours;
        public int guild_battle_defenser_count_min;
        public int guild_battle_defenser_count_max;
        public int guild_battle_chance_limit;
        public int guild_battle_attack_number;
        public int guild_battle_surrender_lock_seconds;
        public int guild_name_max_length;
        public int guild_introduction_max_length;
        public int guild_notice_max_length;
        public int world_boss_daily_challenge_count;
        public int world_boss_energy_cost;
        public int world_boss_card_min_level;
        public int world_boss_formation_min;
        public int world_boss_formation_max;


    } // dbc.Config
    /// <summary>
    /// Timed caption: text shown from start_frame to end_frame, with text_lang_id beside the
    /// literal string.
    /// </summary>
    [Serializable]
    public class IntroSubrip
    {
        public int start_frame;
        public int end_frame;
        public string text;
        public int text_lang_id;


    } // dbc.IntroSubrip
    [Serializable]
    public class FilterText
    {
        public string content;


    } // dbc.FilterText
    [Serializable]
    public class StoreExpand
    {
        public int gold_cost;
        public int diamond_cost;


    } // dbc.StoreExpand
    [Serializable]
    public class LoadingScene
    {
        /// <summary>
        /// LoadingScene pairs one background type with an int array of tip ids, so a scene can
        /// carry any number of tips, including none.
        /// </summary>
        public LoadingBackgroundType background_type;
        public int[] tip;


    } // dbc.LoadingScene
    [Serializable]
    public class Lang
    {
        /// <summary>
        /// Lang holds an array of texts per row instead of one string.
        /// </summary>
        public string[] text;


    } // dbc.Lang
    /// <summary>
    /// One of several small rows built around a string plus an int *_lang_id. The same layout
    /// repeats in Description, NameDescription and the name, description and tip fields of many
    /// rows below.
    /// </summary>
    [Serializable]
    public class Name
    {
        public string name;
        public int name_lang_id;


    } // dbc.Name
    [Serializable]
    public class Description
    {
        public string description;
        public int desc_lang_id;


    } // dbc.Description
    [Serializable]
    public class NameDescription
    {
        public string name;
        public int name_lang_id;
        public string description;
        public int desc_lang_id;


    } // dbc.NameDescription
    [Serializable]
    public class LanguageName
    {
        public string name;


    } // dbc.LanguageName
    /// <summary>
    /// Holds one guide step within a group. The guide_* fields describe what the step points at,
    /// and the complete_* fields describe what finishes it; both sides reuse PanelId, PanelTableId
    /// and SCROLL_TYPE.
    /// </summary>
    [Serializable]
    public class NewbieGuide
    {
        public int group;
        public int step;
        public NewbieGuideType guide_type;
        public MainButtonId guide_main_button_id;
        public PanelId guide_panel_id;
        public PanelTableId guide_panel_table_id;
        public commdef.SCROLL_TYPE guide_scroll_type;
        public commdef.RUNE_TYPE guide_rune_type;
        public commdef.RUNE_SLOT guide_rune_slot;
        public NewAreaType guide_new_area_type;
        public NewbieGuideParamType guide_param_type;
        public int guide_value_1;
        public int guide_value_2;
        public NewbieGuideCompleteType complete_type;
        public PanelId complete_panel_id;
        public PanelTableId complete_panel_table_id;
        public commdef.SCROLL_TYPE complete_scroll_type;
        public int complete_value;


    } // dbc.NewbieGuide
    [Serializable]
    public class NpcDialog
    {
        public int npc_id;
        public bool is_left;
        /// <summary>
        /// Same DialogEmotionType as DialogNpc.NpcFace.emotion, so a line's emotion can be matched
        /// against the speaker's face entries.
        /// </summary>
        public DialogEmotionType emotion;
        public string content;
        public int content_lang_id;


    } // dbc.NpcDialog
    [Serializable]
    public class DialogNpc
    {
        public string name;
        public int name_lang_id;
        public string image;
        /// <summary>
        /// Array of emotion-to-icon entries, so a missing emotion has no face in this row.
        /// </summary>
        public DialogNpc.NpcFace[] face;
        [Serializable]
        public class NpcFace
        {
            public DialogEmotionType emotion;
            public string face_icon;


        } // dbc.DialogNpc.NpcFace

    } // dbc.DialogNpc
    [Serializable]
    public class FunctionOpen
    {
        /// <summary>
        /// Pairs an open_type with one int value; unopen_desc and its lang id give the text for the
        /// locked state.
        /// </summary>
        public FunctionOpenType open_type;
        public int value;
        public string unopen_desc;
        public int unopen_desc_lang_id;


    } // dbc.FunctionOpen
    [Serializable]
    public class Help
    {
        public string name;
        public int name_lang_id;
        public bool is_buff;
        /// <summary>
        /// Help and HelpSection both hold an int section array, one per row.
        /// </summary>
        public int[] section;


    } // dbc.Help
    [Serializable]
    public class HelpSection
    {
        public string name;
        public int name_lang_id;
        public int[] section;


    } // dbc.HelpSection
    [Serializable]
    public class AwakenEffectDesc
    {
        public string description;
        public int desc_lang_id;
        public string tip;
        public int tip_lang_id;
        public int param;


    } // dbc.AwakenEffectDesc
    [Serializable]
    public class EssenceDesc
    {
        public string type_name;
        public int type_name_lang_id;
        public string icon;
        /// <summary>
        /// Nested NameInfo array gives each essence several named and iconed variants under one
        /// type_name.
        /// </summary>
        public EssenceDesc.NameInfo[] name_info;
        public string description;
        public int desc_lang_id;
        public string loot_direction;
        public int loot_direction_lang_id;
        [Serializable]
        public class NameInfo
        {
            public string name;
            public int name_lang_id;
            public string icon;


        } // dbc.EssenceDesc.NameInfo

    } // dbc.EssenceDesc
    [Serializable]
    public class PlayerLevel
    {
        public int exp_need;
        public int max_vigor;


    } // dbc.PlayerLevel
    [Serializable]
    public class Panel
    {
        public PanelId id;
        public string name;
        public int name_lang_id;
        public string prefab_path;
        public string prefab_name;
        public bool is_full_screen;
        public bool need_preload;
        /// <summary>
        /// Uses the same SortingLayer enum that keys GameConfig.SortingLayer2OrderStart, so a
        /// panel's starting order can be looked up there.
        /// </summary>
        public SortingLayer sorting_layer;


    } // dbc.Panel
    [Serializable]
    public class PanelTable
    {
        public PanelTableId id;
        public int index;
        public string name;
        public int name_lang_id;
        public string table_toggle_prefab_name;
        public string table_prefab_name;


    } // dbc.PanelTable
    [Serializable]
    public class GameResource
    {
        public string name;
        public int name_lang_id;
        public string description;
        public int desc_lang_id;
        public string icon;
        public string icon_big;


    } // dbc.GameResource
    [Serializable]
    public class GiftPackage
    {
        public string name;
        public int name_lang_id;
        public string description;
        public int desc_lang_id;
        public string icon;
        /// <summary>
        /// Each ItemInfo uses item_type alongside separate resource, misc item, scroll and card
        /// template fields, plus a count.
        /// </summary>
        public GiftPackage.ItemInfo[] item;
        [Serializable]
        public class ItemInfo
        {
            public commdef.GIFT_ITEM_TYPE item_type;
            public commdef.GAME_RESOURCE_TYPE resource_type;
            public int misc_item_id;
            public commdef.SCROLL_TYPE scroll_type;
            public int card_template_id;
            public int count;


        } // dbc.GiftPackage.ItemInfo

    } // dbc.GiftPackage
    [Serializable]
    public class MiscItem
    {
        public string name;
        public int name_lang_id;
        public string description;
        public int desc_lang_id;
        public string icon;
        public commdef.MISC_ITEM_TYPE type;
        public int double_exp_hour;
        public int base_gold;
        public int addition_gold;
        public int diamond_duration_daily;
        public int diamond_daily;
        public int base_diamond;
        /// <summary>
        /// MiscItem carries gold, diamond and double-exp fields side by side in one flat row rather
        /// than in a per-type subclass.
        /// </summary>
        public int addition_diamond;


    } // dbc.MiscItem
    [Serializable]
    public class MagicShop
    {
        public int slot;
        /// <summary>
        /// unlock_cost_type selects how unlock_cost is paid; the amount itself is a single int.
        /// </summary>
        public commdef.MAGIC_SHOP_UNLOCK_COST unlock_cost_type;
        public int unlock_cost;


    } // dbc.MagicShop
    [Serializable]
    public class GloryShop
    {
        public int slot;
        public int price;
        public commdef.GLORY_SHOP_GOODS goods_type;
        public commdef.SCROLL_TYPE scroll_type;
        public int count;
        public commdef.BUY_LIMIT_TYPE buy_limit_type;
        public int buy_limit_count;


    } // dbc.GloryShop
    [Serializable]
    public class GloryTech
    {
        public int id;
        public string name;
        public int name_lang_id;
        public string description;
        public int desc_lang_id;
        public string level_desc;
        public int level_desc_lang_id;
        public string icon;


    } // dbc.GloryTech
    [Serializable]
    public class GloryTechLevel
    {
        public int id;
        /// <summary>
        /// GloryTechLevel carries both id and level, so a row is identified by the pair rather than
        /// by id alone.
        /// </summary>
        public int level;
        public commdef.TECH_TYPE tech_type;
        public int param;
        public int price;


    } // dbc.GloryTechLevel
    [Serializable]
    public class DiamondShop
    {
        public int slot;
        public int price;
        public commdef.DIAMOND_SHOP_GOODS goods_type;
        public int misc_item_id;
        public int gift_pack_id;


    } // dbc.DiamondShop
    [Serializable]
    public class PayShop
    {
        public int slot;
        public int product_id;
        /// <summary>
        /// normal_state and submit_state are separate bools, so a slot's state can differ between
        /// the two.
        /// </summary>
        public bool normal_state;
        public bool submit_state;
        public commdef.PAY_SHOP_GOODS goods_type;
        public int misc_item_id;
        public int gift_pack_id;
        public commdef.BUY_LIMIT_TYPE buy_limit_type;
        public int buy_limit_count;


    } // dbc.PayShop
    [Serializable]
    public class PayPrice
    {
        public string rmb_name;
        public int rmb_price;


    } // dbc.PayPrice
    [Serializable]
    public class PayProduct
    {
        public string product_id;
        /// <summary>
        /// PayProduct refers to prices by int id (price_id and original_price_id) rather than
        /// holding amounts; PayPrice holds a name and an int price.
        /// </summary>
        public int price_id;
        public int original_price_id;


    } // dbc.PayProduct
    [Serializable]
    public class GuildShop
    {
        public int slot;
        public int price;
        public commdef.GUILD_SHOP_GOODS goods_type;
        public commdef.SCROLL_TYPE scroll_type;
        public int card_piece_template_id;
        public int count;
        public commdef.BUY_LIMIT_TYPE buy_limit_type;
        public int buy_limit_count;


    } // dbc.GuildShop
    [Serializable]
    public class GuildTechLevel
    {
        public int id;
        /// <summary>
        /// Like GloryTechLevel, GuildTechLevel identifies a row by id and level, with tech_type and
        /// param giving the effect.
        /// </summary>
        public int level;
        public commdef.GUILD_TECH tech_type;
        public int param;
        public int price;


    } // dbc.GuildTechLevel
    [Serializable]
    public class SignIn
    {
        /// <summary>
        /// SignIn keys each reward by month_day; reward_scroll and reward_double_exp_hour sit
        /// beside reward_count for the scroll and double-exp reward types.
        /// </summary>
        public int month_day;
        public commdef.SIGNIN_REWARD reward_type;
        public int reward_count;
        public commdef.SCROLL_TYPE reward_scroll;
        public int reward_double_exp_hour;


    } // dbc.SignIn
    [Serializable]
    public class DailyQuest
    {
        public string name;
        public int name_lang_id;
        public string description;
        public int desc_lang_id;
        /// <summary>
        /// DailyQuest, Achievement and EvolveReward each declare their own nested Reward class, so
        /// the three are distinct types with different fields.
        /// </summary>
        public DailyQuest.Reward[] reward;
        [Serializable]
        public class Reward
        {
            public commdef.QUEST_REWARD reward_type;
            public int count;


        } // dbc.DailyQuest.Reward

    } // dbc.DailyQuest
    [Serializable]
    public class Achievement
    {
        public string name;
        public int name_lang_id;
        public string description;
        public int desc_lang_id;
        public Achievement.Reward[] reward;
        [Serializable]
        public class Reward
        {
            public commdef.ACHIEVEMENT_REWARD reward_type;
            public commdef.SCROLL_TYPE scroll;
            public int count;


        } // dbc.Achievement.Reward

    } // dbc.Achievement
    [Serializable]
    public class EvolveReward
    {
        public string name;
        public int name_lang_id;
        public string instruction;
        public int instruction_lang_id;
        public EvolveReward.Reward[] daily_reward;
        [Serializable]
        public class Reward
        {
            /// <summary>
            /// day sits inside each reward entry, so daily_reward is an array of entries, each
            /// holding its own day field.
            /// </summary>
            public int day;
            public commdef.EVOLVE_REWARD reward_type;
            public commdef.SCROLL_TYPE scroll_type;
            public commdef.GAME_RESOURCE_TYPE resource_type;
            public int count;


        } // dbc.EvolveReward.Reward

    } // dbc.EvolveReward
    [Serializable]
    public class CardFamily
    {
        public CardFamily.PrefabTemplateType prefab_template_type;
        public string default_family_prefab_name;
        public string upper_crystal_family_prefab_name;
        public string lower_crystal_family_prefab_name;
        /// <summary>
        /// Because nil is 0, a prefab_template_type field left unset reads as nil. max is 4, one
        /// past crystal.
        /// </summary>
        public enum PrefabTemplateType
        {
            nil=0,
            normal=1,
            big_boss=2,
            crystal=3,
            max=4
        }

    } // dbc.CardFamily
    [Serializable]
    public class Card
    {
        public int template_id;
        public string name;
        public int name_lang_id;
        public string icon;
        public string image;
        /// <summary>
        /// Card's default, upper-crystal and lower-crystal prefab names mirror the three family
        /// prefab names in CardFamily.
        /// </summary>
        public string default_prefab_name;
        public string upper_crystal_prefab_name;
        public string lower_crystal_prefab_name;
        public commdef.SCHOOL school;
        public int born_star;
        public int family;
        /// <summary>
        /// normal_data is a NormalData and so also holds awaken_effect, while awakened_data is the
        /// base Data type without it. boss_data is a separate type with no collection flag or
        /// leader spell, eight spell slots instead of three, and no link to Data.
        /// </summary>
        public Card.NormalData normal_data;
        public Card.Data awakened_data;
        public Card.BossData boss_data;
        [Serializable]
        public class Data
        {
            public bool can_be_collected;
            public int hp;
            public int attack;
            public int defense;
            public int speed;
            public int accuracy;
            public int resistance;
            public int crit_rate;
            public int crit_damage;
            public int spell_id_1;
            public int spell_id_2;
            public int spell_id_3;
            public int leader_spell_id;


        } // dbc.Card.Data
        [Serializable]
        public class NormalData : Card.Data
        {
            /// <summary>
            /// NormalData adds only awaken_effect to the fields inherited from Card.Data.
            /// </summary>
            public AwakenEffect awaken_effect;


        } // dbc.Card.NormalData
        [Serializable]
        public class BossData
        {
            public int hp;
            public int attack;
            public int defense;
            public int speed;
            public int accuracy;
            public int resistance;
            public int crit_rate;
            public int crit_damage;
            public int spell_id_1;
            public int spell_id_2;
            public int spell_id_3;
            public int spell_id_4;
            public int spell_id_5;
            public int spell_id_6;
            public int spell_id_7;
            public int spell_id_8;


        } // dbc.Card.BossData

    } // dbc.Card
    [Serializable]
    public class CardLevelUp
    {
        public int exp_need;


    } // dbc.CardLevelUp
    [Serializable]
    public class CardLevelAttr
    {
        public int attack_fix_rate;
        public int defense_fix_rate;
        public int hp_fix_rate;


    } // dbc.CardLevelAttr
    [Serializable]
    public class CardMaxLevel
    {
        public int max_level;
        public int evolution_cost;


    } // dbc.CardMaxLevel
    [Serializable]
    public class CardEnergy
    {
        public int energy_cost;


    } // dbc.CardEnergy
    [Serializable]
    public class AwakenMaterial
    {
        public int low_main_essence_count;
        public int mid_main_essence_count;
        public int high_main_essence_count;
        public int low_magic_essence_count;
        public int mid_magic_essence_count;
        public int high_magic_essence_count;


    } // dbc.AwakenMaterial
    [Serializable]
    public class Rune
    {
        public commdef.RUNE_TYPE type;
        public string name;
        public int name_lang_id;
        public string long_name;
        public int long_name_lang_id;
        public string description;
        public int desc_lang_id;
        public string instruction;
        public int instruction_lang_id;
        public commdef.ATTR_TYPE attr_type;
        public int value;
        public int set_count;


    } // dbc.Rune
    [Serializable]
    public class RunePrefix
    {
        public commdef.RUNE_PREFIX type;
        public string name;
        public int name_lang_id;
        public string long_name;
        public int long_name_lang_id;
        public string description;
        public int desc_lang_id;
        public string instruction;
        public int instruction_lang_id;
        public int param_1;
        public int param_2;
        public int set_count;


    } // dbc.RunePrefix
    [Serializable]
    public class RuneUp
    {
        public int remove_cost;
        /// <summary>
        /// RuneUp keeps up_cost as an array next to a single remove_cost.
        /// </summary>
        public int[] up_cost;


    } // dbc.RuneUp
    [Serializable]
    public class RuneLevelUpAttr
    {
        public int[] level;


    } // dbc.RuneLevelUpAttr
    [Serializable]
    public class Summon
    {
        public string name;
        public int name_lang_id;
        public string description;
        public int desc_lang_id;
        public string lack_desc;
        public int lack_desc_lang_id;
        public string icon;
        public int need_level;
        public int need_count;
        public int gold_cost;
        public commdef.SUMMON_TYPE summon_type;


    } // dbc.Summon
    [Serializable]
    public class SummonPiece
    {
        public int count_need;
        public int gold_cost;


    } // dbc.SummonPiece
    [Serializable]
    public class SummonRange
    {
        /// <summary>
        /// SummonRange has two bool arrays, each read by index.
        /// </summary>
        public bool[] born_perfect_summon;
        public bool[] fake_born_perfect_summon;


    } // dbc.SummonRange
    [Serializable]
    public class Spell
    {
        public string name;
        public int name_lang_id;
        public string description;
        public int desc_lang_id;
        public string icon;
        public bool show_on_card;
        public int spell_prefab_id;
        public commdef.MANA main_mana;
        public commdef.MANA secondary_mana;
        public commdef.SPELL_TYPE spell_type;
        public commdef.SPELL_TARGET_TYPE target_type;
        public int mana_cost;
        public int cooldown;
        public int extra_trigger_rate;
        public int heal_rate;
        public int shield_rate;
        public int create_mana_count;
        public int explode_mana_count;
        /// <summary>
        /// LevelUp entries each name a level, an effect and a param, so one spell can hold any
        /// number of level-up effects.
        /// </summary>
        public Spell.LevelUp[] level_up;
        [Serializable]
        public class LevelUp
        {
            public int level;
            public commdef.SPELL_LEVEL_UP_EFFECT effect;
            public int param;


        } // dbc.Spell.LevelUp

    } // dbc.Spell
    [Serializable]
    public class SpellPrefab
    {
        public string[] main_mana_prefab;
        public string other_prefab;


    } // dbc.SpellPrefab
    [Serializable]
    public class LeaderSpell
    {
        public string description;
        public int desc_lang_id;
        public commdef.LEADER_SPELL_TYPE type;
        public commdef.LEADER_SPELL_CONDITION condition;
        /// <summary>
        /// LeaderSpell holds one int per entry of born_star_param rather than a single value.
        /// </summary>
        public int[] born_star_param;


    } // dbc.LeaderSpell
    [Serializable]
    public class LeaderSpellType
    {
        public string icon;


    } // dbc.LeaderSpellType
    [Serializable]
    public class Buff
    {
        public string name;
        public int name_lang_id;
        public string description;
        public int desc_lang_id;
        public int value;


    } // dbc.Buff
    [Serializable]
    public class BattleType
    {
        public commdef.FORMATION_TYPE ally_formation_type;
        public int battle_card_max;
        public string battle_bg;


    } // dbc.BattleType
    [Serializable]
    public class BattleFormation
    {
        public commdef.FORMATION_TYPE formation_type;
        public int leader_pack_number;
        /// <summary>
        /// unit_info lists each unit by its number within a pack and its position number;
        /// leader_pack_number is a single int for the whole formation.
        /// </summary>
        public BattleFormation.UnitInfo[] unit_info;
        [Serializable]
        public class UnitInfo
        {
            public int number_in_pack;
            public int position_number;
            public commdef.UNIT_TYPE unit_type;
            public UnitShowType unit_show_type;


        } // dbc.BattleFormation.UnitInfo

    } // dbc.BattleFormation
    [Serializable]
    public class Monster
    {
        /// <summary>
        /// Monster carries star and level, which MonsterTower does not. MonsterPackTower also adds
        /// a formation type at pack level, which MonsterPack lacks.
        /// </summary>
        public int number;
        public int template_id;
        public int star;
        public bool awakened;
        public int level;


    } // dbc.Monster
    [Serializable]
    public class MonsterTower
    {
        public int number;
        public int template_id;
        public bool awakened;


    } // dbc.MonsterTower
    [Serializable]
    public class MonsterPack
    {
        public Monster[] monster;


    } // dbc.MonsterPack
    [Serializable]
    public class MonsterPackTower
    {
        public commdef.FORMATION_TYPE monster_formation_type;
        public MonsterTower[] monster;


    } // dbc.MonsterPackTower
    [Serializable]
    public class CardLootPack
    {
        public int[] template_id;


    } // dbc.CardLootPack
    [Serializable]
    public class ScrollLootPack
    {
        /// <summary>
        /// Each LootInfo gives one scroll type with a min_count and max_count pair.
        /// </summary>
        public ScrollLootPack.LootInfo[] loot_info;
        [Serializable]
        public class LootInfo
        {
            public commdef.SCROLL_TYPE scroll_type;
            public int min_count;
            public int max_count;


        } // dbc.ScrollLootPack.LootInfo

    } // dbc.ScrollLootPack
    [Serializable]
    public class ChapterBattle
    {
        public commdef.FORMATION_TYPE monster_formation_type;
        public int monster_pack_id;


    } // dbc.ChapterBattle
    [Serializable]
    public class Chapter
    {
        public int id;
        public string name;
        public int name_lang_id;
        public string battle_bg;
        public commdef.RUNE_TYPE loot_rune;
        public int loot_card_pack;
        public string clear_reward_image;
        public Chapter.ClearRewardRune clear_reward_rune;
        /// <summary>
        /// battle_name and battle_name_lang_id are two separate arrays, so an entry's text and id
        /// match by index. Both arrays need equal length for every index to have both.
        /// </summary>
        public string[] battle_name;
        public int[] battle_name_lang_id;
        public int clear_reward_gift_id;
        /// <summary>
        /// Maps each difficulty to a Battle holding an int battle_id array.
        /// </summary>
        public Dictionary<commdef.DIFFICULTY, Chapter.Battle> difficulty;
        [Serializable]
        public class ClearRewardRune
        {
            public commdef.RUNE_TYPE type;
            public commdef.RUNE_QUALITY quality;
            public int star;


        } // dbc.Chapter.ClearRewardRune
        [Serializable]
        public class Battle
        {
            public int[] battle_id;


        } // dbc.Chapter.Battle

    } // dbc.Chapter
    [Serializable]
    public class ArenaConfig
    {
        public commdef.FORMATION_TYPE monster_formation_type;


    } // dbc.ArenaConfig
    [Serializable]
    public class ArenaLevel
    {
        public string name;
        public int name_lang_id;
        /// <summary>
        /// ArenaLevel bounds each level from below by both rank and score, with diamond and base
        /// glory rewards in the same row.
        /// </summary>
        public int rank_lower_limit;
        public int score_lower_limit;
        public int diamond_reward;
        public int base_glory_reward;


    } // dbc.ArenaLevel
}
