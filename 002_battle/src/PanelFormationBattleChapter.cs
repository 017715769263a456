/*
 * Sets up the formation screen before a chapter battle and sends the start request. OnBegin
 * registers the reply handler and builds the ally slots from the saved chapter formation, plus the
 * waiting and aid card slots. It then hands the battle id to OnOpen, which fills the title,
 * difficulty, enemy slots and energy cost. OnBattle checks energy and, for rune-dropping chapters,
 * the rune bag before it sends the request and saves the formation. OnBattleStartChapter only
 * reports failures to the player.
 */
using System.Collections.Generic;
using garravex;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 战斗编队主界面(章节)
/// </summary>
public class PanelFormationBattleChapter : PanelFormation
{
    [Space]
    public Text TotalCostText;
    public Digital TotalCostDigital;
    public Text AidCostInstruction;

    /// <summary>
    /// 战斗Id
    /// </summary>
    private int mBattleId;


    //=================================================================================================================
    protected override void OnBegin()
    {
        RegisterProtocolEvent<pb.battle.S_BATTLE_START_CHAPTER>(pb.OPCODE.BATTLE_S_BATTLE_START_CHAPTER, OnBattleStartChapter);

        TotalCostText.text = DbcManager.GetUIText(UIText.text_total_battle_cost);
        AidCostInstruction.text = string.Format("({0})", DbcManager.GetUIText(UIText.text_battle_aid_cost_instruction));

        // 我方队列
        List<int> formation = GamePrefs.GetChapterFormation();
        // The saved chapter formation is one list that does not depend on the battle id, so it can
        // be loaded before OnOpen runs.
        BuildAllyFormationSlot(commdef.BATTLE_TYPE.PVE_CHAPTER, formation);

        BuildWaitCardSlot();

        BuildAidCardSlot();

        // OnOpen receives the battle id the panel was opened with; mBattleId must be set there
        // before any cost or start request uses it.
        InvokeArgs<int>(OnOpen);
    }

    protected override void OnFormationChanged()
    {
        // The displayed cost is recomputed every time the formation changes.
        RefreshTotalEnergyCost();
    }

    protected override void OnCloseClick()
    {
        GameUI.Close(DbcPanel.id);

        // Closing this panel also loads the city scene.
        SceneLoader.Load(SceneType.city, SceneType.nil);
    }

    /// <summary>
    /// 打开
    /// </summary>
    /// <param name="battleId"></param>
    private void OnOpen(int battleId)
    {
        mBattleId = battleId;

        // 章节名
        int part = DbcManager.GetChapterBattleIndex(mBattleId);
        int chapterId = DbcManager.GetChapterId(mBattleId);
        Chapter dbcChapter = DbcManager.GetChapter(chapterId);
        // The battle's index within its chapter selects which entry of battle_name_lang_id gives
        // the title.
        PanelName.text = DbcManager.GetGlobalText(dbcChapter.battle_name_lang_id[part]);

        // 难度
        ChapterBattle dbcChapterBattle = DbcManager.GetChapterBattle(mBattleId);
        DifficultyName.gameObject.SetActive(true);
        DifficultyName.text = GetDifficultyName();

        BuildMonsterSlot(dbcChapterBattle);

        RefreshTotalEnergyCost();
    }

    /// <summary>
    /// 开始章节战斗应答
    /// </summary>
    /// <param name="msg"></param>
    private void OnBattleStartChapter(pb.battle.S_BATTLE_START_CHAPTER msg)
    {
        switch (msg.error_code)
        {
            case pb.battle.S_BATTLE_START_CHAPTER.ERROR_CODE.OK:
                // The OK reply takes no action in this panel; only error codes show an alert.
                break;
            case pb.battle.S_BATTLE_START_CHAPTER.ERROR_CODE.NOT_ENOUGH_ENERGY:
                GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_energy_not_enough));
                break;
            case pb.battle.S_BATTLE_START_CHAPTER.ERROR_CODE.PROGRESS_LIMIT:
                GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_please_clear_previous_battle));
                break;
            case pb.battle.S_BATTLE_START_CHAPTER.ERROR_CODE.CARD_NOT_EXISTS:
                GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_card_not_exsit));
                break;
            case pb.battle.S_BATTLE_START_CHAPTER.ERROR_CODE.AID_NOT_EXISTS:
                GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_help_card_not_exsit));
                break;
            case pb.battle.S_BATTLE_START_CHAPTER.ERROR_CODE.ONLY_ONE_AID:
                GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_only_one_guild_member_card_can_be_used));
                break;
            case pb.battle.S_BATTLE_START_CHAPTER.ERROR_CODE.AID_TODAY_USED:
                GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_card_has_been_used));
                break;
            case pb.battle.S_BATTLE_START_CHAPTER.ERROR_CODE.NO_MY_CARD:
                GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_please_select_card_to_fight));
                break;
            default:
                GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_unknow_error));
                Debugger.LogError("开始章节战斗失败，错误码：" + msg.error_code);
                break;
        }
    }

    /// <summary>
    /// 刷新能量消耗
    /// </summary>
    private void RefreshTotalEnergyCost()
    {
        var totalCost = GetTotalEnergyCost();
        TotalCostDigital.Refresh("Prefab/Icon/Common", "card_level_digital", totalCost);
        // The same total is shown in two places: this panel's TotalCostDigital and the inherited
        // CostDigital.
        CostDigital.Refresh("Prefab/Icon/Common", "card_level_digital", totalCost);
    }

    /// <summary>
    /// 构建怪物列表
    /// </summary>
    /// <param name="dbcChapterBattle"></param>
    private void BuildMonsterSlot(ChapterBattle dbcChapterBattle)
    {
        var enemyList = BuildEnemyFormationInfo(dbcChapterBattle.monster_pack_id);
        // When no valid monster is found, the error is logged and no enemy slots are built.
        if (enemyList.Count == 0)
        {
            Debugger.LogError("怪物包中所有怪物无效，怪物包Id：" + dbcChapterBattle.monster_pack_id);
            return;
        }

        BuildEnemySlot(dbcChapterBattle.monster_formation_type, enemyList);
    }

    private string GetDifficultyName()
    {
        int chapterId = DbcManager.GetChapterId(mBattleId);
        // Difficulty is read from local prefs for the chapter, and any unlisted value is shown as
        // "(Normal)".
        switch (GamePrefs.GetChapterDifficulty(chapterId))
        {
            case commdef.DIFFICULTY.LEVEL_NORMAL:
                return "(Normal)";
            case commdef.DIFFICULTY.LEVEL_HARD:
                return "(Hard)";
            case commdef.DIFFICULTY.LEVEL_HELL:
                return "(Hell)";
            default:
                return "(Normal)";
        }
    }

    /// <summary>
    /// 请求战斗
    /// </summary>
    private void RequestBattle()
    {
        pb.battle.C_BATTLE_START_CHAPTER msg = new pb.battle.C_BATTLE_START_CHAPTER();
        msg.battle_id = mBattleId;
        // The base class fills msg.formation from the current slots.
        BuildBattleFormation(msg.formation);
        Session.SendMessage(pb.OPCODE.BATTLE_C_BATTLE_START_CHAPTER, msg);
    }

    /// <summary>
    /// 保存阵型
    /// </summary>
    private void SaveFormation()
    {
        List<int> formation = BuildFormationForSave();
        GamePrefs.SaveChapterFormation(formation);
    }

    protected override void OnBattle()
    {
        int totalEnergyCost = GetTotalEnergyCost();
        // This energy check runs on the client. For example, 8 energy against a cost of 10 opens
        // the energy deficiency panel and sends nothing.
        if (Data.PlayerDataMgr.User.BaseAttr.Energy < totalEnergyCost)
        {
            GameUI.Open(PanelId.energy_deficiency);
            return;
        }

        int chapterId = DbcManager.GetChapterId(mBattleId);
        Chapter dbcChapter = DbcManager.GetChapter(chapterId);
        // RUNE_TYPE.RUNE_NONE means the chapter drops no runes, so the bag check is skipped for it.
        if (dbcChapter.loot_rune != commdef.RUNE_TYPE.RUNE_NONE)
        {
            Config dbcConfig = DbcManager.GetConfig();
            // A full bag means the rune count has reached or passed the limit. The battle id, the
            // entering formation and the save formation are passed to the bag-full panel, and no
            // request is sent from here.
            if (common.Logic.GetBagRuneCount() >= dbcConfig.rune_bag_capacity_limit)
            {
                List<FormationInfo> list = BuildFormationForEnterBattle();
                List<int> formation = BuildFormationForSave();
                GameUI.Open(PanelId.chapter_rune_bag_full, mBattleId, list, formation);
                return;
            }
        }

        // The formation is saved as soon as the request is sent, before any reply arrives, so it
        // is kept even if the server rejects the battle.
        RequestBattle();
        SaveFormation();
    }
}
