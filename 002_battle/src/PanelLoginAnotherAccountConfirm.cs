/*
 * Asks whether to switch to another existing account, showing its user name and level. The account
 * details arrive as panel open arguments in OnOpen. OK saves them as the account setting and
 * reloads the title scene; cancel only closes the popup.
 */
using UnityEngine;
using garravex;
using pb;

public class PanelLoginAnotherAccountConfirm : PanelConfirm
{
    private LoginType mLoginType;
    private string mAccount;
    private string mAccessToken;

    protected override void OnBegin()
    {
        InvokeArgs((Callback<LoginType, string, string, string, int>)OnOpen);
    }

    private void OnOpen(LoginType loginType, string account, string accessToken, string userName, int userLevel)
    {
        mLoginType = loginType;
        mAccount = account;
        mAccessToken = accessToken;
        SetContent(string.Format(DbcManager.GetUIText(UIText.popup_login_another_account_confirm), userName, userLevel));
    }

    protected override void OnOkClick()
    {
        // The third account setting value is saved as null.
        GamePrefs.SaveAccountSetting(mLoginType, mAccount, null, mAccessToken);
        SceneLoader.Load(SceneType.title, SceneType.nil);
    }

    protected override void OnCancelClick()
    {
        GameUI.Close(DbcPanel.id);
    }
}
