/*
 * Shows one guild member's name, level and arena tier. The user id is passed to OnOpen through
 * InvokeArgs when the panel begins. OnPreStart hides the tier slot and blanks the texts. OnOpen
 * looks up the member in the cached guild member map, fills the fields, and opens the first sorted
 * table. Leaving the guild, the start of weekly settlement, or the close button close the panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PanelGuildBattleMemberBattleInfo : PanelSheetPopupLarge
{
    public Text PanelName;

    public ArenaLevelSlot ArenaLevelSlot;
    public Text UserName;
    public Text UserLevel;

    public Button CloseBtn;

    protected override void OnPreStart()
    {
        PanelName.text = DbcManager.GetGlobalText(mDbcPanel.name_lang_id);

        ArenaLevelSlot.gameObject.SetActive(false);
        UserName.text = string.Empty;
        UserLevel.text = string.Empty;
    }

    protected override void OnBegin()
    {
        RegisterProtocolEvent<pb.guild.S_LEAVE_GUILD>(pb.OPCODE.GUILD_S_LEAVE_GUILD, OnLeaveGuild);
        RegisterProtocolEvent<pb.guild.S_WEEKLY_SETTLE_START>(pb.OPCODE.GUILD_S_WEEKLY_SETTLE_START, OnWeeklySettleStart);

        CloseBtn.onClick.AddListener(OnCloseClick);

        // 读取成员信息
        InvokeArgs<long>(OnOpen);
    }

    void OnOpen(long userId)
    {
        // The id is kept in the panel's inherited data field along with being used for the lookup.
        data = userId;

        GuildInfo.MemberInfo memberInfo = null;
        Data.PlayerDataMgr.User.GuildInfo.UserId2MemberInfo.TryGetValue(userId, out memberInfo);

        ArenaLevelSlot.gameObject.SetActive(true);
        // An arena level of 0 has no tier, so it is shown as iron, step 0, without calling
        // GetArenaLevelType.
        if (0 == (int)memberInfo.ArenaLevel)
        {
            ArenaLevelSlot.Refresh(garravex.ArenaLevelType.iron, 0);
        }
        else
        {
            int step;
            garravex.ArenaLevelType arenaLevelType = common.Logic.GetArenaLevelType(memberInfo.ArenaLevel, out step);
            ArenaLevelSlot.Refresh(arenaLevelType, step);
        }

        UserName.text = memberInfo.Name;
        // For example, a level of 12 is shown as "Lv.12".
        UserLevel.text = "Lv." + memberInfo.Level;

        List<garravex.PanelTable> dbcPanelTableList = SortDbcPanelTable(mDbcPanel.id);
        // The default table is opened after the member fields are filled.
        SetTableOn(dbcPanelTableList[0].id);
    }

    void OnLeaveGuild(pb.guild.S_LEAVE_GUILD msg)
    {
        GameUI.Close(DbcPanel.id);
    }

    void OnWeeklySettleStart(pb.guild.S_WEEKLY_SETTLE_START msg)
    {
        GameUI.Close(DbcPanel.id);
    }

    void OnCloseClick()
    {
        GameUI.Close(DbcPanel.id);
    }
}
