/*
 * Confirmation popup for blocking a chat user. OK closes it, adds the id to the local filter list,
 * sends C_BLOCK and shows a success alert; Cancel only closes it.
 */
using garravex;

public class PanelFilterSpeakConfirm : PanelConfirm
{
    #region 接口
    private long mUserId;

    protected override void OnBegin()
    {
        SetContent(DbcManager.GetUIText(garravex.UIText.popup_block_chat_confirm));

        InvokeArgs<long>(OnOpen);
    }

    private void OnOpen(long userId)
    {
        mUserId = userId;
    }

    protected override void OnOkClick()
    {
        GameUI.Close(DbcPanel.id);

        // The Contains check keeps duplicates out of the list, but the block request is sent
        // either way.
        if (!Data.PlayerDataMgr.Chat.FilterPlayerList.Contains(mUserId))
        {
            Data.PlayerDataMgr.Chat.FilterPlayerList.Add(mUserId);
        }
        Session.SendMessage(pb.OPCODE.CHAT_C_BLOCK, new pb.chat.C_BLOCK() { user_id = mUserId });
        GameUI.Open(PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_block_chat_success));
    }

    protected override void OnCancelClick()
    {
        GameUI.Close(DbcPanel.id);
    }
    #endregion
}
