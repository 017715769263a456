/*
 * Lets the player set a two-round attack lineup against one guild battle rival and request the
 * fight. OnStart registers server replies, builds the fixed ally slots and the scrolling pool of
 * owned cards, then OnOpen either draws the rival's two rounds from its arguments or asks the
 * server for them, and always asks for the player's killed cards. The killed-card reply builds the
 * pool and restores the lineup saved in local prefs, so ally slots stay empty until it arrives.
 * Picking, dragging and clicking cards edit mAllyFormationSlotList, and the handlers then refresh
 * the leader skill bars and, in most cases, the pool cells or the empty-slot hint. The battle
 * button checks the lineup and battle state, sends the lineup and saves it locally.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using garravex;
using pb;

public class PanelFormationGuildBattle : PanelNormal
{
	/// <summary>
	/// Handlers are registered before OnOpen runs, so the replies to the queries it sends are
	/// caught. The ally slot array is built here, before the killed-card reply, because that reply
	/// and every pool cell update search it.
	/// </summary>
	protected override void OnStart()
	{
		// 离开公会
		RegisterProtocolEvent<guild.S_LEAVE_GUILD>(OPCODE.GUILD_S_LEAVE_GUILD, OnLeaveGuild);

		// 进入公会战每周内结算时段
		RegisterProtocolEvent<guild.S_WEEKLY_SETTLE_START>(OPCODE.GUILD_S_WEEKLY_SETTLE_START, OnWeeklySettleStart);

		// 查询公会战敌方阵容
		RegisterProtocolEvent<guild.S_QUERY_RIVAL_FORMATION>(OPCODE.GUILD_S_QUERY_RIVAL_FORMATION, OnQueryEnemyFormation);

		// 查询公会成员已阵亡卡牌
		RegisterProtocolEvent<guild.S_QUERY_KILLED_CARD>(OPCODE.GUILD_S_QUERY_KILLED_CARD, OnQueryKilledCard);

		// 开始公会战
		RegisterProtocolEvent<pb.battle.S_BATTLE_START_GUILD>(OPCODE.BATTLE_S_BATTLE_START_GUILD, OnBattleStartGuild);


		PanelName.text = DbcManager.GetGlobalText(mDbcPanel.name_lang_id);
		BattleBtnName.text = DbcManager.GetUIText(UIText.btn_fight);

		BattleBtn.onClick.AddListener(OnBattleClick);
		CloseBtn.onClick.AddListener(OnCloseClick);

		BuildAllyFormationSlot();

		mCellPrefab = ResourceManager.Load("Prefab/Common", "FormationWaitCardSlot");
		mScrollOptimizer = new ScrollOptimizer1(GridLayoutGroup, OnBuildCell, OnUpdateCell);

		// Takes three panel arguments in order: rival id, round-one enemy lineup, round-two enemy
		// lineup; either list may be null or empty.
		InvokeArgs<long, List<guild.RivalCard>, List<guild.RivalCard>>(OnOpen);
	}

	// 打开布阵面板
	private void OnOpen(long rivalId, List<guild.RivalCard> enemyRound1FormationList, List<guild.RivalCard> enemyRound2FormationList)
	{
		// Stored first because OnQueryEnemyFormation drops replies for any other rival, and
		// RequestBattle sends this id.
		mRivalId = rivalId;
		// Both rounds must be present to draw them locally; if either is missing or empty, neither
		// is drawn here and the server is asked for both, answered in OnQueryEnemyFormation.
		if (null == enemyRound1FormationList || 0 == enemyRound1FormationList.Count || null == enemyRound2FormationList || 0 == enemyRound2FormationList.Count)
		{
			// 如果没有给出敌军阵型，则主动请求查询
			guild.C_QUERY_RIVAL_FORMATION request = new guild.C_QUERY_RIVAL_FORMATION();
			request.rival_id = mRivalId;
			Session.SendMessage(OPCODE.GUILD_C_QUERY_RIVAL_FORMATION, request);
		}
		else
		{
			// 构建敌军阵型界面
			BuildEnemySlot(EnemyCardRound1Parents, enemyRound1FormationList);
			BuildEnemySlot(EnemyCardRound2Parents, enemyRound2FormationList);
		}

		// 查询已阵亡卡牌
		Session.SendMessage(OPCODE.GUILD_C_QUERY_KILLED_CARD, new guild.C_QUERY_KILLED_CARD());
	}

	// 离开公会
	private void OnLeaveGuild(guild.S_LEAVE_GUILD msg)
	{
		// 关闭公会战相关界面
		GameUI.Close(DbcPanel.id);

		// The return target is read and cleared before opening it, so it is used at most once even
		// if another close path reads the cache later.
		GameUICache.Node node = Singleton<GameUICache>.Instance.GuildBattleJump;
		Singleton<GameUICache>.Instance.GuildBattleJump = null;
		if (null != node)
		{
			GameUI.Open(node.PanelId, node.ParamList);
		}
	}

	// 进入公会战每周内结算时段
	void OnWeeklySettleStart(guild.S_WEEKLY_SETTLE_START msg)
	{
		// 关闭公会战相关界面
		GameUI.Close(DbcPanel.id);

		// Same one-shot return jump as on leaving the guild; the settlement countdown then opens
		// after it, on top.
		GameUICache.Node node = Singleton<GameUICache>.Instance.GuildBattleJump;
		Singleton<GameUICache>.Instance.GuildBattleJump = null;
		if (null != node)
		{
			GameUI.Open(node.PanelId, node.ParamList);
		}

		// 打开结算倒计时提示
		GameUI.Open(garravex.PanelId.countdown, Data.PlayerDataMgr.GuildBattle.WeeklySettleEndUtc, DbcManager.GetUIText(UIText.popup_guild_battle_weekly_settle));
	}

	// 查询公会战敌方阵容
	private void OnQueryEnemyFormation(guild.S_QUERY_RIVAL_FORMATION msg)
	{
		// Replies for a rival other than mRivalId are ignored, so a stale answer cannot draw the
		// wrong lineup.
		if (mRivalId != msg.rival_id) return;

		// Each round is handled on its own: an empty round only logs an error and draws nothing
		// for that round, while the other round is still drawn.
		if (0 == msg.round_1.Count)
		{
			Debugger.LogError("公会战敌方Round1阵容列表无效");
		}
		else
		{
			BuildEnemySlot(EnemyCardRound1Parents, msg.round_1);
		}

		if (0 == msg.round_2.Count)
		{
			Debugger.LogError("公会战敌方Round2阵容列表无效");
		}
		else
		{
			BuildEnemySlot(EnemyCardRound2Parents, msg.round_2);
		}
	}

	// 查询公会成员阵亡卡牌
	private void OnQueryKilledCard(guild.S_QUERY_KILLED_CARD msg)
	{
		// The pool is rebuilt from the bag with killed cards flagged Used, and the optimizer is
		// sized to it before being started, so cells never ask for an index past the list.
		mWaitCardFormationInfoList = BuildWaitCardFormationInfoList(msg.killed_card_id);
		mScrollOptimizer.SetMaxCell(mWaitCardFormationInfoList.Count);
		mScrollOptimizer.start = true;

		if (msg.killed_card_id.Count > 0)
		{
			// Appends rather than replaces, so IDs from a second reply are added to the earlier
			// ones; RetrieveSavedFormation and OnWaitCardSlotLocked check this list.
			mKilledCardIdList.AddRange(msg.killed_card_id);
		}

		// Must run after the killed IDs are recorded, because saved cards that were killed are
		// left out of the restored lineup.
		RetrieveSavedFormation();
	}

	// 公会战斗开始回应
	private void OnBattleStartGuild(pb.battle.S_BATTLE_START_GUILD msg)
	{
		// Only OK stores a jump node naming the guild battle panel; CANT_FIGHT_WHEN_SETTLE opens
		// the settlement countdown, every other listed code opens an alert, and PARAM_ERROR or any
		// unlisted code also logs the code.
		switch (msg.error_code)
		{
			case pb.battle.S_BATTLE_START_GUILD.ERROR_CODE.OK:
				Singleton<GameUICache>.Instance.BattleJump = new GameUICache.Node() { PanelId = garravex.PanelId.guild_battle };
				break;
			case pb.battle.S_BATTLE_START_GUILD.ERROR_CODE.WRONG_TIME:
				GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(UIText.alert_cannot_open_guild_battle_now));
				break;
			case pb.battle.S_BATTLE_START_GUILD.ERROR_CODE.NOT_IN_GUILD:
				GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(UIText.alert_not_in_guild));
				break;
			case pb.battle.S_BATTLE_START_GUILD.ERROR_CODE.RIVAL_NOT_EXISTS:
				GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(UIText.alert_guild_battle_opponent_guild_not_exsit));
				break;
			case pb.battle.S_BATTLE_START_GUILD.ERROR_CODE.IS_NOT_ATTACKER:
				GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(UIText.alert_not_join_this_guild_battle));
				break;
			case pb.battle.S_BATTLE_START_GUILD.ERROR_CODE.COUNT_LIMIT:
				GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(UIText.alert_no_guild_battle_attack_number));
				break;
			case pb.battle.S_BATTLE_START_GUILD.ERROR_CODE.ALREADY_ATTACKED:
				GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(UIText.alert_guild_battle_attacked_target));
				break;
			case pb.battle.S_BATTLE_START_GUILD.ERROR_CODE.RIVAL_HAS_LEFT:
				GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(UIText.alert_guild_battle_building_left));
				break;
			case pb.battle.S_BATTLE_START_GUILD.ERROR_CODE.CANT_USE_SAME_CARD:
				GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(UIText.alert_guild_battle_cannot_use_same_card));
				break;
			case pb.battle.S_BATTLE_START_GUILD.ERROR_CODE.CANT_FIGHT_WHEN_SETTLE:
				GameUI.Open(garravex.PanelId.countdown, Data.PlayerDataMgr.GuildBattle.WeeklySettleEndUtc, DbcManager.GetUIText(UIText.popup_guild_battle_weekly_settle));
				break;
			case pb.battle.S_BATTLE_START_GUILD.ERROR_CODE.NOT_ENOUGH_ENERGY:
				GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(UIText.alert_energy_not_enough));
				break;
			case pb.battle.S_BATTLE_START_GUILD.ERROR_CODE.CARD_BE_KILLED:
				GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(UIText.alert_guild_battle_cannot_use_killed_card));
				break;
			case pb.battle.S_BATTLE_START_GUILD.ERROR_CODE.NO_BATTLE:
				GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(UIText.alert_guild_battle_ended));
				break;
			case pb.battle.S_BATTLE_START_GUILD.ERROR_CODE.NO_MY_CARD:
				GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(UIText.alert_please_select_card_to_fight));
				break;
			case pb.battle.S_BATTLE_START_GUILD.ERROR_CODE.PARAM_ERROR:
			default:
				GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(UIText.alert_unknow_error));
				Debugger.LogError("开始公会战失败，错误码：" + msg.error_code);
				break;
		}
	}

    void Update()
    {
        // The optimizer is forwarded Update each frame; it is null until OnStart creates it, hence
        // the check.
        if (null != mScrollOptimizer) mScrollOptimizer.Update();
    }

    // 构建待选卡槽
	private GameObject OnBuildCell(int index)
	{
		// Returns null for indexes past the pool, so no cell object is made there; each built cell
		// is a new instance of the wait-card prefab loaded in OnStart.
		if (index >= mWaitCardFormationInfoList.Count) return null;
		return Instantiate(mCellPrefab) as GameObject;
	}
	/// <summary>
	/// Rebinds a reused cell to pool entry index. Listeners are removed before the toggle state is
	/// set and added back only at the end, so none is attached while isOn and isLocked change, and
	/// handlers do not pile up across reuses.
	/// </summary>
	private void OnUpdateCell(int index, ScrollCell cell)
	{
		if (index < mWaitCardFormationInfoList.Count)
		{
			FormationWaitCardSlot slot = cell as FormationWaitCardSlot;
			// SlotId is one-based: pool index 0 shows as slot 1.
			slot.SlotId = index + 1;

			slot.SlotToggle.onValueChanged.RemoveAllListeners();
			slot.SlotToggle.onLocked.RemoveAllListeners();
			// 如果还没有上阵，则解锁
			if (null == GetFormationCardSlot(mWaitCardFormationInfoList[index].CardInfo.Id))
			{
				// 该卡未上阵
				slot.SlotToggle.isOn = false;
				// A card not in the lineup is locked for good if it was killed; otherwise it is
				// locked only while every slot is filled or a card with the same template is
				// already placed.
				if (mWaitCardFormationInfoList[index].Used)
				{
					// 该卡被摧毁
					slot.Refresh(mWaitCardFormationInfoList[index].CardInfo, true);
					slot.SlotToggle.isLocked = true;
				} else {
					// 该卡还没有被摧毁
					slot.Refresh(mWaitCardFormationInfoList[index].CardInfo, false);

					// 阵容满了或者有同名卡时锁住
					slot.SlotToggle.isLocked = IsFormationFull() || IsSameTemplateIdInFormation(mWaitCardFormationInfoList[index].CardInfo.TemplateId);
				}
			}
			else
			{
				// 该卡以上阵
				slot.Refresh(mWaitCardFormationInfoList[index].CardInfo, false);
				// A placed card stays unlocked so it can be toggled off to leave the lineup.
				slot.SlotToggle.isOn = true;
				slot.SlotToggle.isLocked = false;
			}

			slot.SlotToggle.onValueChanged.AddListener(OnWaitCardSlotChanged);
			slot.SlotToggle.onLocked.AddListener(OnWaitCardSlotLocked);
		}
	}

	// 创建待选卡槽
	private List<CardFormationInfo> BuildWaitCardFormationInfoList(List<int> killedCardIdList)
	{
		List<CardFormationInfo> rtn = new List<CardFormationInfo>();
		foreach (KeyValuePair<int, CardInfo> kvp in Data.PlayerDataMgr.User.CardId2BagCardInfo)
		{
			CardInfo cardInfo = kvp.Value;
			// Cards for which common.Logic.IsRainbowOrDemonCard is true never enter the pool.
			if (common.Logic.IsRainbowOrDemonCard(cardInfo.TemplateId)) continue;
			// Killed cards stay in the pool but are flagged Used, which OnUpdateCell shows as
			// destroyed and locked.
			rtn.Add(new CardFormationInfo() { Used = killedCardIdList.Contains(cardInfo.Id), CardInfo = cardInfo });
		}

		// Sorting is skipped for zero or one entry; otherwise the order comes from
		// FormationSortCompare.
		if (rtn.Count > 1)
		{
			rtn.Sort(new FormationSortCompare());
		}
		return rtn;
	}

	// 创建玩家出战卡槽
	private void BuildAllyFormationSlot()
	{
		garravex.BattleType battleTable = DbcManager.GetBattleType(commdef.BATTLE_TYPE.PVE_GUILD_BATTLE);
		// The ally formation type of the guild battle type supplies leader_pack_number, which
		// decides the leader position below.
		garravex.BattleFormation formationTable = DbcManager.GetBattleFormation(battleTable.ally_formation_type);

		// One slot per parent across both rounds; with, say, 5 round-one and 5 round-two parents
		// the array has 10 entries, indexes 0 to 4 for round one and 5 to 9 for round two.
		// SaveFormation and RetrieveSavedFormation rely on this order.
		mAllyFormationSlotList = new FormationCardSlot[AllyCardRound1Parents.Length + AllyCardRound2Parents.Length];
		Vector3 scale = Vector3.one;
		Vector2 pos = Vector2.zero;
		UnityEngine.Object allyCardPrefab = ResourceManager.Load("Prefab/Common", "FormationCardSlot");
		for (int i = 0; i < mAllyFormationSlotList.Length; ++i)
		{
			// 创建卡槽
			GameObject obj = Instantiate(allyCardPrefab) as GameObject;
			FormationCardSlot slot = obj.GetComponent<FormationCardSlot>();
			RectTransform slotTransform = obj.transform as RectTransform;

			// 配置卡槽的第一轮、第二轮、在界面上的父节点、位置编号
			int roundId;
			int positionNumber;
			RectTransform parent;
			if (i < AllyCardRound1Parents.Length)
			{
				roundId = 1;
				positionNumber = i + 1;
				parent = AllyCardRound1Parents[i];
			}
			else
			{
				roundId = 2;
				// Round-two positions restart at 1: with 5 round-one parents, index 7 becomes
				// round 2, position 3, under AllyCardRound2Parents[2].
				positionNumber = i - AllyCardRound1Parents.Length + 1;
				parent = AllyCardRound2Parents[i - AllyCardRound1Parents.Length];
			}

			slotTransform.SetParent(parent);
			slotTransform.localScale = scale;
			slotTransform.anchoredPosition = pos;

			slot.RoundId = roundId;
			slot.PositionNumber = positionNumber;
			// 卡槽是否队长
			slot.IsLeader = slot.PositionNumber == formationTable.leader_pack_number;
			slot.ClickCallback = OnFormationSlotClick;

			// Slots start hidden and inactive; RetrieveSavedFormation or a pick from the pool
			// fills them.
			obj.SetActive(false);
			slot.IsActive = false;

			// Drag and drop components sit on the parent rather than the slot, so a position still
			// has its drop target while its slot object is hidden.
			DragFormationCard dragCmp = parent.gameObject.AddComponent<DragFormationCard>();
			dragCmp.FormationSlot = slot;
			dragCmp.DragEndCallback = OnDragEnd;

			DropFormationCard dropCmp = parent.gameObject.AddComponent<DropFormationCard>();
			dropCmp.RoundId = roundId;
			dropCmp.PositionNumber = positionNumber;
			dropCmp.DropFormationCardCallback = OnDropFormationCard;
			mAllyFormationSlotList[i] = slot;
		}
	}

	// 为给定的敌人阵型创建阵型显示
	private void BuildEnemySlot(RectTransform[] enemyParents, List<guild.RivalCard> enemyFormationList)
	{
		List<MonsterFormationInfo> enemyInfoList = BuildEnemyFormationInfo(enemyFormationList);

		garravex.BattleType battleTable = DbcManager.GetBattleType(commdef.BATTLE_TYPE.PVE_GUILD_BATTLE);
		// Enemy slots are refreshed with the ally formation table of the guild battle type, the
		// same table the ally slots use.
		garravex.BattleFormation formationTable = DbcManager.GetBattleFormation(battleTable.ally_formation_type);

		Vector3 scale = Vector3.one;
		Vector2 pos = Vector2.zero;
		UnityEngine.Object monsterCardPrefab = ResourceManager.Load("Prefab/Common", "FormationMonsterSlot");
		// Every call instantiates new slot objects under the given parents; it does not reuse or
		// clear slots made earlier.
		for (int i = 0; i < enemyInfoList.Count; ++i)
		{
			// 创建卡槽
			GameObject obj = Instantiate(monsterCardPrefab) as GameObject;
			RectTransform slotTransform = obj.transform as RectTransform;

			// 配置卡槽在界面上的父节点
			slotTransform.SetParent(enemyParents[enemyInfoList[i].NumberInPack - 1]);
			slotTransform.localScale = scale;
			slotTransform.anchoredPosition = pos;

			// 设置数据
			obj.GetComponent<FormationMonsterSlot>().Refresh(formationTable, enemyInfoList[i]);
		}
	}

	// 创建敌人阵型信息
	private List<MonsterFormationInfo> BuildEnemyFormationInfo(List<guild.RivalCard> pbEnemyList)
	{
		List<MonsterFormationInfo> rtn = new List<MonsterFormationInfo>();
		for (int i = 0; i < pbEnemyList.Count; ++i)
		{
			guild.RivalCard pbCard = pbEnemyList[i];
			// Entries with template id 0 are skipped, so those positions get no enemy slot.
			if (pbCard.template_id == 0) continue;
			rtn.Add(new MonsterFormationInfo() { NumberInPack = pbCard.position_number, TemplateId = pbCard.template_id,
												Star = pbCard.star, Awakened = pbCard.awakened, Level = pbCard.level});
		}

		return rtn;
	}


	// 检索已布阵的卡牌信息
	private void RetrieveSavedFormation()
	{
		// Each saved list holds card IDs by position, index p-1 for position p and 0 for an empty
		// slot, as SaveFormation writes them.
		List<int> savedRound1 = GamePrefs.GetGuildBattleRound1Formation();
		List<int> savedRound2 = GamePrefs.GetGuildBattleRound2Formation();		

		for (int i = 0; i < mAllyFormationSlotList.Length; ++i)
		{
			int savedCardId;

			if (1 == mAllyFormationSlotList[i].RoundId)
			{
				// A saved ID is used only if the list exists, reaches this position and the card
				// is still in the bag; otherwise 0. Example: savedRound1 = [12, 0, 7], so round 1
				// position 3 reads 7 and position 2 reads 0.
				savedCardId = null != savedRound1 && mAllyFormationSlotList[i].PositionNumber - 1 < savedRound1.Count 
							  && Data.PlayerDataMgr.User.CardId2BagCardInfo.ContainsKey(savedRound1[mAllyFormationSlotList[i].PositionNumber - 1]) ? savedRound1[mAllyFormationSlotList[i].PositionNumber - 1] : 0;
			}
			else
			{
				savedCardId = null != savedRound2 && mAllyFormationSlotList[i].PositionNumber - 1 < savedRound2.Count 
							  && Data.PlayerDataMgr.User.CardId2BagCardInfo.ContainsKey(savedRound2[mAllyFormationSlotList[i].PositionNumber - 1]) ? savedRound2[mAllyFormationSlotList[i].PositionNumber - 1] : 0;
			}

			CardInfo cardInfo;
			// 0, a killed card or a card no longer in the bag leaves the slot hidden and inactive,
			// so every slot's state is reset by this loop.
			if (0 != savedCardId && !mKilledCardIdList.Contains(savedCardId) && Data.PlayerDataMgr.User.CardId2BagCardInfo.TryGetValue(savedCardId, out cardInfo))
			{
				mAllyFormationSlotList[i].gameObject.SetActive(true);
				mAllyFormationSlotList[i].IsActive = true;
				// Restored cards are given an aid id of 0.
				mAllyFormationSlotList[i].Refresh(cardInfo, 0);
			}
			else
			{
				mAllyFormationSlotList[i].gameObject.SetActive(false);
				mAllyFormationSlotList[i].IsActive = false;
			}
		}

		RefreshLeaderSpellDesc();
		RefreshSlotShine();
	}

	// 根据玩家卡牌ID获得布阵卡槽
	private FormationCardSlot GetFormationCardSlot(int cardId)
	{
		for (int i = 0; i < mAllyFormationSlotList.Length; ++i)
		{
			FormationCardSlot slot = mAllyFormationSlotList[i];
			// Only active slots without an aid count, so a hidden slot that still holds an old
			// CardInfo is never matched.
			if (slot.IsActive && !slot.IsAid && slot.CardInfo.Id == cardId)
			{
				return slot;
			}
		}
		return null;
	}

	// 获得第一个空的布阵卡槽
    private FormationCardSlot GetFirstEmptyFormationSlot()
	{
		for (int i = 0; i < mAllyFormationSlotList.Length; ++i)
		{
			FormationCardSlot slot = mAllyFormationSlotList[i];
			// The first inactive slot in array order is returned, so all round-one positions fill
			// before round two; null when every slot is filled.
			if (false == slot.IsActive)
			{
				return slot;
			}
		}
		return null;
	}

	// 判断布阵是否已满
	private bool IsFormationFull()
	{
		for (int i = 0; i < mAllyFormationSlotList.Length; ++i)
		{
			// Full means no slot is inactive.
			if (false == mAllyFormationSlotList[i].IsActive) return false;
		}
		return true;
	}

	// 判断布阵是否已有相同卡牌
	private bool IsSameTemplateIdInFormation(int templateId)
	{
		for (int i = 0; i < mAllyFormationSlotList.Length; ++i)
		{
			// Compares template ids, not card ids, so two copies of one card cannot both be
			// placed; inactive slots are ignored.
			if (mAllyFormationSlotList[i].IsActive && templateId == mAllyFormationSlotList[i].CardInfo.TemplateId) return true;
		}
		return false;
	}
	
	// 任意一轮阵型卡牌是否为空
	private bool IsAnyRoundFormationEmpty()
	{
		// Each flag starts true and is cleared by any active slot of its round; the result is true
		// when either round has no card.
		bool isRound1FormationEmpty = true;
		bool isRound2FormationEmpty = true;
		for (int i = 0; i < mAllyFormationSlotList.Length; ++i)
		{
			if (mAllyFormationSlotList[i].IsActive)
			{
				if (1 == mAllyFormationSlotList[i].RoundId)
				{
					isRound1FormationEmpty = false;
				}
				else
				{
					isRound2FormationEmpty = false;
				}
			}
		}
		return (isRound1FormationEmpty || isRound2FormationEmpty);
	}

	// 根据roundId和positionNumber获得布阵卡槽
	private FormationCardSlot GetFormationSlot(int roundId, int positionNumber)
	{
		for (int i = 0; i < mAllyFormationSlotList.Length; ++i)
		{
			FormationCardSlot slot = mAllyFormationSlotList[i];
			if (roundId == slot.RoundId && positionNumber == slot.PositionNumber)
			{
				return slot;
			}
		}
		return null;
	}

	// 获得阵上first/second轮队长CardInfo
	private void GetAllyLeaderCard(out CardInfo round1LeaderCard, out CardInfo round2LeaderCard)
	{
		round1LeaderCard = null;
		round2LeaderCard = null;
		for (int i = 0; i < mAllyFormationSlotList.Length; ++i)
		{
			// If a round's leader slot is empty, that round's card stays null, which
			// GetLeaderSpellDesc shows as the no-buff text.
			if (mAllyFormationSlotList[i].IsLeader && mAllyFormationSlotList[i].IsActive)
			{
				if (1 == mAllyFormationSlotList[i].RoundId)
				{
					round1LeaderCard = mAllyFormationSlotList[i].CardInfo;
				}
				else
				{
					round2LeaderCard = mAllyFormationSlotList[i].CardInfo;
				}
			}
		}
	}

	// 获得队长技能描述信息
	private bool GetLeaderSpellDesc(CardInfo leaderCard, out string spellDesc)
	{
		// Always sets spellDesc. With no leader, or a leader whose card data has no leader skill,
		// it gives the no-buff text and returns false.
		if (null == leaderCard)
		{
			spellDesc = DbcManager.GetUIText(UIText.text_no_buff);
			return false;
		}

		garravex.Card cardInfo = DbcManager.GetCard(leaderCard.TemplateId);
		// Awakened cards read the awakened data, which can name a different leader skill.
		garravex.Card.Data cardData = leaderCard.Awakened ? cardInfo.awakened_data : cardInfo.normal_data;
		if (0 == cardData.leader_spell_id)
		{
			spellDesc = DbcManager.GetUIText(UIText.text_no_buff);
			return false;
		}

		garravex.LeaderSpell spellInfo = DbcManager.GetLeaderSpell(cardData.leader_spell_id);
		// The skill's parameter is picked by the template's born star, index born_star-1 (born
		// star 3 reads born_star_param[2]), and formatted as a percent with at most one decimal.
		spellDesc = string.Format(DbcManager.GetGlobalText(spellInfo.desc_lang_id), common.Logic.Percent(spellInfo.born_star_param[cardInfo.born_star-1], "0.#"));

		// Arena and dungeon skills still show their text but are reported as not active here; any
		// other condition counts as active.
		switch (spellInfo.condition)
		{
			case commdef.LEADER_SPELL_CONDITION.L_ARENA:
			case commdef.LEADER_SPELL_CONDITION.L_DUNGEON:
				return false;
		}

		return true;
	}

	// 刷新队长技能描述界面
	private void RefreshLeaderSpellDesc()
	{
		CardInfo round1LeaderCard, round2LeaderCard;
		GetAllyLeaderCard(out round1LeaderCard, out round2LeaderCard);

		string round1Desc;
		bool round1IsActive = GetLeaderSpellDesc(round1LeaderCard, out round1Desc);
		LeaderSpellDescBarRound1.Refresh(round1IsActive, round1Desc);

		string round2Desc;
		bool round2IsActive = GetLeaderSpellDesc(round2LeaderCard, out round2Desc);
		LeaderSpellDescBarRound2.Refresh(round2IsActive, round2Desc);
	}

	// 刷新卡槽空白引导
	private void RefreshSlotShine()
	{
		// Lights only the first empty slot in array order and turns every other guide off;
		// AllyCardGuideShine is indexed like mAllyFormationSlotList. Example: slots 0 and 1
		// filled, 2 and 3 empty, so only guide 2 is on.
		int index = 0;
		int firstEmptySlot = -1;
		for (; index < mAllyFormationSlotList.Length; ++index)
		{
			if (mAllyFormationSlotList[index].IsActive || -1 != firstEmptySlot)
			{
				AllyCardGuideShine[index].SetActive(false);
			}
			else
			{
				firstEmptySlot = index;
				AllyCardGuideShine[index].SetActive(true);
			}
		}
	}
	
	// 请求战斗
	private void RequestBattle()
	{
		pb.battle.C_BATTLE_START_GUILD request = new pb.battle.C_BATTLE_START_GUILD();
		request.rival_user_id = mRivalId;

		// Only active slots are sent, each with its own round, one-based position and card id;
		// empty positions are left out rather than sent as 0.
		for (int i = 0; i < mAllyFormationSlotList.Length; ++i)
		{
			if (mAllyFormationSlotList[i].IsActive)
			{
				if (1 == mAllyFormationSlotList[i].RoundId)
				{
					request.round_1.Add(new pb.common.FormationInfo() { position_number = mAllyFormationSlotList[i].PositionNumber, card_id = mAllyFormationSlotList[i].CardInfo.Id });
				}
				else
				{
					request.round_2.Add(new pb.common.FormationInfo() { position_number = mAllyFormationSlotList[i].PositionNumber, card_id = mAllyFormationSlotList[i].CardInfo.Id });
				}
			}
		}

		Session.SendMessage(OPCODE.BATTLE_C_BATTLE_START_GUILD, request);
	}

	// 保存布阵信息到本地存储
	private void SaveFormation()
	{
		// Unlike the request, every slot is written, empty ones as 0, so index p-1 of each list
		// still matches position p when RetrieveSavedFormation reads it back.
		List<int> round1FormationList = new List<int>();
		List<int> round2FormationList = new List<int>();

		for (int i = 0; i < mAllyFormationSlotList.Length; ++i)
		{
			if (1 == mAllyFormationSlotList[i].RoundId)
			{
				round1FormationList.Add(mAllyFormationSlotList[i].IsActive ? mAllyFormationSlotList[i].CardInfo.Id : 0);
			}
			else
			{
				round2FormationList.Add(mAllyFormationSlotList[i].IsActive ? mAllyFormationSlotList[i].CardInfo.Id : 0);
			}
		}

		GamePrefs.SaveGuildBattleRound1Formation(round1FormationList);
		GamePrefs.SaveGuildBattleRound2Formation(round2FormationList);
	}

	// 拖动停止事件
	private void OnDragEnd(FormationCardSlot dragSlot)
	{
		// A drag released outside any card slot clears the source slot. A release over a slot goes
		// to OnDropFormationCard instead, which shows it again or swaps it.
		dragSlot.IsActive = false;
		dragSlot.gameObject.SetActive(false);
		// Pool cells are refreshed so the removed card's cell shows it as not placed and the
		// full-lineup lock can lift from other cells.
		mScrollOptimizer.UpdateCell();
		RefreshLeaderSpellDesc();

		SeManager.Play(Data.PlayerDataMgr.Config.SeUIButton02);
	}

	// 拖放事件
	private void OnDropFormationCard(FormationCardSlot srcSlot, int dstRoundId, int dstPositionNumber)
	{
		SeManager.Play(Data.PlayerDataMgr.Config.SeUIButton03);

		// 如果拖放到源位置，则放弃本次操作
		if (dstRoundId == srcSlot.RoundId && dstPositionNumber == srcSlot.PositionNumber)
		{
			// Dropping a card on its own position only shows the slot again; no data changes.
			srcSlot.gameObject.SetActive(true);
			return;
		}

		// 先获得源位置信息
		CardInfo srcCardInfo = srcSlot.CardInfo;
		// The source card and aid id are read before the swap overwrites the source slot.
		long srcAidId = srcSlot.AidId;

		// 找到目标位置
		FormationCardSlot dstSlot = GetFormationSlot(dstRoundId, dstPositionNumber);
		// An occupied target trades cards with the source; an empty target takes the card and the
		// source is cleared. Both paths then write the source card into the target.
		if (dstSlot.IsActive)
		{
			// 目标位置有卡的话交换目标位置的卡和源位置的卡
			CardInfo dstCardInfo = dstSlot.CardInfo;
			long dstAidId = dstSlot.AidId;

			srcSlot.gameObject.SetActive(true);
			srcSlot.Refresh(dstCardInfo, dstAidId);
			srcSlot.PlayAnim();
		}
		else
		{
			// 否则经源位置的卡移动至目标位置
			srcSlot.IsActive = false;
			srcSlot.gameObject.SetActive(false);

			dstSlot.gameObject.SetActive(true);
			dstSlot.IsActive = true;
		}
        
		dstSlot.Refresh(srcCardInfo, srcAidId);
		dstSlot.PlayAnim();

		// Pool cells are not refreshed because a move or swap changes only positions, not which
		// cards are placed.
		RefreshLeaderSpellDesc();
        RefreshSlotShine();
    }

	// 待选卡牌选择状态变化
	private void OnWaitCardSlotChanged(bool value, object data)
	{
		CardInfo cardInfo = data as CardInfo;

		// Placing fills the first empty slot; removing clears the slot holding this card id, and
		// does nothing if no slot holds it.
		if (value)
		{
			// 上阵
			FormationCardSlot emptySlot = GetFirstEmptyFormationSlot();
			emptySlot.IsActive = true;
			emptySlot.gameObject.SetActive(true);
			// Cards picked from the pool get an aid id of 0.
			emptySlot.Refresh(cardInfo, 0);
			emptySlot.PlayAnim();
		}
		else
		{
			// 下阵
			FormationCardSlot slot = GetFormationCardSlot(cardInfo.Id);
			if (null != slot)
			{
				slot.IsActive = false;
				slot.gameObject.SetActive(false);
			}
		}

		// All cells are refreshed because placing or removing one card can lock or unlock others
		// through the full-lineup and same-template checks.
		mScrollOptimizer.UpdateCell();
		RefreshLeaderSpellDesc();
		RefreshSlotShine();
	}

	// 待选卡牌选择被拒绝
	private void OnWaitCardSlotLocked(object data)
	{
		// The reason is tested in the same order as the lock rules in OnUpdateCell: full lineup
		// first, then a killed card, and any other lock is reported as a same-template clash.
		if (IsFormationFull())
		{
			GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(UIText.alert_formation_full));
			return;
		}

		CardInfo cardInfo = data as CardInfo;

		// 被摧毁的卡牌
		if (mKilledCardIdList.Contains(cardInfo.Id))
		{
			GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(UIText.alert_guild_battle_cannot_use_killed_card));
		}
		else
		{
			GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(UIText.alert_guild_battle_cannot_use_same_card));
		}
	}

	// 布阵卡槽点击事件
	private void OnFormationSlotClick(FormationCardSlot slot)
	{
		// 布阵卡槽清除卡牌
		slot.IsActive = false;
		// Clicking a placed card removes it; the pool refresh lets its cell be picked again.
		slot.gameObject.SetActive(false);
		mScrollOptimizer.UpdateCell();
		RefreshLeaderSpellDesc();
	}

	// 战斗按钮点击事件
	private void OnBattleClick()
	{
		// 检查布阵阵容是否合法
		if (IsAnyRoundFormationEmpty())
		{
			GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(UIText.alert_guild_formation_need_place_one_card_each_round));
			return;
		}

		// 检查公会战状态
		if (GuildBattleState.can_surrender != Data.PlayerDataMgr.GuildBattle.BattleInfo.State && GuildBattleState.can_settle != Data.PlayerDataMgr.GuildBattle.BattleInfo.State)
		{
			GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(UIText.alert_guild_battle_ended));
			return;
		}

		// 检查公会战信息是否有效
		GuildBattleBuildingInfo info = ServerMessageHandler.GetGuildBattleBuildingInfo(mRivalId);
		// The rival's building must still be known and not in the left state; once this passes the
		// lineup is sent and then saved locally, before any reply arrives.
		if (null == info || GuildBattleBuildingState.left == info.State)
		{
			GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(UIText.alert_guild_battle_building_left));
			return;
		}

		// 请求战斗
		RequestBattle();

		// 保存布阵信息
		SaveFormation();
	}

	// 关闭按钮点击事件
	private void OnCloseClick()
	{
		// Closing goes back to the guild battle main panel.
		GameUI.Close(DbcPanel.id);
		GameUI.Open(garravex.PanelId.guild_battle);
	}

	public Text PanelName;

	public LeaderSpellDescriptionBar LeaderSpellDescBarRound1;
	public LeaderSpellDescriptionBar LeaderSpellDescBarRound2;
	/// <summary>
	/// The parent arrays fix the slot counts: one ally slot per entry, round-one parents first in
	/// the slot array.
	/// </summary>
	public RectTransform[] AllyCardRound1Parents;
	public RectTransform[] AllyCardRound2Parents;
	/// <summary>
	/// Indexed like mAllyFormationSlotList, one guide per slot.
	/// </summary>
	public GameObject[] AllyCardGuideShine;

	/// <summary>
	/// Indexed by enemy position number minus one.
	/// </summary>
	public RectTransform[] EnemyCardRound1Parents;
	public RectTransform[] EnemyCardRound2Parents;
	public ScrollRect CardWaitScroll;
	public UIGridLayoutGroup GridLayoutGroup;

	public UIAnimationButton BattleBtn;
	public Text BattleBtnName;
	public Button CloseBtn;

	/// <summary>
	/// Killed card IDs from the server, appended on each killed-card reply.
	/// </summary>
	private List<int> mKilledCardIdList = new List<int>();

	private UnityEngine.Object mCellPrefab;
	/// <summary>
	/// Round-one slots, then round-two slots, each in parent order; built once in OnStart.
	/// </summary>
	private FormationCardSlot[] mAllyFormationSlotList;
	/// <summary>
	/// Null until the killed-card reply, which is also when the optimizer is started.
	/// </summary>
	private List<CardFormationInfo> mWaitCardFormationInfoList;
	private ScrollOptimizer1 mScrollOptimizer;
    private long mRivalId;
}
