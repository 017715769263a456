/*
 * Form for creating a guild. OnStart fills the labels and condition texts from UI text and config
 * values, caps both inputs at the configured lengths, and wires the introduction counter and the
 * create button. The create button checks level, gold, a non-empty valid name and a non-empty
 * introduction, in that order. It stops at the first failure with an alert, or with the
 * gold-shortage panel. If all checks pass it opens a confirm panel with the name and introduction,
 * and sends nothing itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class TableGuildNew : PanelTable
{
    // 输入公会名称
    public Text InputGuildNameText;
    public InputField GuildNameInputField;

    // 输入公会介绍
    public Text InputGuildIntroductionText;
    public InputField GuildIntroductionInputField;
    public Text GuildIntroductionCharacterCount;

    // 创建条件和消耗
    public Text MakeGuildCondition1;
    public Text MakeGuildCondition2;
    public Text MakeGuildCost;

    // 创建
    public Button MakeGuildBtn;
    public Text MakeGuildBtnName;

	protected override void OnStart()
	{
        InputGuildNameText.text = DbcManager.GetUIText(garravex.UIText.text_input_guild_name);
        GuildNameInputField.placeholder.GetComponent<Text>().text = DbcManager.GetUIText(garravex.UIText.text_used_guild_name_input_placeholder);
        InputGuildIntroductionText.text = DbcManager.GetUIText(garravex.UIText.text_input_introduction);
        GuildIntroductionInputField.placeholder.GetComponent<Text>().text = DbcManager.GetUIText(garravex.UIText.text_guild_introduction_input_placeholder);

        var config_info = DbcManager.GetConfig();

        MakeGuildCondition1.text = string.Format(DbcManager.GetUIText(garravex.UIText.text_make_guild_condition_1), config_info.make_guild_need_user_level);
        // "N0" formats the gold cost with group separators and no decimals, for example 100000 as
        // "100,000" in an English culture; the separator follows the current culture.
        MakeGuildCondition2.text = string.Format(DbcManager.GetUIText(garravex.UIText.text_make_guild_condition_2), config_info.make_guild_cost_gold.ToString("N0"));
        MakeGuildCost.text = config_info.make_guild_cost_gold.ToString("N0");
        // The counter starts as "0/max" and is kept current by OnIntroductionValueChanged.
        GuildIntroductionCharacterCount.text = string.Format("{0}/{1}", 0, config_info.guild_introduction_max_length);
        MakeGuildBtnName.text = DbcManager.GetUIText(garravex.UIText.btn_make_guild);

        // Unity's InputField stops accepting input past characterLimit; a limit of 0 means
        // unlimited.
        GuildNameInputField.characterLimit = config_info.guild_name_max_length;
        GuildIntroductionInputField.characterLimit = config_info.guild_introduction_max_length;

        GuildIntroductionInputField.onValueChanged.AddListener(OnIntroductionValueChanged);
        MakeGuildBtn.onClick.AddListener(OnMakeGuildClick);

    }

    /// <summary>
    /// Counts UTF-16 characters of the current text. For example, "abc" with a maximum of 100 shows
    /// "3/100".
    /// </summary>
    void OnIntroductionValueChanged(string value)
    {
        var config_info = DbcManager.GetConfig();
        GuildIntroductionCharacterCount.text = string.Format("{0}/{1}", value.Length, config_info.guild_introduction_max_length);
    }

    void OnMakeGuildClick()
    {
        var config_info = DbcManager.GetConfig();
        // The config is read again on each click, so the level and gold thresholds match what
        // OnStart displayed.
        if (Data.PlayerDataMgr.User.BaseAttr.Level < config_info.make_guild_need_user_level)
        {
            GameUI.Open(garravex.PanelId.alert, new object[] { DbcManager.GetUIText(garravex.UIText.alert_make_guild_user_level_limit) });
            return;
        }
        if (Data.PlayerDataMgr.User.BaseAttr.Gold < config_info.make_guild_cost_gold)
        {
            // Lack of gold opens its own panel, with no arguments, instead of an alert.
            GameUI.Open(garravex.PanelId.gold_deficiency);
            return;
        }
        var guild_name = GuildNameInputField.text;
        if (string.IsNullOrEmpty(guild_name))
        {
            // An empty name reuses the name placeholder text as the alert message.
            GameUI.Open(garravex.PanelId.alert, new object[] { DbcManager.GetUIText(garravex.UIText.text_used_guild_name_input_placeholder) });
            return;
        }
        // A name that common.Logic.CheckValid rejects gets the illegal-name alert.
        if (!common.Logic.CheckValid(guild_name))
        {
            GameUI.Open(garravex.PanelId.alert, new object[] { DbcManager.GetUIText(garravex.UIText.alert_illegal_inputted_guild_name) });
            return;
        }
        var guild_intr = GuildIntroductionInputField.text;
        if (string.IsNullOrEmpty(guild_intr))
        {
            GameUI.Open(garravex.PanelId.alert, new object[] { DbcManager.GetUIText(garravex.UIText.text_guild_introduction_input_placeholder) });
            return;
        }
        // The confirm panel receives the name first, then the introduction.
        GameUI.Open(garravex.PanelId.guild_make_confirm, new object[] { guild_name, guild_intr });
    }
}
