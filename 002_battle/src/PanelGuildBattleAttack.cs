/*
 * Shows the guild battle attack popup for one target member, whose id arrives through InvokeArgs
 * and is kept in data for every later handler. OnOpen fills in the target's name, level and arena
 * tier from the building info lookup and picks which of two buttons is visible: the live attack
 * button or a locked one. Guild info, battle info and building update pushes all re-run the button
 * choice through OnGuildBattleBuildingUpdate, while leaving the guild or a weekly settle start
 * closes the panel. Rival formation replies for the same target are cached and passed on to the
 * formation panel when attack is pressed.
 */
using System.Collections.Generic;
using static Data;
using pb;
using pb.guild;

public class PanelGuildBattleAttack : PanelSheetPopupLarge
{
    public UnityEngine.UI.Text PanelName;
	
	public ArenaLevelSlot ArenaLevelSlot;
	public UnityEngine.UI.Text UserName;
	public UnityEngine.UI.Text UserLevel;
    public UnityEngine.UI.Button BattleBtn;
    public UnityEngine.UI.Text BattleBtnName;
    public UnityEngine.UI.Button BattleLockedBtn;
    public UnityEngine.UI.Text BattleLockedBtnName;
    public UnityEngine.UI.Button CloseBtn;
	
	private List<RivalCard> mRound1FormationList;
	private List<RivalCard> mRound2FormationList;
	
    protected override void OnPreStart()
	{
		this.PanelName.text = DbcManager.GetGlobalText(this.mDbcPanel.name_lang_id);
		// Both buttons get the same attack caption, so the locked button looks like the live one
		// and only its click handler differs.
		this.BattleLockedBtnName.text = this.BattleBtnName.text = DbcManager.GetUIText(garravex.UIText.btn_attack);
		
		this.UserName.text = string.Empty;
		this.UserLevel.text = string.Empty;
		// Stays hidden until OnOpen finds building info for the target, so a missing entry leaves
		// the tier slot hidden and the texts blank.
		this.ArenaLevelSlot.gameObject.SetActive(false);
	}
	
	protected override void OnBegin()
    {
        this.RegisterProtocolEvent<S_INFO_UPDATE>(OPCODE.GUILD_S_INFO_UPDATE, this.OnGuildInfoUpdate);
		this.RegisterProtocolEvent<S_LEAVE_GUILD>(OPCODE.GUILD_S_LEAVE_GUILD, this.OnLeaveGuild);
		this.RegisterProtocolEvent<S_WEEKLY_SETTLE_START>(OPCODE.GUILD_S_WEEKLY_SETTLE_START, this.OnWeeklySettleStart);
		this.RegisterProtocolEvent<S_GET_BATTLE_INFO>(OPCODE.GUILD_S_GET_BATTLE_INFO, this.OnGetGuildBattleInfo);
		this.RegisterProtocolEvent<S_BUILDING_UPDATE>(OPCODE.GUILD_S_BUILDING_UPDATE, this.OnGuildBattleBuildingUpdate);
		this.RegisterProtocolEvent<S_QUERY_RIVAL_FORMATION>(OPCODE.GUILD_S_QUERY_RIVAL_FORMATION, this.OnQueryEnemyFormation);
		
		this.BattleBtn.onClick.AddListener(this.OnBattleClick);
        this.BattleLockedBtn.onClick.AddListener(this.OnBattleLockedClick);
        this.CloseBtn.onClick.AddListener(this.OnCloseClick);
		
		// OnOpen receives the target user id given to GameUI.Open, as the building confirm dialog
		// does with guild_battle_attack.
		this.InvokeArgs<long>(this.OnOpen);
    }
	
	void OnOpen(long userId)
	{
		// Stored as a boxed long; the update, formation and click handlers cast it back with
		// (long)this.data, so it must be set before any of them runs.
		this.data = userId;
		
		// When tUserInfo is missing the member details stay blank and the null check further down
		// locks the button.
		GuildBattleBuildingInfo tUserInfo = ServerMessageHandler.GetGuildBattleBuildingInfo(userId);
		if(tUserInfo != null)
		{
			this.UserName.text = tUserInfo.UserName;
			this.UserLevel.text = "Lv."+tUserInfo.UserLevel;
			this.ArenaLevelSlot.gameObject.SetActive(true);
			// Arena level 0 is shown as iron tier with number 0 instead of going through
			// GetArenaLevelType.
			if(tUserInfo.UserArenaLevel == 0)
			{
				this.ArenaLevelSlot.Refresh(garravex.ArenaLevelType.iron, 0);
			}
			else
			{
				int tArenaNumber;
		        garravex.ArenaLevelType tArenaLevelType = common.Logic.GetArenaLevelType(tUserInfo.UserArenaLevel, out tArenaNumber);
				this.ArenaLevelSlot.Refresh(tArenaLevelType, tArenaNumber);
			}
		}
		
		// The live button shows only when the player joined the current fight and the target
		// exists, was not yet attacked by the player and has not left; every other case shows the
		// locked button.
		if (PlayerDataMgr.GuildBattle.BattleInfo.CurrentFight.SelfJoinedFight)
		{
			if(tUserInfo == null || tUserInfo.AttackedBySelf || tUserInfo.State == GuildBattleBuildingState.left)
			{
				this.BattleBtn.gameObject.SetActive(false);
				this.BattleLockedBtn.gameObject.SetActive(true);
			}
			else
			{
				this.BattleBtn.gameObject.SetActive(true);
				this.BattleLockedBtn.gameObject.SetActive(false);
			}
		}
		else
		{
			this.BattleBtn.gameObject.SetActive(false);
			this.BattleLockedBtn.gameObject.SetActive(true);
		}
		
		// Opens the first tab in the order returned by SortDbcPanelTable; an empty table list
		// would throw at index 0.
		List<garravex.PanelTable> tTableList = this.SortDbcPanelTable(this.mDbcPanel.id);
        this.SetTableOn(tTableList[0].id);
	}
	
	void OnGuildInfoUpdate(S_INFO_UPDATE msg)
	{
		// Passes null because the building update handler ignores its message and re-reads all
		// state itself.
		this.OnGuildBattleBuildingUpdate(null);
	}
	
	void OnLeaveGuild(S_LEAVE_GUILD msg)
	{
		GameUI.Close(this.DbcPanel.id);
	}
	
	void OnWeeklySettleStart(S_WEEKLY_SETTLE_START msg)
	{
		GameUI.Close(this.DbcPanel.id);
	}
	
	void OnGetGuildBattleInfo(S_GET_BATTLE_INFO msg)
	{
		this.OnGuildBattleBuildingUpdate(null);
	}
	
	void OnGuildBattleBuildingUpdate(S_BUILDING_UPDATE msg)
	{
		// Here a guild id of 0 also takes the per-target branch, so the target checks run even
		// without joining; otherwise joining the current fight is required, as in OnOpen.
		if(PlayerDataMgr.User.GuildInfo.Id == 0
		|| PlayerDataMgr.GuildBattle.BattleInfo.CurrentFight.SelfJoinedFight)
		{
			long tUserId = (long)this.data;
			GuildBattleBuildingInfo tUserInfo = ServerMessageHandler.GetGuildBattleBuildingInfo(tUserId);
			if(tUserInfo == null || tUserInfo.AttackedBySelf || tUserInfo.State == GuildBattleBuildingState.left)
			{
				this.BattleBtn.gameObject.SetActive(false);
				this.BattleLockedBtn.gameObject.SetActive(true);
			}
			else
			{
				this.BattleBtn.gameObject.SetActive(true);
				this.BattleLockedBtn.gameObject.SetActive(false);
			}
		}
		else
		{
			this.BattleBtn.gameObject.SetActive(false);
			this.BattleLockedBtn.gameObject.SetActive(true);
		}
	}
	
	/// <summary>
	/// Only replies whose rival_id matches the shown target are kept; if none arrives before attack
	/// is pressed, both lists handed to the formation panel stay null.
	/// </summary>
	void OnQueryEnemyFormation(S_QUERY_RIVAL_FORMATION msg)
	{
		long tUserId = (long)this.data;
		if(tUserId == msg.rival_id)
		{
			this.mRound1FormationList = msg.round_1;
			this.mRound2FormationList = msg.round_2;
		}
	}
	
	void OnBattleClick()
	{
		// No guild or not joined returns with no alert; the checks below alert when the battle
		// state is neither can_surrender nor can_settle, or when no attacks remain.
		if(PlayerDataMgr.User.GuildInfo.Id == 0 || !PlayerDataMgr.GuildBattle.BattleInfo.CurrentFight.SelfJoinedFight)
		{
			return;
		}
		
		if(PlayerDataMgr.GuildBattle.BattleInfo.State != GuildBattleState.can_surrender
		&& PlayerDataMgr.GuildBattle.BattleInfo.State != GuildBattleState.can_settle)
		{
			GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_guild_battle_ended));
			return;
		}
		if(PlayerDataMgr.GuildBattle.BattleInfo.CurrentFight.SelfRemainFightTimes < 1)
		{
			GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_no_guild_battle_attack_number));
			return;
		}
		
		// Both this panel and the guild battle panel close before the formation panel opens with
		// the target id and the two cached round lists.
		GameUI.Close(this.DbcPanel.id);
		GameUI.Close(garravex.PanelId.guild_battle);
		GameUI.Open(garravex.PanelId.guild_battle_formation, (long)this.data, this.mRound1FormationList, this.mRound2FormationList);
	}
	
	/// <summary>
	/// Explains why the button is locked: not joined, target missing or left, or already attacked
	/// by the player; any other case does nothing.
	/// </summary>
	void OnBattleLockedClick()
	{
		if(!PlayerDataMgr.GuildBattle.BattleInfo.CurrentFight.SelfJoinedFight)
		{
			GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_not_join_this_guild_battle));
			return;
		}
		
		long tUserId = (long)this.data;
		GuildBattleBuildingInfo tUserInfo = ServerMessageHandler.GetGuildBattleBuildingInfo(tUserId);
		if(tUserInfo == null || tUserInfo.State == GuildBattleBuildingState.left)
		{
			GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_guild_battle_building_left));
			return;
		}
		else if(tUserInfo.AttackedBySelf)
		{
			GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_guild_battle_attacked_target));
			return;
		}
	}
	
	void OnCloseClick()
    {
        GameUI.Close(this.DbcPanel.id);
    }
}
