/*
 * Shows the developer account and password form. The fields are prefilled from saved settings when
 * those came from a develop login. Once the player submits two non-empty fields while a network is
 * reachable, the task completes with a develop LoginInfo.
 */
using UnityEngine;

public class LoginTaskLoginDevelop : LoginTask
{
    public LoginTaskLoginDevelop(TitleController controller, Callback<object> onCompleted) : base(controller, onCompleted)
    {
    }

    protected override void OnStart()
    {
        mController.TitleUI.DevelopLoginContainer.SetActive(true);
        mController.TitleUI.LoginBtnName.text = DbcManager.GetUIText(garravex.UIText.btn_login);
        mController.TitleUI.AccountInput.placeholder.GetComponent<UnityEngine.UI.Text>().text = DbcManager.GetUIText(garravex.UIText.text_account_input_placeholder);
        mController.TitleUI.PasswordInput.placeholder.GetComponent<UnityEngine.UI.Text>().text = DbcManager.GetUIText(garravex.UIText.text_password_input_placeholder);
        // Saved credentials are reused only when the last login type was develop; otherwise both
        // fields are cleared, so another type's account is not shown.
        GameSave.AccountSetting accountSetting = GamePrefs.GetAccountSetting();
        if (accountSetting.LoginType == LoginType.develop)
        {
            mController.TitleUI.AccountInput.text = accountSetting.Account;
            mController.TitleUI.PasswordInput.text = accountSetting.Password;
        }
        else
        {
            mController.TitleUI.AccountInput.text = string.Empty;
            mController.TitleUI.PasswordInput.text = string.Empty;
        }

        mController.TitleUI.LoginBtn.onClick.RemoveAllListeners();
        mController.TitleUI.LoginBtn.onClick.AddListener(OnLoginClick);
    }

    protected override void OnUpdate()
    {

    }


    void OnLoginClick()
    {
        string accountInput = mController.TitleUI.AccountInput.text;
        // Each empty field opens an alert that reuses that field's placeholder text, then returns
        // and leaves the button wired for another try.
        if (string.IsNullOrEmpty(accountInput))
        {
            GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.text_account_input_placeholder));
            return;
        }

        string passwordInput = mController.TitleUI.PasswordInput.text;
        if (string.IsNullOrEmpty(passwordInput))
        {
            GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.text_password_input_placeholder));
            return;
        }

        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UITextTitle.alert_cannot_connect_network));
        }
        else
        {
            // Listeners are removed before completing so a second tap cannot complete the task
            // twice. The offline branch keeps them so the player can tap again.
            mController.TitleUI.LoginBtn.onClick.RemoveAllListeners();
            CallComleteRoutine(new LoginInfo { LoginType = LoginType.develop, Account = accountInput, Password = passwordInput });
        }
    }
}
