/*
 * Shows the card-used panel with the tab for the dungeon type passed as its one argument selected,
 * and scrolls the tab list so that tab is visible. OnBegin must fill the type-to-tab map before
 * InvokeArgs calls OnOpen, which reads it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class PanelDungeonCardUsed : PanelSheetPopupLarge
{
    public Text PanelName;
    public ScrollRect TableToggleScroll;
    public GridLayoutGroup TableToggleLayoutGroup;
    public Button CloseBtn;

    private Dictionary<commdef.DUNGEON_TYPE, garravex.PanelTableId> mDungeonType2TableId = new Dictionary<commdef.DUNGEON_TYPE, garravex.PanelTableId>();

    protected override void OnPreStart()
    {
        PanelName.text = DbcManager.GetGlobalText(mDbcPanel.name_lang_id);
    }

    protected override void OnBegin()
    {
        mDungeonType2TableId.Add(commdef.DUNGEON_TYPE.D_GIANT, garravex.PanelTableId.dungeon_card_used_panel_table_giant);
        mDungeonType2TableId.Add(commdef.DUNGEON_TYPE.D_DRAGON, garravex.PanelTableId.dungeon_card_used_panel_table_dragon);
        mDungeonType2TableId.Add(commdef.DUNGEON_TYPE.D_DEATH, garravex.PanelTableId.dungeon_card_used_panel_table_death);
        mDungeonType2TableId.Add(commdef.DUNGEON_TYPE.D_MAGIC, garravex.PanelTableId.dungeon_card_used_panel_table_magic);
        mDungeonType2TableId.Add(commdef.DUNGEON_TYPE.D_FIRE, garravex.PanelTableId.dungeon_card_used_panel_table_fire);
        mDungeonType2TableId.Add(commdef.DUNGEON_TYPE.D_WATER, garravex.PanelTableId.dungeon_card_used_panel_table_water);
        mDungeonType2TableId.Add(commdef.DUNGEON_TYPE.D_WOOD, garravex.PanelTableId.dungeon_card_used_panel_table_wood);
        mDungeonType2TableId.Add(commdef.DUNGEON_TYPE.D_LIGHT, garravex.PanelTableId.dungeon_card_used_panel_table_light);
        mDungeonType2TableId.Add(commdef.DUNGEON_TYPE.D_DARK, garravex.PanelTableId.dungeon_card_used_panel_table_dark);

        CloseBtn.onClick.AddListener(OnCloseClick);

        InvokeArgs(new Callback<commdef.DUNGEON_TYPE>(OnOpen));
    }

    private void OnOpen(commdef.DUNGEON_TYPE type)
    {
        garravex.PanelTableId tableId;
        // An unmapped type leaves tableId at the enum's default value, which is then selected as
        // is.
        mDungeonType2TableId.TryGetValue(type, out tableId);
        SetTableOn(tableId);
        SetTableToggleContentPosition(tableId);
    }

    /// <summary>
    /// Unlike the dungeon panel, every configured tab counts here, so the row count is the target's
    /// configured index plus one. Example: index 6, cell 100, spacing 10, viewport 300 gives
    /// 7*110-300-10 = 460. A target not in the list gives 0 rows and an offset of 0.
    /// </summary>
    private void SetTableToggleContentPosition(garravex.PanelTableId tableId)
    {
        int rowCount = 0;
        garravex.PanelTable[] dbcPanelTables = DbcManager.GetPanelTable(mDbcPanel.id);
        for (int i = 0; i < dbcPanelTables.Length; ++i)
        {
            if (dbcPanelTables[i].id == tableId)
            {
                // The loop does not break, so if several entries share the id, the last one sets
                // the count.
                rowCount = dbcPanelTables[i].index + 1;
            }
        }
        RectTransform viewport = TableToggleScroll.viewport;
        float viewportHeight = viewport.rect.height;
        Vector2 anchoredPos = TableToggleScroll.content.anchoredPosition;
        anchoredPos.y = 0;
        Vector2 newAnchoredPos = anchoredPos;
        newAnchoredPos.y = Mathf.Max(0, rowCount * (TableToggleLayoutGroup.cellSize.y + TableToggleLayoutGroup.spacing.y) - viewportHeight - TableToggleLayoutGroup.spacing.y);
        if (newAnchoredPos != anchoredPos)
        {
            TableToggleScroll.content.anchoredPosition = newAnchoredPos;
        }
    }

    private void OnCloseClick()
    {
        GameUI.Close(DbcPanel.id);
    }
}
