/*
 * Shows the dungeon panel's tabs, limited to the configured tabs the player has unlocked. OnBegin
 * fills the tab-to-type maps, hooks up the buttons and server updates, then opens on either a
 * preselected tab or the first unlocked one. Each open or update rebuilds the unlocked list
 * through IsDungeonOpen, passes it to SheetTableUpdate and selects a tab. On open, the toggle list
 * is also scrolled so that tab is visible. The card-used button passes the current tab's dungeon
 * type on to the card-used panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class PanelDungeon : PanelSheetPopupLarge
{
    public Text PanelName;
    public ScrollRect TableToggleScroll;
    public GridLayoutGroup TableToggleLayoutGroup;
    public Button LootInfoBtn;
    public Text LootInfoBtnName;
    public Button CardUsedBtn;
    public Text CardUsedBtnName;
    public Button CloseBtn;

    /// <summary>
    /// Maps each dungeon tab to the dungeon type whose progress entry unlocks it; OnCardUsedClick
    /// reads it too. It is empty until OnBegin runs, so an IsDungeonOpen call before then logs
    /// every dungeon tab as unmapped.
    /// </summary>
    private Dictionary<garravex.PanelTableId, commdef.DUNGEON_TYPE> mTableId2DungeonType = new Dictionary<garravex.PanelTableId, commdef.DUNGEON_TYPE>();
    /// <summary>
    /// Only the hero tab is looked up here; the secret tab needs no secret type because it is
    /// always open.
    /// </summary>
    private Dictionary<garravex.PanelTableId, commdef.SECRET_TYPE> mTableId2SecretType = new Dictionary<garravex.PanelTableId, commdef.SECRET_TYPE>();

    protected override void OnPreStart()
    {
        PanelName.text = DbcManager.GetGlobalText(mDbcPanel.name_lang_id);
        LootInfoBtnName.text = DbcManager.GetUIText(garravex.UIText.btn_loot_info);
        CardUsedBtnName.text = DbcManager.GetUIText(garravex.UIText.btn_card_used);
    }

    protected override void OnBegin()
    {
        RegisterProtocolEvent<pb.user.S_DUNGEON_UPDATE>(pb.OPCODE.USER_S_DUNGEON_UPDATE, OnDungeonUpdate);
        RegisterProtocolEvent<pb.user.S_SECRET_UPDATE>(pb.OPCODE.USER_S_SECRET_UPDATE, OnSecretUpdate);

        // Dictionary.Add throws on a repeated key, so these fills rely on OnBegin running once per
        // panel instance.
        mTableId2DungeonType.Add(garravex.PanelTableId.dungeon_panel_table_giant, commdef.DUNGEON_TYPE.D_GIANT);
        mTableId2DungeonType.Add(garravex.PanelTableId.dungeon_panel_table_dragon, commdef.DUNGEON_TYPE.D_DRAGON);
        mTableId2DungeonType.Add(garravex.PanelTableId.dungeon_panel_table_death, commdef.DUNGEON_TYPE.D_DEATH);
        mTableId2DungeonType.Add(garravex.PanelTableId.dungeon_panel_table_magic, commdef.DUNGEON_TYPE.D_MAGIC);
        mTableId2DungeonType.Add(garravex.PanelTableId.dungeon_panel_table_fire, commdef.DUNGEON_TYPE.D_FIRE);
        mTableId2DungeonType.Add(garravex.PanelTableId.dungeon_panel_table_water, commdef.DUNGEON_TYPE.D_WATER);
        mTableId2DungeonType.Add(garravex.PanelTableId.dungeon_panel_table_wood, commdef.DUNGEON_TYPE.D_WOOD);
        mTableId2DungeonType.Add(garravex.PanelTableId.dungeon_panel_table_light, commdef.DUNGEON_TYPE.D_LIGHT);
        mTableId2DungeonType.Add(garravex.PanelTableId.dungeon_panel_table_dark, commdef.DUNGEON_TYPE.D_DARK);

        mTableId2SecretType.Add(garravex.PanelTableId.dungeon_panel_table_hero, commdef.SECRET_TYPE.ST_HERO);
        mTableId2SecretType.Add(garravex.PanelTableId.dungeon_panel_table_secret, commdef.SECRET_TYPE.ST_NORMAL);

        LootInfoBtn.onClick.AddListener(OnLootInfoClick);
        CardUsedBtn.onClick.AddListener(OnCardUsedClick);
        CloseBtn.onClick.AddListener(OnCloseClick);

        // A single argument is read as the tab to preselect; with any other argument count the
        // panel opens on the first unlocked tab.
        if (ArgsLength == 1)
        {
            InvokeArgs(new Callback<garravex.PanelTableId>(OnOpen));
        }
        else
        {
            OnOpen();
        }
    }

    private void OnOpen()
    {
        List<garravex.PanelTableId> validTableIdList = GetValidTableIdList();
        SheetTableUpdate(validTableIdList);
        garravex.PanelTableId firstTableId = GetFirstTableId(validTableIdList);
        SetTableOn(firstTableId);
        SetTableToggleContentPosition(firstTableId);
    }

    private void OnOpen(garravex.PanelTableId tableId)
    {
        List<garravex.PanelTableId> validTableId = GetValidTableIdList();
        SheetTableUpdate(validTableId);
        // The requested tab may be locked or not in this panel's configured list; either way the
        // first unlocked tab is used instead.
        if (validTableId.Contains(tableId))
        {
            SetTableOn(tableId);
            SetTableToggleContentPosition(tableId);
        }
        else
        {
            garravex.PanelTableId firstTableId = GetFirstTableId(validTableId);
            SetTableOn(firstTableId);
            SetTableToggleContentPosition(firstTableId);
        }
    }

    protected override bool VerifyTableValid()
    {
        return true;
    }

    private void OnDungeonUpdate(pb.user.S_DUNGEON_UPDATE msg)
    {
        List<garravex.PanelTableId> validTableId = GetValidTableIdList();
        SheetTableUpdate(validTableId);
        // The current tab stays selected while it is still unlocked; only a tab that dropped out
        // forces a switch. Unlike on open, the scroll position is not touched.
        if (!validTableId.Contains(m_CurrentTableId))
        {
            garravex.PanelTableId firstTableId = GetFirstTableId(validTableId);
            SetTableOn(firstTableId);
        }
    }

    private void OnSecretUpdate(pb.user.S_SECRET_UPDATE msg)
    {
        // The dungeon refresh never reads its message, so passing null is enough.
        OnDungeonUpdate(null);
    }

    /// <summary>
    /// Returns this panel's configured tabs, in configured order, that IsDungeonOpen accepts; the
    /// list can be empty.
    /// </summary>
    private List<garravex.PanelTableId> GetValidTableIdList()
    {
        List<garravex.PanelTableId> validTableId = new List<garravex.PanelTableId>();
        garravex.PanelTable[] dbcPanelTables = DbcManager.GetPanelTable(mDbcPanel.id);
        for (int i = 0; i < dbcPanelTables.Length; ++i)
        {
            if (IsDungeonOpen(dbcPanelTables[i].id))
            {
                validTableId.Add(dbcPanelTables[i].id);
            }
        }
        return validTableId;
    }

    /// <summary>
    /// Only unlocked tabs up to and including the target are counted, because locked ones are not
    /// in the list. If the target is never found, every unlocked tab is counted.
    /// </summary>
    private void SetTableToggleContentPosition(garravex.PanelTableId tableId)
    {
        int openTabCount = 0;
        garravex.PanelTable[] dbcPanelTables = DbcManager.GetPanelTable(mDbcPanel.id);
        for (int i = 0; i < dbcPanelTables.Length; ++i)
        {
            if (IsDungeonOpen(dbcPanelTables[i].id))
            {
                ++openTabCount;
            }
            if (dbcPanelTables[i].id == tableId)
            {
                break;
            }
        }
        RectTransform viewport = TableToggleScroll.viewport;
        float viewportHeight = viewport.rect.height;
        Vector2 anchoredPos = TableToggleScroll.content.anchoredPosition;
        anchoredPos.y = 0;
        Vector2 newAnchoredPos = anchoredPos;
        // Height of the rows through the target, minus the viewport, minus one trailing spacing,
        // floored at 0. Example: cell 100, spacing 10, viewport 300, 5th tab: 5*110-300-10 = 240.
        // For the 2nd tab, 220-310 is negative, so 0.
        newAnchoredPos.y = Mathf.Max(0, openTabCount * (TableToggleLayoutGroup.cellSize.y + TableToggleLayoutGroup.spacing.y) - viewportHeight - TableToggleLayoutGroup.spacing.y);
        if (newAnchoredPos != anchoredPos)
        {
            TableToggleScroll.content.anchoredPosition = newAnchoredPos;
        }
    }
   
    private bool IsDungeonOpen(garravex.PanelTableId tableId)
    {
        // The secret tab is always open. The hero tab opens through owned secret cards. Every
        // other tab opens once the player has a progress entry for its dungeon type.
        if (tableId == garravex.PanelTableId.dungeon_panel_table_secret)
        {
            return true;
        }
        else if (tableId == garravex.PanelTableId.dungeon_panel_table_hero)
        {
            commdef.SECRET_TYPE type;
            mTableId2SecretType.TryGetValue(tableId, out type);
            return IsSecretOpen(type);
        }
        else
        {
            commdef.DUNGEON_TYPE type;
            if (mTableId2DungeonType.TryGetValue(tableId, out type))
            {
                return Data.PlayerDataMgr.User.DungeonType2Progress.ContainsKey(type);
            }
            else
            {
                // A tab missing from mTableId2DungeonType is logged and treated as locked.
                Debugger.LogError("标签Id与地下城类型的映射关系遗漏：" + tableId);
            }
        }
        return false;
    }

    /// <summary>
    /// True when any card in the player's secret list has, for its born_star, a secret battle row
    /// of this type. Null rows are skipped, and an empty list gives false.
    /// </summary>
    private bool IsSecretOpen(commdef.SECRET_TYPE type)
    {
        for (int i = 0; i < Data.PlayerDataMgr.User.SecretInfoList.Count; ++i)
        {
            garravex.Card dbcCard = DbcManager.GetCard(Data.PlayerDataMgr.User.SecretInfoList[i].CardTemplateId);
            garravex.SecretBattle[] dbcSecretBattles = DbcManager.GetSecretBattle(dbcCard.born_star);
            for (int j = 0; j < dbcSecretBattles.Length; ++j)
            {
                if (dbcSecretBattles[j] != null && type == dbcSecretBattles[j].type)
                {
                    return true;
                }
            }
        }
        return false;
    }

    private void OnLootInfoClick()
    {
        GameUI.Open(garravex.PanelId.dungeon_loot_info);
    }

    private void OnCardUsedClick()
    {
        // Hero and secret tabs have no dungeon type, so they open the card-used panel on D_GIANT.
        // A dungeon tab passes its mapped type; an unmapped tab opens nothing.
        switch (m_CurrentTableId)
        {
            case garravex.PanelTableId.dungeon_panel_table_hero:
            case garravex.PanelTableId.dungeon_panel_table_secret:
                GameUI.Open(garravex.PanelId.dungeon_card_used, commdef.DUNGEON_TYPE.D_GIANT);
                return;
            default:
                {
                    commdef.DUNGEON_TYPE type;
                    if (mTableId2DungeonType.TryGetValue(m_CurrentTableId, out type))
                    {
                        GameUI.Open(garravex.PanelId.dungeon_card_used, type);
                    }
                }
                break;
        }
    }

    private void OnCloseClick()
    {
        GameUI.Close(DbcPanel.id);
    }
}
