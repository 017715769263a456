/*
 * Lists loot info for the dungeon types and secret types in a virtualised scroll view. OnStart
 * builds a mixed list of boxed enum values and hands cell creation and refresh to
 * ScrollOptimizer2. Update drives the optimizer each frame once it exists. Each cell is refreshed
 * with the entry at its index, dispatched by the entry's runtime type.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class PanelDungeonLootInfo : PanelPopupLarge
{
    public ScrollRect LootScroll;
    public Button CloseBtn;

    private Object mCellPrefab;
    private ScrollOptimizer2 mScrollOptimizer;
    private List<object> mDataList = new List<object>();

    private void Update()
    {
        if (mScrollOptimizer != null)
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

        // Both loops stop on the enum's numeric value. Dungeon entries run from D_GIANT up to
        // value 9, and secret entries from ST_NORMAL up to value 2, including any unnamed values
        // in between.
        for (commdef.DUNGEON_TYPE type = commdef.DUNGEON_TYPE.D_GIANT; (int)type < 10; ++type)
        {
            mDataList.Add(type);
        }
        for (commdef.SECRET_TYPE type = commdef.SECRET_TYPE.ST_NORMAL; (int)type < 3; ++type)
        {
            mDataList.Add(type);
        }

        mCellPrefab = ResourceManager.Load("Prefab/City/Dungeon", "DungeonLootInfoBar");
        mScrollOptimizer = new ScrollOptimizer2(LootScroll.content, OnBuildCell, OnUpdateCell, 1);
        mScrollOptimizer.maxCell = mDataList.Count;
        mScrollOptimizer.start = true;
    }

    private GameObject OnBuildCell(int index)
    {
        // Indices past the data list get no cell.
        if (index >= mDataList.Count)
        {
            return null;
        }

        return Instantiate(mCellPrefab) as GameObject;
    }

    private void OnUpdateCell(int index, ScrollCell cell)
    {
        if (index < mDataList.Count)
        {
            DungeonLootInfoBar bar = cell as DungeonLootInfoBar;
            object t = mDataList[index];
            if (t is commdef.DUNGEON_TYPE)
            {
                bar.Refresh((commdef.DUNGEON_TYPE)t);
            }
            else
            {
                bar.Refresh((commdef.SECRET_TYPE)t);
            }
        }
    }

    private void OnCloseClick()
    {
        GameUI.Close(DbcPanel.id);
    }
}
