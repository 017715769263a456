/*
 * Content view for one tab of a PanelSheet, created by the sheet's BuildTablePanel, which sets
 * tableId and sheet. TableStart runs once after creation. TableShow subscribes OnTableDataChanged
 * to the sheet's onDataChanged and TableHide unsubscribes it, so only tables being shown react to
 * data changes.
 */
using UnityEngine;
using UnityEngine.Events;

public abstract class PanelTable : MonoBehaviourEx
{
    protected garravex.PanelTableId m_TableId;
    protected PanelSheet m_Sheet;

    public garravex.PanelTableId tableId { set { m_TableId = value; } }
    public PanelSheet sheet { set { m_Sheet = value; } }

    /// <summary>
    /// Also unsubscribes on destruction, so a table destroyed while shown leaves no listener on the
    /// sheet.
    /// </summary>
    protected override void OnDestroyed()
    {
        m_Sheet.onDataChanged.RemoveListener(OnTableDataChanged);
    }

    public void TableStart()
    {
        OnStart();
    }

    public void TableShow()
    {
        m_Sheet.onDataChanged.AddListener(OnTableDataChanged);
        OnTableShow();
    }

    public void TableHide()
    {
        m_Sheet.onDataChanged.RemoveListener(OnTableDataChanged);
        OnTableHide();
    }

    protected abstract void OnStart();
    protected virtual void OnTableShow() { }
    protected virtual void OnTableHide() { }
    protected virtual void OnTableDataChanged() { }
}
