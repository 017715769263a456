/*
 * Shows the player's world boss standing (rank, damage and level badge) in a tabbed popup with
 * buttons for loot info and history ranking. Fields start as placeholders, then OnBegin registers
 * handlers, selects the first sorted tab and queries the server. The query reply fills the fields
 * from player data and raises onDataChanged, and a switch to the settle or prepare state closes
 * the panel and opens a countdown.
 */
using UnityEngine;
using UnityEngine.UI;
using commdef;
using static Data;

public class PanelWorldBoss : PanelSheetPopupLarge {
	public UnityEngine.UI.Text PanelName;
	public UnityEngine.UI.Text MyRank;
	public UnityEngine.UI.Text MyDamage;
	public WorldBossLevelSlot MyLevelSlot;
	public UnityEngine.UI.Button LootInfoBtn;
	public UnityEngine.UI.Text LootInfoBtnName;
	public UnityEngine.UI.Button HistoryRankBtn;
	public UnityEngine.UI.Button CloseBtn;

	protected override void OnPreStart() {
		PanelName.text = DbcManager.GetGlobalText(mDbcPanel.name_lang_id);
		LootInfoBtnName.text = DbcManager.GetUIText(garravex.UIText.btn_loot_info);
		// The dashes and the hidden badge are placeholders until the query reply arrives.
		MyRank.text = MyDamage.text = "-";
		MyLevelSlot.gameObject.SetActive(false);
	}

	protected override void OnBegin() {
		RegisterProtocolEvent<pb.worldboss.S_UPDATE>(pb.OPCODE.WORLDBOSS_S_UPDATE, OnWorldBossUpdate);
		RegisterProtocolEvent<pb.worldboss.S_QUERY_INFO>(pb.OPCODE.WORLDBOSS_S_QUERY_INFO, OnWorldBossQueryInfo);

		LootInfoBtn.onClick.AddListener(OnLootInfoClick);
		HistoryRankBtn.onClick.AddListener(OnHistoryRankClick);
		CloseBtn.onClick.AddListener(OnCloseClick);

		var tableList = SortDbcPanelTable(mDbcPanel.id);
		SetTableOn(tableList[0].id);

		Session.SendMessage(pb.OPCODE.WORLDBOSS_C_QUERY_INFO, new pb.worldboss.C_QUERY_INFO());
	}

	void OnWorldBossUpdate(pb.worldboss.S_UPDATE msg) {
		switch (PlayerDataMgr.User.WorldBossInfo.State) {
			case commdef.WORLD_BOSS_STATE.WBS_SETTLE: GameUI.Close(DbcPanel.id); GameUI.Open(garravex.PanelId.countdown, PlayerDataMgr.User.WorldBossInfo.SettleExpiredUtc, DbcManager.GetUIText(garravex.UIText.popup_world_boss_settle)); break;
			case commdef.WORLD_BOSS_STATE.WBS_PREPARE: GameUI.Close(DbcPanel.id); GameUI.Open(garravex.PanelId.countdown, PlayerDataMgr.User.WorldBossInfo.PrepareExpiredUtc, DbcManager.GetUIText(garravex.UIText.popup_world_boss_not_appear_yet)); break;
		}
	}

	void OnWorldBossQueryInfo(pb.worldboss.S_QUERY_INFO msg) {
		// Values come from player data rather than from msg.
		MyDamage.text = PlayerDataMgr.User.WorldBossInfo.CurrentRank.Damage.ToString();
		// Rank 0 is shown as a dash.
		MyRank.text = PlayerDataMgr.User.WorldBossInfo.CurrentRank.Rank == 0 ? "-" : PlayerDataMgr.User.WorldBossInfo.CurrentRank.Rank.ToString();
		garravex.WorldBossLevelType levelType;
		int level;
		// WBL_NONE falls back to iron level 0 and logs an error, so the badge still shows.
		if (WORLD_BOSS_LEVEL.WBL_NONE != PlayerDataMgr.User.WorldBossInfo.CurrentRank.WorldBossLevel) {
			levelType = common.Logic.GetWorldBossLevelType(PlayerDataMgr.User.WorldBossInfo.CurrentRank.WorldBossLevel, out level);
		}
		else {
			levelType = garravex.WorldBossLevelType.iron;
			level = 0;
			Debugger.LogError("PanelWorldBoss::OnWorldBossQueryInfo:当前排名的WORLD_BOSS_LEVEL为WBL_NONE，应默认为WBL_IRON");
		}
		MyLevelSlot.gameObject.SetActive(true);
		MyLevelSlot.Refresh(levelType, level);
		// Lets listeners on the base panel's onDataChanged react once the info has arrived.
		onDataChanged.Invoke();
	}

	void OnLootInfoClick() {
		GameUI.Open(garravex.PanelId.world_boss_loot_info);
	}

	void OnHistoryRankClick() {
		GameUI.Open(garravex.PanelId.world_boss_history_rank);
	}

	void OnCloseClick() {
		GameUI.Close(DbcPanel.id);
	}

}
