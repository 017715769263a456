/*
 * Base for yes/no popups. OnStart localizes and wires both buttons and then calls OnBegin, where
 * subclasses set their text through SetContent. Subclasses also handle each button.
 */
using garravex;
using UnityEngine;
using UnityEngine.UI;

public abstract class PanelConfirm : PanelPopupLittle
{
    public Text Content;
    public Button OkBtn;
    public Text OkBtnName;
    public Button CancelBtn;
    public Text CancelBtnName;

    protected override void OnStart()
    {
        OkBtnName.text = DbcManager.GetUIText(garravex.UIText.btn_yes);
        CancelBtnName.text = DbcManager.GetUIText(garravex.UIText.btn_no);
        OkBtn.onClick.AddListener(OnOkClick);
        CancelBtn.onClick.AddListener(OnCancelClick);

        OnBegin();
    }

    protected void SetContent(string content)
    {
        Content.text = content;
        // Text wider than its box switches to middle-left alignment. Otherwise the prefab's
        // alignment is kept.
        if (Content.preferredWidth > Content.rectTransform.rect.width)
        {
            Content.alignment = TextAnchor.MiddleLeft;
        }
    }

    protected abstract void OnBegin();
    protected abstract void OnOkClick();
    protected abstract void OnCancelClick();
}
