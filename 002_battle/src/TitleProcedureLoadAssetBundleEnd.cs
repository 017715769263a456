/*
 * Loads the game's data tables and shared config, then moves to TitleProcedurePreloadPanelPrefab.
 * If the tables are already initialized, it switches at once. Otherwise it fills
 * PlayerDataMgr.Config from the common_config prefab, clears the cached panel prefabs and unloads
 * the "dbc" bundle. On iPhone it loads all tables synchronously; on other platforms it reads each
 * table's text on the calling thread and hands the parsing to five background workers. OnUpdate
 * waits for both the config and the loaded count before it finalizes DbcManager and switches.
 */
using System.Threading;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using static Data;

public class TitleProcedureLoadAssetBundleEnd : TitleProcedure
{
    /// <summary>
    /// Set once by BuildCommonConfig; while it is false the procedure never advances.
    /// </summary>
    bool                            mCommConfigLoaded;
    /// <summary>
    /// Stays 0 on the synchronous path, so there the count check passes on the first update.
    /// </summary>
    int                             mTotalCount;
    /// <summary>
    /// Written only by worker threads, and only under mLocker.
    /// </summary>
    int                             mLoadedCount;

    System.Diagnostics.Stopwatch    mStopwatch;

    class DbcLoadInfo
    {
        public string DbcName;
        public string DbcText;
    }
    /// <summary>
    /// Work queue shared by the workers; access to it is locked on the list itself.
    /// </summary>
    List<DbcLoadInfo>               mDbcLoadList = new List<DbcLoadInfo>();
    object                          mLocker = new object();

    /// <summary>
    /// Number of worker threads; each one keeps pulling tables until the queue is empty, so it is
    /// not a per-table count.
    /// </summary>
    int                             mMaxLoadThreads = 5;
    

    public TitleProcedureLoadAssetBundleEnd(TitleController controller)
        : base(controller)
    {
    }

    protected override void OnStart()
    {
        mController.TitleUI.PanelBtn.gameObject.SetActive(false);
        // This flag is set only after a full load has finished, so a later visit to this step
        // skips the reload.
        if (DbcManager.IsRunDbcInitialized)
        {
            mController.SwitchProcedure(new TitleProcedurePreloadPanelPrefab(mController));
        }
        else
        {
            mController.TitleUI.UpdateCheckText.gameObject.SetActive(true);

            mController.TitleUI.UpdateCheckText.text = DbcManager.GetUIText(garravex.UITextTitle.text_loading_config);

            mCommConfigLoaded = BuildCommonConfig();

            mStopwatch = System.Diagnostics.Stopwatch.StartNew();
            mStopwatch.Start();
            GameUI.PanelPrefabs.Clear();
            // The "dbc" bundle is unloaded before any table text is read.
            AssetBundleManager.Unload("dbc");

            if(Application.platform == RuntimePlatform.IPhonePlayer)
            {
                // All tables are loaded inside this call, so no workers start and no count is
                // tracked.
                DbcManager.LoadAllFormJson("dbc");
            }
            else
                ThreadLoadDbc();
        }
    }

    protected override void OnEnd()
    {
        
    }

    protected override void OnUpdate()
    {
        CheckDbcLoadComplete();
    }

    private void ThreadLoadDbc()
    {
        BuildDbcLoadList();
        // The total is fixed before any worker starts, so the completion check never compares
        // against a list that workers are already shrinking.
        mTotalCount = mDbcLoadList.Count;
        BuildDbcLoadingThreadList();
    }

    void BuildDbcLoadingThreadList()
    {
        for (int i = 0; i < mMaxLoadThreads; i++)
        {
            var thread = new Thread(LoadDbcThreadUpdate);
            thread.Priority = System.Threading.ThreadPriority.AboveNormal;
            // Background threads do not keep the process alive, and a worker exits on its own once
            // the queue is empty.
            thread.IsBackground = true;
            thread.Start();
        }
    }

    void CheckDbcLoadComplete()
    {
        // Example: with 12 tables the step waits until the workers have raised mLoadedCount to 12.
        // A false result from BuildCommonConfig keeps this check returning every frame.
        if (!mCommConfigLoaded || mLoadedCount < mTotalCount)
        {
            return;
        }

        mStopwatch.Stop();
        Debugger.LogFormat("dbc耗时：{0}s，{1}ms", mStopwatch.Elapsed.TotalSeconds, mStopwatch.Elapsed.TotalMilliseconds);

        // PostInitialize runs only after every table is loaded. Setting the flag afterwards makes
        // later entries to this step skip the load.
        DbcManager.PostInitialize();
        DbcManager.IsRunDbcInitialized = true;

        mController.SwitchProcedure(new TitleProcedurePreloadPanelPrefab(mController));
    }

    /// <summary>
    /// Worker loop: it takes the next table, parses it and counts it. The count goes up only after
    /// parsing returns, so a finished count means parsed tables.
    /// </summary>
    void LoadDbcThreadUpdate()
    {
        while (true)
        {
            DbcLoadInfo info = GetDbcLoadInfo();
            if (info == null)
            {
                break;
            }

            DbcManager.LoadIndividualFromJson("Dbc", info.DbcName, info.DbcText);

            lock (mLocker)
            {
                mLoadedCount++;
            }
        }
    }

    DbcLoadInfo GetDbcLoadInfo()
    {
        lock (mDbcLoadList)
        {
            if (mDbcLoadList.Count > 0)
            {
                DbcLoadInfo info = mDbcLoadList[0];
                // The head is taken and removed under the same lock, so no two workers ever get
                // the same table.
                mDbcLoadList.RemoveAt(0);
                return info;
            }
            return null;
        }
    }

    /// <summary>
    /// Returns false when the prefab or its common_config component is missing.
    /// PlayerDataMgr.Config is then left unchanged and the procedure waits indefinitely.
    /// </summary>
    bool BuildCommonConfig()
    {
        GameObject go = ResourceManager.Load("Prefab/Config", "common_config") as GameObject;
        if (null == go)
        {
            Debugger.LogError("通用配置预制体缺失，预制体：common_config");
            return false;
        }

        common_config config = go.GetComponent<common_config>();
        if (null == config)
        {
            Debugger.LogError("通用配置脚本缺失，预制体：common_config");
            return false;
        }

        // Several battle types share one track: the three arena types use the arena music, and the
        // dungeon and secret types both use the dungeon music.
        Dictionary<commdef.BATTLE_TYPE, BackgroundMusic> battleType2Bgm = new Dictionary<commdef.BATTLE_TYPE, BackgroundMusic>()
        {
            {commdef.BATTLE_TYPE.PVE_CHAPTER, config.bgm_battle_chapter},
            {commdef.BATTLE_TYPE.PVE_ARENA_DUEL, config.bgm_battle_arena},
            {commdef.BATTLE_TYPE.PVE_ARENA_NPC, config.bgm_battle_arena},
            {commdef.BATTLE_TYPE.PVE_ARENA_REVENGE, config.bgm_battle_arena},
            {commdef.BATTLE_TYPE.PVE_DUNGEON, config.bgm_battle_dungeon},
            {commdef.BATTLE_TYPE.PVE_SECRET, config.bgm_battle_dungeon},
            {commdef.BATTLE_TYPE.PVE_TOWER, config.bgm_battle_tower},
            {commdef.BATTLE_TYPE.PVE_GUILD_BATTLE, config.bgm_battle_guild_battle},
            {commdef.BATTLE_TYPE.PVE_WORLD_BOSS, config.bgm_battle_world_boss},
        };

        // Rune qualities from GENERAL to LEGEND map in order to config colors 1 to 5; the outline
        // map below uses the same order.
        Dictionary<commdef.RUNE_QUALITY, Color> rCol = new Dictionary<commdef.RUNE_QUALITY, Color>() //Color
        {
            {commdef.RUNE_QUALITY.GENERAL, config.rune_color_1},
            {commdef.RUNE_QUALITY.MAGIC, config.rune_color_2},
            {commdef.RUNE_QUALITY.RARE, config.rune_color_3},
            {commdef.RUNE_QUALITY.HERO, config.rune_color_4},
            {commdef.RUNE_QUALITY.LEGEND, config.rune_color_5},
        };
        Dictionary<commdef.RUNE_QUALITY, Color> rOutCol = new Dictionary<commdef.RUNE_QUALITY, Color>()//OutlineColor
        {
            {commdef.RUNE_QUALITY.GENERAL, config.rune_outline_1},
            {commdef.RUNE_QUALITY.MAGIC, config.rune_outline_2},
            {commdef.RUNE_QUALITY.RARE, config.rune_outline_3},
            {commdef.RUNE_QUALITY.HERO, config.rune_outline_4},
            {commdef.RUNE_QUALITY.LEGEND, config.rune_outline_5},
        };

        // ToDictionary throws if two secret_card_config entries share a family_id.
        Dictionary<int, Vector3> familyId2SecretCardPoint = config.secret_card_config.ToDictionary(v => v.family_id, v => v.point);

        // The existing Config object is reused, so a second call overwrites its fields in place.
        if (PlayerDataMgr.Config == null)
        {
            PlayerDataMgr.Config = new CommonConfig();
        }

        //수치연출
        PlayerDataMgr.Config.CardExpBarIncreaseFrame = config.card_exp_bar_increase_frame;

        //BGM
        PlayerDataMgr.Config.BgmMain = config.bgm_main;

        //SE
        PlayerDataMgr.Config.SeUIButton01 = config.se_ui_button_01;
        PlayerDataMgr.Config.SeUIButton02 = config.se_ui_button_02;
        PlayerDataMgr.Config.SeUIButton03 = config.se_ui_button_03;
        PlayerDataMgr.Config.SeUIButton04 = config.se_ui_button_04;

        PlayerDataMgr.Config.SeUILevelUp = config.se_ui_level_up;
        PlayerDataMgr.Config.SeUIQuestComplete = config.se_ui_quest_complete;
        PlayerDataMgr.Config.SeUIEventCreate = config.se_ui_event_create;

        PlayerDataMgr.Config.SeComGetItem = config.se_com_get_item;
        PlayerDataMgr.Config.SeComDailyClear = config.se_com_daily_clear;
        PlayerDataMgr.Config.SeComRuneSuit = config.se_com_rune_suit;
        PlayerDataMgr.Config.SeComSell = config.se_com_sell;

        PlayerDataMgr.Config.SeResultCheck = config.se_result_check;


        PlayerDataMgr.Config.BattleType2Bgm = battleType2Bgm;
        PlayerDataMgr.Config.Quality2RuneColor = rCol;
        PlayerDataMgr.Config.Quality2RuneOutline = rOutCol;

        PlayerDataMgr.Config.FamilyId2SecretCardPoint = familyId2SecretCardPoint;

        return true;
    }

    /// <summary>
    /// Returns null when the table asset is missing, and that null is queued as the table's text.
    /// </summary>
    string GetDbcText(string dbcName)
    {
        TextAsset ta = ResourceManager.Load("Dbc", dbcName) as TextAsset;
        return null == ta ? null : ta.text;
    }

    byte[] GetDbcBytes(string dbcName)
    {
        TextAsset ta = ResourceManager.Load("Dbc", dbcName) as TextAsset;
        return null == ta ? null : ta.bytes;
    }

    void BuildDbcLoadList()
    {
        // Only the keys are used; each key names a table whose text is read right away on this
        // thread.
        Dictionary<string, string> fileName2Package = DbcManager.GetDbcName2FieldName("Dbc");

        foreach (var kvp in fileName2Package)
        {
            mDbcLoadList.Add(new DbcLoadInfo()
            {
                DbcName = kvp.Key,
                DbcText = GetDbcText(kvp.Key),
            });
        }
    }
}
