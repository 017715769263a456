/*
 * Builds the tabs of the game-activity panel from the activities the player currently has. OnBegin
 * registers the S_GAME_ACTIVITY_UPDATE handler, fills the tab-to-activity map and then runs that
 * handler once itself. Each run keeps only the tabs whose mapped activity id is in the player's
 * GameActivityId2Info and refreshes the sheet. If the selected tab was dropped, it selects the
 * first remaining tab.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PanelGameActivity : PanelSheetPopupLarge {
    public Text PanelName;
    public Button CloseBtn;

    /// <summary>
    /// Maps each panel tab id to the main activity it stands for. It is filled in OnBegin and read
    /// by GetValidTableIdList.
    /// </summary>
    private Dictionary<garravex.PanelTableId, garravex.MainActivityType> mTableId2MainActivityType = new Dictionary<garravex.PanelTableId, garravex.MainActivityType>();

    protected override void OnPreStart() {
        PanelName.text = DbcManager.GetGlobalText(mDbcPanel.name_lang_id);
    }

    protected override void OnBegin() {
        RegisterProtocolEvent<pb.activity.S_GAME_ACTIVITY_UPDATE>(pb.OPCODE.ACTIVITY_S_GAME_ACTIVITY_UPDATE, OnGameActivityUpdate);

        // Dictionary.Add throws on a key that is already present, so these entries can be added
        // only once per instance.
        mTableId2MainActivityType.Add(garravex.PanelTableId.activity_panel_table_dungeon_secret, garravex.MainActivityType.secret_normal);
        mTableId2MainActivityType.Add(garravex.PanelTableId.activity_panel_table_dungeon_hero, garravex.MainActivityType.secret_hero);
        mTableId2MainActivityType.Add(garravex.PanelTableId.activity_panel_table_rune_remove_free, garravex.MainActivityType.rune_remove_free);
        mTableId2MainActivityType.Add(garravex.PanelTableId.activity_panel_table_dungeon_all_open, garravex.MainActivityType.all_dungeon);
        mTableId2MainActivityType.Add(garravex.PanelTableId.activity_panel_table_double_exp_gold, garravex.MainActivityType.double_gold_exp);
        mTableId2MainActivityType.Add(garravex.PanelTableId.activity_panel_table_tower_free, garravex.MainActivityType.tower_free);
        mTableId2MainActivityType.Add(garravex.PanelTableId.activity_panel_table_dungeon_free, garravex.MainActivityType.dungeon_free);
        mTableId2MainActivityType.Add(garravex.PanelTableId.activity_panel_table_online_energy, garravex.MainActivityType.online_present_energy);
        mTableId2MainActivityType.Add(garravex.PanelTableId.activity_panel_table_5_star_review, garravex.MainActivityType.five_star_review);

        CloseBtn.onClick.AddListener(OnCloseClick);

        // The handler does not read its message, so null is passed to build the first tab list
        // before any server update arrives.
        OnGameActivityUpdate(null);
    }


    /// <summary>
    /// Returns true unconditionally; which tabs appear is decided by GetValidTableIdList.
    /// </summary>
    protected override bool VerifyTableValid() {
        return true;
    }

    private void OnGameActivityUpdate(pb.activity.S_GAME_ACTIVITY_UPDATE msg) {
        List<garravex.PanelTableId> ids = GetValidTableIdList();
        SheetTableUpdate(ids);
        // The selection changes only when the current tab was filtered out, so an open tab stays
        // selected across updates.
        if (!ids.Contains(m_CurrentTableId)) {
            garravex.PanelTableId firstId = GetFirstTableId(ids);
            SetTableOn(firstId);
        }
    }

    private List<garravex.PanelTableId> GetValidTableIdList() {
        List<garravex.PanelTableId> ret = new List<garravex.PanelTableId>();
        garravex.PanelTable[] tables = DbcManager.GetPanelTable(mDbcPanel.id);
        for (int i = 0; i < tables.Length; ++i) {
            garravex.MainActivityType activityType;
            // A tab that is missing from the map is logged and left out of the list.
            if (mTableId2MainActivityType.TryGetValue(tables[i].id, out activityType)) {
                garravex.GameActivity activity = DbcManager.GetGameActivity(activityType);
                if (Data.PlayerDataMgr.User.GameActivityId2Info.ContainsKey(activity.id)) {
                    ret.Add(tables[i].id);
                }
            } else {
                Debugger.LogError(string.Format("标签Id与活动类型的映射关系遗漏：{0}", tables[i].id));
            }
        }
        return ret;
    }

    private void OnCloseClick() {
        GameUI.Close(DbcPanel.id);
    }
}
