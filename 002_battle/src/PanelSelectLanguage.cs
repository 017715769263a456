/*
 * Language picker popup. It builds one toggle for each Language from chs through eng and
 * preselects the saved language. As toggles turn on, it tracks the chosen language in
 * mSelectedLanguage. OK closes the popup when nothing new is chosen; otherwise it opens
 * change_language_confirm with the choice, and that panel does the saving.
 */
using UnityEngine;
using UnityEngine.UI;
using pb;
using garravex;

public class PanelSelectLanguage : PanelPopupLarge
{
    public Text PanelName;
    public RectTransform LanguageToggleParent;
    public Button OkBtn;
    public Text OkBtnName;
    public Button CloseBtn;

    private Language mSelectedLanguage;

    protected override void OnPreStart()
    {
        PanelName.text = DbcManager.GetGlobalText(mDbcPanel.name_lang_id);
        OkBtnName.text = DbcManager.GetUIText(UITextTitle.btn_ok);
    }

    protected override void OnStart()
    {
        OkBtn.onClick.AddListener(OnOkClick);
        CloseBtn.onClick.AddListener(OnCloseClick);
        mSelectedLanguage = GamePrefs.GetLanguage();
        BuildLanguageCell();
    }

    private void BuildLanguageCell()
    {
        UIToggleGroup langToggleGroup = LanguageToggleParent.GetComponent<UIToggleGroup>();
        Object langToggle = ResourceManager.Load("Prefab/City/Setting", "LanguageToggle");
        // The bound includes eng; enum values past eng get no toggle.
        for (Language i = Language.chs; i <= Language.eng; ++i)
        {
            GameObject barLanguageToggle = Instantiate(langToggle) as GameObject;
            barLanguageToggle.transform.SetParent(LanguageToggleParent);
            barLanguageToggle.transform.localScale = Vector3.one;
            UIToggle toggle = barLanguageToggle.GetComponent<UIToggle>();
            toggle.group = langToggleGroup;
            toggle.data = i;
            toggle.isLocked = i > Language.eng;
            // Only the toggle matching the saved language starts on; if none matches, all start
            // off.
            toggle.isOn = mSelectedLanguage == i;
            toggle.onValueChanged.AddListener(OnValueChanged);
            toggle.onLocked.AddListener(OnLanguageLocked);
            toggle.SetName(DbcManager.GetLangOption(i));
        }
    }

    private void OnValueChanged(bool value, object data)
    {
        // Turn-off events are ignored, so the selection changes only when a toggle turns on.
        if (value)
            mSelectedLanguage = (Language)data;
    }

    private void OnLanguageLocked(object data)
    {
        GameUI.Open(PanelId.alert, "暂未开放");
    }

    private void OnOkClick()
    {
        // nil or the already saved language leaves nothing to change, so the popup just closes.
        if (mSelectedLanguage == Language.nil || mSelectedLanguage == GamePrefs.GetLanguage())
        {
            GameUI.Close(DbcPanel.id);
        }
        else
        {
            GameUI.Open(PanelId.change_language_confirm, mSelectedLanguage);
        }
    }

    private void OnCloseClick()
    {
        GameUI.Close(DbcPanel.id);
    }
}
