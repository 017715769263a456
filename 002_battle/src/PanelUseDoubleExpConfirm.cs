/// <summary>
/// Confirmation popup for a double-experience mail, opened with the mail id: OK closes it and asks
/// the server to receive that mail, while Cancel only closes it.
/// </summary>
public class PanelUseDoubleExpConfirm : PanelConfirm
{
    private int mMailId;

    protected override void OnBegin()
    {
        InvokeArgs<int>(OnOpen);
    }

    private void OnOpen(int mailId)
    {
        mMailId = mailId;
        SetContent(DbcManager.GetUIText(garravex.UIText.popup_use_double_exp_confirm));
    }

    protected override void OnOkClick()
    {
        GameUI.Close(base.DbcPanel.id);
        Session.SendMessage(pb.OPCODE.MAIL_C_RECEIVE_MAIL, new pb.mail.C_RECEIVE_MAIL
        {
            mail_id = mMailId
        });
    }

    protected override void OnCancelClick()
    {
        GameUI.Close(base.DbcPanel.id);
    }
}
