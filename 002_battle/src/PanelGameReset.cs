/*
 * First step of resetting the game account. The panel shows a random five-digit number that the
 * player must type back. OK checks the reset cooldown and the typed number, then opens
 * game_reset_confirm, which sends the reset request. This panel also listens for the server's
 * S_ACCOUNT_INITIALIZE reply: success flags the reset in PlayerDataMgr and returns to the title
 * scene, while each failure opens an alert.
 */
using UnityEngine;
using UnityEngine.UI;
using pb;
using garravex;

public class PanelGameReset : PanelPopupLarge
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

    protected override void OnPreStart()
    {
        PanelName.text = DbcManager.GetGlobalText(mDbcPanel.name_lang_id);
        Config dbcConfig = DbcManager.GetConfig();
        // The config cooldown is divided by 60 for the text, e.g. 3600 shows as 60.
        Content.text = string.Format(DbcManager.GetUIText(UIText.popup_reset_game_instruction), dbcConfig.account_initialize_cooldown / 60);
        if (Content.preferredWidth > Content.rectTransform.rect.width)
            Content.alignment = TextAnchor.MiddleLeft;
        PleaseInputText.text = DbcManager.GetUIText(UIText.text_please_input);
        // The upper bound of the int Range is exclusive, so the number runs from 10000 to 99999
        // and always has five digits.
        mRandomNum = UnityEngine.Random.Range(10000, 100000);
        RandomNum.text = mRandomNum.ToString();
        OkBtnName.text = DbcManager.GetUIText(UITextTitle.btn_ok);
        CancelBtnName.text = DbcManager.GetUIText(UIText.btn_cancel);
    }

    protected override void OnStart()
    {
        // The reply is handled here rather than in the confirm panel, which closes itself before
        // sending the request.
        RegisterProtocolEvent<user.S_ACCOUNT_INITIALIZE>(OPCODE.USER_S_ACCOUNT_INITIALIZE, OnInitializeAccount);
        OkBtn.onClick.AddListener(OnOkClick);
        CancelBtn.onClick.AddListener(OnCancelClick);
    }

    private void OnInitializeAccount(user.S_ACCOUNT_INITIALIZE msg)
    {
        switch (msg.error_code)
        {
            case user.S_ACCOUNT_INITIALIZE.ERROR_CODE.OK:
                Data.PlayerDataMgr.IsResettingGame = true;
                SceneLoader.Load(SceneType.title, SceneType.nil);
                break;
            case user.S_ACCOUNT_INITIALIZE.ERROR_CODE.TIME_LIMIT:
                GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_game_resetted_already));
                break;
            default:
                GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_unknow_error));
                break;
        }
    }

    private void OnOkClick()
    {
        // While server time is still before the stored expiry, a countdown panel to that expiry
        // opens and the typed number is not checked.
        if (Data.PlayerDataMgr.ServerUtc < Data.PlayerDataMgr.User.AccountResetExpiredUtc)
        {
            GameUI.Open(PanelId.countdown, Data.PlayerDataMgr.User.AccountResetExpiredUtc, DbcManager.GetUIText(UIText.alert_game_resetted_already));
            return;
        }
        string inputText = InputBox.text;
        // The match is an exact string comparison, so input with spaces or leading zeros fails.
        if (string.IsNullOrEmpty(inputText) || !string.Equals(mRandomNum.ToString(), inputText))
        {
            GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_input_error));
            return;
        }
        GameUI.Open(PanelId.game_reset_confirm);
    }

    private void OnCancelClick()
    {
        GameUI.Close(DbcPanel.id);
    }
}
