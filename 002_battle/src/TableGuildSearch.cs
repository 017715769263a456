/*
 * Searches for a guild by name, choosing one of two input modes once in OnStart. Where Unity
 * reports an on-screen keyboard, a button with an added UITouchInput submits the text. Elsewhere
 * an InputField with a search button is used. Both paths end in OnSearchSubmit, which rejects
 * empty text and otherwise sends the search request. OnGuildSearch handles the reply and opens the
 * guild info panel on success.
 */
using UnityEngine;
using UnityEngine.UI;


using pb;

public class TableGuildSearch : PanelTable
{
    // 搜索公会输入框(点击方式输入)
    public GameObject SearchClickInputContainer;
    public InputField SearchClickInputField;
    public Button ClickSearchBtn;

    [Space]
    // 搜索公会输入框(触摸方式输入)
    public Button SearchTouchInputBtn;
    public Text SearchTouchInputBtnName;

    // 搜索文本
    public Text SearchBtnName;

	protected override void OnStart()
	{
        RegisterProtocolEvent<guild.S_SEARCH>(OPCODE.GUILD_S_SEARCH, OnGuildSearch);

        var config_info = DbcManager.GetConfig();

        // TouchScreenKeyboard.isSupported is Unity's check for platforms with an on-screen
        // keyboard; only the matching input container is left active.
        if (TouchScreenKeyboard.isSupported)
        {
            SearchClickInputContainer.SetActive(false);
            SearchTouchInputBtn.gameObject.SetActive(true);

            SearchTouchInputBtnName.text = DbcManager.GetUIText(garravex.UIText.text_searched_guild_name_input_placeholder);
            SearchBtnName.text = DbcManager.GetUIText(garravex.UIText.btn_search);

            UITouchInput input = SearchTouchInputBtn.gameObject.AddComponent<UITouchInput>();
            // Both modes cap input at the configured maximum guild name length.
            input.characterLimit = config_info.guild_name_max_length;
            input.textPlaceholder = DbcManager.GetUIText(garravex.UIText.text_searched_guild_name_input_placeholder);
            input.onSubmit.AddListener(OnSearchSubmit);
        }
        else
        {
            SearchClickInputContainer.SetActive(true);
            SearchTouchInputBtn.gameObject.SetActive(false);

            SearchClickInputField.characterLimit = config_info.guild_name_max_length;
            ClickSearchBtn.onClick.AddListener(OnSearchClick);
        }
    }

    void OnGuildSearch(guild.S_SEARCH msg)
    {
        switch (msg.error_code)
        {
            case guild.S_SEARCH.ERROR_CODE.OK:
                // On success the info panel receives the guild info first, then the member data.
                GameUI.Open(garravex.PanelId.guild_info, new object[] { msg.guild_info, msg.guild_member });
                break;
            case guild.S_SEARCH.ERROR_CODE.GUILD_NOT_EXISTS:
                GameUI.Open(garravex.PanelId.alert, new object[] { DbcManager.GetUIText(garravex.UIText.alert_searched_guild_not_exsit) });
                break;
            case guild.S_SEARCH.ERROR_CODE.GUILD_NAME_IS_EMPTY:
                // The empty-name code reuses the search placeholder text as its alert.
                GameUI.Open(garravex.PanelId.alert, new object[] { DbcManager.GetUIText(garravex.UIText.text_searched_guild_name_input_placeholder) });
                break;
            default:
                GameUI.Open(garravex.PanelId.alert, new object[] { DbcManager.GetUIText(garravex.UIText.alert_unknow_error) });
                Debugger.LogError("公会搜索失败，错误码：" + msg.error_code);
                break;
        }
    }

    void OnSearchSubmit(string text)
    {
        // Only null or empty text is rejected here; whitespace-only text is still sent.
        if (string.IsNullOrEmpty(text))
        {
            GameUI.Open(garravex.PanelId.alert, new object[] { DbcManager.GetUIText(garravex.UIText.text_searched_guild_name_input_placeholder) });
            return;
        }
        Session.SendMessage<guild.C_SEARCH>(OPCODE.GUILD_C_SEARCH, new guild.C_SEARCH() { guild_name = text });
    }

    void OnSearchClick()
    {
        var text = SearchClickInputField.text;
        // The field is cleared before submitting, so it empties whether or not the search is
        // accepted.
        SearchClickInputField.text = string.Empty;

        OnSearchSubmit(text);
    }
}
