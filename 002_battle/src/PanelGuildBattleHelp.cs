/*
 * Shows the guild battle help topics from the GuildBattleHelp table as a scrolling list, and
 * switches to a detail view when one is picked. OnStart loads the bar prefab and builds a
 * ScrollOptimizer1 with one cell per table row, and Update drives it each frame. Clicking a bar
 * hides the list and fills HelpContent with that row; HelpContent's return callback brings the
 * list back. Leaving the guild, the start of weekly settlement, or the close button all close the
 * panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelGuildBattleHelp : PanelPopupLarge
{
    public Text PanelName;

    public ScrollRect HelpScroll;
    public UIGridLayoutGroup GridLayoutGroup;

    public GuildBattleHelpContent HelpContent;

    public Button CloseBtn;

    Object mCellPrefab = null;
    ScrollOptimizer1 mScrollOptimizer = null;

    private void Update()
    {
        // The optimizer is only created in OnStart, so any frame before that skips the update.
        if (null != mScrollOptimizer)
        {
            mScrollOptimizer.Update();
        }
    }

    protected override void OnPreStart()
    {
        PanelName.text = DbcManager.GetGlobalText(mDbcPanel.name_lang_id);
    }

    protected override void OnStart()
    {
        RegisterProtocolEvent<pb.guild.S_LEAVE_GUILD>(pb.OPCODE.GUILD_S_LEAVE_GUILD, OnLeaveGuild);
        RegisterProtocolEvent<pb.guild.S_WEEKLY_SETTLE_START>(pb.OPCODE.GUILD_S_WEEKLY_SETTLE_START, OnWeeklySettleStart);

        HelpScroll.gameObject.SetActive(true);
        HelpContent.gameObject.SetActive(false);
        HelpContent.ReturnCallback = OnReturnClick;

        CloseBtn.onClick.AddListener(OnCloseClick);

        mCellPrefab = ResourceManager.Load("Prefab/City/GuildBattle", "GuildBattleHelpBar");
        mScrollOptimizer = new ScrollOptimizer1(GridLayoutGroup, OnBuildCell, OnUpdateCell);
        // The cell count is fixed here from the table size and is not changed while the panel is
        // open.
        mScrollOptimizer.SetMaxCell(DbcManager.GuildBattleHelp.Count);
        mScrollOptimizer.start = true;
    }

    void OnLeaveGuild(pb.guild.S_LEAVE_GUILD msg)
    {
        GameUI.Close(DbcPanel.id);
    }

    void OnWeeklySettleStart(pb.guild.S_WEEKLY_SETTLE_START msg)
    {
        GameUI.Close(DbcPanel.id);
    }

    GameObject OnBuildCell(int index)
    {
        // Indexes at or past the table count get no cell.
        return index < DbcManager.GuildBattleHelp.Count ? Instantiate(mCellPrefab) as GameObject : null;
    }

    void OnUpdateCell(int index, ScrollCell cell)
    {
        if (index < DbcManager.GuildBattleHelp.Count)
        {
            GuildBattleHelpBar bar = cell as GuildBattleHelpBar;
            bar.Refresh(DbcManager.GuildBattleHelp[index]);
            // The callback is set on every update, so a click on any bar opens the entry it is
            // showing.
            bar.ClickCallback = OnHelpClick;
        }
    }

    void OnHelpClick(garravex.HelpSection dbcGuildBattleHelp)
    {
        HelpScroll.gameObject.SetActive(false);
        HelpContent.gameObject.SetActive(true);
        // In a Unity ScrollRect a vertical position of 1 is the top, so each topic opens scrolled
        // to its start.
        HelpContent.ContentScroll.verticalNormalizedPosition = 1f;
        HelpContent.Refresh(dbcGuildBattleHelp);
    }

    void OnReturnClick()
    {
        HelpScroll.gameObject.SetActive(true);
        HelpContent.gameObject.SetActive(false);
    }

    void OnCloseClick()
    {
        GameUI.Close(DbcPanel.id);
    }
}
