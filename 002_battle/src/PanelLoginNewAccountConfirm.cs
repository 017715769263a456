/*
 * Asks whether to log in to a new account. Login type, account and access token arrive as open
 * arguments. OK saves them as the account setting and returns to the title scene; cancel closes
 * the popup.
 */
using UnityEngine;
using garravex;
using pb;

public class PanelLoginNewAccountConfirm : PanelConfirm
{
    private LoginType mLoginType;
    private string mAccount;
    private string mAccessToken;

    protected override void OnBegin()
    {
        InvokeArgs((Callback<LoginType, string, string>)OnOpen);
    }

    private void OnOpen(LoginType loginType, string account, string accessToken)
    {
        mLoginType = loginType;
        mAccount = account;
        mAccessToken = accessToken;
        SetContent(DbcManager.GetUIText(UIText.popup_login_new_account_confirm));
    }

    protected override void OnOkClick()
    {
        GamePrefs.SaveAccountSetting(mLoginType, mAccount, null, mAccessToken);
        SceneLoader.Load(SceneType.title, SceneType.nil);
    }

    protected override void OnCancelClick()
    {
        GameUI.Close(DbcPanel.id);
    }
}
