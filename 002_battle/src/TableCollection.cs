/*
 * Lists the collectable cards of one school in a scrolling grid. OnStart builds and sorts the list
 * once and loads the cell prefab. It then gives a ScrollOptimizer1 a build callback, an update
 * callback and the item count. Update drives the optimizer every frame once it exists.
 * OnUpdateCell fills each cell, and clicking a cell opens the collection page with the whole list
 * and the clicked index.
 */
using garravex;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TableCollection : PanelTable
{
    public ScrollRect CollectionScroll;
    public UIGridLayoutGroup GridLayoutGroup;
    /// <summary>
    /// The school the list is filtered to, set on the component.
    /// </summary>
    public commdef.SCHOOL CollectionSchool;
    private Object mCellPrefab;
    private List<CollectionCard> mCollectionList;

    private ScrollOptimizer1 mScrollOptimizer;

    void Update()
    {
        if (null != mScrollOptimizer)
        {
            mScrollOptimizer.Update();
        }
    }

    protected override void OnStart()
    {
        // Built once in OnStart, so the list stays fixed while the tab exists.
        mCollectionList = BuildCardList();
        mCellPrefab = ResourceManager.Load("Prefab/City/Collection", "CollectionSlot");

        mScrollOptimizer = new ScrollOptimizer1(GridLayoutGroup, OnBuildCell, OnUpdateCell);
        mScrollOptimizer.SetMaxCell(mCollectionList.Count);
        mScrollOptimizer.start = true;
    }

    protected override void OnTableShow()
    {
        // 1 is the top of a vertical ScrollRect, so showing the tab scrolls back to the first row.
        CollectionScroll.verticalNormalizedPosition = 1f;
    }

    protected override void OnTableHide()
    {

    }

    GameObject OnBuildCell(int index)
    {
        // An index past the end of the list yields null instead of a cell.
        return (index < mCollectionList.Count) ? (Instantiate(mCellPrefab) as GameObject) : null;
    }

    void OnUpdateCell(int index, ScrollCell cell)
    {
        if (index < mCollectionList.Count)
        {
            var collectionSlot = cell as CollectionSlot;
            collectionSlot.Refresh(index, mCollectionList[index]);
            collectionSlot.ClickCallback = OnCollectionSlotClick;
        }
    }

    /// <summary>
    /// Each card of the chosen school adds up to two entries: one for its normal form and one for
    /// its awakened form, each only when that form exists and can be collected. For example, a card
    /// with both forms collectable adds two entries with the same template id.
    /// </summary>
    List<CollectionCard> BuildCardList()
    {
        var list = new List<CollectionCard>();

        var cardMap = DbcManager.Card;
        foreach (var item in cardMap)
        {
            if (!(CollectionSchool == item.Value.school))
            {
                continue;
            }

            if (null != item.Value.normal_data && item.Value.normal_data.can_be_collected)
            {
                list.Add(new CollectionCard() { TemplateId = item.Value.template_id, Awakened = false });
            }
            if (null != item.Value.awakened_data && item.Value.awakened_data.can_be_collected)
            {
                list.Add(new CollectionCard() { TemplateId = item.Value.template_id, Awakened = true });
            }
        }

        // Sorting is skipped when there are 0 or 1 entries.
        if (1 < list.Count)
        {
            list.Sort(new CollectionCompare());
        }

        return list;
    }

    void OnCollectionSlotClick(int index)
    {
        GameUI.Open(PanelId.collection_page, new object[] { mCollectionList, index });
    }
}
