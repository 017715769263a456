/*
 * Popup listing every chest grade with its name, required damage and icon. A scroll optimizer
 * ticked from Update shows a fixed twelve rows. Each row is mapped to a grade by reversing its
 * index, so grade values run from highest to lowest down the list.
 */
using commdef;
using garravex;
using UnityEngine;
using UnityEngine.UI;

// 世界Boss战利品信息显示界面
public class PanelWorldBossLootInfo : PanelPopupLarge
{
    public ScrollRect LootScroll;
    public UIGridLayoutGroup GridLayoutGroup;
    public Button CloseBtn;

    private Object mCellPrefab; // 战利品详情显示列表项
    private ScrollOptimizer1 mScrollOptimizer;

    private void Update()
    {
        if (null != mScrollOptimizer) mScrollOptimizer.Update();
    }

    protected override void OnPreStart()
    {
    }

    protected override void OnStart()
    {
        CloseBtn.onClick.AddListener(OnCloseClick);
        mCellPrefab = ResourceManager.Load("Prefab/City/WorldBoss", "WorldBossLootInfoBar");
        mScrollOptimizer = new ScrollOptimizer1(GridLayoutGroup, OnBuildCell, OnUpdateCell);
        mScrollOptimizer.SetMaxCell(12);
        mScrollOptimizer.start = true;
    }

    private GameObject OnBuildCell(int index)
    {
        return index < 12 ? Instantiate(mCellPrefab) as GameObject : null;
    }

    private void OnUpdateCell(int index, ScrollCell cell)
    {
        if (index < 12)
        {
            var worldBossLootInfoBar = cell as WorldBossLootInfoBar;
            // Index 0 shows grade 12 and index 11 shows grade 1.
            worldBossLootInfoBar.Refresh((WORLD_BOSS_EVALUATING)(12 - index));
        }
    }

    private void OnCloseClick()
    {
        GameUI.Close(DbcPanel.id);
    }
}
