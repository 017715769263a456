/*
 * Shows a fixed list of weekly rewards by guild level, with no server query. OnStart sets the
 * optimizer to 11 rows and starts it directly, and each cell is filled from its index alone.
 */
using UnityEngine;
using UnityEngine.UI;

public class TableGuildBattleLogWeeklyReward : PanelTable
{
    public ScrollRect RewardScroll;
    public UIGridLayoutGroup GridLayoutGroup;
    public Text GuildPointGainText;
    private Object mCellPrefab = null;
    private ScrollOptimizer1 mScrollOptimizer = null;

    private void Update()
    {
        if (null != mScrollOptimizer)
        {
            mScrollOptimizer.Update();
        }
    }

    protected override void OnStart()
    {
        GuildPointGainText.text = DbcManager.GetUIText(garravex.UIText.text_each_guild_level_gain_guild_point);
        mCellPrefab = ResourceManager.Load("Prefab/City/GuildBattle", "GuildBattleWeeklyRewardBar");
        mScrollOptimizer = new ScrollOptimizer1(GridLayoutGroup, OnBuildCell, OnUpdateCell);
        // Must match the bound of 11 checked in OnBuildCell and OnUpdateCell.
        mScrollOptimizer.SetMaxCell(11);
        mScrollOptimizer.start = true;
    }

    private GameObject OnBuildCell(int index)
    {
        return index < 11 ? Object.Instantiate(mCellPrefab) as GameObject : null;
    }

    private void OnUpdateCell(int index, ScrollCell cell)
    {
        if (index < 11)
        {
            GuildBattleWeeklyRewardBar rewardBar = cell as GuildBattleWeeklyRewardBar;
            // Rows count down through the levels: index 0 shows level 11 and index 10 shows level
            // 1.
            rewardBar.Refresh((commdef.GUILD_LEVEL)(11 - index));
        }
    }
}
