/*
 * Renders one guild-member row. Refresh stores the member id, fills the shared fields through
 * MemberRefresh, and then sets the management state and the detail buttons. The delete and detail
 * clicks reuse that stored id. Whether the row is manageable comes from comparing the viewer's
 * GUILD_POSITION with the member's, both looked up in the player's guild member map, and it is
 * checked again on each animation call and delete click.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using static Data;
using pb;
using garravex;
using common;
using commdef;

public class GuildMemberBar : GuildMemberBarBase {

    public Animator AnimatorCtrl;
    public RectTransform Background;
    public Button DeleteBtn;
    public Button PlayerDetailBtn;
    public Text PlayerDetailBtnName;
    public Button PlayerDetailLockedBtn;
    public Text PlayerDetailLockedBtnName;

    private long mUserId;

    /// <summary>
    /// Both detail buttons get the same localized label, but only the unlocked button gets a click
    /// listener here.
    /// </summary>
    protected override void OnStart() {
        PlayerDetailLockedBtnName.text = PlayerDetailBtnName.text = DbcManager.GetUIText(UIText.btn_view_card);
        DeleteBtn.onClick.AddListener(OnDeleteClick);
        PlayerDetailBtn.onClick.AddListener(OnPlayerDetailDetailClick);
    }

    public void Refresh(bool isManaging, GuildInfo.MemberInfo memberInfo) {
        mUserId = memberInfo.Id;
        MemberRefresh(memberInfo.ArenaScore, memberInfo.ArenaLevel, memberInfo.Level, memberInfo.Name, memberInfo.IsOnline, memberInfo.RecentLoginUtc, memberInfo.Position);
        // The delete control appears only while the list is in manage mode and the viewer outranks
        // this member.
        ManageUpdate(isManaging && CanManage(mUserId));
        // The viewer's own row shows the locked detail button in place of the one that sends a
        // detail query.
        if (memberInfo.Id == PlayerDataMgr.User.Id) {
            PlayerDetailBtn.gameObject.SetActive(false);
            PlayerDetailLockedBtn.gameObject.SetActive(true);
        } else {
            PlayerDetailBtn.gameObject.SetActive(true);
            PlayerDetailLockedBtn.gameObject.SetActive(false);
        }
    }

    public void PlayAnimation(bool startManage) {
        if (CanManage(mUserId)) {
            AnimatorCtrl.Play(startManage ? "member_manage_start" : "member_manage_end", 0, 0f);
        }
    }

    private GUILD_POSITION GetMemberPosition(Int64 userId) {
        GuildInfo.MemberInfo memberInfo;
        PlayerDataMgr.User.GuildInfo.UserId2MemberInfo.TryGetValue(userId, out memberInfo);
        return memberInfo.Position;
    }
    /// <summary>
    /// True only when the member is someone else and the viewer's position value is strictly
    /// greater than the member's. Equal positions, such as two vice leaders, cannot manage each
    /// other.
    /// </summary>
    private bool CanManage(Int64 userId) {
        if (userId == PlayerDataMgr.User.Id) {
            return false;
        }
        GUILD_POSITION selfPosition = GetMemberPosition(PlayerDataMgr.User.Id);
        GUILD_POSITION memberPosition = GetMemberPosition(userId);
        return selfPosition > memberPosition;
    }    

    private void ManageUpdate(bool canManage) {
        if (canManage) {
            // Playing at normalized time 1 jumps straight to the clip's final pose. A refreshed
            // row therefore shows the settled state, while PlayAnimation plays the same clips from
            // time 0.
            AnimatorCtrl.Play("member_manage_start", 0, 1);
            DeleteBtn.gameObject.SetActive(true);
        } else {
            AnimatorCtrl.Play("member_manage_end", 0, 1);
            DeleteBtn.gameObject.SetActive(false);
        }
    }

    private void OnDeleteClick() {
        if (CanManage(mUserId)) {
            GameUI.Open(PanelId.guild_delete_member_confirm, mUserId);
        }
    }

    private void OnPlayerDetailDetailClick() {
        if (mUserId != PlayerDataMgr.User.Id) {
            Session.SendMessage(OPCODE.USER_C_QUERY_PLAYER_DETAIL, new user.C_QUERY_PLAYER_DETAIL {
                player_id = mUserId
            });
        }
    }
}
