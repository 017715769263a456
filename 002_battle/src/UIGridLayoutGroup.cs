using UnityEngine;

/// <summary>
/// Grid settings of a scroll list whose cells ScrollOptimizer1/2 place themselves: cell size,
/// spacing, start corner, constraint, the leading empty slots (offset) and how many cells the
/// first fill builds per frame. content is the scrolled rect that holds the cells and viewport
/// the visible window.
/// </summary>
public class UIGridLayoutGroup : MonoBehaviour
{
    public enum Corner { UpperLeft = 0, UpperRight = 1, LowerLeft = 2, LowerRight = 3 }
    public enum Constraint { Flexible = 0, FixedColumnCount = 1, FixedRowCount = 2 }

    [SerializeField]
    private RectTransform m_Content;
    [SerializeField]
    private RectTransform m_Viewport;
    [SerializeField]
    private Corner m_StartCorner = Corner.UpperLeft;
    [SerializeField]
    private Vector2 m_CellSize = new Vector2(100, 100);
    [SerializeField]
    private Vector2 m_Spacing = Vector2.zero;
    [SerializeField]
    private Constraint m_Constraint = Constraint.FixedColumnCount;
    [SerializeField]
    private int m_ConstraintCount = 2;
    [SerializeField]
    private int m_Offset = 0;
    /// <summary>
    /// 0 builds the whole visible range in one frame.
    /// </summary>
    [SerializeField]
    private int m_InitCellPerFrame = 0;

    public RectTransform content { get { return m_Content; } }
    public RectTransform viewport { get { return m_Viewport; } }
    public Corner startCorner { get { return m_StartCorner; } }
    public Vector2 cellSize { get { return m_CellSize; } }
    public Vector2 spacing { get { return m_Spacing; } }
    public Constraint constraint { get { return m_Constraint; } }
    /// <summary>
    /// Cells per row for FixedColumnCount, per column otherwise.
    /// </summary>
    public int constraintCount { get { return m_ConstraintCount; } }
    public int offset { get { return m_Offset; } }
    public int initCellPerFrame { get { return m_InitCellPerFrame; } }
}
