/*
 * Keeps two JSON blobs in Unity PlayerPrefs and caches them in static fields. One is a device-wide
 * GameSave under a fixed key; the other is a per-user UserSave whose key is the user id written as
 * a decimal string. LoadGameSave and LoadUserSave must run before the getters and setters. Until
 * then most getters log and return a default, and the setters log and do nothing. Each setter
 * checks its input, compares it with the cached value, and rewrites the whole blob through
 * SaveGameSave or SaveUserSave only when something actually changed.
 */
using System;
using System.Collections.Generic;
using commdef;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

public class GamePrefs
{
    /// <summary>
    /// Cached device-wide save. It stays null until LoadGameSave runs, which is why every
    /// game-setting accessor tests it first.
    /// </summary>
    private static GameSave mGameSave;
    /// <summary>
    /// Cached save for the current user, replaced by LoadUserSave or ClearUserSave.
    /// </summary>
    private static UserSave mUserSave;
    private static readonly String mGameSaveKey = "game_save";
    /// <summary>
    /// Set only by LoadUserSave, and used as the PlayerPrefs key when the user save is written
    /// back. Zero means no user has been loaded, and SaveUserSave refuses to write in that case.
    /// </summary>
    private static long mUserId;

    /// <summary>
    /// Every member is static, so an instance carries no state of its own.
    /// </summary>
    public GamePrefs()
    {
    }

    /// <summary>
    /// Serializes the entire cached GameSave and overwrites the stored string. PlayerPrefs.Save
    /// then forces the write to disk instead of leaving it until the application quits.
    /// </summary>
    private static void SaveGameSave()
    {
        var key = mGameSaveKey;
        String content = JsonConvert.SerializeObject(mGameSave);
        PlayerPrefs.SetString(key, content);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Writes the cached UserSave under the id given to the last LoadUserSave. For example, user
    /// 12345 is stored under key "12345".
    /// </summary>
    private static void SaveUserSave()
    {
        // Without this guard, data would be written under the key "0", which no real user would
        // load.
        if (mUserId == 0)
        {
            Debugger.LogError("SaveUserSave的UserId为0");
            return;
        }

        var key = mUserId.ToString();
        String content = JsonConvert.SerializeObject(mUserSave);
        PlayerPrefs.SetString(key, content);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// A missing key and unparsable text both produce a fresh GameSave, so mGameSave is never null
    /// after this call.
    /// </summary>
    public static void LoadGameSave()
    {
        var key = mGameSaveKey;
        if (PlayerPrefs.HasKey(key) == false)
        {
            mGameSave = new GameSave();
        }
        else
        {
            String content = PlayerPrefs.GetString(key);
            GameSave obj;
            // When parsing fails, the stored text is not deleted. It is only replaced the next
            // time SaveGameSave runs.
            if (Utility.TryFromJson(content, out obj))
                mGameSave = obj;
            else
                mGameSave = new GameSave();
        }
    }

    /// <summary>
    /// Calling this again with another id switches the cache to that user's data. Later setters
    /// then write under the new id.
    /// </summary>
    public static void LoadUserSave(long userId)
    {
        // The id is stored before loading so that SaveUserSave writes back to the same key this
        // method reads.
        mUserId = userId;
        var key = mUserId.ToString();
        if (PlayerPrefs.HasKey(key) == false)
        {
            mUserSave = new UserSave();
        }
        else
        {
            String content = PlayerPrefs.GetString(key);
            UserSave obj;
            if (Utility.TryFromJson(content, out obj))
                mUserSave = obj;
            else
                mUserSave = new UserSave();
        }
    }

    /// <summary>
    /// Resets the cache to defaults and removes the stored key without writing the defaults back. A
    /// later LoadGameSave therefore also finds no key and builds a fresh object.
    /// </summary>
    public static void ClearGameSave()
    {
        mGameSave = new GameSave();
        var key = mGameSaveKey;
        if (PlayerPrefs.HasKey(key))
        {
            PlayerPrefs.DeleteKey(key);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Replaces the cached user save with an empty one and deletes the key for the given id.
    /// mUserId is left unchanged, so later setters still write under the id given to LoadUserSave.
    /// </summary>
    public static void ClearUserSave(long userId)
    {
        if (userId == 0)
        {
            Debugger.LogError("ClearUserSave的userId为0");
            return;
        }

        mUserSave = new UserSave();
        var key = userId.ToString();
        if (PlayerPrefs.HasKey(key))
        {
            PlayerPrefs.DeleteKey(key);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Maps the device language to a Language value. Any language not listed here, including
    /// unknown ones, falls through to chs.
    /// </summary>
    private static Language GetSystemLanguage()
    {
        Debugger.Log("获取系统语言：" + Application.systemLanguage);
        switch (Application.systemLanguage)
        {
            case SystemLanguage.ChineseTraditional:
            {
                return Language.cht;
            }
            case SystemLanguage.English:
            {
                return Language.en;
            }
            case SystemLanguage.French:
            {
                return Language.fr;
            }
            case SystemLanguage.German:
            {
                return Language.de;
            }
            case SystemLanguage.Russian:
            {
                return Language.ru;
            }
            case SystemLanguage.Portuguese:
            {
                return Language.pt;
            }
            case SystemLanguage.Spanish:
            {
                return Language.es;
            }
            case SystemLanguage.Indonesian:
            {
                return Language.id;
            }
            case SystemLanguage.Japanese:
            {
                return Language.ja;
            }
            case SystemLanguage.Korean:
            {
                return Language.ko;
            }
            case SystemLanguage.Thai:
            {
                return Language.th;
            }
            case SystemLanguage.Vietnamese:
            {
                return Language.vi;
            }
        }
        return Language.chs;
    }

    /// <summary>
    /// Compares the enum values numerically, so only underlying values 0 through 2 pass. The result
    /// therefore depends on the order in which Language declares its members.
    /// </summary>
    private static Boolean IsLanguageValid(Language lang)
    {
        return lang >= 0 && lang <= (Language)2;
    }

    /// <summary>
    /// Uses the stored language if one was chosen, otherwise the device language. The result is
    /// then checked, and any value outside the accepted range becomes en. For example, a device
    /// language mapped to a value above 2 is returned as en.
    /// </summary>
    public static Language GetLanguage()
    {
        Language lang;
        // Even when the game save is not loaded, a language is still returned, so callers always
        // get a usable value.
        if (mGameSave == null)
        {
            lang = GetSystemLanguage();
            Debugger.LogError("游戏存储未初始化");
        }
        else
        {
            // nil marks a language that was never chosen, so the device setting is used instead.
            if (mGameSave.lang == Language.nil)
            {
                lang = GetSystemLanguage();
            }
            else
            {
                lang = mGameSave.lang;
            }
        }

        if (IsLanguageValid(lang) == false)
        {
            lang = Language.en;
        }

        return lang;
    }

    /// <summary>
    /// nil is rejected so that "not chosen" cannot be stored on purpose. No range check is done
    /// here, so a stored value may still be turned into en by GetLanguage.
    /// </summary>
    public static void SaveLanguage(Language lang)
    {
        if (lang == Language.nil)
        {
            Debugger.LogError("存储的语言类型为：" + lang);
            return;
        }

        if (mGameSave == null)
        {
            Debugger.LogError("游戏存储未初始化");
            return;
        }

        // Writes only on a real change, so repeated calls with the same language do not touch
        // disk.
        if (lang != mGameSave.lang)
        {
            mGameSave.lang = lang;
            SaveGameSave();
        }
    }

    /// <summary>
    /// Returns ServerId.nil when the game save has not been loaded.
    /// </summary>
    public static ServerId GetServerId()
    {
        if (mGameSave == null)
        {
            Debugger.LogError("游戏存储未初始化");
            return ServerId.nil;
        }

        return mGameSave.serverId;
    }

    public static void SaveServerId(ServerId serverId)
    {
        if (mGameSave == null)
        {
            Debugger.LogError("游戏存储未初始化");
            return;
        }

        // Compares with Equals, and writes only when the server differs from the stored one.
        if (serverId.Equals(mGameSave.serverId) == false)
        {
            mGameSave.serverId = serverId;
            SaveGameSave();
        }
    }

    /// <summary>
    /// Returns null both when the game save is not loaded and when no remote config setting has
    /// ever been saved.
    /// </summary>
    public static GameSave.RemoteConfigUrlSetting GetRemoteConfigUrlSetting()
    {
        if (mGameSave == null)
        {
            Debugger.LogError("游戏存储未初始化");
            return null;
        }

        return mGameSave.remoteCfgUrlSetting;
    }

    /// <summary>
    /// Unlike the other setters, this one writes on every call without comparing against the stored
    /// values.
    /// </summary>
    public static void SaveRemoteConfigUrlSetting(String appVersion,
        Dictionary<String, String> channelName2RemoteConfigUrl)
    {
        if (mGameSave == null)
        {
            Debugger.LogError("游戏存储未初始化");
            return;
        }

        // Takes a copy of the map, so later changes the caller makes to its dictionary do not
        // reach the cache. A null map is stored as null.
        var tmpChannelName2RemoteConfigUrl = channelName2RemoteConfigUrl == null
            ? default(Dictionary<String, String>)
            : new Dictionary<string, string>(channelName2RemoteConfigUrl);

        // The setting object is created on the first save.
        if (mGameSave.remoteCfgUrlSetting == null)
        {
            mGameSave.remoteCfgUrlSetting = new GameSave.RemoteConfigUrlSetting();
        }

        mGameSave.remoteCfgUrlSetting.AppVersion = appVersion;
        mGameSave.remoteCfgUrlSetting.ChannelName2RemoteConfigUrl = tmpChannelName2RemoteConfigUrl;

        SaveGameSave();
    }

    /// <summary>
    /// Never returns null. When nothing is stored, it returns a new empty object, and changes made
    /// to that object are not kept. When a setting exists, the cached instance itself is returned.
    /// </summary>
    public static GameSave.AccountSetting GetAccountSetting()
    {
        if (mGameSave == null)
        {
            Debugger.LogError("游戏存储未初始化");
            return new GameSave.AccountSetting();
        }

        if (mGameSave.accountSetting == null)
        {
            return new GameSave.AccountSetting();
        }

        return mGameSave.accountSetting;
    }

    /// <summary>
    /// Creates the account setting on the first call. After that, it writes only if at least one of
    /// the four values differs from the stored ones.
    /// </summary>
    public static void SaveAccountSetting(LoginType loginType, String account, String password, String accessToken)
    {
        if (mGameSave == null)
        {
            Debugger.LogError("游戏存储未初始化");
            return;
        }

        if (mGameSave.accountSetting == null)
        {
            mGameSave.accountSetting = new GameSave.AccountSetting()
            {
                LoginType = loginType,
                Account = account,
                Password = password,
                AccessToken = accessToken
            };
            SaveGameSave();
        }
        else
        {
            // The static String.Equals does an ordinal comparison and treats two nulls as equal,
            // so null fields do not throw and do not count as a change.
            if (loginType.Equals(mGameSave.accountSetting.LoginType) == false
                || String.Equals(account, mGameSave.accountSetting.Account) == false
                || String.Equals(password, mGameSave.accountSetting.Password) == false
                || String.Equals(accessToken, mGameSave.accountSetting.AccessToken) == false
            )
            {
                mGameSave.accountSetting.LoginType = loginType;
                mGameSave.accountSetting.Account = account;
                mGameSave.accountSetting.Password = password;
                mGameSave.accountSetting.AccessToken = accessToken;
                SaveGameSave();
            }
        }
    }

    /// <summary>
    /// Never returns null. Both volumes default to 1 when the game save is not loaded or no sound
    /// setting has been stored.
    /// </summary>
    public static GameSave.SeSetting GetSeSetting()
    {
        if (mGameSave == null)
        {
            Debugger.LogError("游戏存储未初始化");
            return new GameSave.SeSetting()
            {
                EffectVolume = 1f,
                BgmVolume = 1f
            };
        }

        if (mGameSave.seSetting == null)
        {
            return new GameSave.SeSetting()
            {
                EffectVolume = 1f,
                BgmVolume = 1f
            };
        }

        return mGameSave.seSetting;
    }

    /// <summary>
    /// Volumes are expected to lie in the range 0 to 1. Out-of-range values are replaced with 1
    /// rather than clamped, so 1.2 becomes 1 and -0.1 also becomes 1.
    /// </summary>
    public static void SaveSeSetting(Single effectVolume, Single bgmVolume)
    {
        if (mGameSave == null)
        {
            Debugger.LogError("游戏存储未初始化");
            return;
        }

        if (effectVolume < 0f || effectVolume > 1f)
        {
            effectVolume = 1f;
        }

        if (bgmVolume < 0f || bgmVolume > 1f)
        {
            bgmVolume = 1f;
        }

        if (mGameSave.seSetting == null)
        {
            mGameSave.seSetting = new GameSave.SeSetting()
            {
                EffectVolume = effectVolume,
                BgmVolume = bgmVolume
            };
            SaveGameSave();
        }
        else
        {
            // Single.Equals is an exact comparison, so even a tiny slider difference triggers a
            // write.
            if (effectVolume.Equals(mGameSave.seSetting.EffectVolume) == false
                || bgmVolume.Equals(mGameSave.seSetting.BgmVolume) == false
            )
            {
                mGameSave.seSetting.EffectVolume = effectVolume;
                mGameSave.seSetting.BgmVolume = bgmVolume;
                SaveGameSave();
            }
        }
    }

    /// <summary>
    /// 获取特殊召唤的刷新utc
    /// </summary>
    public static Int64 GetExclusiveSummonRefreshedUtc()
    {
        // Unlike the other user getters, this returns 0 silently when the user save is not loaded.
        if (mUserSave == null)
        {
            return 0;
        }

        return mUserSave.ExclusiveSummonRefreshedUtc;
    }

    /// <summary>
    /// 保存特殊召唤的刷新utc
    /// </summary>
    public static void SaveExclusiveSummonRefreshedUtc(Int64 utc)
    {
        if (mUserSave == null)
        {
            Debugger.LogError("用户存储未初始化");
            return;
        }

        // The timestamp is written only when it differs from the stored value.
        if (utc != mUserSave.ExclusiveSummonRefreshedUtc)
        {
            mUserSave.ExclusiveSummonRefreshedUtc = utc;
            SaveUserSave();
        }
    }

    /// <summary>
    /// 获取卡片排列方式
    /// </summary>
    public static CardView GetCardView()
    {
        // Falls back to tile when no user save is loaded or no layout has been chosen.
        if (mUserSave == null || mUserSave.CardView == CardView.nil)
        {
            return CardView.tile;
        }

        return mUserSave.CardView;
    }

    /// <summary>
    /// 保存卡片排列方式
    /// </summary>
    public static void SaveCardView(CardView view)
    {
        // nil is ignored before the load check, so it is never stored and does not log an error.
        if (view == CardView.nil)
        {
            return;
        }

        if (mUserSave == null)
        {
            Debugger.LogError("用户存储未初始化");
            return;
        }

        if (view != mUserSave.CardView)
        {
            mUserSave.CardView = view;
            SaveUserSave();
        }
    }

    /// <summary>
    /// 获取关卡的难度
    /// </summary>
    public static DIFFICULTY GetChapterDifficulty(Int32 chapterId)
    {
        // Returns LEVEL_NORMAL in three cases: no user save, no map, or no entry for the chapter.
        // As a result, chapters that were never saved read as normal.
        if (mUserSave == null)
        {
            Debugger.LogError("用户存储未初始化");
            return DIFFICULTY.LEVEL_NORMAL;
        }

        if (mUserSave.ChapterId2Difficulty == null)
        {
            return DIFFICULTY.LEVEL_NORMAL;
        }

        DIFFICULTY difficulty;
        if (mUserSave.ChapterId2Difficulty.TryGetValue(chapterId, out difficulty))
        {
            return difficulty;
        }

        return DIFFICULTY.LEVEL_NORMAL;
    }

    /// <summary>
    /// 保存关卡的难度
    /// </summary>
    public static void SaveChapterDifficulty(Int32 chapterId, DIFFICULTY difficulty)
    {
        // Chapter ids of zero or less are ignored.
        if (chapterId <= 0)
        {
            return;
        }

        // Only values strictly between LEVEL_NORMAL and LEVEL_MAX are stored. Saving LEVEL_NORMAL
        // returns here and leaves any existing entry for the chapter unchanged.
        if (difficulty <= DIFFICULTY.LEVEL_NORMAL || difficulty >= DIFFICULTY.LEVEL_MAX)
        {
            return;
        }

        if (mUserSave == null)
        {
            Debugger.LogError("用户存储未初始化");
            return;
        }

        // The map is created on the first stored difficulty and written right away.
        if (mUserSave.ChapterId2Difficulty == null)
        {
            mUserSave.ChapterId2Difficulty = new Dictionary<Int32, DIFFICULTY>();
            mUserSave.ChapterId2Difficulty.Add(chapterId, difficulty);
            SaveUserSave();
            return;
        }

        DIFFICULTY existDifficulty;
        if (mUserSave.ChapterId2Difficulty.TryGetValue(chapterId, out existDifficulty) == false)
        {
            mUserSave.ChapterId2Difficulty.Add(chapterId, difficulty);
            SaveUserSave();
            return;
        }

        // An existing entry is overwritten only when the new difficulty differs.
        if (difficulty != existDifficulty)
        {
            mUserSave.ChapterId2Difficulty[chapterId] = difficulty;
            SaveUserSave();
        }
    }

    /// <summary>
    /// 获取关卡的队伍
    /// </summary>
    public static List<Int32> GetChapterFormation()
    {
        // Returns the stored list instance itself, or null if no team has been saved. Changes a
        // caller makes to it therefore alter the cache without being written.
        if (mUserSave == null)
        {
            Debugger.LogError("用户存储未初始化");
            return null;
        }

        return mUserSave.ChapterFormationList;
    }

    /// <summary>
    /// 保存关卡的队伍
    /// </summary>
    public static void SaveChapterFormation(List<Int32> formation)
    {
        // formation must not be null. An empty list returns here, which leaves the saved team as
        // it was.
        if (formation.Count == 0)
        {
            return;
        }

        if (mUserSave == null)
        {
            Debugger.LogError("用户存储未初始化");
            return;
        }

        // On the first save, the caller's list instance itself becomes the stored list.
        if (mUserSave.ChapterFormationList == null)
        {
            mUserSave.ChapterFormationList = formation;
            SaveUserSave();
            return;
        }

        // The comparison depends on order. For example, [3,5] against a stored [5,3] counts as a
        // change, while an identical sequence does not trigger a write.
        Boolean changed = false;
        if (formation.Count != mUserSave.ChapterFormationList.Count)
        {
            changed = true;
        }
        else
        {
            for (var i = 0; i < formation.Count; i++)
            {
                if (formation[i] != mUserSave.ChapterFormationList[i])
                {
                    changed = true;
                    break;
                }
            }
        }

        if (changed)
        {
            // The new members are copied into the existing list instead of swapping the reference.
            // A list returned earlier by GetChapterFormation therefore shows the new team.
            mUserSave.ChapterFormationList.Clear();
            mUserSave.ChapterFormationList.AddRange(formation);
            SaveUserSave();
        }
    }

    /// <summary>
    /// 获取竞技场的队伍
    /// </summary>
    public static List<Int32> GetArenaFormation()
    {
        // Returns the stored arena list instance, or null when nothing is loaded or saved.
        if (mUserSave == null)
        {
            Debugger.LogError("用户存储未初始化");
            return null;
        }

        return mUserSave.ArenaFormationList;
    }

    /// <summary>
    /// 保存竞技场的队伍
    /// </summary>
    public static void SaveArenaFormation(List<Int32> formation)
    {
        // Follows the same rules as SaveChapterFormation: an empty list is ignored, the first save
        // stores the caller's list, and later saves compare in order and copy in place.
        if (formation.Count == 0)
        {
            return;
        }

        if (mUserSave == null)
        {
            Debugger.LogError("用户存储未初始化");
            return;
        }

        if (mUserSave.ArenaFormationList == null)
        {
            mUserSave.ArenaFormationList = formation;
            SaveUserSave();
            return;
        }

        Boolean changed = false;
        if (formation.Count != mUserSave.ArenaFormationList.Count)
        {
            changed = true;
        }
        else
        {
            for (var i = 0; i < formation.Count; i++)
            {
                if (formation[i] != mUserSave.ArenaFormationList[i])
                {
                    changed = true;
                    break;
                }
            }
        }

        if (changed)
        {
            mUserSave.ArenaFormationList.Clear();
            mUserSave.ArenaFormationList.AddRange(formation);
            SaveUserSave();
        }
    }

    /// <summary>
    /// 获取爬塔的难度
    /// </summary>
    public static TOWER_DIFFICULTY GetTowerDifficulty()
    {
        // Returns the stored value with no range check. Only an unloaded user save forces
        // TD_NORMAL.
        if (mUserSave == null)
        {
            Debugger.LogError("用户存储未初始化");
            return TOWER_DIFFICULTY.TD_NORMAL;
        }

        return mUserSave.TowerDifficulty;
    }

    /// <summary>
    /// 保存爬塔的难度
    /// </summary>
    public static void SaveTowerDifficulty(TOWER_DIFFICULTY difficulty)
    {
        // TD_NORMAL and values at or above TD_MAX are ignored, so only higher difficulties within
        // range are ever written.
        if (difficulty <= TOWER_DIFFICULTY.TD_NORMAL || difficulty >= TOWER_DIFFICULTY.TD_MAX)
        {
            return;
        }

        if (mUserSave == null)
        {
            Debugger.LogError("用户存储未初始化");
            return;
        }

        if (difficulty != mUserSave.TowerDifficulty)
        {
            mUserSave.TowerDifficulty = difficulty;
            SaveUserSave();
        }
    }

    /// <summary>
    /// 获取爬塔的队伍
    /// </summary>
    public static List<Int32> GetTowerFormation()
    {
        // Returns the stored tower list instance, or null.
        if (mUserSave == null)
        {
            Debugger.LogError("用户存储未初始化");
            return null;
        }

        return mUserSave.TowerFormationList;
    }

    /// <summary>
    /// 保存爬塔的队伍
    /// </summary>
    public static void SaveTowerFormation(List<Int32> formation)
    {
        // Follows the same empty-list, first-save and in-place copy rules as the chapter team.
        if (formation.Count == 0)
        {
            return;
        }

        if (mUserSave == null)
        {
            Debugger.LogError("用户存储未初始化");
            return;
        }

        if (mUserSave.TowerFormationList == null)
        {
            mUserSave.TowerFormationList = formation;
            SaveUserSave();
            return;
        }

        Boolean changed = false;
        if (formation.Count != mUserSave.TowerFormationList.Count)
        {
            changed = true;
        }
        else
        {
            for (var i = 0; i < formation.Count; i++)
            {
                if (formation[i] != mUserSave.TowerFormationList[i])
                {
                    changed = true;
                    break;
                }
            }
        }

        if (changed)
        {
            mUserSave.TowerFormationList.Clear();
            mUserSave.TowerFormationList.AddRange(formation);
            SaveUserSave();
        }
    }

    /// <summary>
    /// 获取试炼守护的队伍
    /// </summary>
    public static List<Int32> GetDungeonFormation(DUNGEON_TYPE type)
    {
        // Returns null when the user save is not loaded, no map exists, or there is no entry for
        // this type.
        if (mUserSave == null)
        {
            Debugger.LogError("用户存储未初始化");
            return null;
        }

        if (mUserSave.DungeonType2FormationList == null)
        {
            return null;
        }

        List<Int32> formation;
        // On a miss, TryGetValue leaves formation at null, and that null is what gets returned.
        mUserSave.DungeonType2FormationList.TryGetValue(type, out formation);
        return formation;
    }

    /// <summary>
    /// 保存试炼守护的队伍
    /// </summary>
    public static void SaveDungeonFormation(DUNGEON_TYPE type, List<Int32> formation)
    {
        // D_NONE is never used as a key.
        if (type == DUNGEON_TYPE.D_NONE)
        {
            return;
        }

        // An empty list is ignored, so a stored team for this type cannot be emptied through this
        // call.
        if (formation.Count == 0)
        {
            return;
        }

        if (mUserSave == null)
        {
            Debugger.LogError("用户存储未初始化");
            return;
        }

        // The first stored entry creates the map and keeps the caller's list as the value.
        if (mUserSave.DungeonType2FormationList == null)
        {
            mUserSave.DungeonType2FormationList = new Dictionary<DUNGEON_TYPE, List<Int32>>();
            mUserSave.DungeonType2FormationList.Add(type, formation);
            SaveUserSave();
            return;
        }

        List<Int32> existFormation;
        if (mUserSave.DungeonType2FormationList.TryGetValue(type, out existFormation) == false)
        {
            mUserSave.DungeonType2FormationList.Add(type, formation);
            SaveUserSave();
            return;
        }

        // Compares in order, element by element, against the list already kept for this type.
        Boolean changed = false;
        if (formation.Count != existFormation.Count)
        {
            changed = true;
        }
        else
        {
            for (var i = 0; i < formation.Count; i++)
            {
                if (formation[i] != existFormation[i])
                {
                    changed = true;
                    break;
                }
            }
        }

        if (changed)
        {
            // existFormation is the same object held in the map, so Clear and AddRange update the
            // entry without reassigning it.
            existFormation.Clear();
            existFormation.AddRange(formation);
            SaveUserSave();
        }
    }

    /// <summary>
    /// 获取秘境的队伍
    /// </summary>
    public static List<Int32> GetSecretFormation(SECRET_TYPE type)
    {
        // Returns null when the user save is not loaded, no map exists, or there is no entry for
        // this type.
        if (mUserSave == null)
        {
            Debugger.LogError("用户存储未初始化");
            return null;
        }

        if (mUserSave.SecretType2FormationList == null)
        {
            return null;
        }

        List<Int32> formation;
        mUserSave.SecretType2FormationList.TryGetValue(type, out formation);
        return formation;
    }

    /// <summary>
    /// 保存秘境的队伍
    /// </summary>
    public static void SaveSecretFormation(SECRET_TYPE type, List<Int32> formation)
    {
        // ST_NONE is never used as a key.
        if (type == SECRET_TYPE.ST_NONE)
        {
            return;
        }

        if (formation.Count == 0)
        {
            return;
        }

        if (mUserSave == null)
        {
            Debugger.LogError("用户存储未初始化");
            return;
        }

        // Same flow as SaveDungeonFormation: create the map on first use, add a missing entry,
        // otherwise copy in place when the order-sensitive comparison finds a change.
        if (mUserSave.SecretType2FormationList == null)
        {
            mUserSave.SecretType2FormationList = new Dictionary<SECRET_TYPE, List<Int32>>();
            mUserSave.SecretType2FormationList.Add(type, formation);
            SaveUserSave();
            return;
        }

        List<Int32> existFormation;
        if (mUserSave.SecretType2FormationList.TryGetValue(type, out existFormation) == false)
        {
            mUserSave.SecretType2FormationList.Add(type, formation);
            SaveUserSave();
            return;
        }

        Boolean changed = false;
        if (formation.Count != existFormation.Count)
        {
            changed = true;
        }
        else
        {
            for (var i = 0; i < formation.Count; i++)
            {
                if (formation[i] != existFormation[i])
                {
                    changed = true;
                    break;
                }
            }
        }

        if (changed)
        {
            existFormation.Clear();
            existFormation.AddRange(formation);
            SaveUserSave();
        }
    }

    /// <summary>
    /// Returns the stored first-round list instance, or null.
    /// </summary>
    public static List<Int32> GetGuildBattleRound1Formation()
    {
        if (mUserSave == null)
        {
            Debugger.LogError("用户存储未初始化");
            return null;
        }

        return mUserSave.GuildBattleRound1FormationList;
    }

    /// <summary>
    /// 保存工会战第一轮的队伍
    /// </summary>
    public static void SaveGuildBattleRound1Formation(List<Int32> formation)
    {
        // Follows the same empty-list, first-save and in-place copy rules as the chapter team.
        if (formation.Count == 0)
        {
            return;
        }

        if (mUserSave == null)
        {
            Debugger.LogError("用户存储未初始化");
            return;
        }

        if (mUserSave.GuildBattleRound1FormationList == null)
        {
            mUserSave.GuildBattleRound1FormationList = formation;
            SaveUserSave();
            return;
        }

        Boolean changed = false;
        if (formation.Count != mUserSave.GuildBattleRound1FormationList.Count)
        {
            changed = true;
        }
        else
        {
            for (var i = 0; i < formation.Count; i++)
            {
                if (formation[i] != mUserSave.GuildBattleRound1FormationList[i])
                {
                    changed = true;
                    break;
                }
            }
        }

        if (changed)
        {
            mUserSave.GuildBattleRound1FormationList.Clear();
            mUserSave.GuildBattleRound1FormationList.AddRange(formation);
            SaveUserSave();
        }
    }

    /// <summary>
    /// 获取工会战第二轮的队伍
    /// </summary>
    public static List<Int32> GetGuildBattleRound2Formation()
    {
        // Returns the stored second-round list instance, or null.
        if (mUserSave == null)
        {
            Debugger.LogError("用户存储未初始化");
            return null;
        }

        return mUserSave.GuildBattleRound2FormationList;
    }

    /// <summary>
    /// 保存工会战第二轮的队伍
    /// </summary>
    public static void SaveGuildBattleRound2Formation(List<Int32> formation)
    {
        // Follows the same empty-list, first-save and in-place copy rules as the chapter team.
        if (formation.Count == 0)
        {
            return;
        }

        if (mUserSave == null)
        {
            Debugger.LogError("用户存储未初始化");
            return;
        }

        if (mUserSave.GuildBattleRound2FormationList == null)
        {
            mUserSave.GuildBattleRound2FormationList = formation;
            SaveUserSave();
            return;
        }

        Boolean changed = false;
        if (formation.Count != mUserSave.GuildBattleRound2FormationList.Count)
        {
            changed = true;
        }
        else
        {
            for (var i = 0; i < formation.Count; i++)
            {
                if (formation[i] != mUserSave.GuildBattleRound2FormationList[i])
                {
                    changed = true;
                    break;
                }
            }
        }

        if (changed)
        {
            mUserSave.GuildBattleRound2FormationList.Clear();
            mUserSave.GuildBattleRound2FormationList.AddRange(formation);
            SaveUserSave();
        }
    }

    /// <summary>
    /// 获取战斗加速倍数
    /// </summary>
    public static Int32 GetBattleSpeedMultiplier()
    {
        // Returns 1 when the user save is not loaded.
        if (mUserSave == null)
        {
            Debugger.LogError("用户存储未初始化");
            return 1;
        }

        // Only multipliers from 1 to 3 are honored. A stored 0, for example from a fresh UserSave,
        // reads as 1.
        if (mUserSave.BattleSpeedMultiplier >= 1 && mUserSave.BattleSpeedMultiplier <= 3)
        {
            return mUserSave.BattleSpeedMultiplier;
        }

        return 1;
    }

    /// <summary>
    /// 保存战斗加速倍数
    /// </summary>
    public static void SaveBattleSpeedMultiplier(Int32 multiplier)
    {
        // Multipliers outside 1 to 3 are ignored without logging.
        if (multiplier < 1 || multiplier > 3)
        {
            return;
        }

        if (mUserSave == null)
        {
            Debugger.LogError("用户存储未初始化");
            return;
        }

        if (multiplier != mUserSave.BattleSpeedMultiplier)
        {
            mUserSave.BattleSpeedMultiplier = multiplier;
            SaveUserSave();
        }
    }

    /// <summary>
    /// 获取战斗自动施放技能
    /// </summary>
    public static Boolean GetBattleAutoFight()
    {
        // Returns false when the user save is not loaded.
        if (mUserSave == null)
        {
            Debugger.LogError("用户存储未初始化");
            return false;
        }

        return mUserSave.BattleAutoFight;
    }

    /// <summary>
    /// 保存战斗自动施放技能
    /// </summary>
    public static void SaveBattleAutoFight(Boolean auto)
    {
        if (mUserSave == null)
        {
            Debugger.LogError("用户存储未初始化");
            return;
        }

        // The flag is written only when it flips.
        if (auto != mUserSave.BattleAutoFight)
        {
            mUserSave.BattleAutoFight = auto;
            SaveUserSave();
        }
    }

    /// <summary>
    /// 获取试炼守护的首领
    /// </summary>
    public static UserSave.DungeonBossSetting GetDungeonBossSetting(DUNGEON_TYPE type)
    {
        // Returns the cached instance for the type, or null when the user save is not loaded, no
        // map exists, or no entry is found.
        if (mUserSave == null)
        {
            Debugger.LogError("用户存储未初始化");
            return null;
        }

        if (mUserSave.DungeonType2BossSetting == null)
        {
            return null;
        }

        UserSave.DungeonBossSetting bossSetting;
        mUserSave.DungeonType2BossSetting.TryGetValue(type, out bossSetting);
        return bossSetting;
    }

    /// <summary>
    /// 保存试炼守护的首领
    /// </summary>
    public static void SaveDungeonBossSetting(DUNGEON_TYPE type, UserSave.DungeonBossSetting bossSetting)
    {
        // D_NONE is never used as a key.
        if (type == DUNGEON_TYPE.D_NONE)
        {
            return;
        }

        // Each of the three indexes must lie in the range 0 to 3.
        if (bossSetting.BossSn < 0 || bossSetting.BossSn > 3
            || bossSetting.UpperCrystalSn < 0 || bossSetting.UpperCrystalSn > 3
            || bossSetting.LowerCrystalSn < 0 || bossSetting.LowerCrystalSn > 3)
        {
            return;
        }

        // These three checks mean that nonzero indexes must all be distinct, while zero may
        // repeat. For example, (1,0,0) and (0,0,0) are accepted, but (2,2,0) and (1,3,3) are
        // rejected.
        if (bossSetting.BossSn != 0)
        {
            if (bossSetting.BossSn == bossSetting.UpperCrystalSn || bossSetting.BossSn == bossSetting.LowerCrystalSn)
            {
                return;
            }
        }

        if (bossSetting.UpperCrystalSn != 0)
        {
            if (bossSetting.UpperCrystalSn == bossSetting.BossSn ||
                bossSetting.UpperCrystalSn == bossSetting.LowerCrystalSn)
            {
                return;
            }
        }

        if (bossSetting.LowerCrystalSn != 0)
        {
            if (bossSetting.LowerCrystalSn == bossSetting.BossSn ||
                bossSetting.LowerCrystalSn == bossSetting.UpperCrystalSn)
            {
                return;
            }
        }

        if (mUserSave == null)
        {
            Debugger.LogError("用户存储未初始化");
            return;
        }

        if (mUserSave.DungeonType2BossSetting == null)
        {
            mUserSave.DungeonType2BossSetting = new Dictionary<DUNGEON_TYPE, UserSave.DungeonBossSetting>();
            // A copy is stored rather than the caller's object, so later changes by the caller do
            // not reach the cache.
            mUserSave.DungeonType2BossSetting.Add(type, new UserSave.DungeonBossSetting()
            {
                BossSn = bossSetting.BossSn,
                UpperCrystalSn = bossSetting.UpperCrystalSn,
                LowerCrystalSn = bossSetting.LowerCrystalSn
            });
            SaveUserSave();
            return;
        }

        UserSave.DungeonBossSetting existBossSetting;
        // A missing entry for this type is added as a fresh copy.
        if (mUserSave.DungeonType2BossSetting.TryGetValue(type, out existBossSetting) == false)
        {
            mUserSave.DungeonType2BossSetting.Add(type, new UserSave.DungeonBossSetting()
            {
                BossSn = bossSetting.BossSn,
                UpperCrystalSn = bossSetting.UpperCrystalSn,
                LowerCrystalSn = bossSetting.LowerCrystalSn
            });
            SaveUserSave();
            return;
        }

        // Writes only when any of the three indexes differs from the stored ones.
        if (bossSetting.BossSn != existBossSetting.BossSn
            || bossSetting.UpperCrystalSn != existBossSetting.UpperCrystalSn
            || bossSetting.LowerCrystalSn != existBossSetting.LowerCrystalSn)
        {
            // The entry is updated in place, so an object returned earlier by
            // GetDungeonBossSetting shows the new values.
            existBossSetting.BossSn = bossSetting.BossSn;
            existBossSetting.UpperCrystalSn = bossSetting.UpperCrystalSn;
            existBossSetting.LowerCrystalSn = bossSetting.LowerCrystalSn;
            SaveUserSave();
        }
    }

    /// <summary>
    /// 获取试炼死亡之塔的首领
    /// </summary>
    public static UserSave.DungeonDeathBossSetting GetDeathBossSetting()
    {
        // Returns the cached instance itself, or null when the user save is not loaded or nothing
        // has been stored.
        if (mUserSave == null)
        {
            Debugger.LogError("用户存储未初始化");
            return null;
        }

        return mUserSave.DeathBossSetting;
    }

    /// <summary>
    /// 保存试炼死亡之塔的首领
    /// </summary>
    public static void SaveDeathBossSetting(UserSave.DungeonDeathBossSetting bossSetting)
    {
        // Both indexes must lie in the range 0 to 2, and a nonzero boss index must differ from the
        // other index. For example, (1,2) and (0,0) are accepted, while (2,2) is rejected.
        if (bossSetting.BossSn < 0 || bossSetting.BossSn > 2
            || bossSetting.SoulRestrictSn < 0 || bossSetting.SoulRestrictSn > 2)
        {
            return;
        }

        if (bossSetting.BossSn != 0 && bossSetting.BossSn == bossSetting.SoulRestrictSn)
        {
            return;
        }

        if (bossSetting.SoulRestrictSn != 0 && bossSetting.SoulRestrictSn == bossSetting.BossSn)
        {
            return;
        }

        if (mUserSave == null)
        {
            Debugger.LogError("用户存储未初始化");
            return;
        }

        if (mUserSave.DeathBossSetting == null)
        {
            // A copy is stored on the first save, so the caller's object is not kept.
            mUserSave.DeathBossSetting = new UserSave.DungeonDeathBossSetting()
            {
                BossSn = bossSetting.BossSn,
                SoulRestrictSn = bossSetting.SoulRestrictSn
            };
            SaveUserSave();
            return;
        }

        // On later saves, the values are copied into the existing object only when something
        // changed.
        if (bossSetting.BossSn != mUserSave.DeathBossSetting.BossSn
            || bossSetting.SoulRestrictSn != mUserSave.DeathBossSetting.SoulRestrictSn)
        {
            mUserSave.DeathBossSetting.BossSn = bossSetting.BossSn;
            mUserSave.DeathBossSetting.SoulRestrictSn = bossSetting.SoulRestrictSn;
            SaveUserSave();
        }
    }
}
