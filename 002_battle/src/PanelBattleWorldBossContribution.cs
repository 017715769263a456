/*
 * Builds a damage ranking of every ally unit across all battle stages and shows it in a scroll
 * list with two entries per row cell. BuildUnitDataList collects the allies, sums their damage,
 * sorts them with ContributionSortCompare and stamps each with its rank and the shared total.
 * OnStart then creates a ScrollOptimizer1 that calls OnBuildCell and OnUpdateCell to map row
 * indexes onto list entries. Update ticks the optimizer each frame.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 战斗贡献榜
/// </summary>
public class PanelBattleWorldBossContribution : PanelPopupLarge
{
    public Text PanelName;
    public ScrollRect PercentScroll;
    public UIGridLayoutGroup GridLayoutGroup;
    public Button CloseBtn;

    /// <summary>
    /// 贡献信息列表
    /// </summary>
    private List<WorldBossContributionInfo> mContributionInfoList = new List<WorldBossContributionInfo>();

    /// <summary>
    /// 滚动列表
    /// </summary>
    private UnityEngine.Object mCellPrefab;
    private ScrollOptimizer1 mScrollOptimizer;


    /// <summary>
    /// The optimizer is null until OnStart creates it, so Update does nothing before then.
    /// </summary>
    private void Update()
    {
        if (mScrollOptimizer != null)
        {
            mScrollOptimizer.Update();
        }
    }

    //=================================================================================================================
    protected override void OnPreStart()
    {
        PanelName.text = DbcManager.GetGlobalText(mDbcPanel.name_lang_id);
    }

    protected override void OnStart()
    {
        CloseBtn.onClick.AddListener(OnCloseClick);

        // The list must be filled before the row count is set on the optimizer just below.
        BuildUnitDataList();

        mCellPrefab = ResourceManager.Load("Prefab/Battle/Main", "WorldBossContributionBarContainer");
        mScrollOptimizer = new ScrollOptimizer1(GridLayoutGroup, OnBuildCell, OnUpdateCell);
        // The row count is 0 for an empty list and otherwise Count / 2 + 1 with integer division.
        // For example, 5 entries give 3 rows.
        mScrollOptimizer.SetMaxCell(mContributionInfoList.Count == 0 ? 0 : mContributionInfoList.Count / 2 + 1); //两两一排
        mScrollOptimizer.start = true;
    }

    private GameObject OnBuildCell(int index)
    {
        // Row 0 maps to list index 0, and row n maps to 2n - 1. When the mapped index is past the
        // end of the list, no cell is created.
        int listIndex = index == 0 ? 0 : index * 2 - 1;   //两两一排

        if (listIndex < mContributionInfoList.Count)
        {
            return Instantiate(mCellPrefab) as GameObject;
        }
        return null;
    }

    private void OnUpdateCell(int index, ScrollCell cell)
    {
        int listIndex = index == 0 ? 0 : index * 2 - 1;   //两两一排

        if (listIndex < mContributionInfoList.Count)
        {
            WorldBossContributionBarContainer contribution = cell as WorldBossContributionBarContainer;
            // The second entry is null when listIndex is the last item, so the cell gets only one
            // unit.
            contribution.Refresh(mContributionInfoList[listIndex], listIndex + 1 < mContributionInfoList.Count ? mContributionInfoList[listIndex + 1] : null);
        }
    }

    private void BuildUnitDataList()
    {
        // The total is summed over ally units only, across every stage.
        int contributionSum = 0;

        // 找到我方角色并生成UnitData列表
        for (int x = 0; x < Data.BattleDataMgr.Data.StageUnitDataList.Count; x++)
        {
            var stageUnitDataList = Data.BattleDataMgr.Data.StageUnitDataList[x];

            for (int y = 0; y < stageUnitDataList.Count; y++)
            {
                var unitData = stageUnitDataList[y];
                if (false == unitData.IsAlly)
                {
                    continue;
                }

                mContributionInfoList.Add(new WorldBossContributionInfo() { UnitData = unitData });

                contributionSum += unitData.Damage;
            }
        }

        // Sorting is skipped for an empty or one-item list.
        if (mContributionInfoList.Count > 1)
        {
            mContributionInfoList.Sort(new ContributionSortCompare());
        }

        for (int i = 0; i < mContributionInfoList.Count; i++)
        {
            // Ranks are one-based and given in sorted order, and every entry carries the same ally
            // damage total.
            mContributionInfoList[i].Rank = i + 1;
            mContributionInfoList[i].TotalDamage = contributionSum;
        }
    }

    /// <summary>
    /// Orders units by damage, star and level, each highest first. Awakened units come before
    /// unawakened ones. Then comes the higher template id and then the lower unit id. It returns 0
    /// only when all six keys are equal.
    /// </summary>
    private class ContributionSortCompare : IComparer<WorldBossContributionInfo>
    {
        public int Compare(WorldBossContributionInfo a, WorldBossContributionInfo b)
        {
            if (a.UnitData.Damage > b.UnitData.Damage)
            {
                return -1;
            }
            else if (a.UnitData.Damage < b.UnitData.Damage)
            {
                return 1;
            }

            if (a.UnitData.Star > b.UnitData.Star)
            {
                return -1;
            }
            else if (a.UnitData.Star < b.UnitData.Star)
            {
                return 1;
            }

            if (a.UnitData.Level > b.UnitData.Level)
            {
                return -1;
            }
            else if (a.UnitData.Level < b.UnitData.Level)
            {
                return 1;
            }

            if (a.UnitData.Awakened == true && b.UnitData.Awakened == false)
            {
                return -1;
            }
            else if (a.UnitData.Awakened == false && b.UnitData.Awakened == true)
            {
                return 1;
            }

            if (a.UnitData.TemplateId > b.UnitData.TemplateId)
            {
                return -1;
            }
            else if (a.UnitData.TemplateId < b.UnitData.TemplateId)
            {
                return 1;
            }

            // The unit id is the only key sorted ascending, so ties end with the lower unit id
            // first.
            if (a.UnitData.UnitId < b.UnitData.UnitId)
            {
                return -1;
            }
            else if (a.UnitData.UnitId > b.UnitData.UnitId)
            {
                return 1;
            }

            return 0;
        }
    }

    private void OnCloseClick()
    {
        GameUI.Close(mDbcPanel.id);
    }
}
/// <summary>
/// One ranking entry; BuildUnitDataList sets Rank and TotalDamage after sorting.
/// </summary>
public class WorldBossContributionInfo
{
    public int Rank;
    public UnitData UnitData;
    public int TotalDamage;
}
