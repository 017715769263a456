/*
 * Popup showing a message passed in by the opener; its OK button closes the popup and returns to
 * the title scene.
 */
using UnityEngine;
using UnityEngine.UI;
using garravex;

public class PanelReenter : PanelPopupLittle
{
    public Text Content;

    public Button OkBtn;

    public Text OkBtnName;

    protected override void OnStart ()
    {
        OkBtnName.text = DbcManager.GetUIText(UITextTitle.btn_ok);

        OkBtn.onClick.AddListener(OnOkClick);

        InvokeArgs<string>(OnOpen);
	}

    private void OnOpen(string content)
    {
        Content.text = content;
        // Messages wider than the box are left-aligned; shorter ones keep the default alignment.
        if (Content.preferredWidth > Content.rectTransform.rect.width)
        {
            Content.alignment = TextAnchor.MiddleLeft;
        }
    }

    private void OnOkClick()
    {
        GameUI.Close(DbcPanel.id);
        SceneLoader.Load(SceneType.title, SceneType.nil);
    }
}
