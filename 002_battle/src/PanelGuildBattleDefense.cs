/*
 * Shows the player's own defense view in a tabbed popup: name, level and arena tier all come from
 * PlayerDataMgr.User rather than from an opening argument. data is set to the player's own id, the
 * same slot the attack panel fills with its target id, before the first tab is switched on.
 * Leaving the guild or a weekly settle start closes the panel.
 */
using System.Collections.Generic;
using static Data;
using pb;
using pb.guild;

public class PanelGuildBattleDefense : PanelSheetPopupLarge
{
	public UnityEngine.UI.Text PanelName;
	public ArenaLevelSlot ArenaLevelSlot;
	public UnityEngine.UI.Text UserName;
	public UnityEngine.UI.Text UserLevel;
    public UnityEngine.UI.Button CloseBtn;
	
    protected override void OnPreStart()
	{
		this.PanelName.text = DbcManager.GetGlobalText(this.mDbcPanel.name_lang_id);
		this.UserName.text = string.Empty;
		this.UserLevel.text = string.Empty;
		this.ArenaLevelSlot.gameObject.SetActive(false);
	}
	
	protected override void OnBegin()
    {
		this.RegisterProtocolEvent<S_LEAVE_GUILD>(OPCODE.GUILD_S_LEAVE_GUILD, this.OnLeaveGuild);
		this.RegisterProtocolEvent<S_WEEKLY_SETTLE_START>(OPCODE.GUILD_S_WEEKLY_SETTLE_START, this.OnWeeklySettleStart);
		
		int tArenaNumber;
        // Arena level 0 is not special-cased here; it goes straight through GetArenaLevelType,
        // unlike the attack panel.
        garravex.ArenaLevelType tArenaLevelType = common.Logic.GetArenaLevelType(PlayerDataMgr.User.ArenaInfo.CurrentRank.ArenaLevel, out tArenaNumber);
		this.ArenaLevelSlot.gameObject.SetActive(true);
		this.ArenaLevelSlot.Refresh(tArenaLevelType, tArenaNumber);
		
		this.UserName.text = PlayerDataMgr.User.Name;
		this.UserLevel.text = "Lv."+PlayerDataMgr.User.BaseAttr.Level;
        this.CloseBtn.onClick.AddListener(this.OnCloseClick);
		
		// Set before SetTableOn opens the first tab below, so the id is already in place when that
		// tab comes up.
		this.data = PlayerDataMgr.User.Id;
		
		List<garravex.PanelTable> tTableList = this.SortDbcPanelTable(this.mDbcPanel.id);
        this.SetTableOn(tTableList[0].id);
    }
	
	void OnLeaveGuild(S_LEAVE_GUILD msg)
	{
		GameUI.Close(this.DbcPanel.id);
	}
	
	void OnWeeklySettleStart(S_WEEKLY_SETTLE_START msg)
	{
		GameUI.Close(this.DbcPanel.id);
	}
	
	void OnCloseClick()
    {
        GameUI.Close(this.DbcPanel.id);
    }
}
