/*
 * UI toggle for one sheet tab, carrying the tab's table id and its owning PanelSheet, both set by
 * PanelSheet.BuildTableToggle.
 */
using UnityEngine;

public class TableToggle : UIToggle
{
    protected garravex.PanelTableId m_TableId;
    protected PanelSheet m_Sheet;

    public garravex.PanelTableId tableId { get { return m_TableId; } set { m_TableId = value; } }
    public PanelSheet sheet { set { m_Sheet = value; } }
}
