/*
 * Message popup with an OK button, opened with either one string argument or a string plus a
 * callback that runs after OK closes the panel.
 */
using garravex;
using UnityEngine;
using UnityEngine.UI;

public class PanelAlert : PanelPopupLittle
{
    public Text Content;
    public Button OkBtn;
    public Text OkBtnName;

    private Callback mCall;
    protected override void OnStart()
    {
        OkBtnName.text = DbcManager.GetUIText(UITextTitle.btn_ok);
        OkBtn.onClick.AddListener(OnOkClick);

        // Any other argument count leaves the content text unset.
        if (ArgsLength == 1)
        {
            InvokeArgs<string>(OnOpen);
        }
        else if (ArgsLength == 2)
        {
            InvokeArgs<string, Callback>(OnOpen);
        }
    }

    void OnOpen(string content)
    {
        OnOpen(content, null);
    }

    void OnOpen(string content, Callback call)
    {
        mCall = call;
        Content.text = content;
        // Text wider than its box is switched to left alignment.
        if (Content.preferredWidth > Content.rectTransform.rect.width)
        {
            Content.alignment = TextAnchor.MiddleLeft;
        }
    }

    void OnOkClick()
    {
        GameUI.Close(DbcPanel.id);
        if (mCall != null)
        {
            mCall();
        }
    }
}
