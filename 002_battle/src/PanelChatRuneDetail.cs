/*
 * Popup that shows one rune's details and its set effect text; the RuneData arrives as the open
 * argument, and OK closes the popup.
 */
using UnityEngine.UI;

public class PanelChatRuneDetail : PanelPopupLarge
{
    #region Inspector属性
    public RuneDetail RuneDetail = null;
    public Text RuneSetEffectDesc = null;
    public Button OkBtn = null;
    public Text OkBtnName = null;
    #endregion

    #region 接口
    protected override void OnPreStart()
    {
        OkBtnName.text = DbcManager.GetUIText(garravex.UITextTitle.btn_ok);

        // Reads the RuneData passed on open and hands it to OnOpen.
        InvokeArgs<RuneData>(OnOpen);
    }

    protected override void OnStart()
    {
        OkBtn.onClick.AddListener(OnOkClick);
    }

    private void OnOpen(RuneData rune)
    {
        RuneDetail.Refresh(rune);
        RuneSetEffectDesc.text = common.Logic.GetRuneDescWithColon(rune.Type);
    }

    private void OnOkClick()
    {
        GameUI.Close(DbcPanel.id);
    }
    #endregion
}
