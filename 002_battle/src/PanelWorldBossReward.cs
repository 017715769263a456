/*
 * Shows the world boss reward a single time. OnPreStart turns the player's pending world boss
 * level into a badge type and grade, and shows that level's diamond reward from the config table.
 * OnStart then sets the pending level back to WBL_NONE. This reset must come after OnPreStart,
 * which reads the level.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// 世界BOSS奖励弹出框
/// </summary>
public class PanelWorldBossReward : PanelPopupLarge
{
    // 标题
    public Text PanelName;

    // 世界BOSS等级奖励
    public WorldBossLevelSlot RewardLevelSlot;
    public Digital RewardCount;

    // 按钮
    public Button OkBtn;
    public Text OkBtnName;

    // 面板预加载
    protected override void OnPreStart()
    {
        PanelName.text = DbcManager.GetGlobalText(mDbcPanel.name_lang_id);

        OkBtnName.text = DbcManager.GetUIText(garravex.UITextTitle.btn_ok);

        // 刷新世界BOSS的等级奖励
        commdef.WORLD_BOSS_LEVEL level = Data.PlayerDataMgr.User.WorldBossRewardLevel;
        int grade = 0;
        garravex.WorldBossLevelType type = common.Logic.GetWorldBossLevelType(level, out grade);
        RewardLevelSlot.Refresh(type, grade);
        garravex.WorldBossLevel arenaLevel = DbcManager.GetWorldBossLevel(level);
        // The diamond count is drawn with digit sprites.
        RewardCount.Refresh("Prefab/Icon/Common", "card_level_digital", arenaLevel.diamond_reward);
    }

    // 面板开始时
    protected override void OnStart()
    {
        OkBtn.onClick.AddListener(OnOkClick);

        Data.PlayerDataMgr.User.WorldBossRewardLevel = commdef.WORLD_BOSS_LEVEL.WBL_NONE;
    }

    // 点击确定按钮时
    private void OnOkClick()
    {
        GameUI.Close(DbcPanel.id);
    }
}
