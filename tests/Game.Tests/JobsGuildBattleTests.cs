using System;
using UnityEngine;
using Xunit;

// Guild battle (enrol and auto-renew, members, open, defense, attacking a building, logs and records,
// history rank, surrender and declare win, the open/end/weekly notices and the weekly reward), against the stand-in server.
[Collection("session")]
public class JobsGuildBattleTests
{
    public JobsGuildBattleTests() { GameFixture.ResetWorld(); }

    static GameServer.World World { get { return GameFixture.Server.World; } }

    static void OpenGuild()
    {
        Host.Tap("GuildBtn/MainBtn");
        GameFixture.RunUntil(() => GameFixture.Active("PanelGuild(Clone)/m_TableToggleParent/TableToggle(Clone)#0") != null);
        Host.Wait(0.1f);
    }

    /// <summary>Turns the sheet panel's tab of that name on.</summary>
    static void Tab(string panel, string name)
    {
        GameFixture.RunUntil(() => GameFixture.Active(panel + "/m_TableToggleParent/TableToggle(Clone)#0") != null);
        Transform tabs = Host.Find(panel + "/m_TableToggleParent").transform;
        for (int i = 0; i < tabs.childCount; i++)
        {
            Transform t = tabs.GetChild(i);
            if (t.gameObject.activeInHierarchy && t.Find("m_CheckBtn/m_CheckBtnName").GetComponent<UnityEngine.UI.Text>().text == name && t.Find("m_UncheckBtn").gameObject.activeSelf)
                Host.Tap(t.Find("m_UncheckBtn").gameObject);
        }
    }

    /// <summary>The guild battle's map, from the guild's panel.</summary>
    static void OpenBattle()
    {
        OpenGuild();
        Host.Tap("PanelGuild(Clone)/GuildBattleBtn");
        GameFixture.RunUntil(() => !string.IsNullOrEmpty(GameFixture.Text("PanelGuildBattle(Clone)/GuildBattleChance")));
        Host.Wait(0.1f);
    }

    /// <summary>The dev's guild enrolled with these defensers, as the enrol panel leaves it.</summary>
    static GameServer.Guild Enrolled(params long[] defensers)
    {
        GameServer.Guild g = World.Guilds[1];
        g.Enrolled = true;
        g.Defensers.AddRange(defensers);
        return g;
    }

    /// <summary>The active object of that name under a root, at any depth.</summary>
    static GameObject Under(GameObject root, string name)
    {
        foreach (Transform t in root.GetComponentsInChildren<Transform>())
            if (t.name == name && t.gameObject.activeInHierarchy) return t.gameObject;
        return null;
    }

    /// <summary>The guild battle's building slot that shows the user's name.</summary>
    static GuildBattleBuildingSlot Building(string userName)
    {
        foreach (GuildBattleBuildingSlot slot in Host.Find("PanelGuildBattle(Clone)").GetComponentsInChildren<GuildBattleBuildingSlot>())
            if (slot.gameObject.activeInHierarchy && (userName == null || slot.UserName.text == userName)) return slot;
        return null;
    }

    /// <summary>Taps the button of the guild battle member row that shows the name.</summary>
    static void TapMember(string cell, string name, string button)
    {
        Func<GameObject> bar = () =>
        {
            for (int i = 0; GameFixture.Active(cell + "#" + i) != null; i++)
                if (Host.Find(cell + "#" + i).GetComponent<GuildBattleMemberBarBase>().MemberName.text == name) return Under(Host.Find(cell + "#" + i), button);
            return null;
        };
        GameFixture.RunUntil(() => bar() != null);
        Host.Wait(0.1f);
        Host.Tap(bar());
    }

    [Fact]
    public void EnrolOpenAttackABuildingAndDeclareWin()
    {
        GameFixture.EnterCity();
        GameServer.Guild g = World.Guilds[1];
        OpenBattle();
        GameFixture.TapWhen("PanelGuildBattle(Clone)/GuildBattleEnrollBtn");

        // nobody picked: the panel's own range check
        GameFixture.TapWhen("PanelGuildBattleEnroll(Clone)/EnrollBtn");
        GameFixture.Alert(string.Format(GameFixture.Ui(garravex.UIText.alert_guild_battle_member_join_battle_out_limit), DbcManager.GetConfig().guild_battle_defenser_count_min, DbcManager.GetConfig().guild_battle_defenser_count_max));

        // the dev (who has a defense) as the defenser
        GameFixture.TapWhen("PanelGuildBattle(Clone)/GuildBattleEnrollBtn");
        TapMember("GuildBattleEnrollBar(Clone)", "Dev", "CheckBtn");
        Host.Tap("PanelGuildBattleEnroll(Clone)/EnrollBtn");
        GameFixture.Alert(string.Format(GameFixture.Ui(garravex.UIText.alert_xxx_guild_member_enrolled_guild_battle), 1));
        Assert.True(g.Enrolled);
        Assert.Equal(new long[] { 10001 }, g.Defensers);

        // open the battle with the dev as the attacker: the other guild's defenser is the building
        GameFixture.TapWhen("PanelGuildBattle(Clone)/GuildBattleStartupBtn");
        TapMember("GuildBattleStartupBar(Clone)", "Dev", "CheckBtn");
        GameFixture.TapWhen("PanelGuildBattleStartup(Clone)/StartupBtn");
        // the open notice (its banner closes after its clip)
        bool notified = false;
        GameFixture.RunUntil(() => (notified |= GameFixture.Active("PanelGuildBattleStartupNotify(Clone)") != null) && Building(null) != null);
        string enemy = Building(null).UserName.text;
        Assert.Equal(g.Fight.building[0].name, enemy);
        Assert.Equal(g.Opponent.Info.guild_name, GameFixture.Text("PanelGuildBattle(Clone)/EnemyGuildNameContainer/EnemyGuildName"));
        Assert.Equal("2/3", GameFixture.Text("PanelGuildBattle(Clone)/GuildBattleChance"));

        // surrender at once: the server's lock says how many minutes first
        Host.Tap("PanelGuildBattle(Clone)/GuildBattleSurrenderBtn");
        GameFixture.TapWhen("PanelGuildBattleSurrenderConfirm(Clone)/OkBtn");
        GameFixture.Alert(string.Format(GameFixture.Ui(garravex.UIText.alert_can_surrender_guild_battle_after_xxx_minutes), DbcManager.GetConfig().guild_battle_surrender_lock_seconds / 60));

        // attack the building: its panel, the formation, an auto battle
        Host.Tap(Building(enemy).transform.Find("m_CheckBtn").gameObject);
        // the building's defense: each round's leader (its first card) gives its buff, a 3-star's and a 5-star's
        GameFixture.RunUntil(() => GameFixture.Active("TableGuildBattleInfoEnemyDefense(Clone)/FormationSlotRound2Parent0/GuildBattleEnemyFormationSlot(Clone)") != null);
        Assert.Equal("Leader: attack +5%", GameFixture.Text("TableGuildBattleInfoEnemyDefense(Clone)/LeaderSpellDescBarRound1/LeaderSpellValidDesc"));
        Assert.Equal("Leader: attack +10%", GameFixture.Text("TableGuildBattleInfoEnemyDefense(Clone)/LeaderSpellDescBarRound2/LeaderSpellValidDesc"));
        GameFixture.TapWhen("PanelGuildBattleAttack(Clone)/BattleBtn");
        // one card in the first round only: the formation wants a card in each round
        string wait = "FormationWaitCardSlot(Clone)/SlotToggle/m_UncheckBtn#0";
        GameFixture.TapWhen(wait);
        Host.Wait(0.2f);
        Host.Tap("PanelFormationGuildBattle(Clone)/BattleBtn");
        GameFixture.Alert(GameFixture.Ui(garravex.UIText.alert_guild_formation_need_place_one_card_each_round));
        // a second card, dragged to the second round
        GameFixture.TapWhen(wait);
        Host.Wait(0.2f);
        Host.Drag("PanelFormationGuildBattle(Clone)/AllyCardRound1Parents1", "PanelFormationGuildBattle(Clone)/AllyCardRound2Parents0");
        GameFixture.RunUntil(() => GameFixture.Active("PanelFormationGuildBattle(Clone)/AllyCardRound2Parents0/FormationCardSlot(Clone)") != null);
        Host.Tap("PanelFormationGuildBattle(Clone)/BattleBtn");
        try
        {
            GameFixture.TapWhen("AutoToggle/m_UncheckBtn");
            // auto play again in the second round
            GameFixture.RunUntil(() =>
            {
                if (GameFixture.Active("AutoToggle/m_UncheckBtn") != null) Host.Tap("AutoToggle/m_UncheckBtn");
                return GameFixture.Active("PanelBattleEnd(Clone)/Container/PanelBtn") != null;
            }, 90f);
        }
        // the auto choice is saved for the next battles: off again for the next tests' battles
        finally { GamePrefs.SaveBattleAutoFight(false); }
        Assert.Equal(0, g.Fight.building[0].hp_rate);
        Assert.Equal(1, g.AttackWins);

        // back on the map, the building ruined: declare the win
        GameFixture.RunUntil(() =>
        {
            if (GameFixture.Text("PanelGuildBattle(Clone)/GuildBattleHpBarPercent") == "100%") return true;
            if (GameFixture.Active("PanelBattleEnd(Clone)/Container/PanelBtn") != null) Host.Tap("PanelBattleEnd(Clone)/Container/PanelBtn");
            return false;
        });
        int score = g.Info.guild_score;
        Assert.Null(GameFixture.Active("PanelGuildBattle(Clone)/GuildBattleSurrenderBtn"));
        Host.Tap("PanelGuildBattle(Clone)/GuildBattleWinBtn");
        GameFixture.TapWhen("PanelGuildBattleSettleConfirm(Clone)/OkBtn");
        GameFixture.RunUntil(() => g.Fight == null && GameFixture.Active("PanelGuildBattle(Clone)/GuildBattleStartupBtn") != null);
        GameFixture.RunUntil(() => !string.IsNullOrEmpty(GameFixture.Text("PanelGuildBattleResultNotify(Clone)/GainGuildScore")));
        Assert.NotNull(GameFixture.Active("PanelGuildBattleResultNotify(Clone)/WinText"));
        Assert.True(g.Summaries[0].is_victory);
        Assert.Equal(score + g.Summaries[0].reward_score, g.Info.guild_score);
        Assert.Equal("(+" + g.Summaries[0].reward_score + ")", GameFixture.Text("PanelGuildBattleResultNotify(Clone)/GainGuildScore"));
        // the battle map's own score follows
        Assert.Equal(g.Info.guild_score.ToString(), GameFixture.Text("PanelGuildBattle(Clone)/AllyGuildScore"));
        Host.Tap("PanelGuildBattleResultNotify(Clone)/CloseBtn");
        Host.Tap("PanelGuildBattle(Clone)/CloseBtn");
    }

    [Fact]
    public void DefenseMembersAndAutoRenew()
    {
        // the rival places a defense: one round only first
        GameFixture.EnterCity("rival", "rival");
        OpenBattle();
        Host.Tap("PanelGuildBattle(Clone)/GuildBattleDefenseBtn");
        string wait = "FormationWaitCardSlot(Clone)/SlotToggle/m_UncheckBtn#0";
        GameFixture.TapWhen(wait);
        Host.Wait(0.2f);
        GameFixture.TapWhen(wait);
        Host.Tap("TableGuildBattleInfoPlaceDefense(Clone)/SettingBtn");
        GameFixture.Alert(GameFixture.Ui(garravex.UIText.alert_guild_formation_need_place_one_card_each_round));
        Host.Drag("TableGuildBattleInfoPlaceDefense(Clone)/FormationSlotRound1Parents1", "TableGuildBattleInfoPlaceDefense(Clone)/FormationSlotRound2Parents0");
        Host.Tap("TableGuildBattleInfoPlaceDefense(Clone)/SettingBtn");
        GameFixture.Alert(GameFixture.Ui(garravex.UIText.alert_setting_success));
        pb.login.S_INIT_DATA rival = GameFixture.PlayerData("rival");
        Assert.Single(rival.guild_defense_formation_round_1);
        Assert.Single(rival.guild_defense_formation_round_2);
        Host.Tap("PanelGuildBattleDefense(Clone)/CloseBtn");

        // only the leader or a vice leader sets the auto-renewal
        Host.Tap("PanelGuildBattle(Clone)/GuildBattleMemberBtn");
        GameFixture.TapWhen("PanelGuildBattleMember(Clone)/AutoEnrollBtn");
        GameFixture.Alert(GameFixture.Ui(garravex.UIText.alert_only_leader_or_vice_leader_can_set_auto_enroll));

        // the leader: the rival's defense from the members list, then the auto-renewal
        GameServer.Guild g = Enrolled(10001, 10002);
        GameFixture.EnterCity();
        OpenBattle();
        Host.Tap("PanelGuildBattle(Clone)/GuildBattleMemberBtn");
        TapMember("GuildBattleMemberBar(Clone)", "Rival", "BattleInfoBtn");
        GameFixture.RunUntil(() => GameFixture.Active("TableGuildBattleInfoAllyDefense(Clone)/FormationSlotRound2Parent0/GuildBattleAllyFormationSlot(Clone)") != null);
        Assert.Equal("Rival", GameFixture.Text("PanelGuildBattleMemberBattleInfo(Clone)/UserName"));
        // each round's leader (its first card) gives its buff: a 3-star's attack +5%
        Assert.Equal("Leader: attack +5%", GameFixture.Text("TableGuildBattleInfoAllyDefense(Clone)/LeaderSpellDescBarRound1/LeaderSpellValidDesc"));
        Assert.Equal("Leader: attack +5%", GameFixture.Text("TableGuildBattleInfoAllyDefense(Clone)/LeaderSpellDescBarRound2/LeaderSpellValidDesc"));
        Host.Tap("PanelGuildBattleMemberBattleInfo(Clone)/CloseBtn");
        // the leader's own defense, two 3-stars
        TapMember("GuildBattleMemberBar(Clone)", "Dev", "BattleInfoBtn");
        GameFixture.RunUntil(() => GameFixture.Text("TableGuildBattleInfoAllyDefense(Clone)/LeaderSpellDescBarRound2/LeaderSpellValidDesc") != null);
        Assert.Equal("Leader: attack +5%", GameFixture.Text("TableGuildBattleInfoAllyDefense(Clone)/LeaderSpellDescBarRound1/LeaderSpellValidDesc"));
        Host.Tap("PanelGuildBattleMemberBattleInfo(Clone)/CloseBtn");
        GameFixture.TapWhen("PanelGuildBattleMember(Clone)/AutoEnrollBtn");
        GameFixture.Alert(GameFixture.Ui(garravex.UIText.alert_enroll_guild_battle_next_week_success));
        Assert.True(g.AutoRenew);
        Assert.NotNull(GameFixture.Active("PanelGuildBattleMember(Clone)/AutoEnrollMark"));
        Host.Tap("PanelGuildBattleMember(Clone)/CloseBtn");
        Host.Tap("PanelGuildBattle(Clone)/CloseBtn");
    }

    [Fact]
    public void SurrenderLogsAndHistoryRank()
    {
        GameServer.Guild g = Enrolled(10001);
        GameFixture.EnterCity();
        OpenBattle();
        GameFixture.TapWhen("PanelGuildBattle(Clone)/GuildBattleStartupBtn");
        TapMember("GuildBattleStartupBar(Clone)", "Dev", "CheckBtn");
        GameFixture.TapWhen("PanelGuildBattleStartup(Clone)/StartupBtn");
        GameFixture.RunUntil(() => Building(null) != null);
        // an attack lost, and the surrender lock past
        World.GuildAttackEnd(World.Accounts["dev"], g.Fight.building[0].id, false);
        g.Fight.start_utc -= DbcManager.GetConfig().guild_battle_surrender_lock_seconds;
        string enemy = g.Fight.opponent_guild_name, building = g.Fight.building[0].name;
        GameFixture.TapWhen("PanelGuildBattle(Clone)/GuildBattleSurrenderBtn");
        GameFixture.TapWhen("PanelGuildBattleSurrenderConfirm(Clone)/OkBtn");
        GameFixture.RunUntil(() => GameFixture.Text("PanelGuildBattleResultNotify(Clone)/ChallengeFailureText") == string.Format(GameFixture.Ui(garravex.UIText.text_guild_battle_defeated_notify), enemy));
        Assert.NotNull(GameFixture.Active("PanelGuildBattleResultNotify(Clone)/LoseText"));
        Assert.False(g.Summaries[0].is_victory);
        Host.Tap("PanelGuildBattleResultNotify(Clone)/CloseBtn");

        // the logs: the attack, the battle record, the contribution, the ranks
        GameFixture.TapWhen("PanelGuildBattle(Clone)/GuildBattleLogBtn");
        GameFixture.RunUntil(() => GameFixture.Text("GuildBattleDuelLogBar(Clone)/EnemyGuildName#0") == enemy);
        Assert.Equal("Dev", GameFixture.Text("GuildBattleDuelLogBar(Clone)/AllyUserName#1"));
        Tab("PanelGuildBattleLog(Clone)", "Record");
        GameFixture.RunUntil(() => GameFixture.Text("GuildBattleRecordBar(Clone)/GuildName") == enemy);
        Assert.NotNull(GameFixture.Active("GuildBattleRecordBar(Clone)/BattleLoseText"));
        Tab("PanelGuildBattleLog(Clone)", "Contribution");
        GameFixture.RunUntil(() => GameFixture.Text("GuildBattleContributionBar(Clone)/PlayerName#1") != null);
        Tab("PanelGuildBattleLog(Clone)", "Rank");
        GameFixture.RunUntil(() => GameFixture.Text("GuildBattleRankBar(Clone)/GuildName#1") != null);
        Assert.Equal("DevGuild", GameFixture.Text("PanelGuildBattleLog(Clone)/GuildName"));
        Host.Tap("PanelGuildBattleLog(Clone)/HistoryRankBtn");
        GameFixture.RunUntil(() => !string.IsNullOrEmpty(GameFixture.Text("CurrentRankBar/Container/GuildScore")));
        Assert.Equal(g.Info.guild_score.ToString(), GameFixture.Text("CurrentRankBar/Container/GuildScore"));
        Host.Tap("PanelGuildBattleHistoryRank(Clone)/CloseBtn");
        Host.Tap("PanelGuildBattleLog(Clone)/CloseBtn");

        // the dev's own record: the attack on the building
        Host.Tap("PanelGuildBattle(Clone)/GuildBattleDefenseBtn");
        Tab("PanelGuildBattleDefense(Clone)", "Offense log");
        GameFixture.RunUntil(() => GameFixture.Text("GuildBattleOffenseLogBar(Clone)/GuildName") == enemy);
        Assert.Equal(building, GameFixture.Text("GuildBattleOffenseLogBar(Clone)/UserName"));
        Host.Tap("PanelGuildBattleDefense(Clone)/CloseBtn");
        Host.Tap("PanelGuildBattle(Clone)/CloseBtn");
    }

    [Fact]
    public void WeeklySettlementNoticesAndReward()
    {
        GameServer.Guild g = Enrolled(10001);
        g.Summaries.Add(new pb.guild.GuildBattleSummary { opponent_guild_name = "Rivals", is_victory = true });
        g.Contribution[10001] = 3;
        g.Contribution[10002] = 1;
        GameFixture.EnterCity();
        GameFixture.TapWhen("MapBtn/AnimBtn");
        GameFixture.Gm(".guild_settle 600");
        GameFixture.RunUntil(() => Data.PlayerDataMgr.GuildBattle.WeeklySettleEndUtc > 0);
        // the guild battle is closed while the week settles: its countdown instead
        GameFixture.TapWhen("GuildBattleCheck/m_CheckBtn");
        GameFixture.RunUntil(() => GameFixture.Text("PanelCountdown(Clone)/Content") == GameFixture.Ui(garravex.UIText.popup_guild_battle_weekly_settle));
        Assert.Null(GameFixture.Active("PanelGuildBattle(Clone)"));
        Host.Tap("PanelCountdown(Clone)/OkBtn");
        GameFixture.RunUntil(() => GameFixture.Active("PanelCountdown(Clone)") == null);
        // the guild's battle panel shows the settlement and its countdown, and no battle to open
        Host.Tap("PanelMap(Clone)/CloseBtn");
        OpenBattle();
        Assert.Equal(GameFixture.Ui(garravex.UIText.text_guild_battle_settle_time), GameFixture.Text("PanelGuildBattle(Clone)/GuildBattleNotStartupText"));
        long end = GameFixture.PlayerData().guild_battle_weekly_settle_end_utc;
        GameFixture.RunUntil(() => GameFixture.Text("PanelGuildBattle(Clone)/GuildBattlePrepareCountdownText")
            == string.Format(GameFixture.Ui(garravex.UIText.text_xxx_time_remaining), Utility.LongTimeFormat((int)(end - Data.PlayerDataMgr.GetUtcNow()))));
        Assert.Null(GameFixture.Active("PanelGuildBattle(Clone)/GuildBattleStartupBtn"));
        Host.Tap("PanelGuildBattle(Clone)/CloseBtn");
        GameFixture.TapWhen("PanelGuild(Clone)/CloseBtn");
        GameFixture.TapWhen("MapBtn/AnimBtn");

        // the end: the reward shows on the next entry to the city; no auto-renewal, no enrolment
        GameFixture.Gm(".guild_settle 0");
        GameFixture.RunUntil(() => Data.PlayerDataMgr.GuildBattle.WeeklySettleEndUtc == 0);
        Assert.False(g.Enrolled);
        GameFixture.EnterCity();
        GameFixture.RunUntil(() => GameFixture.Text("PanelWeeklyGuildBattleReward(Clone)/ContributionRate") == common.Logic.Percent(7500, "0.#"));
        Host.Tap("PanelWeeklyGuildBattleReward(Clone)/OkBtn");
        GameFixture.RunUntil(() => GameFixture.Active("PanelWeeklyGuildBattleReward(Clone)") == null);
    }
}
