/*
 * A help list row that shows a section's title and, when tapped, passes that section to the
 * callback if one is set.
 */
using UnityEngine.UI;

using garravex;

public class GuildBattleHelpBar : ScrollCell
{
    public Text Title = null;
    public Button BarBtn = null;

    private Callback<HelpSection> mClickCallback = null;
    private HelpSection mDbcGuildBattleHelp = null;

    public Callback<HelpSection> ClickCallback
    {
        set { mClickCallback = value; }
    }

    void Start()
    {
        BarBtn.onClick.AddListener(OnBarClick);
    }

    public void Refresh(HelpSection dbcGuildBattleHelp)
    {
        mDbcGuildBattleHelp = dbcGuildBattleHelp;
        // The section is stored before its title is read, so a tap reports the section last passed
        // to Refresh.
        Title.text = DbcManager.GetGlobalText(mDbcGuildBattleHelp.name_lang_id);
    }
   
    void OnBarClick()
    {
        if (mClickCallback != null)
        {
            mClickCallback(mDbcGuildBattleHelp);
        }
    }
}
