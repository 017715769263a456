/*
 * Final confirmation before leadership is handed to a member. OnPreStart draws a five-digit number
 * from 10000 to 99999, because the upper bound of Random.Range for ints is exclusive, and shows
 * it. OnStart receives the member id and names that member in the prompt. OK sends the appoint
 * request only when the typed text equals that number exactly, then closes both this popup and the
 * member-picking panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class PanelGuildAppointLeaderConfirm : PanelPopupLarge
{
    public Text PanelName;
    public Text Content;
    public Text PleaseInputText;
    public Text RandomNum;
    public InputField InputBox;
    public Button OkBtn;
    public Text OkBtnName;
    public Button CancelBtn;
    public Text CancelBtnName;

    private int mRandomNum;
    private long mMemberId;

    protected override void OnPreStart()
    {
        PanelName.text = DbcManager.GetGlobalText(mDbcPanel.name_lang_id);
        PleaseInputText.text = DbcManager.GetUIText(garravex.UIText.text_please_input);
        OkBtnName.text = DbcManager.GetUIText(garravex.UITextTitle.btn_ok);
        CancelBtnName.text = DbcManager.GetUIText(garravex.UIText.btn_cancel);
        mRandomNum = Random.Range(10000, 100000);
        RandomNum.text = mRandomNum.ToString();
    }

    protected override void OnStart()
    {
        OkBtn.onClick.AddListener(OnOkClick);
        CancelBtn.onClick.AddListener(OnCancelClick);

        InvokeArgs<long>(OnOpen);
    }

    private void OnOpen(long memberId)
    {
        mMemberId = memberId;

        GuildInfo.MemberInfo memberInfo = GetMemberInfo(mMemberId);
        Content.text = string.Format(DbcManager.GetUIText(garravex.UIText.popup_appoint_guild_leader_confirm), memberInfo.Name);

        // Left-align the text when it is wider than its box, so wrapped lines read from the start
        // instead of being centred.
        if (Content.preferredWidth > Content.rectTransform.rect.width)
        {
            Content.alignment = TextAnchor.MiddleLeft;
        }
    }

    private GuildInfo.MemberInfo GetMemberInfo(long memberId)
    {
        foreach (KeyValuePair<long, GuildInfo.MemberInfo> pair in Data.PlayerDataMgr.User.GuildInfo.UserId2MemberInfo)
        {
            GuildInfo.MemberInfo memberInfo = pair.Value;
            if (memberId == memberInfo.Id)
            {
                return memberInfo;
            }
        }
        return null;
    }

    private void OnOkClick()
    {
        string text = InputBox.text;
        // The comparison is exact string equality, so input with extra characters, such as "
        // 12345", is rejected.
        if (string.IsNullOrEmpty(text) || !string.Equals(mRandomNum.ToString(), text))
        {
            GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_input_error));
            return;
        }

        GameUI.Close(DbcPanel.id);
        GameUI.Close(garravex.PanelId.guild_appoint_leader);
        Session.SendMessage(pb.OPCODE.GUILD_C_APPOINT_LEADER, new pb.guild.C_APPOINT_LEADER
        {
            user_id = mMemberId
        });
    }

    private void OnCancelClick()
    {
        GameUI.Close(DbcPanel.id);
    }
}
