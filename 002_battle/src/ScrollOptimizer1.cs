/*
 * Keeps only the grid cells that fall inside a scroll view's visible range alive, and rebuilds or
 * recycles them as the content scrolls. The constructor derives the scroll axis and a row or
 * column budget from the grid settings, and SetMaxCell sizes the content. Once start is set, each
 * Update call works out the visible index range, keeps cells already there, hands out-of-range
 * cells to new indices, builds any still missing and destroys the rest. While startInitialize is
 * true, new builds are capped per frame until the range is first filled.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/**
 * 更新策略：基于GridLayoutGroup进行更新，保证布局的正确性
 * 限制：
 * 1.必须在每帧的Update中调用;
 * 2.仅支持中心点为UpperLeft,UpperRight,LowerLeft,LowerRight的布局，
 * 3.初始化时每次只初始化initCellPerFrame个cell
 */

public class ScrollOptimizer1
{
    private UIGridLayoutGroup m_GridLayoutGroup;
    private OnBuildCell m_OnBuildCell;
    private Callback<int, ScrollCell> m_OnUpdateCell;
    private int m_MaxCell;
    private bool m_IsVertical;
    private float m_ViewSize;
    /// <summary>
    /// Upper bound on how many rows (vertical) or columns (horizontal) are kept alive: the rows
    /// that fit in the viewport plus two.
    /// </summary>
    private int m_CacheGroup;
    private Vector2 m_AnchoredPosition = Vector2.zero;
    /// <summary>
    /// Live cells keyed by item index; after each rebuild every key lies within [m_StartIndex,
    /// m_EndIndex).
    /// </summary>
    private Dictionary<int, ScrollCell> m_Index2Cell = new Dictionary<int, ScrollCell>();
    /// <summary>
    /// Scratch map used only inside Update to hold in-range cells between the partition pass and
    /// the refill pass.
    /// </summary>
    private Dictionary<int, ScrollCell> m_Index2CellCache = new Dictionary<int, ScrollCell>();
    /// <summary>
    /// Out-of-range cells from the last partition; the refill takes from its front for recycling
    /// and the remainder is destroyed.
    /// </summary>
    private List<ScrollCell> m_CellRemoveList = new List<ScrollCell>();
    private int i;
    private int m_StartIndex;
    private int m_EndIndex;
    /// <summary>
    /// Start index of the last completed rebuild, which Update compares against to tell whether the
    /// view moved.
    /// </summary>
    private int m_CurrentStartIndex;
    private int m_InitCellCount;
    /// <summary>
    /// While true, Update stops building new cells after initCellPerFrame in one frame; Update
    /// clears it once the cell count matches a non-empty range.
    /// </summary>
    private bool m_StartInitialize;
    private bool m_Start;

    public delegate GameObject OnBuildCell(int index);

    public ScrollOptimizer1(UIGridLayoutGroup gridLayoutGroup,
        OnBuildCell onBuildCellCall,
        Callback<int, ScrollCell> onUpdateCellCall)
    {
        this.m_GridLayoutGroup = gridLayoutGroup;
        this.m_OnBuildCell = onBuildCellCall;
        this.m_OnUpdateCell = onUpdateCellCall;
        // A fixed column count means items flow across in rows and the view scrolls vertically;
        // any other constraint is treated as horizontal scrolling.
        this.m_IsVertical = UIGridLayoutGroup.Constraint.FixedColumnCount == m_GridLayoutGroup.constraint;
        if (m_IsVertical)
        {
            m_ViewSize = m_GridLayoutGroup.viewport.rect.height;
            // Example: viewport 500 high, cell 100, spacing 10 gives ceil(510 / 110) = 5 visible
            // rows, so the budget is 7; the extra two cover a partly shown row at each edge.
            this.m_CacheGroup = Mathf.CeilToInt((m_ViewSize + m_GridLayoutGroup.spacing.y) / (m_GridLayoutGroup.cellSize.y + m_GridLayoutGroup.spacing.y)) + 2;
        }
        else
        {
            m_ViewSize = m_GridLayoutGroup.viewport.rect.width;
            this.m_CacheGroup = Mathf.CeilToInt((m_ViewSize + m_GridLayoutGroup.spacing.x) / (m_GridLayoutGroup.cellSize.x + m_GridLayoutGroup.spacing.x)) + 2;
        }
        this.m_StartInitialize = true;
    }

    public bool startInitialize
    {
        set { this.m_StartInitialize = value; }
    }

    public bool start
    {
        set { this.m_Start = value; }
    }

    /// <summary>
    /// Returns the live map itself, which Update rebuilds whenever the range changes.
    /// </summary>
    public Dictionary<int, ScrollCell> index2Cell
    {
        get { return m_Index2Cell; }
    }

    /// <summary>
    /// Turns the content's scroll offset into the half-open item range [m_StartIndex, m_EndIndex),
    /// starting one group before the first visible one, at most m_CacheGroup groups long and cut to
    /// the item count.
    /// </summary>
    private void GetStartIndex()
    {
        int leftGroup, cellGroup;
        if (m_IsVertical)
        {
            // Vertical scroll reads anchoredPosition.y, horizontal reads -x. Example: y = 350,
            // cell 100, spacing 10: (int)(360 / 110) = 3, minus one gives leftGroup 2; Max keeps
            // it at 0 near the start or when overscrolled. cellGroup = (int)((350 + 500 - 220 +
            // 10) / 110) + 2 = 5 + 2 = 7.
            leftGroup = Mathf.Max(0, (int)((m_GridLayoutGroup.content.anchoredPosition.y + m_GridLayoutGroup.spacing.y) / (m_GridLayoutGroup.cellSize.y + m_GridLayoutGroup.spacing.y)) - 1);
            cellGroup = (int)((m_GridLayoutGroup.content.anchoredPosition.y + m_ViewSize - leftGroup * (m_GridLayoutGroup.cellSize.y + m_GridLayoutGroup.spacing.y) + m_GridLayoutGroup.spacing.y) / (m_GridLayoutGroup.cellSize.y + m_GridLayoutGroup.spacing.y)) + 2;
        }
        else
        {
            leftGroup = Mathf.Max(0, (int)((-m_GridLayoutGroup.content.anchoredPosition.x + m_GridLayoutGroup.spacing.x) / (m_GridLayoutGroup.cellSize.x + m_GridLayoutGroup.spacing.x)) - 1);
            cellGroup = (int)((-m_GridLayoutGroup.content.anchoredPosition.x + m_ViewSize - leftGroup * (m_GridLayoutGroup.cellSize.x + m_GridLayoutGroup.spacing.x) + m_GridLayoutGroup.spacing.x) / (m_GridLayoutGroup.cellSize.x + m_GridLayoutGroup.spacing.x)) + 2;
        }

        // Groups needed for m_MaxCell items, rounded up: 10 items with constraintCount 3 give 4.
        int maxGroup = (m_MaxCell % m_GridLayoutGroup.constraintCount == 0 ? (m_MaxCell / m_GridLayoutGroup.constraintCount) : (m_MaxCell / m_GridLayoutGroup.constraintCount + 1));
        if (leftGroup + cellGroup > maxGroup)
        {
            cellGroup = maxGroup - leftGroup;
        }
        // The group count is kept in [0, m_CacheGroup]; it goes negative when leftGroup lies past
        // the last group, and the range is then empty.
        if (cellGroup < 0)
        {
            cellGroup = 0;
        }
        else if (cellGroup > m_CacheGroup)
        {
            cellGroup = m_CacheGroup;
        }

        // Continuing the example with constraintCount 3: start = 2 * 3 = 6 and end = 6 + 7 * 3 =
        // 27, then capped at m_MaxCell so a partial last group yields no indices beyond the items.
        this.m_StartIndex = leftGroup * m_GridLayoutGroup.constraintCount;
        this.m_EndIndex = m_StartIndex + cellGroup * m_GridLayoutGroup.constraintCount;
        if (m_EndIndex > m_MaxCell)
        {
            m_EndIndex = m_MaxCell;
        }
    }

    /// <summary>
    /// Anchors and pivots the cell on the grid's start corner, then offsets it by whole
    /// cell-plus-spacing steps, signed so that rows and columns grow away from that corner. Corners
    /// other than the four handled leave the offset at zero.
    /// </summary>
    private void SetCellAnchoredPosition(RectTransform cellRect, int index)
    {
        m_AnchoredPosition.x = m_AnchoredPosition.y = 0;
        switch (m_GridLayoutGroup.startCorner)
        {
            case UIGridLayoutGroup.Corner.UpperLeft:
                {
                    cellRect.anchorMax = cellRect.anchorMin = cellRect.pivot = Vector2.up;
                    m_AnchoredPosition.x =  m_GridLayoutGroup.cellSize.x + m_GridLayoutGroup.spacing.x;
                    m_AnchoredPosition.y = -(m_GridLayoutGroup.cellSize.y + m_GridLayoutGroup.spacing.y);
                }
                break;
            case UIGridLayoutGroup.Corner.UpperRight:
                {
                    cellRect.anchorMax = cellRect.anchorMin = cellRect.pivot = Vector2.one;
                    m_AnchoredPosition.x = -(m_GridLayoutGroup.cellSize.x + m_GridLayoutGroup.spacing.x);
                    m_AnchoredPosition.y = -(m_GridLayoutGroup.cellSize.y + m_GridLayoutGroup.spacing.y);
                }
                break;
            case UIGridLayoutGroup.Corner.LowerLeft:
                {
                    cellRect.anchorMax = cellRect.anchorMin = cellRect.pivot = Vector2.zero;
                    m_AnchoredPosition.x =  m_GridLayoutGroup.cellSize.x + m_GridLayoutGroup.spacing.x;
                    m_AnchoredPosition.y =  m_GridLayoutGroup.cellSize.y + m_GridLayoutGroup.spacing.y;
                }
                break;
            case UIGridLayoutGroup.Corner.LowerRight:
                {
                    cellRect.anchorMax = cellRect.anchorMin = cellRect.pivot = Vector2.right;
                    m_AnchoredPosition.x = -(m_GridLayoutGroup.cellSize.x + m_GridLayoutGroup.spacing.x);
                    m_AnchoredPosition.y =  m_GridLayoutGroup.cellSize.y + m_GridLayoutGroup.spacing.y;
                }
                break;
        }
        if (m_IsVertical)
        {
            // index + offset picks the slot: vertical grids take the column from the remainder and
            // the row from the quotient, and horizontal grids the reverse. Example, UpperLeft,
            // cell 100, spacing 10, constraintCount 3, offset 0, index 7: x = 110 * 1 = 110, y =
            // -110 * 2 = -220.
            m_AnchoredPosition.x *= (index + m_GridLayoutGroup.offset) % m_GridLayoutGroup.constraintCount;
            m_AnchoredPosition.y *= (index + m_GridLayoutGroup.offset) / m_GridLayoutGroup.constraintCount;
        }
        else
        {
            m_AnchoredPosition.x *= (index + m_GridLayoutGroup.offset) / m_GridLayoutGroup.constraintCount;
            m_AnchoredPosition.y *= (index + m_GridLayoutGroup.offset) % m_GridLayoutGroup.constraintCount;
        }

        cellRect.anchoredPosition = m_AnchoredPosition;
        cellRect.sizeDelta = m_GridLayoutGroup.cellSize;
    }

    /// <summary>
    /// Returns null when the builder returns null, and Update then leaves that index empty for this
    /// frame. Otherwise the object goes under the content with unit scale and zero local position,
    /// and its ScrollCell is initialized before Update fills its data and places it.
    /// </summary>
    private ScrollCell BuildCell(int index)
    {
        GameObject cellObj = m_OnBuildCell(index);
        if (null == cellObj)
        {
            return null;
        }

        cellObj.transform.SetParent(m_GridLayoutGroup.content);
        cellObj.transform.localScale = Vector3.one;
        cellObj.transform.localPosition = Vector3.zero;
        ScrollCell cell = cellObj.GetComponent<ScrollCell>();
        cell.Initialize();
        return cell;
    }

    /// <summary>
    /// Stops Update and destroys every live cell; m_MaxCell and the content size are left as they
    /// were.
    /// </summary>
    public void Clear()
    {
        m_StartInitialize = false;
        m_Start = false;
        foreach (KeyValuePair<int, ScrollCell> kv in m_Index2Cell)
        {
            ScrollCell cell = kv.Value;
            Object.Destroy(cell.gameObject);
        }
        m_Index2Cell.Clear();
    }

    public void SetMaxCell(int maxCell)
    {
        if (maxCell == m_MaxCell)
        {
            return;
        }

        m_MaxCell = maxCell;
        //重新计算范围
        int groupCount = (m_MaxCell % m_GridLayoutGroup.constraintCount == 0 ? (m_MaxCell / m_GridLayoutGroup.constraintCount) : (m_MaxCell / m_GridLayoutGroup.constraintCount + 1));
        Vector2 sizeDelta = m_GridLayoutGroup.content.sizeDelta;
        if (m_IsVertical)
        {
            // Content length along the scroll axis is the group count times the step, minus one
            // trailing spacing: 10 items in 3 columns with cell 100 and spacing 10 give 4 * 110 -
            // 10 = 430.
            sizeDelta.y = groupCount * (m_GridLayoutGroup.cellSize.y + m_GridLayoutGroup.spacing.y) - m_GridLayoutGroup.spacing.y;
        }
        else
        {
            sizeDelta.x = groupCount * (m_GridLayoutGroup.cellSize.x + m_GridLayoutGroup.spacing.x) - m_GridLayoutGroup.spacing.x;
        }
        m_GridLayoutGroup.content.sizeDelta = sizeDelta;
    }

    /// <summary>
    /// Re-runs the update callback on every live cell in place, without moving or rebuilding it,
    /// for when the data behind the same indices changes.
    /// </summary>
    public void UpdateCell()
    {
        foreach (KeyValuePair<int, ScrollCell> kv in m_Index2Cell)
        {
            m_OnUpdateCell(kv.Key, kv.Value);
        }
    }
	
	/// <summary>
	/// Must be called every frame once start is set. Each call either returns early, when the range
	/// and cell count are unchanged, or rebuilds the live map for the new range.
	/// </summary>
	public void Update ()
    {
        if (!this.m_Start)
        {
            return;
        }

        GetStartIndex();

        // Nothing to do when the range start has not moved and every index in the range has a
        // cell; reaching this with cells present ends the throttled first fill.
        if (m_StartIndex == m_CurrentStartIndex && m_Index2Cell.Count == m_EndIndex - m_StartIndex)
        {
            if (m_Index2Cell.Count != 0)
            {
                this.m_StartInitialize = false;
            }
            return;
        }

        m_CellRemoveList.Clear();

        //回收
        foreach (KeyValuePair<int, ScrollCell> kv in m_Index2Cell)
        {
            ScrollCell cell = kv.Value;
            // Partition step: cells still in range keep their index, and all others become
            // candidates for reuse.
            if (kv.Key < m_StartIndex || kv.Key >= m_EndIndex)
            {
                m_CellRemoveList.Add(cell);
            }
            else
            {
                m_Index2CellCache.Add(kv.Key, cell);
            }
        }

        m_InitCellCount = 0;
        // The live map is refilled with Add, so it is emptied first; re-adding kept indices would
        // otherwise throw on duplicate keys.
        m_Index2Cell.Clear();
        //刷新
        for (i = m_StartIndex; i < m_EndIndex; ++i)
        {
            ScrollCell cell;
            // A cell that already showed index i keeps its data and position, so it needs no
            // callback or layout.
            if (m_Index2CellCache.TryGetValue(i, out cell))
            {
                m_Index2CellCache.Remove(i);
                m_Index2Cell.Add(i, cell);
            }
            else if (m_CellRemoveList.Count > 0)
            {
                // Recycled cells get new data through the callback before being moved to slot i;
                // recycling does not count against the per-frame cap.
                cell = m_CellRemoveList[0];
                m_CellRemoveList.RemoveAt(0);
                m_OnUpdateCell(i, cell);
                RectTransform cellRect = cell.transform as RectTransform;
                SetCellAnchoredPosition(cellRect, i);
                m_Index2Cell.Add(i, cell);
            }
            else
            {
                cell = BuildCell(i);
                if (null != cell)
                {
                    //更新数据
                    m_OnUpdateCell(i, cell);
                    //计算布局
                    RectTransform cellRect = cell.transform as RectTransform;
                    SetCellAnchoredPosition(cellRect, i);
                    //添加索引
                    m_Index2Cell.Add(i, cell);

                    //如果开启了每帧初始化数量管理且达到了管理数量，则跳出循环，不再创建新的Cell
                    m_InitCellCount++;
                    // Breaking here leaves the rest of the range unfilled, so the count check
                    // fails on the next frame and filling continues.
                    if (m_StartInitialize && m_InitCellCount == m_GridLayoutGroup.initCellPerFrame)
                    {
                        break;
                    }
                }
            }
        }

        //移除多出的cell
        for (i = 0; i < m_CellRemoveList.Count; ++i)
        {
            // Entries are nulled so the list holds no destroyed objects until it is cleared at the
            // next rebuild.
            ScrollCell cell = m_CellRemoveList[i];
            m_CellRemoveList[i] = null;
            Object.Destroy(cell.gameObject);
        }

        // Recorded only after a full pass, so the next frame compares against the range just
        // built.
        m_CurrentStartIndex = m_StartIndex;
    }
}
