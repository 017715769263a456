/*
 * Confirmation popup for a language change. The language arrives through the panel's open
 * arguments, and OK saves it and reloads the title scene.
 */
using UnityEngine;
using UnityEngine.UI;
using garravex;

public class PanelChangeLanguageConfirm : PanelPopupLittle
{
    public Text Content;
    public Button OkBtn;
    public Text OkBtnName;

    private Language mLanguage;

    protected override void OnStart()
    {
        Content.text = DbcManager.GetUIText(UIText.popup_change_language);
        // Left alignment is used only when the text is wider than its box.
        if (Content.preferredWidth > Content.rectTransform.rect.width)
            Content.alignment = TextAnchor.MiddleLeft;
        OkBtnName.text = DbcManager.GetUIText(UITextTitle.btn_ok);
        OkBtn.onClick.AddListener(OnOkClick);
        InvokeArgs((Callback<Language>)OnOpen);
    }

    private void OnOpen(Language language)
    {
        mLanguage = language;
    }

    private void OnOkClick()
    {
        // The language is saved before the title scene is loaded.
        GamePrefs.SaveLanguage(mLanguage);
        SceneLoader.Load(SceneType.title, SceneType.nil);
    }
}
