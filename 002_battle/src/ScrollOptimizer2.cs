/*
 * Builds cells under one parent a few per frame until the list holds maxCell entries, and destroys
 * the surplus from the end when maxCell drops. No cell is recycled or positioned; each sits at the
 * parent's local origin.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScrollOptimizer2
{
    private RectTransform m_CellParent;
    private OnBuildCell m_OnBuildCell;
    private Callback<int, ScrollCell> m_OnUpdateCell;
    private int m_MaxCell;
    private List<ScrollCell> m_CellList = new List<ScrollCell>();
    private int i;
    private int m_CellCount;
    /// <summary>
    /// Upper bound on builder calls per Update; defaults to 1.
    /// </summary>
    private int m_InitCellCountPerFrame;
    private bool m_Start;

    public delegate GameObject OnBuildCell(int index);

    public ScrollOptimizer2(RectTransform cellParent, 
        OnBuildCell onBuildCellCall, 
        Callback<int, ScrollCell> onUpdateCellCall,
        int initCellCountPerFrame = 1)
    {
        this.m_CellParent = cellParent;
        this.m_OnBuildCell = onBuildCellCall;
        this.m_OnUpdateCell = onUpdateCellCall;
        this.m_InitCellCountPerFrame = initCellCountPerFrame;
    }

    public int maxCell
    {
        set { this.m_MaxCell = value; }
    }

    public bool start
    {
        set { this.m_Start = value; }
    }

    public List<ScrollCell> cellList
    {
        get { return m_CellList; }
    }

    /// <summary>
    /// Returns null when the builder does; otherwise it parents the object, resets its scale and
    /// position, and initializes its ScrollCell.
    /// </summary>
    private ScrollCell BuildCell(int index)
    {
        GameObject cellObj = m_OnBuildCell(index);
        if (null == cellObj)
        {
            return null;
        }

        cellObj.transform.SetParent(m_CellParent);
        cellObj.transform.localScale = Vector3.one;
        cellObj.transform.localPosition = Vector3.zero;
        ScrollCell cell = cellObj.GetComponent<ScrollCell>();
        cell.Initialize();
        return cell;
    }

    public void Clear()
    {
        m_Start = false;
        for (i = 0; i < m_CellList.Count; ++i)
        {
            ScrollCell cell = m_CellList[i];
            Object.Destroy(cell.gameObject);
        }
        m_CellList.Clear();
    }

    /// <summary>
    /// Re-runs the update callback for each cell with its list position.
    /// </summary>
    public void UpdateCell()
    {
        for (i = 0; i < m_CellList.Count; ++i)
        {
            ScrollCell cell = m_CellList[i];
            m_OnUpdateCell(i, cell);
        }
    }

	public void Update ()
    {
        if (!m_Start)
        {
            return;
        }

        if (m_CellList.Count < m_MaxCell)
        {
            // Each frame makes at most m_InitCellCountPerFrame builder calls. A null build still
            // uses up a call, and the loop stops as soon as the list reaches maxCell.
            for (i = 0; i < m_InitCellCountPerFrame; ++i)
            {
                ScrollCell cell = BuildCell(i);
                if (null != cell)
                {
                    // The update callback receives the position the cell will take in the list.
                    m_OnUpdateCell(m_CellList.Count, cell);
                    m_CellList.Add(cell);
                }
                if (m_CellList.Count == m_MaxCell)
                {
                    break;
                }
            }
        }
        else if (m_CellList.Count > m_MaxCell)
        {
            for (i = m_MaxCell; i < m_CellList.Count; ++i)
            {
                ScrollCell cell = m_CellList[i];
                Object.Destroy(cell.gameObject);
                // i-- holds i at m_MaxCell, so each pass destroys the element that slid into that
                // slot; with maxCell 3 and 5 cells, index 3 is removed twice.
                m_CellList.RemoveAt(i--);
            }
        }
    }
}
