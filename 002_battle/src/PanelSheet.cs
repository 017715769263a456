/*
 * Tabbed panel in which each tab pairs a toggle with a table view that is built only when first
 * needed, both loaded from prefabs named in this panel's table config rows. OnStart reads the
 * rows, builds toggles unless VerifyTableValid returns true, and then calls OnBegin. Turning a
 * toggle on or off reaches OnTableChanged through its listener; that builds, reactivates or hides
 * the matching PanelTable. SheetTableUpdate reconciles the tabs with a list of ids, and the data
 * property notifies the tables that are currently shown.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;
using System.Collections;

public abstract class PanelSheet : PanelBase
{
    [SerializeField]
    private RectTransform m_TableToggleParent;
    [SerializeField]
    private UIToggleGroup m_TableToggleGroup;
    [SerializeField]
    private RectTransform m_TableParent;

    private object m_Data;
    protected garravex.PanelTableId m_CurrentTableId;

    /// <summary>
    /// Every configured row for this panel, keyed by id and filled once in OnStart; Dictionary.Add
    /// throws if two rows share an id. Tabs can be added only for ids found here.
    /// </summary>
    private Dictionary<garravex.PanelTableId, garravex.PanelTable> m_DbcPanelTables = new Dictionary<garravex.PanelTableId, garravex.PanelTable>();
    /// <summary>
    /// Tabs that currently exist. Each entry always has a Toggle, and its Table stays null until
    /// the tab is first switched on.
    /// </summary>
    private Dictionary<garravex.PanelTableId, TableInfo> m_TableInfos = new Dictionary<garravex.PanelTableId, TableInfo>();

    public object data
    {
        get { return m_Data; }
        set
        {
            // Inequality on object compares references, so assigning a freshly boxed copy of an
            // equal value still fires onDataChanged.
            if (value != m_Data)
            {
                m_Data = value;
                onDataChanged.Invoke();
            }
        }
    }

    public garravex.PanelTableId CurrentTableId
    {
        get { return m_CurrentTableId; }
    }

    /// <summary>
    /// Orders rows by ascending index, the same value BuildTableToggle uses as the toggle's sibling
    /// position.
    /// </summary>
    private class DbcPanelTableSortCompare : IComparer<garravex.PanelTable>
    {
        public int Compare(garravex.PanelTable a, garravex.PanelTable b)
        {
            if (a.index < b.index) return -1;
            if (a.index > b.index) return 1;
            return 0;
        }
    }

    public class TableInfo
    {
        public TableToggle Toggle;
        public PanelTable Table;
    }

    public class DataChangedEvent : UnityEvent { }
    public DataChangedEvent onDataChanged = new DataChangedEvent();

    /// <summary>
    /// The default of false makes OnStart build a toggle for every configured row; returning true
    /// leaves m_TableInfos empty at that point.
    /// </summary>
    protected virtual bool VerifyTableValid() { return false; }
    protected virtual void OnLocked(object data) { }
    protected abstract void OnBegin();

    protected override void OnStart()
    {
        foreach (garravex.PanelTable dp in DbcManager.GetPanelTable(mDbcPanel.id))
        {
            m_DbcPanelTables.Add(dp.id, dp);
        }

        if (!VerifyTableValid())
        {
            foreach (var pair in m_DbcPanelTables)
            {
                m_TableInfos.Add(pair.Key, new TableInfo() { Toggle = BuildTableToggle(pair.Value) });
            }
        }

        OnBegin();
    }

    protected void SheetTableUpdate(List<garravex.PanelTableId> tableIdList)
    {
        // Removals are collected first because entries cannot be removed from a dictionary while
        // it is being enumerated. Example: with tabs {A, B, C} and the list [B, D], where D is
        // configured, A and C are destroyed, B is kept and D is added; an id with no config row is
        // skipped.
        List<garravex.PanelTableId> destroys = new List<garravex.PanelTableId>();
        foreach (var pair in m_TableInfos)
        {
            if (!tableIdList.Contains(pair.Key))
            {
                destroys.Add(pair.Key);
            }
        }

        for (int i = 0; i < destroys.Count; i++)
        {
            TableInfo tableInfo;
            m_TableInfos.TryGetValue(destroys[i], out tableInfo);
            Destroy(tableInfo.Toggle.gameObject);
            // A tab that was never switched on has no table to destroy.
            if (null != tableInfo.Table)
            {
                Destroy(tableInfo.Table.gameObject);
            }
            m_TableInfos.Remove(destroys[i]);
        }

        for (int i = 0; i < tableIdList.Count; i++)
        {
            if (m_TableInfos.ContainsKey(tableIdList[i])) continue;

            garravex.PanelTable dbcPanelTable;
            if (m_DbcPanelTables.TryGetValue(tableIdList[i], out dbcPanelTable))
            {
                m_TableInfos.Add(dbcPanelTable.id, new TableInfo() { Toggle = BuildTableToggle(dbcPanelTable) });
            }
        }
    }

    /// <summary>
    /// Returns the listed id whose row has the lowest index. Example: with indices A=2, B=0, C=1
    /// and the list [A, C], it returns C; an empty or unmatched list returns nil.
    /// </summary>
    protected garravex.PanelTableId GetFirstTableId(List<garravex.PanelTableId> tableIdList)
    {
        List<garravex.PanelTable> dbcPanelTables = SortDbcPanelTable(mDbcPanel.id);
        for (int i = 0; i < dbcPanelTables.Count; i++)
        {
            if (tableIdList.Contains(dbcPanelTables[i].id))
                return dbcPanelTables[i].id;
        }
        return garravex.PanelTableId.nil;
    }

    /// <summary>
    /// Returns a new list copied from the config array, so reordering it leaves the array
    /// untouched; lists of zero or one element skip the sort.
    /// </summary>
    protected List<garravex.PanelTable> SortDbcPanelTable(garravex.PanelId panelId)
    {
        garravex.PanelTable[] dbcPanelTables = DbcManager.GetPanelTable(panelId);
        List<garravex.PanelTable> dbcPanelTableList = new List<garravex.PanelTable>(dbcPanelTables);
        if (dbcPanelTableList.Count > 1)
        {
            dbcPanelTableList.Sort(new DbcPanelTableSortCompare());
        }
        return dbcPanelTableList;
    }

    /// <summary>
    /// Only turns the toggle on; building and showing the table is left to OnTableChanged through
    /// the toggle's listener. Unknown ids are ignored.
    /// </summary>
    protected void SetTableOn(garravex.PanelTableId tableId)
    {
        TableInfo tableInfo; 
        if(m_TableInfos.TryGetValue(tableId, out tableInfo))
        {
            tableInfo.Toggle.isOn = true;
        }
    }

    /// <summary>
    /// Returns null both for unknown ids and for tabs whose table has not been built yet.
    /// </summary>
    protected PanelTable GetTable(garravex.PanelTableId tableId)
    {
        PanelTable table = null;
        TableInfo tableInfo;
        if (m_TableInfos.TryGetValue(tableId, out tableInfo))
        {
            table = tableInfo.Table;
        }
        return table;
    }

    /// <summary>
    /// Only the toggle's lock flag changes; unknown ids are ignored.
    /// </summary>
    protected void SetTableLocked(garravex.PanelTableId tableId, bool locked)
    {
        TableInfo tableInfo;
        if (m_TableInfos.TryGetValue(tableId, out tableInfo))
        {
            tableInfo.Toggle.isLocked = locked;
        }
    }

    public void SwitchTable(garravex.PanelTableId tableId)
    {
        SetTableOn(tableId);
    }

    /// <summary>
    /// The toggle is set off before its listeners are attached, so that assignment cannot reach
    /// OnTableChanged. Its data carries the id that OnTableChanged later casts back, and its
    /// sibling index follows the config index rather than the order of creation.
    /// </summary>
    private TableToggle BuildTableToggle(garravex.PanelTable dbcPanelTable)
    {
        Object toggleObj = ResourceManager.Load(mDbcPanel.prefab_path, dbcPanelTable.table_toggle_prefab_name);
        GameObject toggle = Instantiate(toggleObj) as GameObject;
        toggle.transform.SetParent(m_TableToggleParent);
        toggle.transform.localScale = Vector3.one;
        toggle.transform.localPosition = Vector2.zero;
        toggle.transform.SetSiblingIndex(dbcPanelTable.index);
        TableToggle tableToggle = toggle.GetComponent<TableToggle>();
        tableToggle.tableId = dbcPanelTable.id;
        tableToggle.sheet = this;
        tableToggle.SetName(DbcManager.GetGlobalText(dbcPanelTable.name_lang_id));
        tableToggle.data = dbcPanelTable.id;
        tableToggle.group = m_TableToggleGroup;
        tableToggle.isOn = false;
        tableToggle.onValueChanged.AddListener(OnTableChanged);
        tableToggle.onLocked.AddListener(OnLocked);
        return tableToggle;
    }

    /// <summary>
    /// Stretches the table over m_TableParent: the anchors span 0 to 1 and both offsets are zero.
    /// </summary>
    private PanelTable BuildTablePanel(garravex.PanelTableId tableId)
    {
        garravex.PanelTable dbcPanelTable;
        m_DbcPanelTables.TryGetValue(tableId, out dbcPanelTable);
        Object tablePanelObj = ResourceManager.Load(mDbcPanel.prefab_path, dbcPanelTable.table_prefab_name);
        GameObject tablePanelObjInst = Instantiate(tablePanelObj) as GameObject;
        RectTransform tablePanel = tablePanelObjInst.transform as RectTransform;
        tablePanel.SetParent(m_TableParent);
        tablePanel.localScale = Vector3.one;
        tablePanel.anchorMin = Vector2.zero;
        tablePanel.anchorMax = Vector2.one;
        tablePanel.offsetMin = tablePanel.offsetMax = Vector2.zero;
        PanelTable resultTable = tablePanelObjInst.GetComponent<PanelTable>();
        resultTable.tableId = dbcPanelTable.id;
        resultTable.sheet = this;
        return resultTable;
    }

    private void SwitchTable(bool isOn, garravex.PanelTableId tableId)
    {
        TableInfo tableInfo;
        m_TableInfos.TryGetValue(tableId, out tableInfo);
        if (isOn)
        {
            // The first switch-on builds the table and runs TableStart once before TableShow.
            // Later switch-ons only reactivate a hidden table and call TableShow again; an already
            // active table is left as it is.
            m_CurrentTableId = tableId;

            if (null == tableInfo.Table)
            {
                tableInfo.Table = BuildTablePanel(tableId);
                tableInfo.Table.TableStart();
                tableInfo.Table.TableShow();
            }
            else if (!tableInfo.Table.gameObject.activeSelf)
            {
                tableInfo.Table.gameObject.SetActive(true);
                tableInfo.Table.TableShow();
            }
        }
        else
        {
            // A tab that SheetTableUpdate just removed is still in the toggle group until its
            // deferred Destroy, so turning it off finds no entry.
            if (null != tableInfo && null != tableInfo.Table)
            {
                tableInfo.Table.TableHide();
                tableInfo.Table.gameObject.SetActive(false);
            }
        }
    }

    private void OnTableChanged(bool value, object data)
    {
        // Unboxes the id that BuildTableToggle stored in the toggle's data.
        garravex.PanelTableId tableId = (garravex.PanelTableId)data;
        SwitchTable(value, tableId);
    }
}
