/*
 * Lists tower loot by reward tier in a scrolled list of twelve rows. ScrollOptimizer1 is created
 * in OnStart and advanced from Update; it builds rows from the TowerLootInfoBar prefab and
 * refreshes each one with a loot type derived from its row index.
 */
using UnityEngine;
using UnityEngine.UI;
using garravex;
using pb;
using commdef;

public class PanelTowerLootInfo : PanelPopupLarge
{
    /// 滑动scroll
    public ScrollRect LootScroll;

    /// 表格布局
    public UIGridLayoutGroup GridLayoutGroup;

    /// 关闭按钮
    public Button CloseBtn;

    /// 预制体
    private Object mCellPrefab = null;

    /// 性能优化对象
    private ScrollOptimizer1 mScrollOptimizer = null;


    /// 每帧刷新
    void Update()
    {
        if (null != mScrollOptimizer)
        {
            mScrollOptimizer.Update();
        }
    }

    protected override void OnPreStart()
    {
    }

    protected override void OnStart()
    {
        CloseBtn.onClick.AddListener(OnCloseClick);

        // 加载预制体
        mCellPrefab = ResourceManager.Load("Prefab/City/Tower", "TowerLootInfoBar");

        // 加载优化器
        mScrollOptimizer = new ScrollOptimizer1(GridLayoutGroup, OnBuildCell, OnUpdateCell);
        // The count of twelve is set here and repeated as the bound in OnBuildCell and
        // OnUpdateCell, so all three must change together.
        mScrollOptimizer.SetMaxCell(12);
        mScrollOptimizer.start = true;
    }

    /// <summary>
    /// 建立单元
    /// </summary>
    /// <param name="index">List索引</param>
    /// <returns>GameObject</returns>
    private GameObject OnBuildCell(int index)
    {
        if (index >= 12)
        {
            return null;
        }
        return Instantiate(mCellPrefab) as GameObject;
    }

    /// <summary>
    /// 刷新单元
    /// </summary>
    /// <param name="index">索引号</param>
    private void OnUpdateCell(int index, ScrollCell cell)
    {
        if (index >= 12)
        {
            return;
        }
        TowerLootInfoBar bar = cell as TowerLootInfoBar;
        // Row i shows loot type value i + 1: row 0 shows value 1, and row 11 shows value 12.
        bar.Refresh((TOWER_LOOT_TYPE)index + 1);
    }

    /// <summary>
    /// 关闭
    /// </summary>
    private void OnCloseClick()
    {
        GameUI.Close(DbcPanel.id);
    }
}
