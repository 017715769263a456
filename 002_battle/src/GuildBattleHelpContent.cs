/*
 * Shows the title and body text of one help section, with a return button that calls the owner's
 * callback if one is set.
 */
using UnityEngine.UI;

using common;
using garravex;

public class GuildBattleHelpContent : UnityEngine.MonoBehaviour
{
    public Text Title = null;
    public ScrollRect ContentScroll = null;
    public Text Content = null;
    public Button CollapseBtn = null;
    public Text CollapseBtnName = null;

    private Callback mReturnCallback = null;

    public Callback ReturnCallback
    {
        set { mReturnCallback = value; }
    }

    void Start()
    {
        CollapseBtnName.text = DbcManager.GetUIText(UIText.btn_return);
        CollapseBtn.onClick.AddListener(OnCollapseClick);
    }

    public void Refresh(HelpSection dbcGuildBattleHelp)
    {
        Title.text = DbcManager.GetGlobalText(dbcGuildBattleHelp.name_lang_id);
        // The body is built from the section's full array of entries, using its whole length.
        System.Text.StringBuilder s = Logic.BuildHelpContent(dbcGuildBattleHelp.section, dbcGuildBattleHelp.section.Length);
        Content.text = s.ToString();
    }

    void OnCollapseClick()
    {
        if (mReturnCallback != null)
        {
            mReturnCallback();
        }
    }
}
