/*
 * Asks the player to confirm attacking a guild battle building, storing the target id and choosing
 * the prompt text when opened. OK closes the dialog first, then re-checks that the battle is still
 * in can_surrender or can_settle and that the target has not left, and only then opens the
 * guild_battle_attack panel with the same id. Leaving the guild or a weekly settle start closes
 * the dialog.
 */
using static Data;
using pb;
using pb.guild;

public class PanelGuildBattleAttackBuildingConfirm : PanelConfirm
{
	long mUserId;
	
	protected override void OnBegin()
    {
		this.RegisterProtocolEvent<S_LEAVE_GUILD>(OPCODE.GUILD_S_LEAVE_GUILD, this.OnLeaveGuild);
		this.RegisterProtocolEvent<S_WEEKLY_SETTLE_START>(OPCODE.GUILD_S_WEEKLY_SETTLE_START, this.OnWeeklySettleStart);
		
		this.InvokeArgs<long, bool>(this.OnOpen);
	}
	
	void OnOpen(long userId, bool ruin)
	{
		this.mUserId = userId;
		// A true ruin flag picks the ruin prompt, false the attack-building prompt; the id is kept
		// for OnOkClick.
		this.SetContent(DbcManager.GetUIText(ruin ? garravex.UIText.text_guild_battle_ruin : garravex.UIText.text_guild_battle_attack_building));
	}
	
	void OnLeaveGuild(S_LEAVE_GUILD msg)
	{
		GameUI.Close(this.DbcPanel.id);
	}
	
	void OnWeeklySettleStart(S_WEEKLY_SETTLE_START msg)
	{
		GameUI.Close(this.DbcPanel.id);
	}
	
	protected override void OnOkClick()
	{
		// Closing first means every outcome below leaves this dialog gone, whether an alert or the
		// attack panel follows.
		GameUI.Close(this.DbcPanel.id);
		
		if(PlayerDataMgr.GuildBattle.BattleInfo.State != GuildBattleState.can_surrender
		&& PlayerDataMgr.GuildBattle.BattleInfo.State != GuildBattleState.can_settle)
		{
			GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_guild_battle_ended));
			return;
		}
		
		GuildBattleBuildingInfo tUserInfo = ServerMessageHandler.GetGuildBattleBuildingInfo(this.mUserId);
		if(tUserInfo == null || tUserInfo.State == GuildBattleBuildingState.left)
		{
			GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_guild_battle_building_left));
			return;
		}
		
		GameUI.Open(garravex.PanelId.guild_battle_attack, this.mUserId);
	}
	
	protected override void OnCancelClick()
	{
		GameUI.Close(this.DbcPanel.id);
	}
}
