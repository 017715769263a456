/*
 * Popup telling the player the account is banned. OnPreStart fills the fixed texts, and OnStart
 * reads one Int64 argument, the unban time. Pressing OK closes the panel and quits the
 * application.
 */
using UnityEngine;
using UnityEngine.UI;
using garravex;

public class PanelAccountBanned : PanelPopupLarge
{
    public Text PanelName;
    public Text BannedReasonText;
    public Text RemainingTimeText;
    public Text BannedReason;
    public Text RemainingTime;
    public Button OkBtn;
    public Text OkBtnName;

    protected override void OnPreStart()
    {
        PanelName.text = DbcManager.GetGlobalText(mDbcPanel.name_lang_id);
        BannedReasonText.text = DbcManager.GetUIText(garravex.UIText.text_account_banned_reason);
        RemainingTimeText.text = DbcManager.GetUIText(garravex.UIText.text_account_unblock_time);
        BannedReason.text = DbcManager.GetUIText(garravex.UIText.text_account_banned_instruction);
        OkBtnName.text = DbcManager.GetUIText(garravex.UITextTitle.btn_ok);
    }

    protected override void OnStart()
    {
        OkBtn.onClick.AddListener(OnOkClick);
        InvokeArgs<System.Int64>(OnOpen);
    }

    void OnOpen(System.Int64 freeUtc)
    {
        // An unban time of zero means a permanent ban; otherwise the time remaining from now until
        // freeUtc is shown.
        RemainingTime.text = (freeUtc == 0) ? DbcManager.GetUIText(garravex.UIText.text_account_banned_perpetual) : common.Logic.GetRemainingTimeShort(Utility.GetUtcNow(), freeUtc);
    }

    void OnOkClick()
    {
        GameUI.Close(DbcPanel.id);
        Application.Quit();
    }
}
