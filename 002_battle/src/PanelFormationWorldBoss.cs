/*
 * Builds the world boss team selection screen: a row of formation slots above a virtualized scroll
 * list of eligible cards. OnStart creates the slots and the scroll optimizer, then asks the server
 * which cards were already used, and the reply fills the wait list. Toggling a list cell, clicking
 * or dragging a slot, dropping and auto-place all flip slot IsActive flags. Each then calls
 * UpdateCell, RefreshSlotShine and RefreshFormationCount so that cell locks, the guide shine and
 * the counter match the slots. The fight button runs client-side checks and sends the active
 * slots' card ids, and the server's challenge reply either stores a return jump or opens an alert.
 */
using UnityEngine;
using System.Collections.Generic;
using static Data;

public class PanelFormationWorldBoss : PanelNormal {
	public UnityEngine.UI.Text PanelName;
	public UnityEngine.UI.Text SecondaryName;
	public UnityEngine.UI.Text BattleInstruction1;
	public UnityEngine.UI.Text BattleInstruction2;
	public UnityEngine.UI.Text FormationCount;
	public UnityEngine.RectTransform[] CardSlotParents;
	public GameObject[] CardGuideShines;
	public UnityEngine.UI.ScrollRect CardWaitScroll;
	public UIGridLayoutGroup GridLayoutGroup;
	public UnityEngine.UI.Text NoCardText;
	public Digital CostDigital;
	public UnityEngine.UI.Button AutoPlaceBtn;
	public UnityEngine.UI.Text AutoPlaceBtnName;
	public UIAnimationButton BattleBtn;
	public UnityEngine.UI.Text BattleBtnName;
	public UnityEngine.UI.Button CloseBtn;

	/// <summary>
	/// Wait-list cell prefab, loaded in OnStart and cloned by OnBuildCell for each cell the
	/// optimizer asks for.
	/// </summary>
	private Object mCellPrefab;
	/// <summary>
	/// One slot per battle_card_max position, where index i holds PositionNumber i+1; an active
	/// slot holds a placed card and an inactive one counts as empty.
	/// </summary>
	private FormationCardSlot[] mAllyFormationSlotList;
	/// <summary>
	/// Stays null until the used-card reply arrives, and both cell callbacks index into it, so cell
	/// building is started only in that reply.
	/// </summary>
	private List<CardFormationInfo> mWaitCardFormationInfoList;
	/// <summary>
	/// Card ids the server reported as already used today; auto-place skips them and the
	/// locked-toggle handler alerts on them.
	/// </summary>
	private List<int> mUsedCardIdList = new List<int>();
	private ScrollOptimizer1 mScrollOptimizer;

	/// <summary>
	/// The panel drives the scroll optimizer every frame, and the null check covers frames before
	/// OnStart creates it.
	/// </summary>
	void Update() {
		if (mScrollOptimizer != null) {
			mScrollOptimizer.Update();
		}
	}

	protected override void OnStart() {
		RegisterProtocolEvent<pb.worldboss.S_UPDATE>(pb.OPCODE.WORLDBOSS_S_UPDATE, OnWorldBossUpdate);
		RegisterProtocolEvent<pb.worldboss.S_QUERY_USED_CARD>(pb.OPCODE.WORLDBOSS_S_QUERY_USED_CARD, OnWorldBossQueryUsedCard);
		RegisterProtocolEvent<pb.worldboss.S_CHALLENGE>(pb.OPCODE.WORLDBOSS_S_CHALLENGE, OnWorldBossChallenge);

		PanelName.text = DbcManager.GetGlobalText(mDbcPanel.name_lang_id);
		SecondaryName.text = DbcManager.GetUIText(garravex.UIText.text_world_boss_name);

		var config = DbcManager.GetConfig();
		BattleInstruction1.text = string.Format(DbcManager.GetUIText(garravex.UIText.text_can_join_xxx_card_with_xxx_level),
			config.world_boss_formation_min, config.world_boss_formation_max, config.world_boss_card_min_level);
		// The 1 is the per-day join count put into the bracketed hint.
		BattleInstruction2.text = string.Format("({0})", string.Format(DbcManager.GetUIText(garravex.UIText.text_every_card_can_join_one_time_every_day), 1));
		NoCardText.text = DbcManager.GetUIText(garravex.UIText.text_no_card_can_join_battle);
		// Kept hidden until the used-card reply shows whether the wait list is empty.
		NoCardText.gameObject.SetActive(false);
		CostDigital.Refresh("Prefab/Icon/Common", "card_level_digital", config.world_boss_energy_cost);
		AutoPlaceBtnName.text = DbcManager.GetUIText(garravex.UIText.text_auto_place);
		BattleBtnName.text = DbcManager.GetUIText(garravex.UIText.btn_fight);
		AutoPlaceBtn.onClick.AddListener(OnAutoPlaceClick);
		BattleBtn.onClick.AddListener(OnBattleClick);
		CloseBtn.onClick.AddListener(OnCloseClick);

		// Slots must exist before any cell update, since OnUpdateCell looks up placed cards
		// through GetFormationCardSlot.
		BuildFormationSlot();
		mCellPrefab = ResourceManager.Load("Prefab/Common", "FormationWaitCardSlot");
		mScrollOptimizer = new ScrollOptimizer1(GridLayoutGroup, OnBuildCell, OnUpdateCell);

		// Nothing appears in the scroll list until OnWorldBossQueryUsedCard handles the reply to
		// this request.
		Session.SendMessage(pb.OPCODE.WORLDBOSS_C_QUERY_USED_CARD, new pb.worldboss.C_QUERY_USED_CARD());
	}

	/// <summary>
	/// Reads the state from player data rather than from the message; in settle or prepare state it
	/// returns to the map and opens a countdown to that phase's end, and any other state leaves the
	/// panel open.
	/// </summary>
	void OnWorldBossUpdate(pb.worldboss.S_UPDATE msg) {
		switch (PlayerDataMgr.User.WorldBossInfo.State) {
			case commdef.WORLD_BOSS_STATE.WBS_SETTLE: OnCloseClick(); GameUI.Open(garravex.PanelId.countdown, PlayerDataMgr.User.WorldBossInfo.SettleExpiredUtc, DbcManager.GetUIText(garravex.UIText.popup_world_boss_settle)); break;
			case commdef.WORLD_BOSS_STATE.WBS_PREPARE: OnCloseClick(); GameUI.Open(garravex.PanelId.countdown, PlayerDataMgr.User.WorldBossInfo.PrepareExpiredUtc, DbcManager.GetUIText(garravex.UIText.popup_world_boss_not_appear_yet)); break;
		}
	}

	void OnWorldBossQueryUsedCard(pb.worldboss.S_QUERY_USED_CARD msg) {
		mWaitCardFormationInfoList = BuildWaitCardFormationInfoList(msg.used_cards);
		// The cell count equals the eligible card count, used cards included, so used cards still
		// show as locked cells.
		mScrollOptimizer.SetMaxCell(mWaitCardFormationInfoList.Count);
		mScrollOptimizer.start = true;
		if (msg.used_cards.Count > 0) {
			mUsedCardIdList.AddRange(msg.used_cards);
		}
		// Shows the empty notice only when no card passed the eligibility filter.
		NoCardText.gameObject.SetActive(0 == mWaitCardFormationInfoList.Count);
	}

	/// <summary>
	/// OK only stores a jump to the map panel with the world boss parameter in GameUICache; every
	/// error code opens an alert, and codes that refer to a config limit put that number into the
	/// text.
	/// </summary>
	void OnWorldBossChallenge(pb.worldboss.S_CHALLENGE msg) {
		switch (msg.error_code) {
			case pb.worldboss.S_CHALLENGE.ERROR_CODE.OK:
				Singleton<GameUICache>.Instance.BattleJump = new GameUICache.Node() { PanelId = garravex.PanelId.map, ParamList = new object[] { garravex.PanelId.world_boss } };
				break;
			case pb.worldboss.S_CHALLENGE.ERROR_CODE.CHANCE_USED_UP:
				var config2 = DbcManager.GetConfig();
				GameUI.Open(garravex.PanelId.alert, string.Format(DbcManager.GetUIText(garravex.UIText.alert_xxx_battle_times_at_most_every_day), config2.world_boss_daily_challenge_count));
				break;
			case pb.worldboss.S_CHALLENGE.ERROR_CODE.NOT_ENOUGH_ENERGY:
				GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_energy_not_enough));
				break;
			case pb.worldboss.S_CHALLENGE.ERROR_CODE.NOT_ENOUGH_CARDS:
				var config4 = DbcManager.GetConfig();
				GameUI.Open(garravex.PanelId.alert, string.Format(DbcManager.GetUIText(garravex.UIText.alert_select_xxx_card_at_least), config4.world_boss_formation_min));
				break;
			case pb.worldboss.S_CHALLENGE.ERROR_CODE.TOO_MUCH_CARDS:
				var config5 = DbcManager.GetConfig();
				GameUI.Open(garravex.PanelId.alert, string.Format(DbcManager.GetUIText(garravex.UIText.text_can_join_xxx_card_at_most), config5.world_boss_formation_max));
				break;
			case pb.worldboss.S_CHALLENGE.ERROR_CODE.CARD_LEVEL_LIMIT:
				var config6 = DbcManager.GetConfig();
				GameUI.Open(garravex.PanelId.alert, string.Format(DbcManager.GetUIText(garravex.UIText.alert_battle_card_must_reach_xxx_level), config6.world_boss_card_min_level));
				break;
			case pb.worldboss.S_CHALLENGE.ERROR_CODE.CAN_FIGHT_ONLY_ONCE:
				GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_card_has_joined_battle));
				break;
			default:
				GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_unknow_error));
				Debugger.LogError("开始世界BOSS战失败，错误码：" + msg.error_code);
				break;
		}
	}

	/// <summary>
	/// The optimizer may ask for indexes past the list end; those get null instead of a cell.
	/// </summary>
	GameObject OnBuildCell(int index) {
		return index < mWaitCardFormationInfoList.Count ? Instantiate(mCellPrefab) as GameObject : null;
	}

	/// <summary>
	/// Rebinds a pooled cell to the card at index. Listeners are removed first so that setting isOn
	/// below does not call OnWaitCardSlotChanged, and are re-added at the end.
	/// </summary>
	void OnUpdateCell(int index, ScrollCell cell) {
		if (index < mWaitCardFormationInfoList.Count) {
			var slot = cell as FormationWaitCardSlot;
			// SlotId is 1-based, so index 0 becomes slot 1.
			slot.SlotId = index + 1;
			slot.SlotToggle.onValueChanged.RemoveAllListeners();
			slot.SlotToggle.onLocked.RemoveAllListeners();
			// There are three cases: an unplaced used card is locked, an unplaced unused card is
			// locked only while the formation is full, and a placed card is on and unlocked so it
			// can be toggled off. With 5 of 5 slots active, tapping any unplaced card reaches
			// OnWaitCardSlotLocked.
			if (null == GetFormationCardSlot(mWaitCardFormationInfoList[index].CardInfo.Id)) {
				slot.SlotToggle.isOn = false;
				if (mWaitCardFormationInfoList[index].Used) {
					slot.Refresh(mWaitCardFormationInfoList[index].CardInfo, true);
					slot.SlotToggle.isLocked = true;
				}
				else {
					slot.Refresh(mWaitCardFormationInfoList[index].CardInfo, false);
					slot.SlotToggle.isLocked = IsFormationFull();
				}
			}
			else {
				slot.Refresh(mWaitCardFormationInfoList[index].CardInfo, false);
				slot.SlotToggle.isLocked = false;
				slot.SlotToggle.isOn = true;
			}
			slot.SlotToggle.onValueChanged.AddListener(OnWaitCardSlotChanged);
			slot.SlotToggle.onLocked.AddListener(OnWaitCardSlotLocked);
		}
	}

	/// <summary>
	/// Takes cards from both bag and storage, skipping rainbow or demon templates and cards below
	/// the minimum level, and keeps used cards with Used set. With a minimum of 30, a level 29 card
	/// is dropped and a used level 30 card is listed as Used.
	/// </summary>
	List<CardFormationInfo> BuildWaitCardFormationInfoList(List<int> usedCardIdList) {
		var config = DbcManager.GetConfig();
		var list = new List<CardFormationInfo>();
		foreach (var kv in PlayerDataMgr.User.CardId2BagCardInfo) {
			var cardInfo = kv.Value;
			if (common.Logic.IsRainbowOrDemonCard(cardInfo.TemplateId) || cardInfo.Level < config.world_boss_card_min_level) {
				continue;
			}
			list.Add(new CardFormationInfo() { Used = usedCardIdList.Contains(cardInfo.Id), CardInfo = cardInfo });
		}
		foreach (var kv in PlayerDataMgr.User.CardId2StorageCardInfo) {
			var cardInfo = kv.Value;
			if (common.Logic.IsRainbowOrDemonCard(cardInfo.TemplateId) || cardInfo.Level < config.world_boss_card_min_level) {
				continue;
			}
			list.Add(new CardFormationInfo() { Used = usedCardIdList.Contains(cardInfo.Id), CardInfo = cardInfo });
		}
		// Sorting is skipped for zero or one card, where order cannot change.
		if (list.Count > 1) {
			list.Sort(new FormationSortCompare());
		}
		return list;
	}

	/// <summary>
	/// Creates a hidden, empty slot under each of the first battle_card_max parents and hides the
	/// remaining parents. Each used parent gets drag and drop components wired back to this panel.
	/// </summary>
	void BuildFormationSlot() {
		var battleType = DbcManager.GetBattleType(commdef.BATTLE_TYPE.PVE_WORLD_BOSS);
		mAllyFormationSlotList = new FormationCardSlot[battleType.battle_card_max];
		var localScalee = Vector3.one;
		var anchoredPosition = Vector2.zero;
		var formationSlotPrefab = ResourceManager.Load("Prefab/Common", "FormationCardSlot");
		for (int i = 0; i < CardSlotParents.Length; i++) {
			if (i < battleType.battle_card_max) {
				CardSlotParents[i].gameObject.SetActive(true);
				var prefab = Instantiate(formationSlotPrefab) as GameObject;
				var prefabRect = prefab.transform as RectTransform;
				prefabRect.SetParent(CardSlotParents[i]);
				prefabRect.localScale = localScalee;
				prefabRect.anchoredPosition = anchoredPosition;
				var slot = prefab.GetComponent<FormationCardSlot>();
				// PositionNumber is 1-based; OnDropFormationCard maps it back to an array index
				// with dstPositionNumber - 1.
				slot.PositionNumber = i + 1;
				slot.ClickCallback = OnFormationSlotClick;
				slot.IsActive = false;
				slot.gameObject.SetActive(false);
				var dragCard = CardSlotParents[i].gameObject.AddComponent<DragFormationCard>();
				dragCard.FormationSlot = slot;
				dragCard.DragEndCallback = OnDragEnd;
				var dropCard = CardSlotParents[i].gameObject.AddComponent<DropFormationCard>();
				dropCard.PositionNumber = i + 1;
				dropCard.DropFormationCardCallback = OnDropFormationCard;
				mAllyFormationSlotList[i] = slot;
			}
			else {
				CardSlotParents[i].gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Returns the active, non-aid slot holding cardId, and null means the card is not placed; cell
	/// binding, auto-place and toggle-off all rely on this.
	/// </summary>
	FormationCardSlot GetFormationCardSlot(int cardId) {
		for (int i = 0; i < mAllyFormationSlotList.Length; i++) {
			var slot = mAllyFormationSlotList[i];
			if (slot.IsActive && !slot.IsAid && slot.CardInfo.Id == cardId) {
				return slot;
			}
		}
		return null;
	}

	/// <summary>
	/// Lowest-index inactive slot, or null when every slot is active.
	/// </summary>
	FormationCardSlot GetFirstEmptyFormationSlot() {
		for (int i = 0; i < mAllyFormationSlotList.Length; i++) {
			var slot = mAllyFormationSlotList[i];
			if (!slot.IsActive) {
				return slot;
			}
		}
		return null;
	}

	bool IsFormationFull() {
		for (int i = 0; i < mAllyFormationSlotList.Length; i++) {
			if (!mAllyFormationSlotList[i].IsActive) {
				return false;
			}
		}
		return true;
	}

	List<FormationCardSlot> GetEmptyFormationSlot() {
		var list = new List<FormationCardSlot>();
		for (int i = 0; i < mAllyFormationSlotList.Length; i++) {
			var slot = mAllyFormationSlotList[i];
			if (!slot.IsActive) {
				list.Add(slot);
			}
		}
		return list;
	}

	/// <summary>
	/// Matches on both round id and position number, and returns null when no slot matches.
	/// </summary>
	FormationCardSlot GetFormationSlot(int roundId, int positionNumber) {
		for (int i = 0; i < mAllyFormationSlotList.Length; i++) {
			var slot = mAllyFormationSlotList[i];
			if (roundId == slot.RoundId && positionNumber == slot.PositionNumber) {
				return slot;
			}
		}
		return null;
	}

	/// <summary>
	/// Lights the guide only on the first empty slot. Slots [active, empty, empty] light index 1
	/// only, and a full formation lights none, because once firstEmptyIndex is set every later slot
	/// is turned off.
	/// </summary>
	void RefreshSlotShine() {
		for (int i = 0, firstEmptyIndex = -1; i < mAllyFormationSlotList.Length; i++) {
			if (mAllyFormationSlotList[i].IsActive || firstEmptyIndex != -1) {
				CardGuideShines[i].SetActive(false);
				continue;
			}
			firstEmptyIndex = i;
			CardGuideShines[i].SetActive(true);
		}
	}

	int GetFormationCount() {
		int count = 0;
		for (int i = 0; i < mAllyFormationSlotList.Length; i++) {
			if (mAllyFormationSlotList[i].IsActive) {
				count++;
			}
		}
		return count;
	}

	void RefreshFormationCount() {
		// Shows placed over total slots, for example 3/5.
		FormationCount.text = string.Format("{0}/{1}", GetFormationCount(), mAllyFormationSlotList.Length);
	}

	/// <summary>
	/// Walks the sorted wait list, skips used ids and cards already placed, and stops at needCount.
	/// With needCount 2 and the list [used A, B, placed C, D, E], it returns [B, D].
	/// </summary>
	List<CardInfo> BuildAutoPlaceCardInfoList(int needCount) {
		var list = new List<CardInfo>();
		for (int i = 0, count = 0; i < mWaitCardFormationInfoList.Count; i++) {
			var cardInfo = mWaitCardFormationInfoList[i].CardInfo;
			if (mUsedCardIdList.Contains(cardInfo.Id) || null != GetFormationCardSlot(cardInfo.Id)) {
				continue;
			}
			list.Add(cardInfo);
			count++;
			if (count >= needCount) {
				break;
			}
		}
		return list;
	}

	/// <summary>
	/// Card ids go out in position order, and empty slots are left out.
	/// </summary>
	void RequestBattle() {
		var msg = new pb.worldboss.C_CHALLENGE();
		for (int i = 0; i < mAllyFormationSlotList.Length; i++) {
			if (mAllyFormationSlotList[i].IsActive) {
				msg.formation.Add(mAllyFormationSlotList[i].CardInfo.Id);
			}
		}
		Session.SendMessage(pb.OPCODE.WORLDBOSS_C_CHALLENGE, msg);
	}

	/// <summary>
	/// A finished drag empties the dragged slot, then the cell locks, shine and count are refreshed
	/// to match.
	/// </summary>
	void OnDragEnd(FormationCardSlot dragSlot) {
		dragSlot.IsActive = false;
		dragSlot.gameObject.SetActive(false);
		mScrollOptimizer.UpdateCell();
		RefreshSlotShine();
		RefreshFormationCount();
		SeManager.Play(PlayerDataMgr.Config.SeUIButton02);
	}

	/// <summary>
	/// Dropping onto its own position only shows the slot again. Dropping onto an occupied slot
	/// swaps the two cards, and dropping onto an empty slot moves the card there and empties the
	/// source.
	/// </summary>
	void OnDropFormationCard(FormationCardSlot srcSlot, int dstRoundId, int dstPositionNumber) {
		SeManager.Play(PlayerDataMgr.Config.SeUIButton03);
		if (dstPositionNumber == srcSlot.PositionNumber) {
			srcSlot.gameObject.SetActive(true);
			srcSlot.PlayAnim();
			return;
		}
		// The source card and aid id are captured first, because during a swap srcSlot.Refresh
		// overwrites them before dstSlot is refreshed.
		var srcCardInfo = srcSlot.CardInfo;
		var srcAidId = srcSlot.AidId;
		var dstSlot = mAllyFormationSlotList[dstPositionNumber - 1];
		if (dstSlot.IsActive) {
			var dstCardInfo = dstSlot.CardInfo;
			var dstAidId = dstSlot.AidId;
			srcSlot.IsActive = true;
			srcSlot.gameObject.SetActive(true);
			srcSlot.Refresh(dstCardInfo, dstAidId);
			srcSlot.PlayAnim();
		}
		else {
			srcSlot.IsActive = false;
			srcSlot.gameObject.SetActive(false);
			dstSlot.IsActive = true;
			dstSlot.gameObject.SetActive(true);
		}
		dstSlot.Refresh(srcCardInfo, srcAidId);
		dstSlot.PlayAnim();
		RefreshSlotShine();
	}

	/// <summary>
	/// data is the cell's CardInfo. Turning on places the card in the first empty slot with aid id
	/// 0, and turning off clears the slot holding it, if there is one. UpdateCell then recomputes
	/// locks, so filling the last slot locks every unplaced cell.
	/// </summary>
	void OnWaitCardSlotChanged(bool value, object data) {
		var cardInfo = data as CardInfo;
		if (value) {
			var slot = GetFirstEmptyFormationSlot();
			slot.IsActive = true;
			slot.gameObject.SetActive(true);
			slot.Refresh(cardInfo, 0L);
			slot.PlayAnim();
		}
		else {
			var slot = GetFormationCardSlot(cardInfo.Id);
			if (null != slot) {
				slot.IsActive = false;
				slot.gameObject.SetActive(false);
			}
		}
		mScrollOptimizer.UpdateCell();
		RefreshSlotShine();
		RefreshFormationCount();
	}

	/// <summary>
	/// Tapping a locked cell explains why it is locked: a full formation is checked first, then
	/// prior use. Otherwise nothing is shown.
	/// </summary>
	void OnWaitCardSlotLocked(object data) {
		if (IsFormationFull()) {
			GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_formation_full));
			return;
		}
		var cardInfo = data as CardInfo;
		if (mUsedCardIdList.Contains(cardInfo.Id)) {
			GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_card_has_joined_battle));
			return;
		}
	}

	void OnFormationSlotClick(FormationCardSlot slot) {
		slot.IsActive = false;
		slot.gameObject.SetActive(false);
		mScrollOptimizer.UpdateCell();
		RefreshSlotShine();
		RefreshFormationCount();
	}

	/// <summary>
	/// Fills empty slots in position order with candidates. With 2 empty slots and only 1
	/// candidate, only the first empty slot is filled. A full formation or no candidate opens an
	/// alert instead.
	/// </summary>
	void OnAutoPlaceClick() {
		var slotList = GetEmptyFormationSlot();
		if (slotList.Count == 0) {
			GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_formation_full));
			return;
		}
		var cardInfoList = BuildAutoPlaceCardInfoList(slotList.Count);
		if (cardInfoList.Count == 0) {
			GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_no_card_can_auto_place)); 
			return;
		}
		for (int i = 0; i < slotList.Count && i < cardInfoList.Count; i++) {
			slotList[i].IsActive = true;
			slotList[i].gameObject.SetActive(true);
			slotList[i].Refresh(cardInfoList[i], 0L);
			slotList[i].PlayAnim();
		}
		mScrollOptimizer.UpdateCell();
		RefreshSlotShine();
		RefreshFormationCount();
	}

	/// <summary>
	/// Checks remaining challenges, the minimum card count and energy before sending. The maximum
	/// card count and level limits are left to the server's reply in OnWorldBossChallenge, and an
	/// energy shortfall opens the energy panel rather than an alert.
	/// </summary>
	void OnBattleClick() {
		var config = DbcManager.GetConfig();
		if (PlayerDataMgr.User.WorldBossInfo.RemainChallengeCount < 1) {
			GameUI.Open(garravex.PanelId.alert, string.Format(DbcManager.GetUIText(garravex.UIText.alert_xxx_battle_times_at_most_every_day), config.world_boss_daily_challenge_count));
			return;
		}
		var ownCardCount = GetFormationCount();
		if (ownCardCount < config.world_boss_formation_min) {
			GameUI.Open(garravex.PanelId.alert, string.Format(DbcManager.GetUIText(garravex.UIText.alert_select_xxx_card_at_least), config.world_boss_formation_min));
			return;
		}
		if (PlayerDataMgr.User.BaseAttr.Energy < config.world_boss_energy_cost) {
			GameUI.Open(garravex.PanelId.energy_deficiency);
			return;
		}
		if (PlayerDataMgr.User.BaseAttr.Energy < config.world_boss_energy_cost) {
			GameUI.Open(garravex.PanelId.energy_deficiency);
			return;
		}
		RequestBattle();
	}

	/// <summary>
	/// Closing also reopens the map with the world boss parameter, which the state handler reuses
	/// when it leaves this screen.
	/// </summary>
	void OnCloseClick() {
		GameUI.Close(DbcPanel.id);
		GameUI.Open(garravex.PanelId.map, garravex.PanelId.world_boss);
	}

}
