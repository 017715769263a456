/*
 * Shows the weekly arena reward a single time. OnPreStart turns the player's pending weekly arena
 * level into a level type and grade for the badge, and reads that level's diamond reward from the
 * config table. OnStart then sets the pending level back to AL_NONE. OnPreStart must run first,
 * because it reads the value that OnStart resets.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// 每周竞技场奖励弹出框
/// </summary>
public class PanelWeeklyArenaReward : PanelPopupLarge
{
    // 标题
    public Text PanelName;

    // 竞技等级奖励
    public ArenaLevelSlot RewardLevelSlot;
    public Digital RewardCount;

    // 确定按钮
    public Button OkBtn;
    public Text OkBtnName;

    // 面板预加载
    protected override void OnPreStart()
    {
        PanelName.text = DbcManager.GetGlobalText(mDbcPanel.name_lang_id);

        OkBtnName.text = DbcManager.GetUIText(garravex.UITextTitle.btn_ok);

        // 刷新每周竞技场的竞技等级奖励
        commdef.ARENA_LEVEL level = Data.PlayerDataMgr.User.WeeklyArenaRewardLevel;
        int grade = 0;
        garravex.ArenaLevelType type = common.Logic.GetArenaLevelType(level, out grade);
        RewardLevelSlot.Refresh(type, grade);
        garravex.ArenaLevel arenaLevel = DbcManager.GetArenaLevel(level);
        // The diamond count is drawn with digit sprites.
        RewardCount.Refresh("Prefab/Icon/Common", "card_level_digital", arenaLevel.diamond_reward);
    }

    // 面板开始时
    protected override void OnStart()
    {
        OkBtn.onClick.AddListener(OnOkClick);

        Data.PlayerDataMgr.User.WeeklyArenaRewardLevel = commdef.ARENA_LEVEL.AL_NONE;
    }

    // 点击确定按钮时
    private void OnOkClick()
    {
        GameUI.Close(DbcPanel.id);
    }
}
