/*
 * Confirms a server switch. OK saves the chosen server and logs out of the SDK when the saved
 * login type is fb, qq or wx. It clears the saved account unless account-password login is
 * configured, then reloads the title scene.
 */
using UnityEngine;
using pb;
using garravex;

public class PanelSelectServerConfirm : PanelConfirm
{
    private ServerId mServerId;

    protected override void OnBegin()
    {
        SetContent(DbcManager.GetUIText(UIText.popup_change_server_confirm));
        InvokeArgs((Callback<ServerId>)OnOpen);
    }

    private void OnOpen(ServerId id)
    {
        mServerId = id;
    }

    protected override void OnOkClick()
    {
        GamePrefs.SaveServerId(mServerId);
        GameSave.AccountSetting accountSetting = GamePrefs.GetAccountSetting();
        if (accountSetting.LoginType == LoginType.fb ||
            accountSetting.LoginType == LoginType.qq ||
            accountSetting.LoginType == LoginType.wx)
        {
            SdkManager.Logout(accountSetting.LoginType);
        }
        // With account-password login enabled, the saved account is kept across the switch.
        if (!GameConfig.LocalCfg.UseAccountPassword)
            GamePrefs.SaveAccountSetting(LoginType.nil, null, null, null);
        SceneLoader.Load(SceneType.title, SceneType.nil);
    }

    protected override void OnCancelClick()
    {
        GameUI.Close(DbcPanel.id);
    }
}
