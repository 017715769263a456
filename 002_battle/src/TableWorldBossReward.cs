/*
 * Bottom layer of the world boss screen listing reward tiers. A scroll optimizer ticked from
 * Update shows fourteen rows, and each row is refreshed with a level computed from its index.
 */
using commdef;
using garravex;
using UnityEngine;
using UnityEngine.UI;

// 世界Boss界面底层------世界奖励
public class TableWorldBossReward : PanelTable
{
    public ScrollRect RewardScroll;
    public UIGridLayoutGroup GridLayoutGroup;

    private Object mCellPrefab; // 世界Boss奖励信息预制体
    private ScrollOptimizer1 mScrollOptimizer;

    private void Update()
    {
        if (null != mScrollOptimizer) mScrollOptimizer.Update();
    }

    protected override void OnStart()
    {
        mCellPrefab = ResourceManager.Load("Prefab/City/WorldBoss", "WorldBossRewardBar");
        mScrollOptimizer = new ScrollOptimizer1(GridLayoutGroup, OnBuildCell, OnUpdateCell);
        mScrollOptimizer.SetMaxCell(14);
        mScrollOptimizer.start = true;
    }

    private GameObject OnBuildCell(int index)
    {
        return index < 14 ? Instantiate(mCellPrefab) as GameObject : null;
    }

    private void OnUpdateCell(int index, ScrollCell cell)
    {
        if (index < 14)
        {
            var rewardBar = cell as WorldBossRewardBar;
            // Index 0 maps to level 14 and index 13 to level 1, so level values descend down the
            // list.
            rewardBar.Refresh((WORLD_BOSS_LEVEL)(14 - index));
        }
    }
}
