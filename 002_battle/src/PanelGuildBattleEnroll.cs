/*
 * Lets a guild leader or vice leader pick defenders for guild battle enrollment and toggle auto
 * enrollment. On start the panel asks the server for battle members; each reply rebuilds the
 * member list, preselects those flagged as defenders, sorts with GuildBattleDefenserSortCompare
 * and feeds a recycled scroll list through ScrollOptimizer1's build and update callbacks, which
 * Update drives every frame. Cell check and uncheck callbacks edit mSelectedMemberIdList and
 * redraw every cell so lock states follow the count. Member adds or removals refetch the list,
 * which drops local picks, and Enroll closes the panel and sends the selected ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static Data;
using commdef;
using pb;
using pb.guild;

public class GuildBattleDefenserSortCompare:IComparer<GuildBattleMemberInfo>
{
    /// <summary>
    /// Defenders sort before non-defenders; inside each group a higher ArenaScore comes first, then
    /// the lower id, and only equal ids give 0. Example: defenders A (score 900, id 5) and B (900,
    /// id 3) order B, A, and a non-defender with score 2000 still follows both.
    /// </summary>
    public int Compare(GuildBattleMemberInfo a, GuildBattleMemberInfo b)
    {
        if(a.IsDefenser)
        {
            if(!b.IsDefenser)
            {
                return -1;
            }
            else
            {
                GuildInfo.MemberInfo ma;
                // Scores come from the player's own guild member map keyed by user id, not from
                // the battle member info.
                PlayerDataMgr.User.GuildInfo.UserId2MemberInfo.TryGetValue(a.Id, out ma);
                GuildInfo.MemberInfo mb;
                PlayerDataMgr.User.GuildInfo.UserId2MemberInfo.TryGetValue(b.Id, out mb);
                if(ma.ArenaScore > mb.ArenaScore)
                {
                    return -1;
                }
                else if(ma.ArenaScore < mb.ArenaScore)
                {
                    return 1;
                }
                else if(a.Id < b.Id)
                {
                    return -1;
                }
                else if(a.Id > b.Id)
                {
                    return 1;
                }
            }
        }
        else
        {
            if(b.IsDefenser)
            {
                return 1;
            }
            else
            {
                GuildInfo.MemberInfo ma;
                PlayerDataMgr.User.GuildInfo.UserId2MemberInfo.TryGetValue(a.Id, out ma);
                GuildInfo.MemberInfo mb;
                PlayerDataMgr.User.GuildInfo.UserId2MemberInfo.TryGetValue(b.Id, out mb);
                if(ma.ArenaScore > mb.ArenaScore)
                {
                    return -1;
                }
                else if(ma.ArenaScore < mb.ArenaScore)
                {
                    return 1;
                }
                else if(a.Id < b.Id)
                {
                    return -1;
                }
                else if(a.Id > b.Id)
                {
                    return 1;
                }
            }
        }
        return 0;
    }
}

public class PanelGuildBattleEnroll : PanelPopupLarge
{
	public UnityEngine.UI.Text PanelName;
	public UnityEngine.UI.Text PleaseSelectMemberText;
	public UnityEngine.UI.Text BaseCountText;
    public UnityEngine.UI.ScrollRect MemberScroll;
    public UIGridLayoutGroup GridLayoutGroup;
	public UnityEngine.GameObject AutoEnrollMark;
	public UnityEngine.UI.Button AutoEnrollBtn;
	public UnityEngine.UI.Text AutoEnrollBtnName;
	public UnityEngine.UI.Button EnrollBtn;
	public UnityEngine.UI.Text EnrollBtnName;
    public UnityEngine.UI.Button CloseBtn;
	
    /// <summary>
    /// Loaded once in OnStart and instantiated for each cell the scroll optimizer builds.
    /// </summary>
    private UnityEngine.Object mCellPrefab;
	private ScrollOptimizer1 mScrollOptimizer;
	private List<GuildBattleMemberInfo> mBattleMemberInfoList = new List<GuildBattleMemberInfo>();
	/// <summary>
	/// Ids currently ticked; reseeded from the server's defender flags on every member reply, and
	/// its Count drives both the counter text and the max-limit locks.
	/// </summary>
	private List<long> mSelectedMemberIdList = new List<long>();

	/// <summary>
	/// The scroll optimizer needs a per-frame tick; it is null until OnStart creates it, hence the
	/// check.
	/// </summary>
	void Update()
	{
		if(this.mScrollOptimizer != null)
        {
            this.mScrollOptimizer.Update();
        }
	}
	
    protected override void OnPreStart()
	{
		this.PanelName.text = DbcManager.GetGlobalText(this.mDbcPanel.name_lang_id);
		this.PleaseSelectMemberText.text = DbcManager.GetUIText(garravex.UIText.text_please_select_guild_battle_defenser);
		this.AutoEnrollBtnName.text = DbcManager.GetUIText(garravex.UIText.text_guild_battle_auto_enroll);
		this.EnrollBtnName.text = DbcManager.GetUIText(garravex.UIText.btn_enroll);
	}
	
	protected override void OnStart()
    {
		this.RegisterProtocolEvent<S_LEAVE_GUILD>(OPCODE.GUILD_S_LEAVE_GUILD, this.OnLeaveGuild);
		this.RegisterProtocolEvent<S_WEEKLY_SETTLE_START>(OPCODE.GUILD_S_WEEKLY_SETTLE_START, this.OnWeeklySettleStart);
		this.RegisterProtocolEvent<S_MEMBER_UPDATE>(OPCODE.GUILD_S_MEMBER_UPDATE, this.OnGuildMemberUpdate);
		this.RegisterProtocolEvent<S_REMOVE_MEMBER>(OPCODE.GUILD_S_REMOVE_MEMBER, this.OnGuildRemoveMember);
		this.RegisterProtocolEvent<S_ADD_MEMBER>(OPCODE.GUILD_S_ADD_MEMBER, this.OnGuildAddMember);
        this.RegisterProtocolEvent<S_GET_BATTLE_MEMBER>(OPCODE.GUILD_S_GET_BATTLE_MEMBER, this.OnGetGuildBattleMember);
		this.RegisterProtocolEvent<S_SET_ENROLL_AUTO_RENEW>(OPCODE.GUILD_S_SET_ENROLL_AUTO_RENEW, this.OnSetGuildBattleAutoEnroll);
		
		this.AutoEnrollBtn.onClick.AddListener(this.OnAutoEnrollClick);
		this.EnrollBtn.onClick.AddListener(this.OnEnrollClick);
        this.CloseBtn.onClick.AddListener(this.OnCloseClick);
		
		this.mCellPrefab = ResourceManager.Load("Prefab/City/GuildBattle", "GuildBattleEnrollBar");
		// OnBuildCell and OnUpdateCell both read mBattleMemberInfoList, which stays empty until
		// the first member reply.
		this.mScrollOptimizer = new ScrollOptimizer1(this.GridLayoutGroup, this.OnBuildCell, this.OnUpdateCell);
		
		C_GET_BATTLE_MEMBER tMsg = new C_GET_BATTLE_MEMBER();
        Session.SendMessage(OPCODE.GUILD_C_GET_BATTLE_MEMBER, tMsg);
    }
	
	void OnLeaveGuild(S_LEAVE_GUILD msg)
	{
		GameUI.Close(this.DbcPanel.id);
	}
	
	void OnWeeklySettleStart(S_WEEKLY_SETTLE_START msg)
	{
		GameUI.Close(this.DbcPanel.id);
	}
	
    void OnGuildMemberUpdate(S_MEMBER_UPDATE msg)
	{
		// A member update only redraws existing cells; the list and selection are not rebuilt.
		this.mScrollOptimizer.UpdateCell();
	}
	
	void OnGuildRemoveMember(S_REMOVE_MEMBER msg)
	{
		// Membership changed, so the whole list is fetched again; the reply clears the current
		// selection and reseeds it from the server's defender flags.
		C_GET_BATTLE_MEMBER tMsg = new C_GET_BATTLE_MEMBER();
        Session.SendMessage(OPCODE.GUILD_C_GET_BATTLE_MEMBER, tMsg);
	}
	
	void OnGuildAddMember(S_ADD_MEMBER msg)
	{
		C_GET_BATTLE_MEMBER tMsg = new C_GET_BATTLE_MEMBER();
        Session.SendMessage(OPCODE.GUILD_C_GET_BATTLE_MEMBER, tMsg);
	}
	
    void OnGetGuildBattleMember(S_GET_BATTLE_MEMBER msg)
	{
		this.AutoEnrollMark.SetActive(PlayerDataMgr.GuildBattle.AutoEnroll);
		
		// Both lists are cleared, so any unsent ticks are lost on each reply.
		this.mBattleMemberInfoList.Clear();
		this.mSelectedMemberIdList.Clear();
		for(int i=0; i<msg.battle_member.Count; ++i)
		{
			this.mBattleMemberInfoList.Add(new GuildBattleMemberInfo{Id = msg.battle_member[i].id, IsDefensePlaced = msg.battle_member[i].is_defense_placed, IsAttacker = msg.battle_member[i].is_attacker, IsDefenser = msg.battle_member[i].is_defenser, RemainFightTimes = msg.battle_member[i].remain_attack_num});
			if(msg.battle_member[i].is_defenser)
			{
				this.mSelectedMemberIdList.Add(msg.battle_member[i].id);
			}
		}
		// Sorting is skipped when there are fewer than two members, since nothing would move.
		if(this.mBattleMemberInfoList.Count > 1)
		{
			this.mBattleMemberInfoList.Sort(new GuildBattleDefenserSortCompare());
		}
		
		this.BaseCountUpdate();
		// The cell count is set before the redraw, and start is set only after the first fill.
		this.mScrollOptimizer.SetMaxCell(this.mBattleMemberInfoList.Count);
    	this.mScrollOptimizer.UpdateCell();
		this.mScrollOptimizer.start = true;
	}
	
	void OnSetGuildBattleAutoEnroll(S_SET_ENROLL_AUTO_RENEW msg)
	{
		// NOT_ENOUGH_DEFENSE_MEMBER shows no alert; codes not listed show the generic error alert
		// and log the code.
		switch(msg.error_code)
		{
			case S_SET_ENROLL_AUTO_RENEW.ERROR_CODE.OK:
				this.AutoEnrollMark.SetActive(PlayerDataMgr.GuildBattle.AutoEnroll);
				GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(PlayerDataMgr.GuildBattle.AutoEnroll ? garravex.UIText.alert_enroll_guild_battle_auto_open : garravex.UIText.alert_enroll_guild_battle_auto_close));
				break;
			case S_SET_ENROLL_AUTO_RENEW.ERROR_CODE.NO_AUTHORITY:
				GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_only_leader_or_vice_leader_can_set_auto_enroll));
				break;
			case S_SET_ENROLL_AUTO_RENEW.ERROR_CODE.SELF_NOT_IN_GUILD:
				GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_not_in_guild));
				break;
			case S_SET_ENROLL_AUTO_RENEW.ERROR_CODE.NOT_ENOUGH_DEFENSE_MEMBER:
				break;
			default:
				GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_unknow_error));
				Debugger.LogError("设置公会战申请预约失败，错误码："+msg.error_code);
				break;
		}
	}
	
	UnityEngine.GameObject OnBuildCell(int index)
    {
        // Indexes past the list end build no cell.
        return index < this.mBattleMemberInfoList.Count ? (UnityEngine.Object.Instantiate(this.mCellPrefab) as UnityEngine.GameObject) : null;
    }

    void OnUpdateCell(int index, ScrollCell cell)
    {
        if(index < this.mBattleMemberInfoList.Count)
        {
			GuildBattleEnrollBar tCell = cell as GuildBattleEnrollBar;
            tCell.Refresh(this.mBattleMemberInfoList[index]);
			tCell.onCheckCall = this.OnCheckMemberCall;
			tCell.onUncheckCall = this.OnUncheckMemberCall;
			tCell.onLockedCall = this.OnLockedMemberCall;
			// Selected members show on and unlocked; unselected members with a placed defense lock
			// only once the selection reaches guild_battle_defenser_count_max, and those without
			// one always lock. Example: max 5 with 5 selected locks every unselected cell, and
			// unticking one unlocks the placed ones.
			if(this.mSelectedMemberIdList.Contains(this.mBattleMemberInfoList[index].Id))
			{
				tCell.isOn = true;
				tCell.isLocked = false;
			}
			else
			{
				tCell.isOn = false;
				if(this.mBattleMemberInfoList[index].IsDefensePlaced)
				{
					garravex.Config tConfig = DbcManager.GetConfig();
					tCell.isLocked = this.mSelectedMemberIdList.Count >= tConfig.guild_battle_defenser_count_max;
				}
				else
				{
					tCell.isLocked = true;
				}
			}
        }
    }
	
	void BaseCountUpdate()
	{
		this.BaseCountText.text = string.Format(DbcManager.GetUIText(garravex.UIText.text_guild_battle_enroll_defenser_base_count), this.mSelectedMemberIdList.Count);
	}
	
	/// <summary>
	/// Counts the server's IsDefenser flags, not the local selection, so the auto enroll minimum
	/// checks what the server already holds.
	/// </summary>
	int GetDefenserCount()
	{
		int tDefenserCount = 0;
		for(int i=0; i<this.mBattleMemberInfoList.Count; ++i)
		{
			if(this.mBattleMemberInfoList[i].IsDefenser)
			{
				tDefenserCount ++;
			}
		}
		return tDefenserCount;
	}
	
	void OnCheckMemberCall(long memberId)
	{
		this.mSelectedMemberIdList.Add(memberId);
		// Redraws every cell because a change in count can lock or unlock other cells at the max.
		this.mScrollOptimizer.UpdateCell();
		this.BaseCountUpdate();
	}
	
	void OnUncheckMemberCall(long memberId)
	{
		this.mSelectedMemberIdList.Remove(memberId);
		this.mScrollOptimizer.UpdateCell();
		this.BaseCountUpdate();
	}
	
	/// <summary>
	/// A click on a locked cell gives the reason: the max-count alert takes priority, then the
	/// not-placed alert; a placed member under the max gets no alert.
	/// </summary>
	void OnLockedMemberCall(long memberId)
	{
		garravex.Config tConfig = DbcManager.GetConfig();
		if(this.mSelectedMemberIdList.Count >= tConfig.guild_battle_defenser_count_max)
		{
			GameUI.Open(garravex.PanelId.alert, string.Format(DbcManager.GetUIText(garravex.UIText.alert_guild_battle_can_enroll_xxx_member_at_most), tConfig.guild_battle_defenser_count_max));
			return;
		}
		
		for(int i=0; i<this.mBattleMemberInfoList.Count; ++i)
		{
			if(memberId == this.mBattleMemberInfoList[i].Id)
			{
				if(!this.mBattleMemberInfoList[i].IsDefensePlaced)
				{
					GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_guild_battle_member_not_place_formation));
					return;
				}
				break;
			}
		}
	}
	
	void OnAutoEnrollClick()
	{
		GuildInfo.MemberInfo tInfo;
		// The role check reads the player's own entry in the guild member map.
		PlayerDataMgr.User.GuildInfo.UserId2MemberInfo.TryGetValue(PlayerDataMgr.User.Id, out tInfo);
		if(tInfo.Position != GUILD_POSITION.GP_LEADER && tInfo.Position != GUILD_POSITION.GP_VICE_LEADER)
		{
			GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_only_leader_or_vice_leader_can_set_auto_enroll));
			return;
		}
		// The defender minimum is checked only while auto enroll is off; when it is on, the
		// request is sent without that check.
		if(!PlayerDataMgr.GuildBattle.AutoEnroll)
		{
			garravex.Config tConfig = DbcManager.GetConfig();
			int tDefenserCount = this.GetDefenserCount();
			if(tDefenserCount < tConfig.guild_battle_defenser_count_min)
			{
				GameUI.Open(garravex.PanelId.alert, string.Format(DbcManager.GetUIText(garravex.UIText.alert_enroll_guild_battle_need_xxx_defenser_at_least), tConfig.guild_battle_defenser_count_min));
				return;
			}
		}
		// The request carries no fields; the mark and alert update only when the OK reply arrives
		// in OnSetGuildBattleAutoEnroll.
		Session.SendMessage(OPCODE.GUILD_C_SET_ENROLL_AUTO_RENEW, new C_SET_ENROLL_AUTO_RENEW());
	}
	
	void OnEnrollClick()
	{
		GuildInfo.MemberInfo tInfo;
		PlayerDataMgr.User.GuildInfo.UserId2MemberInfo.TryGetValue(PlayerDataMgr.User.Id, out tInfo);
		if(tInfo.Position != GUILD_POSITION.GP_LEADER && tInfo.Position != GUILD_POSITION.GP_VICE_LEADER)
		{
			GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_only_leader_or_vice_leader_can_enroll_guild_battle));
			return;
		}
		
		garravex.Config tConfig = DbcManager.GetConfig();
		// With UseAccountPassword set, the min and max defender count check is skipped and any
		// selection is sent.
		if(!GameConfig.LocalCfg.UseAccountPassword)
		{
			if(this.mSelectedMemberIdList.Count < tConfig.guild_battle_defenser_count_min || this.mSelectedMemberIdList.Count > tConfig.guild_battle_defenser_count_max)
			{
				GameUI.Open(garravex.PanelId.alert, string.Format(DbcManager.GetUIText(garravex.UIText.alert_guild_battle_member_join_battle_out_limit), tConfig.guild_battle_defenser_count_min, tConfig.guild_battle_defenser_count_max));
				return;
			}
		}
		
		// The panel closes before the request is sent, so this panel shows no enroll result.
		GameUI.Close(this.DbcPanel.id);
		
		C_BATTLE_ENROLL tMsg = new C_BATTLE_ENROLL();
		tMsg.defense_users.AddRange(this.mSelectedMemberIdList);
		Session.SendMessage(OPCODE.GUILD_C_BATTLE_ENROLL, tMsg);
	}
	
	void OnCloseClick()
	{
		GameUI.Close(this.DbcPanel.id);
	}
}
