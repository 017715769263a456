/*
 * A list row for a guild the player has already applied to. The base Refresh stores the guild
 * record through GuildUpdate. Later, the cancel button opens a confirmation with the guild's name,
 * and the info button asks the server for that guild's details.
 */
using pb;
using UnityEngine;
using UnityEngine.UI;

public class ApplyingGuildBar: GuildListBarBase
{
    public Button CancelApplyBtn;
    public Text CancelApplyBtnName;
    public Button InfoBtn;
    public Text InfoBtnName;

    /// <summary>
    /// Only GuildUpdate sets this, and both click handlers read it, so they depend on Refresh
    /// having run first.
    /// </summary>
    private pb.common.RecommendGuild mPbApplyingGuild;
    
    private void Start ()
    {
        CancelApplyBtnName.text = DbcManager.GetUIText(garravex.UIText.btn_cancel);
        InfoBtnName.text = DbcManager.GetUIText(garravex.UIText.btn_info);
        CancelApplyBtn.onClick.AddListener(OnCancelApplyClick);
        InfoBtn.onClick.AddListener(OnInfoClick);
    }

    protected override void GuildUpdate(pb.common.RecommendGuild pbApplyingGuild)
    {
        mPbApplyingGuild = pbApplyingGuild;
    }

    private void OnCancelApplyClick()
    {
        GameUI.Open(garravex.PanelId.guild_apply_cancel_confirm, mPbApplyingGuild.guild_name);
    }

    private void OnInfoClick()
    {
        Session.SendMessage(OPCODE.GUILD_C_QUERY_GUILD, new guild.C_QUERY_GUILD()
        {
            guild_id = mPbApplyingGuild.guild_id,
        });
    }
} 
