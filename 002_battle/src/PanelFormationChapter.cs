/*
 * Formation screen for a chapter battle. It builds ally, waiting and aid slots from the saved
 * chapter formation, then, given the battle id, shows the battle name, difficulty, monster slots
 * and total energy cost. Fighting checks energy and, for chapters that drop runes, bag capacity,
 * switching to the bag-full popup when the bag is full; otherwise it sends the start request and
 * saves the formation. OnBattleStartChapter handles the server reply: on success it records where
 * to return after battle, and otherwise it shows a matching alert.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using common;
using static Data;
using garravex;
using pb;
using pb.battle;

public class PanelFormationChapter : PanelFormation
{
    [Space]
    public Text TotalCostText;

    public Digital TotalCostDigital;

    public Text AidCostInstruction;

    private int mBattleId;

    protected override void OnBegin()
    {
        // Registered first, so the reply to any start request sent while the panel is open reaches
        // OnBattleStartChapter.
        this.RegisterProtocolEvent<pb.battle.S_BATTLE_START_CHAPTER>(pb.OPCODE.BATTLE_S_BATTLE_START_CHAPTER, OnBattleStartChapter);

        TotalCostText.text = DbcManager.GetUIText(UIText.text_total_battle_cost);

        AidCostInstruction.text = string.Format("({0})", DbcManager.GetUIText(UIText.text_battle_aid_cost_instruction));

        // Ally slots come from the saved chapter formation, whichever battle is opened.
        List<int> formation = GamePrefs.GetChapterFormation();

        BuildAllyFormationSlot(commdef.BATTLE_TYPE.PVE_CHAPTER, formation);

        BuildWaitCardSlot();

        BuildAidCardSlot();

        // Hands the battle id passed on open to OnOpen, which fills the battle-specific parts.
        this.InvokeArgs<int>(OnOpen);
    }

    /// <summary>
    /// Any slot change recomputes the cost, so both cost displays stay current.
    /// </summary>
    protected override void OnFormationChanged()
    {
        RefreshTotalEnergyCost();
    }

    private void OnOpen(int battleId)
    {
        mBattleId = battleId;

        int battleIndex = DbcManager.GetChapterBattleIndex(mBattleId);
        int chapterId = DbcManager.GetChapterId(mBattleId);
        garravex.Chapter dbcChapter = DbcManager.GetChapter(chapterId);

        // The chapter's name list is indexed by the battle's position within the chapter.
        PanelName.text = DbcManager.GetGlobalText(dbcChapter.battle_name_lang_id[battleIndex]);

        ChapterBattle dbcChapterBattle = DbcManager.GetChapterBattle(mBattleId);

        DifficultyName.gameObject.SetActive(true);
        DifficultyName.text = GetDifficultyName();

        BuildMonsterSlot(dbcChapterBattle);

        RefreshTotalEnergyCost();
    }

    protected override void OnCloseClick()
    {
        GameUI.Close(DbcPanel.id);

        int chapterId = DbcManager.GetChapterId(mBattleId);

        // Closing returns to the map, focused on this battle's chapter.
        GameUI.Open(garravex.PanelId.map, new object[] { garravex.PanelId.chapter, new PanelMap.ChapterJump() { ChapterId = chapterId } });
    }

    private void OnBattleStartChapter(pb.battle.S_BATTLE_START_CHAPTER msg)
    {
        switch (msg.error_code)
        {
            case S_BATTLE_START_CHAPTER.ERROR_CODE.OK:
                int chapterId = DbcManager.GetChapterId(mBattleId);
                // On success nothing opens here; the cache records the map jump to this chapter
                // for use after the battle.
                Singleton<GameUICache>.Instance.BattleJump = new GameUICache.Node() { PanelId = garravex.PanelId.map, ParamList = new object[] { garravex.PanelId.chapter, new PanelMap.ChapterJump() { ChapterId = chapterId } } };
                break;
            case S_BATTLE_START_CHAPTER.ERROR_CODE.NOT_ENOUGH_ENERGY:
                GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(UIText.alert_energy_not_enough));
                break;
            case S_BATTLE_START_CHAPTER.ERROR_CODE.PROGRESS_LIMIT:
                GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(UIText.alert_please_clear_previous_battle));
                break;
            case S_BATTLE_START_CHAPTER.ERROR_CODE.CARD_NOT_EXISTS:
                GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(UIText.alert_card_not_exsit));
                break;
            case S_BATTLE_START_CHAPTER.ERROR_CODE.AID_NOT_EXISTS:
                GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(UIText.alert_help_card_not_exsit));
                break;
            case S_BATTLE_START_CHAPTER.ERROR_CODE.ONLY_ONE_AID:
                GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(UIText.alert_only_one_guild_member_card_can_be_used));
                break;
            case S_BATTLE_START_CHAPTER.ERROR_CODE.AID_TODAY_USED:
                GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(UIText.alert_card_has_been_used));
                break;
            case S_BATTLE_START_CHAPTER.ERROR_CODE.NO_MY_CARD:
                GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(UIText.alert_please_select_card_to_fight));
                break;
            // Any unlisted code shows a generic alert and logs the raw code.
            default:
                GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(UIText.alert_unknow_error));
                UnityEngine.Debugger.LogError("开始章节战斗失败，错误码：" + msg.error_code);
                break;
        }
    }

    private void RefreshTotalEnergyCost()
    {
        int totalCost = GetTotalEnergyCost();

        TotalCostDigital.Refresh("Prefab/Icon/Common", "card_level_digital", totalCost);

        // The same total feeds both the panel's own digits and the inherited CostDigital.
        CostDigital.Refresh("Prefab/Icon/Common", "card_level_digital", totalCost);
    }

    private void BuildMonsterSlot(ChapterBattle dbcChapterBattle)
    {
        var monsterFormationInfoList = BuildEnemyFormationInfo(dbcChapterBattle.monster_pack_id);
        // If the pack yields no valid monsters, the error is logged and no enemy slots are built.
        if (monsterFormationInfoList.Count == 0)
        {
            UnityEngine.Debugger.LogError("怪物包中所有怪物无效，怪物包Id：" + dbcChapterBattle.monster_pack_id);
            return;
        }

        BuildEnemySlot(dbcChapterBattle.monster_formation_type, monsterFormationInfoList);
    }

    private string GetDifficultyName()
    {
        int chapterId = DbcManager.GetChapterId(mBattleId);
        commdef.DIFFICULTY difficulty = GamePrefs.GetChapterDifficulty(chapterId);

        // Difficulty is read per chapter from local prefs; unknown values fall back to Normal.
        switch (difficulty)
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

    private void RequestBattle()
    {
        C_BATTLE_START_CHAPTER request = new C_BATTLE_START_CHAPTER();

        request.battle_id = mBattleId;

        BuildBattleFormation(request.formation);

        Session.SendMessage(OPCODE.BATTLE_C_BATTLE_START_CHAPTER, request);
    }

    private void SaveFormation()
    {
        List<int> formation = BuildFormationForSave();
        GamePrefs.SaveChapterFormation(formation);
    }

    /// <summary>
    /// Checks run in order: energy first, then rune bag space, and only then the request.
    /// </summary>
    protected override void OnBattle()
    {
        int totalEnergyCost = GetTotalEnergyCost();
        if (PlayerDataMgr.User.BaseAttr.Energy < totalEnergyCost)
        {
            GameUI.Open(garravex.PanelId.energy_deficiency);
            return;
        }

        int chapterId = DbcManager.GetChapterId(mBattleId);
        garravex.Chapter dbcChapter = DbcManager.GetChapter(chapterId);

        if (dbcChapter.loot_rune != commdef.RUNE_TYPE.RUNE_NONE)
        {
            garravex.Config dbcConfig = DbcManager.GetConfig();

            // At or over the capacity limit, the popup takes over with both formation forms and
            // sends the request itself if the player confirms.
            if (Logic.GetBagRuneCount() >= dbcConfig.rune_bag_capacity_limit)
            {
                List<FormationInfo> formationInfo = BuildFormationForEnterBattle();
                List<int> formation = BuildFormationForSave();
                GameUI.Open(garravex.PanelId.chapter_rune_bag_full, new object[] { mBattleId, formationInfo, formation });
                return;
            }
        }

        // The formation is saved only after a request is sent, here or from the popup's OK.
        RequestBattle();

        SaveFormation();
    }
}
