/*
 * Shows one pending join application with the shared user-row fields. The agree and refuse buttons
 * send guild requests for the applicant id that Refresh stored.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using static Data;
using common;
using garravex;
using pb;
using commdef;

public class GuildRequestBar : GuildUserBarBase {

    public Button AgreeBtn;
    public Button RefuseBtn;

    private Int64 mUserId;

    protected override void OnStart() {
        AgreeBtn.onClick.AddListener(OnAgreeClick);
        RefuseBtn.onClick.AddListener(OnRefuseClick);
    }

    public void Refresh(GuildInfo.ApplicationInfo requestInfo) {
        mUserId = requestInfo.Id;
        BaseRefresh(requestInfo.ArenaScore, requestInfo.ArenaLevel, requestInfo.Level, requestInfo.Name, requestInfo.IsOnline, requestInfo.RecentLoginUtc);
    }

    private void OnAgreeClick() {
        Config config = DbcManager.GetConfig();
        // Agreeing is blocked locally once the member count reaches the configured maximum. With a
        // maximum of 30 and 30 members, the alert opens and no request is sent.
        if (PlayerDataMgr.User.GuildInfo.UserId2MemberInfo.Count >= config.guild_member_count_max) {
            GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_guild_member_full));
            return;
        }
        Session.SendMessage(OPCODE.GUILD_C_AGREE_REQUEST, new guild.C_AGREE_REQUEST {
            user_id = mUserId
        });
    }

    private void OnRefuseClick() {
        Session.SendMessage(OPCODE.GUILD_C_REFUSE_REQUEST, new guild.C_REFUSE_REQUEST {
            user_id = mUserId
        });
    }
}
