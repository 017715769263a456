/*
 * Runs the guild battle main map: the player's guild points and energy, both guilds' names and
 * scores, the fight's health bar, the row of battle buildings, and buttons that depend on the
 * battle state and on being leader or vice leader. OnStart wires buttons and countdowns, draws
 * user and guild info, stores an optional return target and asks the server for battle info. The
 * reply handler redraws the whole map from PlayerDataMgr.GuildBattle, not from the message fields;
 * state changes, member changes and open or end notices just ask for battle info again. Closing
 * switches back to the main music and opens the stored return target, if any.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using garravex;
using pb;
using commdef;
using common;
using static Data;

/// <summary>
/// Desc: 工会战主面板
/// </summary>
public class PanelGuildBattle : PanelNormal
{
	public ScrollRect MapScroll;
	public UICheckGroup ToggleGroup;
	public RectTransform MapParent;
	/// <summary>
	/// Fixed map positions for buildings: building i goes under BuildingParents[i], and their x
	/// positions set the scroll bounds and content width.
	/// </summary>
	public RectTransform[] BuildingParents;
	
	// Hp
	[Space]
	public GameObject GuildBattleHpContainer;
	public Image GuildBattleHpBar;
	public Text GuildBattleHpBarPercent;
	public Image GuildBattleWinBar;
	public Text GuildBattleWinBarPercent;
	public Text GuildBattleCountdownText;

	// GuildName
	[Space]
	public GameObject EnemyGuildNameContainer;
	public Text EnemyGuildName;
	public Text EnemyGuildScore;
	public GameObject AllyGuildNameContainer;
	public Text AllyGuildName;
	public Text AllyGuildScore;

	// NotStart
	[Space]
	public GameObject GuildBattleNotStartContainer;
	public GameObject GuildBattleNotStartMask;
	public Text GuildBattleNotStartupText;
	public Text GuildBattlePrepareCountdownText;

	// FightTime
	[Space]
	public GuildFightTimes MyFightTimes;
	public MiniChat MiniChat;

	// Button
	[Space]
	public Button CloseBtn;
	public Text CloseBtnName;
	public Button GuildShopBtn;
	public Text GuildShopBtnName;
	public Button GuildBattleLogBtn;
	public Text GuildBattleLogBtnName;
	public Button GuildBattleMemberBtn;
	public Text GuildBattleMemberBtnName;
	public Button GuildBattleEnrollBtn;
	public Text GuildBattleEnrollBtnName;
	public Button GuildBattleDefenseBtn;
	public Text GuildBattleDefenseBtnName;
	public Button GuildBattleStartupBtn;
	public Text GuildBattleStartupBtnName;
	public Button GuildBattleWinBtn;
	public Text GuildBattleWinBtnName;
	public Button GuildBattleSurrenderBtn;
	public Text GuildBattleSurrenderBtnName;

	// Info
	[Space]
	public Text GuildPoint;
	public Text Energy;
	public Text EnergyCountdownText;
	public Text GuildBattleChance;
	public Text GuildBattleChanceCountdownText;
	public Button EnergyCountdownBtn;
	public Button HelpBtn;

	/// <summary>
	/// Countdown components are added at runtime in OnStart onto the matching text objects.
	/// </summary>
	private Countdown GuildBattleCountdown;
	private Countdown mGuildBattlePrepareCountdown;
	private Countdown mEnergyCountdown;
	private Countdown mGuildBattleChanceCountdown;

	/// <summary>
	/// Building slots made so far, slot i under BuildingParents[i]; slots are reused and never
	/// removed, only their parents hidden.
	/// </summary>
	private List<GuildBattleBuildingSlot> mGuildBattleBuildingSlotList = new List<GuildBattleBuildingSlot>();

	/// <summary>
	/// Scratch copy of the content position, used by LateUpdate to change only x.
	/// </summary>
	private Vector2 mContentPosition;
	private float mContentPositionXMin;
	private float mContentPositionXMax;

	/// <summary>
	/// mDragLimit lets the map be dragged 100 units past either end; mDragContentOffset adds width
	/// after the last building.
	/// </summary>
	private const int mDragLimit = 100;
	private const int mDragContentOffset = 20;

	#region Protected

	/// <summary>
	/// Runs after scrolling each frame and clamps the content's x into [mContentPositionXMin,
	/// mContentPositionXMax]; y is kept from the current position.
	/// </summary>
	private void LateUpdate()
	{
		// 调整位置进入边界之内
		if (MapScroll.content.anchoredPosition.x > mContentPositionXMax) {
			mContentPosition = MapScroll.content.anchoredPosition;
			mContentPosition.x = mContentPositionXMax;
			MapScroll.content.anchoredPosition = mContentPosition;
		} else if (MapScroll.content.anchoredPosition.x < mContentPositionXMin) {
			mContentPosition = MapScroll.content.anchoredPosition;
			mContentPosition.x = mContentPositionXMin;
			MapScroll.content.anchoredPosition = mContentPosition;
		}
	}

	protected override void OnStart()
	{
		// Handlers are registered first so the battle info reply to the request at the end of
		// OnStart is caught.
		RegisterProtocolEvent<pb.user.S_UPDATE>(pb.OPCODE.USER_S_UPDATE, OnUserUpdate);

		RegisterProtocolEvent<pb.guild.S_INFO_UPDATE>(pb.OPCODE.GUILD_S_INFO_UPDATE, OnGuildInfoUpdate);
		RegisterProtocolEvent<pb.guild.S_LEAVE_GUILD>(pb.OPCODE.GUILD_S_LEAVE_GUILD, OnLeaveGuild);
		RegisterProtocolEvent<pb.guild.S_WEEKLY_SETTLE_START>(pb.OPCODE.GUILD_S_WEEKLY_SETTLE_START, OnWeeklySettleStart);
		RegisterProtocolEvent<pb.guild.S_MEMBER_UPDATE>(pb.OPCODE.GUILD_S_MEMBER_UPDATE, OnGuildMemberUpdate);

		RegisterProtocolEvent<pb.guild.S_GET_BATTLE_INFO>(pb.OPCODE.GUILD_S_GET_BATTLE_INFO, OnGetGuildBattleInfo);

		RegisterProtocolEvent<pb.guild.S_BATTLE_INFO_UPDATE>(pb.OPCODE.GUILD_S_BATTLE_INFO_UPDATE, OnGuildBattleInfoUpdate);
		RegisterProtocolEvent<pb.guild.S_BUILDING_UPDATE>(pb.OPCODE.GUILD_S_BUILDING_UPDATE, OnGuildBattleBuildingUpdate);

		RegisterProtocolEvent<pb.guild.S_BATTLE_ENROLL>(pb.OPCODE.GUILD_S_BATTLE_ENROLL, OnGuildBattleEnroll);
		RegisterProtocolEvent<pb.guild.S_OPEN_BATTLE>(pb.OPCODE.GUILD_S_OPEN_BATTLE, OnGuildBattleStartup);
		RegisterProtocolEvent<pb.guild.S_SURRENDER>(pb.OPCODE.GUILD_S_SURRENDER, OnGuildBattleSurrender);
		RegisterProtocolEvent<pb.guild.S_DECLARE_WIN>(pb.OPCODE.GUILD_S_DECLARE_WIN, OnGuildBattleDeclareWin);

		RegisterProtocolEvent<pb.guild.S_BATTLE_STATE_UPDATE>(pb.OPCODE.GUILD_S_BATTLE_STATE_UPDATE, OnGuildBattleStateUpdate);
		RegisterProtocolEvent<pb.guild.S_BATTLE_OPEN_NOTIFY>(pb.OPCODE.GUILD_S_BATTLE_OPEN_NOTIFY, OnGuildBattleStartupNotify);
		RegisterProtocolEvent<pb.guild.S_BATTLE_END_NOTIFY>(pb.OPCODE.GUILD_S_BATTLE_END_NOTIFY, OnGuildBattleResultNotify);

		CloseBtnName.text = DbcManager.GetUIText(UIText.btn_return);
		GuildShopBtnName.text = DbcManager.GetUIText(UIText.btn_guild_shop);
		GuildBattleLogBtnName.text = DbcManager.GetUIText(UIText.btn_guild_battle_info);
		GuildBattleMemberBtnName.text = DbcManager.GetUIText(UIText.btn_guild_battle_member);
		GuildBattleEnrollBtnName.text = DbcManager.GetUIText(UIText.btn_guild_battle_enroll);
		GuildBattleDefenseBtnName.text = DbcManager.GetUIText(UIText.btn_defense);
		GuildBattleStartupBtnName.text = DbcManager.GetUIText(UIText.btn_open_battle);
		GuildBattleWinBtnName.text = DbcManager.GetUIText(UIText.btn_declare_win);
		GuildBattleSurrenderBtnName.text = DbcManager.GetUIText(UIText.btn_surrender);

		CloseBtn.onClick.AddListener(OnCloseClick);
		GuildShopBtn.onClick.AddListener(OnGuildShopClick);
		GuildBattleLogBtn.onClick.AddListener(OnGuildBattleLogClick);
		GuildBattleMemberBtn.onClick.AddListener(OnGuildBattleMemberClick);
		GuildBattleEnrollBtn.onClick.AddListener(OnGuildBattleEnrollClick);
		GuildBattleDefenseBtn.onClick.AddListener(OnGuildBattleDefenseClick);
		GuildBattleStartupBtn.onClick.AddListener(OnGuildBattleStartupClick);
		GuildBattleWinBtn.onClick.AddListener(OnGuildBattleWinClick);
		GuildBattleSurrenderBtn.onClick.AddListener(OnGuildBattleSurrenderClick);
		EnergyCountdownBtn.onClick.AddListener(OnEnergyCountdownClick);
		HelpBtn.onClick.AddListener(OnHelpClick);
		
		MiniChat.gameObject.SetActive(true);

		GuildBattleCountdown = GuildBattleCountdownText.gameObject.AddComponent<LongCountdown>();
		mGuildBattlePrepareCountdown = GuildBattlePrepareCountdownText.gameObject.AddComponent<LongCountdown>();
		mEnergyCountdown = EnergyCountdownText.gameObject.AddComponent<LongCountdown>();
		mGuildBattleChanceCountdown = GuildBattleChanceCountdownText.gameObject.AddComponent<LongCountdown>();

		// Until battle info arrives the bounds assume no buildings: x may range from
		// GetContentPositionXMin(0) up to mDragLimit.
		mContentPositionXMax = mDragLimit;
		mContentPositionXMin = GetContentPositionXMin(0);

		// Calling the handlers with null draws the cached user and guild data; neither reads its
		// message.
		OnUserUpdate(null);
		OnGuildInfoUpdate(null);

		// Only a single argument is taken as the return target; with any other count
		// GuildBattleJump keeps whatever it held.
		if (ArgsLength == 1) {
			InvokeArgs<GameUICache.Node>(OnOpen);
		}

		Session.SendMessage(pb.OPCODE.GUILD_C_GET_BATTLE_INFO, new pb.guild.C_GET_BATTLE_INFO());
	}

	private void OnOpen(GameUICache.Node jumpNode)
	{
		// Shared through GameUICache, where OnCloseClick and the formation panel read and clear
		// it.
		Singleton<GameUICache>.Instance.GuildBattleJump = jumpNode;
	}

	#endregion

	#region Message

	// 玩家信息更新
	private void OnUserUpdate(pb.user.S_UPDATE msg)
	{
		GuildPoint.text = PlayerDataMgr.User.BaseAttr.GuildPoint.ToString();
		Energy.text = string.Format("{0}/{1}", PlayerDataMgr.User.BaseAttr.Energy, PlayerDataMgr.User.BaseAttr.MaxEnergy);
		// Energy at or above max sets 0 in place of the next-energy time.
		mEnergyCountdown.ExpiredUtc = (PlayerDataMgr.User.BaseAttr.Energy >= PlayerDataMgr.User.BaseAttr.MaxEnergy) ? 0 : PlayerDataMgr.User.BaseAttr.NextEnergyUtc;
	}

	// 公会信息更新
	private void OnGuildInfoUpdate(pb.guild.S_INFO_UPDATE msg)
	{
		AllyGuildName.text = PlayerDataMgr.User.GuildInfo.Name;
		AllyGuildScore.text = PlayerDataMgr.User.GuildInfo.Score.ToString();
	}

	private void OnLeaveGuild(pb.guild.S_LEAVE_GUILD msg)
	{
		// Leaving the guild closes the panel exactly as the close button does.
		OnCloseClick();
	}

	private void OnWeeklySettleStart(pb.guild.S_WEEKLY_SETTLE_START msg)
	{
		GameUI.Close(DbcPanel.id);
		// OnCloseClick also switches music and opens any stored return target; the settlement
		// countdown then opens after it.
		OnCloseClick();
		GameUI.Open(PanelId.countdown,
			PlayerDataMgr.GuildBattle.WeeklySettleEndUtc,
			DbcManager.GetUIText(UIText.popup_guild_battle_weekly_settle));
	}

	private void OnGuildMemberUpdate(pb.guild.S_MEMBER_UPDATE msg)
	{
		// Member changes are not applied here; battle info is requested again and the reply
		// redraws everything.
		Session.SendMessage(pb.OPCODE.GUILD_C_GET_BATTLE_INFO, new pb.guild.C_GET_BATTLE_INFO());
	}

	// 公会战信息
	private void OnGetGuildBattleInfo(pb.guild.S_GET_BATTLE_INFO msg)
	{
		// 默认
		GuildBattleCountdownText.gameObject.SetActive(false);
		// Every state-dependent element is hidden first and the switch turns on only what the
		// current state needs; a state not listed keeps them all hidden.
		GuildBattleNotStartContainer.SetActive(false);
		GuildBattleNotStartMask.SetActive(false);
		GuildBattlePrepareCountdownText.gameObject.SetActive(false);
		GuildBattleMemberBtn.gameObject.SetActive(false);
		GuildBattleEnrollBtn.gameObject.SetActive(false);
		GuildBattleStartupBtn.gameObject.SetActive(false);
		GuildBattleWinBtn.gameObject.SetActive(false);
		GuildBattleSurrenderBtn.gameObject.SetActive(false);

		switch (PlayerDataMgr.GuildBattle.BattleInfo.State) {
			case GuildBattleState.enroll: {        // 报名
					GuildBattleNotStartContainer.SetActive(true);
					GuildBattleNotStartMask.SetActive(true);
					GuildBattlePrepareCountdownText.gameObject.SetActive(true);
					// IsGuildLeader counts vice leaders too, so both get the enroll button while
					// other members get the member list.
					if (IsGuildLeader(PlayerDataMgr.User.Id)) {
						GuildBattleEnrollBtn.gameObject.SetActive(true);
					} else {
						GuildBattleMemberBtn.gameObject.SetActive(true);
					}

					GuildBattleNotStartupText.text = DbcManager.GetUIText(UIText.text_guild_battle_prepare_now);
					mGuildBattlePrepareCountdown.Prefix = DbcManager.GetUIText(UIText.text_xxx_time_remaining);
					mGuildBattlePrepareCountdown.ExpiredUtc = PlayerDataMgr.GuildBattle.BattleInfo.EnrollExpiredUtc;
					break;
				}

			case GuildBattleState.not_startup: { // 未开战
					GuildBattleNotStartContainer.SetActive(true);
					GuildBattleNotStartMask.SetActive(true);

					GuildBattleMemberBtn.gameObject.SetActive(true);
					// The text says whether this guild has enrolled; only leaders and vice leaders
					// see the start button.
					GuildBattleStartupBtn.gameObject.SetActive(IsGuildLeader(PlayerDataMgr.User.Id));

					GuildBattleNotStartupText.text = (PlayerDataMgr.GuildBattle.BattleInfo.IsEnrolled) ?
						DbcManager.GetUIText(UIText.text_not_open_guild_battle) : DbcManager.GetUIText(UIText.text_not_enroll_guild_battle);
					break;
				}

			case GuildBattleState.can_surrender: { // 可以投降
					GuildBattleCountdownText.gameObject.SetActive(true);
					GuildBattleMemberBtn.gameObject.SetActive(true);

					// No prepare countdown in this state; only the fight countdown shows, and
					// leaders get surrender.
					if (IsGuildLeader(PlayerDataMgr.User.Id)) {
						GuildBattleSurrenderBtn.gameObject.SetActive(true);
					}
					break;
				}

			case GuildBattleState.can_settle: { // 可以结算
					// The not-started container is reused without its mask to show the victory
					// text with a countdown to the fight's end, and leaders get the declare-win
					// button.
					GuildBattleCountdownText.gameObject.SetActive(true);
					GuildBattleNotStartContainer.SetActive(true);
					GuildBattlePrepareCountdownText.gameObject.SetActive(true);
					GuildBattleMemberBtn.gameObject.SetActive(true);

					if (IsGuildLeader(PlayerDataMgr.User.Id)) {
						GuildBattleWinBtn.gameObject.SetActive(true);
					}

					GuildBattleNotStartupText.text = DbcManager.GetUIText(UIText.text_guild_battle_victory);
					mGuildBattlePrepareCountdown.Prefix = DbcManager.GetUIText(UIText.text_xxx_end_time_remaining);
					mGuildBattlePrepareCountdown.ExpiredUtc = PlayerDataMgr.GuildBattle.BattleInfo.CurrentFight.EndUtc;
					break;
				}

			case GuildBattleState.weekly_settle: {  // 周结算
					// Counts down to SettleExpiredUtc with the map masked.
					GuildBattleNotStartContainer.SetActive(true);
					GuildBattleNotStartMask.SetActive(true);
					GuildBattlePrepareCountdownText.gameObject.SetActive(true);
					GuildBattleMemberBtn.gameObject.SetActive(true);

					GuildBattleNotStartupText.text = DbcManager.GetUIText(UIText.text_guild_battle_settle_time);
					mGuildBattlePrepareCountdown.Prefix = DbcManager.GetUIText(UIText.text_xxx_time_remaining);
					mGuildBattlePrepareCountdown.ExpiredUtc = PlayerDataMgr.GuildBattle.BattleInfo.SettleExpiredUtc;
					break;
				}
		}

		// 剩余开战次数
		var cfg = DbcManager.GetConfig();
		// Remaining battle chances are shown against the configured limit; at or above the limit
		// the regain countdown gets 0.
		GuildBattleChance.text = string.Format("{0}/{1}", PlayerDataMgr.GuildBattle.BattleInfo.BattleChance, cfg.guild_battle_chance_limit);
		mGuildBattleChanceCountdown.ExpiredUtc = (PlayerDataMgr.GuildBattle.BattleInfo.BattleChance >= cfg.guild_battle_chance_limit)
			? 0
			: PlayerDataMgr.GuildBattle.BattleInfo.NextBattleChanceUtc;

		int buildingCount = 0;
		// An enemy guild id of 0 is treated as no current fight: health, enemy name, fight count
		// and every building parent that already has a slot are hidden.
		if (PlayerDataMgr.GuildBattle.BattleInfo.CurrentFight.EnemyGuildId == 0) {
			GuildBattleHpContainer.SetActive(false);
			EnemyGuildNameContainer.SetActive(false);
			MyFightTimes.gameObject.SetActive(false);
			for (int i = 0; i < mGuildBattleBuildingSlotList.Count; ++i) {
				BuildingParents[i].gameObject.SetActive(false);
			}
		} else {
			GuildBattleHpContainer.SetActive(true);
			EnemyGuildNameContainer.SetActive(true);
			EnemyGuildName.text = PlayerDataMgr.GuildBattle.BattleInfo.CurrentFight.EnemyGuildName;
			EnemyGuildScore.text = PlayerDataMgr.GuildBattle.BattleInfo.CurrentFight.EnemyGuildScore.ToString();
			HpUpdate();
			// The remaining fight count is shown only for members who joined this fight.
			if (PlayerDataMgr.GuildBattle.BattleInfo.CurrentFight.SelfJoinedFight) {
				MyFightTimes.gameObject.SetActive(true);
				MyFightTimes.Refresh(PlayerDataMgr.GuildBattle.BattleInfo.CurrentFight.SelfRemainFightTimes);
			} else {
				MyFightTimes.gameObject.SetActive(false);
			}
			GuildBattleCountdown.ExpiredUtc = PlayerDataMgr.GuildBattle.BattleInfo.CurrentFight.EndUtc;

			// 建筑
			buildingCount = PlayerDataMgr.GuildBattle.BattleInfo.CurrentFight.BattleBuildingInfoList.Count;
			GuildBattleBuildingUpdate();
		}

		// Bounds and content width follow the last shown building; without a fight buildingCount
		// is 0 and both use BuildingParents[0].
		mContentPositionXMin = GetContentPositionXMin(buildingCount);
		MapScroll.content.sizeDelta = GetContentSize(buildingCount);
	}

	// 公会战血条及按钮更新
	private void OnGuildBattleInfoUpdate(pb.guild.S_BATTLE_INFO_UPDATE msg)
	{
		// Redraws only health, chances and the win or surrender choice: can_surrender offers
		// surrender to leaders, any other state offers declare-win.
		HpUpdate();
		if (PlayerDataMgr.GuildBattle.BattleInfo.State == GuildBattleState.can_surrender) {
			GuildBattleWinBtn.gameObject.SetActive(false);
			GuildBattleSurrenderBtn.gameObject.SetActive(IsGuildLeader(PlayerDataMgr.User.Id));
		} else {
			GuildBattleWinBtn.gameObject.SetActive(IsGuildLeader(PlayerDataMgr.User.Id));
			GuildBattleSurrenderBtn.gameObject.SetActive(false);
		}

		// 剩余开战次数
		var cfg = DbcManager.GetConfig();
		GuildBattleChance.text = string.Format("{0}/{1}", PlayerDataMgr.GuildBattle.BattleInfo.BattleChance, cfg.guild_battle_chance_limit);
		mGuildBattleChanceCountdown.ExpiredUtc = (PlayerDataMgr.GuildBattle.BattleInfo.BattleChance >= cfg.guild_battle_chance_limit)
			? 0
			: PlayerDataMgr.GuildBattle.BattleInfo.NextBattleChanceUtc;
	}

	private void OnGuildBattleBuildingUpdate(pb.guild.S_BUILDING_UPDATE msg)
	{
		for (int i = 0; i < mGuildBattleBuildingSlotList.Count; ++i) {
			// Only the slot whose UserId equals msg.id is refreshed; if none matches nothing
			// happens.
			if (msg.id == mGuildBattleBuildingSlotList[i].UserId) {
				mGuildBattleBuildingSlotList[i].BuildUpdate();
				break;
			}
		}
	}

	private void OnGuildBattleEnroll(pb.guild.S_BATTLE_ENROLL msg)
	{
		switch (msg.error_code)
		{
			case pb.guild.S_BATTLE_ENROLL.ERROR_CODE.OK: {
					GameUI.Open(PanelId.alert, string.Format(
						DbcManager.GetUIText(UIText.alert_xxx_guild_member_enrolled_guild_battle), msg.enroll_member_countSpecified ? msg.enroll_member_count : 0));
					break;
				}

			case pb.guild.S_BATTLE_ENROLL.ERROR_CODE.WRONG_TIME: {
					GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_cannot_enroll_guild_battle_now));
					break;
				}

			case pb.guild.S_BATTLE_ENROLL.ERROR_CODE.NO_AUTHORITY: {
					GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_only_leader_or_vice_leader_can_enroll_guild_battle));
					break;
				}

			case pb.guild.S_BATTLE_ENROLL.ERROR_CODE.SELF_NOT_IN_GUILD: {
					GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_not_in_guild));
					break;
				}

			case pb.guild.S_BATTLE_ENROLL.ERROR_CODE.NO_DEFENSE_FORMATION: {
					GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_contain_no_formation_guild_member));
					break;
				}

			case pb.guild.S_BATTLE_ENROLL.ERROR_CODE.NOT_ENOUGH_MEMBERS: {
					// Too few and too many members share one alert showing the configured minimum
					// and maximum.
					var cfg = DbcManager.GetConfig();
					GameUI.Open(PanelId.alert, string.Format(
						DbcManager.GetUIText(UIText.alert_guild_battle_member_join_battle_out_limit), 
						cfg.guild_battle_defenser_count_min, cfg.guild_battle_defenser_count_max));
					break;
				}

			case pb.guild.S_BATTLE_ENROLL.ERROR_CODE.TOO_MUCH_MEMBERS: {
					var cfg = DbcManager.GetConfig();
					GameUI.Open(PanelId.alert, string.Format(
						DbcManager.GetUIText(UIText.alert_guild_battle_member_join_battle_out_limit),
						cfg.guild_battle_defenser_count_min, cfg.guild_battle_defenser_count_max));
					break;
				}

			case pb.guild.S_BATTLE_ENROLL.ERROR_CODE.MEMBER_NOT_EXISTS: {
					GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_selected_guild_member_not_exsit));
					break;
				}

			default: {
					GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_unknow_error));
					Debugger.LogError("公会战申请失败，错误码：" + msg.error_code);
					break;
				}
		}
	}

	private void OnGuildBattleStartup(pb.guild.S_OPEN_BATTLE msg)
	{
		switch (msg.error_code)
		{
			case pb.guild.S_OPEN_BATTLE.ERROR_CODE.OK: {
					break;
				}

			case pb.guild.S_OPEN_BATTLE.ERROR_CODE.WRONG_TIME: {
					GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_cannot_open_guild_battle_now));
					break;
				}

			case pb.guild.S_OPEN_BATTLE.ERROR_CODE.NO_AUTHORITY: {
					GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_only_leader_or_vice_leader_can_open_guild_battle));
					break;
				}

			case pb.guild.S_OPEN_BATTLE.ERROR_CODE.SELF_NOT_IN_GUILD: {
					GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_not_in_guild));
					break;
				}

			case pb.guild.S_OPEN_BATTLE.ERROR_CODE.NO_ENROLL: {
					GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.text_not_enroll_guild_battle));
					break;
				}

			case pb.guild.S_OPEN_BATTLE.ERROR_CODE.WRONG_ATTACKER_COUNT: {
					GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_selected_member_count_must_same_as_defenser));
					break;
				}

			case pb.guild.S_OPEN_BATTLE.ERROR_CODE.NO_BATTLE_CHANCE: {
					GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_guild_battle_chance_not_enough));
					break;
				}

			case pb.guild.S_OPEN_BATTLE.ERROR_CODE.IS_FIGHING: {
					GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_cannot_open_guild_battle_duplicate));
					break;
				}

			case pb.guild.S_OPEN_BATTLE.ERROR_CODE.ATTACKER_NOT_EXISTS: {
					GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_selected_guild_member_not_exsit));
					break;
				}

			case pb.guild.S_OPEN_BATTLE.ERROR_CODE.NO_QUALIFICATION: {
					GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_been_stripped_of_guild_battle));
					break;
				}

			case pb.guild.S_OPEN_BATTLE.ERROR_CODE.CANT_FIND_OPPENENT_GUILD: {
					GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_guild_battle_opponent_guild_not_exsit));
					break;
				}

			default: {
					GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_unknow_error));
					Debugger.LogError("公会战开战失败，错误码：" + msg.error_code);
					break;
				}
		}
	}

	private void OnGuildBattleSurrender(pb.guild.S_SURRENDER msg)
	{
		// There is no default branch, so unlisted codes show nothing.
		switch (msg.error_code) {
			case pb.guild.S_SURRENDER.ERROR_CODE.OK: {
					break;
				}

			case pb.guild.S_SURRENDER.ERROR_CODE.NO_AUTHORITY: {
					GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_only_leader_or_vice_leader_can_surrender_guild_battle));
					break;
				}

			case pb.guild.S_SURRENDER.ERROR_CODE.SELF_NOT_IN_GUILD: {
					GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_not_in_guild));
					break;
				}

			case pb.guild.S_SURRENDER.ERROR_CODE.NO_BATTLE: {
					GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_guild_battle_ended));
					break;
				}

			case pb.guild.S_SURRENDER.ERROR_CODE.TIME_LIMIT: {
					var cfg = DbcManager.GetConfig();
					// The lock is configured in seconds and shown in whole minutes, rounded down:
					// 1800 gives 30, 90 gives 1.
					GameUI.Open(PanelId.alert, string.Format(DbcManager.GetUIText(UIText.alert_can_surrender_guild_battle_after_xxx_minutes), cfg.guild_battle_surrender_lock_seconds / 60));
					break;
				}
		}
	}

	private void OnGuildBattleDeclareWin(pb.guild.S_DECLARE_WIN msg)
	{
		switch (msg.error_code) {
			case pb.guild.S_DECLARE_WIN.ERROR_CODE.OK: {
					break;
				}

			case pb.guild.S_DECLARE_WIN.ERROR_CODE.NO_AUTHORITY: {
					GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_only_leader_or_vice_leader_can_declare_win));
					break;
				}

			case pb.guild.S_DECLARE_WIN.ERROR_CODE.SELF_NOT_IN_GUILD: {
					GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_not_in_guild));
					break;
				}

			case pb.guild.S_DECLARE_WIN.ERROR_CODE.NO_BATTLE: {
					GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_guild_battle_ended));
					break;
				}

			default: {
					GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_unknow_error));
					Debugger.LogError("宣告胜利失败，错误码：" + msg.error_code);
					break;
				}
		}
	}

	private void OnGuildBattleStateUpdate(pb.guild.S_BATTLE_STATE_UPDATE msg)
	{
		// State updates and the open and end notices all just ask for battle info again;
		// OnGetGuildBattleInfo does the redraw.
		Session.SendMessage(pb.OPCODE.GUILD_C_GET_BATTLE_INFO, new pb.guild.C_GET_BATTLE_INFO());
	}

	// 公会战开战通知
	private void OnGuildBattleStartupNotify(pb.guild.S_BATTLE_OPEN_NOTIFY msg)
	{
		Session.SendMessage(pb.OPCODE.GUILD_C_GET_BATTLE_INFO, new pb.guild.C_GET_BATTLE_INFO());
	}

	// 公会战结果通知
	private void OnGuildBattleResultNotify(pb.guild.S_BATTLE_END_NOTIFY msg)
	{
		Session.SendMessage(pb.OPCODE.GUILD_C_GET_BATTLE_INFO, new pb.guild.C_GET_BATTLE_INFO());
	}

	#endregion

	#region UI

	private float GetContentPositionXMin(int buildingCount)
    {
		// Takes the last building's parent x (index buildingCount-1, or 0 with none) plus
		// mDragContentOffset as the content's right edge, moves left just enough to show it, never
		// above 0, then allows mDragLimit more. Example: viewport 800, last x 1500 gives min(0,
		// 800-1520) - 100 = -820.
		int index = Mathf.Max(0, buildingCount - 1);
		return Mathf.Min(0, MapScroll.viewport.rect.width - (BuildingParents[index].anchoredPosition.x + mDragContentOffset)) - mDragLimit;
    }

	private Vector2 GetContentSize(int buildingCount)
    {
        int index = Mathf.Max(0, buildingCount - 1);
		var sizeDelta = MapScroll.content.sizeDelta;
        // Width is the larger of the viewport width and the last building's x plus
        // mDragContentOffset; height is kept. Example: last x 300 in an 800 viewport gives 800.
        sizeDelta.x = Mathf.Max(MapScroll.viewport.rect.width, BuildingParents[index].anchoredPosition.x + mDragContentOffset);
        return sizeDelta;
    }

	private bool IsGuildLeader(long userId)
	{
		GuildInfo.MemberInfo memberInfo;
		PlayerDataMgr.User.GuildInfo.UserId2MemberInfo.TryGetValue(userId, out memberInfo);
		// Leader and vice leader both count as leader for every button on this panel.
		return (memberInfo.Position == GUILD_POSITION.GP_LEADER || memberInfo.Position == GUILD_POSITION.GP_VICE_LEADER);
	}

	// 血条更新
	private void HpUpdate()
	{
		Vector2 size = GuildBattleWinBar.rectTransform.sizeDelta;
		// Rates are in units of 1/10000: HpRateVictory 6000 sizes the win bar to 60% of the health
		// bar's width, and HpRateCurrent 3000 fills the health bar to 0.3.
		size.x = (float)(PlayerDataMgr.GuildBattle.BattleInfo.CurrentFight.HpRateVictory / 10000d * GuildBattleHpBar.rectTransform.rect.width);
		GuildBattleWinBar.rectTransform.sizeDelta = size;

		GuildBattleHpBar.fillAmount = (float)(PlayerDataMgr.GuildBattle.BattleInfo.CurrentFight.HpRateCurrent / 10000d);
		GuildBattleHpBarPercent.text = Logic.Percent(PlayerDataMgr.GuildBattle.BattleInfo.CurrentFight.HpRateCurrent);

		// The win bar's fill is current over victory rate, so 3000 of 6000 fills half of the
		// shortened win bar.
		GuildBattleWinBar.fillAmount = (float)PlayerDataMgr.GuildBattle.BattleInfo.CurrentFight.HpRateCurrent / PlayerDataMgr.GuildBattle.BattleInfo.CurrentFight.HpRateVictory;
		GuildBattleWinBarPercent.text = Logic.Percent(PlayerDataMgr.GuildBattle.BattleInfo.CurrentFight.HpRateVictory);
	}

	// 建筑更新
	private void GuildBattleBuildingUpdate()
	{
		var buildingInfoList = PlayerDataMgr.GuildBattle.BattleInfo.CurrentFight.BattleBuildingInfoList;

		// Slots are reused and new ones are made only when there are more buildings than slots.
		// With 3 slots and 5 buildings, slots 0 to 2 are refreshed and 2 are created; with 5 slots
		// and 3 buildings, parents 3 and 4 are hidden.
		int buildingCount = mGuildBattleBuildingSlotList.Count;

		if (buildingInfoList.Count <= buildingCount) {
			for (int i = 0; i < mGuildBattleBuildingSlotList.Count; ++i) {
				if (i < buildingInfoList.Count) {
					BuildingParents[i].gameObject.SetActive(true);
					// Building numbers shown are one-based: index 0 shows as 1.
					mGuildBattleBuildingSlotList[i].SetNumber(i + 1);
					mGuildBattleBuildingSlotList[i].Refresh(buildingInfoList[i]);
				} else {
					BuildingParents[i].gameObject.SetActive(false);
				}
			}
		} else {
			Object GuildBattleBuildingSlotPrefab = ResourceManager.Load("Prefab/City/GuildBattle", "GuildBattleBuildingSlot");

			var scale = Vector3.one;
			var offset = Vector2.zero;

			for (int i = 0; i < buildingInfoList.Count; ++i) {
				BuildingParents[i].gameObject.SetActive(true);

				if (i < buildingCount) {	// 赋新值
					mGuildBattleBuildingSlotList[i].SetNumber(i + 1);
					mGuildBattleBuildingSlotList[i].Refresh(buildingInfoList[i]);
				} else if (i < BuildingParents.Length) { // 添加成员
					var _go = Instantiate(GuildBattleBuildingSlotPrefab) as GameObject;
					var _rectTrans = _go.transform as RectTransform;
					_rectTrans.SetParent(BuildingParents[i]);
					_rectTrans.localScale = scale;
					_rectTrans.anchoredPosition = offset;

					GuildBattleBuildingSlot battleBuilding = _go.GetComponent<GuildBattleBuildingSlot>();
					battleBuilding.SetNumber(i + 1);
					battleBuilding.Refresh(buildingInfoList[i]);
					battleBuilding.group = ToggleGroup;

					// Kept in the list so later updates refresh this slot instead of creating
					// another.
					mGuildBattleBuildingSlotList.Add(battleBuilding);
				}
			}
		}
	}

	#endregion

	#region Button

	private void OnGuildShopClick()
	{
		GameUI.Open(PanelId.guild_battle_shop);
	}

	private void OnGuildBattleLogClick()
	{
		GameUI.Open(PanelId.guild_battle_log);
	}

	private void OnGuildBattleMemberClick()
	{
		GameUI.Open(PanelId.guild_battle_member);
	}

	private void OnGuildBattleEnrollClick()
	{
		GameUI.Open(PanelId.guild_battle_enroll);
	}

	private void OnGuildBattleDefenseClick()
	{
		GameUI.Open(PanelId.guild_battle_defense);
	}

	private void OnGuildBattleStartupClick()
	{
		// Enrollment and remaining chances are checked locally before the start panel opens.
		if (!PlayerDataMgr.GuildBattle.BattleInfo.IsEnrolled) {
			GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.text_not_enroll_guild_battle));
			return;
		}

		if (PlayerDataMgr.GuildBattle.BattleInfo.BattleChance <= 0) {
			GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_guild_battle_chance_not_enough));
			return;
		}

		GameUI.Open(PanelId.guild_battle_startup);
	}

	private void OnGuildBattleWinClick()
	{
		// 此面板只能结算
		var cfg = DbcManager.GetConfig();
		// The time lock is checked locally from StartUtc and skipped when
		// GameConfig.LocalCfg.UseAccountPassword is set. With an 1800 s lock, a click 1000 s after
		// the start shows an alert naming 30 minutes.
		if (!GameConfig.LocalCfg.UseAccountPassword && PlayerDataMgr.GetUtcNow() - PlayerDataMgr.GuildBattle.BattleInfo.CurrentFight.StartUtc < cfg.guild_battle_surrender_lock_seconds) {
			GameUI.Open(PanelId.alert, string.Format(DbcManager.GetUIText(UIText.alert_can_declare_win_guild_battle_after_xxx_minutes), 
				cfg.guild_battle_surrender_lock_seconds / 60));
			return;
		}

		GameUI.Open(PanelId.guild_battle_settle_confirm);
	}

	private void OnGuildBattleSurrenderClick()
	{
		// 此面板只能投降
		var cfg = DbcManager.GetConfig();
		// Same local lock as declaring win, with the surrender text.
		if (!GameConfig.LocalCfg.UseAccountPassword && PlayerDataMgr.GetUtcNow() - PlayerDataMgr.GuildBattle.BattleInfo.CurrentFight.StartUtc < cfg.guild_battle_surrender_lock_seconds) {
			GameUI.Open(PanelId.alert, string.Format(DbcManager.GetUIText(UIText.alert_can_surrender_guild_battle_after_xxx_minutes),
				cfg.guild_battle_surrender_lock_seconds / 60));
			return;
		}

		GameUI.Open(PanelId.guild_battle_surrender_confirm);
	}

	private void OnEnergyCountdownClick()
	{
		// Each text flips its own visibility, so they swap only while their states differ.
		EnergyCountdownText.gameObject.SetActive(!EnergyCountdownText.gameObject.activeSelf);
		GuildBattleChanceCountdownText.gameObject.SetActive(!GuildBattleChanceCountdownText.gameObject.activeSelf);
	}

	private void OnHelpClick()
	{
		GameUI.Open(PanelId.guild_battle_help);
	}

	private void OnCloseClick()
	{
		// Closing always switches to the main music; the return target is read and cleared before
		// opening, so it is used once.
		GameUI.Close(DbcPanel.id);
		BgmManager.Switch(PlayerDataMgr.Config.BgmMain);

		GameUICache.Node jumpNode = Singleton<GameUICache>.Instance.GuildBattleJump; 
		Singleton<GameUICache>.Instance.GuildBattleJump = null;
		if (null != jumpNode) {
			GameUI.Open(jumpNode.PanelId, jumpNode.ParamList);
		}
	}

	#endregion
}
