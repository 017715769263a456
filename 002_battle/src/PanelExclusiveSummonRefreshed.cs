/*
 * Popup telling the player the exclusive summon has refreshed. The opening argument is a Callback,
 * which OnOpen stores. The go button closes the panel and then runs the callback if one was given.
 * The close button only closes the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using dbc = garravex;
using pb;

public class PanelExclusiveSummonRefreshed : PanelPopupLarge
{
    public Text PanelName;
    public Text Instruction;

    public Button GoBtn;
    public Text GoBtnName;

    public Button CloseBtn;

    private Callback mCall;

    protected override void OnPreStart()
    {
        PanelName.text = DbcManager.GetGlobalText(mDbcPanel.name_lang_id);
        Instruction.text = DbcManager.GetUIText(garravex.UIText.text_exclusive_summon_refreshed_instruction);

        GoBtnName.text = DbcManager.GetUIText(garravex.UIText.btn_go_now);
    }

    protected override void OnStart()
    {
        GoBtn.onClick.AddListener(OnGoClick);
        CloseBtn.onClick.AddListener(OnCloseClick);

        this.InvokeArgs<Callback>(OnOpen);
    }

    private void OnOpen(Callback call)
    {
        mCall = call;
    }

    private void OnGoClick()
    {
        // The panel is closed first, and the callback runs afterwards. A null callback just closes
        // the panel.
        GameUI.Close(DbcPanel.id);
        if (mCall != null)
            mCall();
    }

    private void OnCloseClick()
    {
        GameUI.Close(DbcPanel.id);
    }
}
