/*
 * Shows the weekly guild battle reward a single time. OnPreStart reads the player's pending reward
 * info and turns its level into a badge type and grade. It also shows the summon stone reward with
 * digit sprites and formats the contribution rate as a percent. OnStart then clears the pending
 * info to null.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// 每周行会战奖励弹出框
/// </summary>
public class PanelWeeklyGuildBattleReward : PanelPopupLarge
{
    // 标题
    public Text PanelName;

    // 行会等级奖励
    public GuildLevelSlot RewardLevelSlot;
    public Digital RewardCount;

    // 贡献度
    public Text ContributionRateText;
    public Text ContributionRate;

    // 确定按钮
    public Button OkBtn;
    public Text OkBtnName;

    // 面板预加载
    protected override void OnPreStart()
    {
        PanelName.text = DbcManager.GetGlobalText(mDbcPanel.name_lang_id);
        ContributionRateText.text = DbcManager.GetUIText(garravex.UIText.text_contribution);

        OkBtnName.text = DbcManager.GetUIText(garravex.UITextTitle.btn_ok);

        // 刷新每周行会战的行会等级奖励
        WeeklyGuildBattleRewardInfo rewardInfo = Data.PlayerDataMgr.User.WeeklyGuildBattleRewardInfo;
        int grade = 0;
        garravex.GuildLevelType type = common.Logic.GetGuildLevelType(rewardInfo.Level, out grade);
        RewardLevelSlot.Refresh(type, grade);
        RewardCount.Refresh("Prefab/Icon/Common", "card_level_digital", rewardInfo.SummonStoneReward);

        // 计算百分比
        ContributionRate.text = common.Logic.Percent(rewardInfo.ContributionRate, "0.#");
    }

    // 面板开始时
    protected override void OnStart()
    {
        OkBtn.onClick.AddListener(OnOkClick);

        // Setting the info to null consumes the reward. OnPreStart has already copied everything
        // it needs into the labels, and it must run before this line because it reads the info
        // without a null check.
        Data.PlayerDataMgr.User.WeeklyGuildBattleRewardInfo = null;
    }

    // 点击确定按钮时
    private void OnOkClick()
    {
        GameUI.Close(DbcPanel.id);
    }
}
