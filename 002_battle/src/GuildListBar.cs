/*
 * A recommended-guild list row. Its apply button opens a confirmation with the guild's id and
 * name, unless the owner has flagged that the player is already applying to another guild, in
 * which case it only shows an alert. The info button sends a guild query for this row's guild id.
 */
using pb;
using UnityEngine;
using UnityEngine.UI;

public class GuildListBar : GuildListBarBase
{
    public Button ApplyBtn;
    public Text ApplyBtnName;
    public Button InfoBtn;
    public Text InfoBtnName;

    private bool mApplyingOtherGuild;
    private pb.common.RecommendGuild mPbRecommendGuild;

    /// <summary>
    /// A write-only flag pushed in by the owner, and read only when apply is clicked.
    /// </summary>
    public bool ApplyingOtherGuild
    {
        set { mApplyingOtherGuild = value; }
    }

    private void Start ()
    {
        ApplyBtnName.text = DbcManager.GetUIText(garravex.UIText.btn_apply);
        InfoBtnName.text = DbcManager.GetUIText(garravex.UIText.btn_info);
        ApplyBtn.onClick.AddListener(OnApplyClick);
        InfoBtn.onClick.AddListener(OnInfoClick);
    }

    protected override void GuildUpdate(pb.common.RecommendGuild pbRecommendGuild)
    {
        mPbRecommendGuild = pbRecommendGuild;
    }

    private void OnApplyClick()
    {
        if (mApplyingOtherGuild)
        {
            GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_applying_other_guild));
            return;
        }

        GameUI.Open(garravex.PanelId.guild_apply_confirm, mPbRecommendGuild.guild_id, mPbRecommendGuild.guild_name);
    }

    private void OnInfoClick()
    {
        Session.SendMessage(OPCODE.GUILD_C_QUERY_GUILD, new guild.C_QUERY_GUILD()
        {
            guild_id = mPbRecommendGuild.guild_id,
        });
    }
}
