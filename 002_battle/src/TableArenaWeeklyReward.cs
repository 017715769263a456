/*
 * Shows a fixed list of 14 weekly reward rows, one per arena level, with the highest level at the
 * top.
 */
using UnityEngine;
using garravex;
using pb;
using UnityEngine.UI;

public class TableArenaWeeklyReward : PanelTable
{
    private Object mCellPrefab;
    private ScrollOptimizer1 mScrollOptimizer;

    public ScrollRect RewardScroll;
    public UIGridLayoutGroup GridLayoutGroup;

    void Update()
    {
        if (mScrollOptimizer != null)
        {
            mScrollOptimizer.Update();
        }
    }

    protected override void OnStart()
    {
        mCellPrefab = ResourceManager.Load("Prefab/City/Arena", "ArenaWeeklyRewardBar");
        mScrollOptimizer = new ScrollOptimizer1(GridLayoutGroup, OnBuildCell, OnUpdateCell);
        // The row count is fixed at 14, and both callbacks use the same bound.
        mScrollOptimizer.SetMaxCell(14);
        mScrollOptimizer.start = true;
    }

    private GameObject OnBuildCell(int index)
    {
        if (index >= 14)
            return null;

        GameObject go = Instantiate(mCellPrefab) as GameObject;

        return go;
    }

    private void OnUpdateCell(int index, ScrollCell cell)
    {
        if (index >= 14)
            return;

        ArenaWeeklyRewardBar rewardBar = cell as ArenaWeeklyRewardBar;
        // Reverses the index, so index 0 shows level 14 and index 13 shows level 1.
        rewardBar.Refresh((commdef.ARENA_LEVEL)(14 - index));
    }
}
