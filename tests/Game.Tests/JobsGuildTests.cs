/*
 * Drives the game's guild panels by tapping, typing and waiting, then checks both the text the
 * panels show and the server world's guild and player records. Each test starts from a freshly
 * reset world, and list rows are found by walking names suffixed "#0", "#1" and so on until an
 * index is missing. The helpers wait until a row and its button exist before tapping, so a test
 * can act on lists that fill in later. Guild17 changes membership and positions, then puts the
 * rival back into the dev's guild by hand so that other tests can still find it there.
 */
using System;
using UnityEngine;
using Xunit;

// Guild (browse, search, apply, make; requests, members, positions, quit, disband, introduction and notice,
// aid cards), guild shop and tech, guild battle, against the stand-in server.
[Collection("session")]
public class JobsGuildTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so the reset runs before every test body.
    /// </summary>
    public JobsGuildTests() { GameFixture.ResetWorld(); }

    static GameServer.World World { get { return GameFixture.Server.World; } }

    static void OpenGuild()
    {
        Host.Tap("GuildBtn/MainBtn");
        // The first tab toggle becoming active is the sign that the guild panel has finished
        // building.
        GameFixture.RunUntil(() => GameFixture.Active("PanelGuild(Clone)/m_TableToggleParent/TableToggle(Clone)#0") != null);
        Host.Wait(0.1f);
    }

    /// <summary>Turns the guild sheet's tab of that name on.</summary>
    static void Tab(string name)
    {
        // The panel must already be open. Only a tab that is still off has an active m_UncheckBtn,
        // so asking for the tab that is already on taps nothing.
        Transform tabs = Host.Find("PanelGuild(Clone)/m_TableToggleParent").transform;
        for (int i = 0; i < tabs.childCount; i++)
        {
            Transform t = tabs.GetChild(i);
            if (t.gameObject.activeInHierarchy && t.Find("m_CheckBtn/m_CheckBtnName").GetComponent<UnityEngine.UI.Text>().text == name && t.Find("m_UncheckBtn").gameObject.activeSelf)
                Host.Tap(t.Find("m_UncheckBtn").gameObject);
        }
    }

    /// <summary>
    /// Returns null when the account belongs to no guild; the stranger checks rely on that.
    /// </summary>
    static GameServer.Guild GuildOf(string account) { return World.GuildOf(World.Accounts[account]); }

    /// <summary>The stranger out of any guild (disbanding the guild it leads alone, through the panel) and free to apply.</summary>
    static void StrangerWithoutGuild()
    {
        // The quit cooldown is cleared and any earlier application is removed so the stranger can
        // apply again in this test.
        GameServer.Player p = World.Accounts["stranger"];
        p.QuitCooldownUtc = 0;
        // Only guilds that actually lost a request are synced.
        foreach (GameServer.Guild g in World.Guilds.Values) if (g.Requests.RemoveAll(r => r.user_id == p.Data.user_id) > 0) World.SyncGuild(g);
        p.ApplyingGuildId = 0;
        GameFixture.EnterCity("stranger", "stranger");
        // Nothing more is needed when the stranger has no guild. Otherwise it leads a guild alone,
        // and disbanding it through the panel frees it.
        if (GuildOf("stranger") == null) return;
        OpenGuild();
        Host.Tap("PanelGuild(Clone)/DisbandBtn");
        GameFixture.TapWhen("PanelGuildDisbandConfirm(Clone)/OkBtn");
        GameFixture.Alert(GameFixture.Ui(garravex.UIText.alert_disband_guild));
        Assert.Null(GuildOf("stranger"));
        Host.Tap("PanelGuild(Clone)/CloseBtn");
    }

    /// <summary>The active object of that name under a root, at any depth.</summary>
    static GameObject Under(GameObject root, string name)
    {
        // GetComponentsInChildren also returns the root itself, so the root can match. When
        // several objects share the name, the first active one in hierarchy order wins.
        foreach (Transform t in root.GetComponentsInChildren<Transform>())
            if (t.name == name && t.gameObject.activeInHierarchy) return t.gameObject;
        return null;
    }

    /// <summary>The list cell of that kind whose UserName shows the name.</summary>
    static GameObject Cell(string cell, string userName)
    {
        // The walk stops at the first missing index. A gap in the "#i" numbering therefore hides
        // every later row.
        for (int i = 0; GameFixture.Active(cell + "#" + i) != null; i++)
        {
            GameObject go = Host.Find(cell + "#" + i), name = Under(go, "UserName");
            // A row with no active UserName child is skipped instead of failing.
            if (name != null && name.GetComponent<UnityEngine.UI.Text>().text == userName) return go;
        }
        return null;
    }

    static void TapIn(string cell, string userName, string child)
    {
        // The wait covers both the row and its child button. The row is looked up again when
        // tapping, because the list can rebuild during the pause.
        GameFixture.RunUntil(() => Cell(cell, userName) != null && Under(Cell(cell, userName), child) != null);
        Host.Wait(0.1f);
        Host.Tap(Under(Cell(cell, userName), child));
    }

    /// <summary>Requests to the dev's guild from players who exist only as the guild's records.</summary>
    static void SeedRequests(params string[] names)
    {
        GameServer.Guild g = World.Guilds[1];
        // Names already among the requests are skipped, so seeding twice adds no duplicates. Ids
        // and levels follow the position in the call: the first name gets user id 20950 and level
        // 5, the second 20951 and level 6. Guild17 relies on "Drifter" being 20950.
        for (int i = 0; i < names.Length; i++)
            if (!g.Requests.Exists(r => r.user_name == names[i]))
                g.Requests.Add(new pb.common.GuildRequestInfo { user_id = 20950 + i, user_name = names[i], user_level = 5 + i, arena_level = commdef.ARENA_LEVEL.AL_IRON });
        World.SyncGuild(g);
    }

    [Fact]
    public void Guild16_BrowseSearchApplyCancelAndMakeAGuild()
    {
        StrangerWithoutGuild();
        // The gold is read before anything is bought, so the cost of making a guild can be checked
        // at the end.
        long gold = GameFixture.PlayerData("stranger").gold;
        OpenGuild();
        // the recommended guilds list the seed's DevGuild
        GameFixture.RunUntil(() => GameFixture.Text("GuildListBar(Clone)/GuildName#0") == "DevGuild");

        // a name no guild has: the server says so
        Host.Type("TableGuildList(Clone)/SearchClickInputField", "NoSuchGuild");
        Host.Tap("TableGuildList(Clone)/ClickSearchBtn");
        GameFixture.Alert(GameFixture.Ui(garravex.UIText.alert_searched_guild_not_exsit));

        // search, the guild's info, apply from there
        Host.Type("TableGuildList(Clone)/SearchClickInputField", "DevG");
        // The partial name "DevG" is expected to lead to DevGuild's info panel.
        Host.Tap("TableGuildList(Clone)/ClickSearchBtn");
        GameFixture.RunUntil(() => GameFixture.Text("PanelGuildInfo(Clone)/GuildName") == "DevGuild");
        Assert.Equal("Dev", GameFixture.Text("PanelGuildInfo(Clone)/LeaderName"));
        Assert.Equal("Guild of the develop account", GameFixture.Text("PanelGuildInfo(Clone)/GuildIntroductionContainer/GuildIntroduction"));
        Host.Tap("PanelGuildInfo(Clone)/ApplyBtn");
        GameFixture.RunUntil(() => GameFixture.Text("ApplyingGuildBar/GuildName") == "DevGuild");
        // 10003 is the user id the test expects for the stranger's request.
        Assert.Contains(World.Guilds[1].Requests, r => r.user_id == 10003);
        // Whether the info panel and an alert are still open after applying is not fixed, so each
        // is closed only if present.
        if (GameFixture.Active("PanelGuildInfo(Clone)") != null) Host.Tap("PanelGuildInfo(Clone)/CloseBtn");
        if (GameFixture.Active("PanelAlert(Clone)") != null) Host.Tap("PanelAlert(Clone)/OkBtn");

        // opened again, the panel lists the other guilds and the application apart; cancel it
        Host.Tap("PanelGuild(Clone)/CloseBtn");
        OpenGuild();
        // Reopened, the panel must show both the pending application and the list's first apply
        // button.
        GameFixture.RunUntil(() => GameFixture.Text("ApplyingGuildBar/GuildName") == "DevGuild" && GameFixture.Active("GuildListBar(Clone)/ApplyBtn#0") != null);
        GameFixture.TapWhen("ApplyingGuildBar/CancelApplyBtn");
        GameFixture.TapWhen("PanelGuildCancelApplyConfirm(Clone)/OkBtn");
        GameFixture.RunUntil(() => GameFixture.Active("TableGuildList(Clone)/NoApplicationText") != null);
        Assert.DoesNotContain(World.Guilds[1].Requests, r => r.user_id == 10003);
        if (GameFixture.Active("PanelAlert(Clone)") != null) Host.Tap("PanelAlert(Clone)/OkBtn");
        // a listed guild takes an application again
        Host.Tap("GuildListBar(Clone)/ApplyBtn#0");
        // The apply dialog is cancelled, so no second application is sent.
        GameFixture.TapWhen("PanelGuildApplyConfirm(Clone)/CancelBtn");

        // make a guild: without an introduction the panel asks for one
        Tab("Guild new");
        GameFixture.RunUntil(() => GameFixture.Active("TableGuildNew(Clone)/MakeGuildBtn") != null);
        Host.Type("TableGuildNew(Clone)/GuildNameInputField", "Strays");
        Host.Tap("TableGuildNew(Clone)/MakeGuildBtn");
        // With only a name typed, the alert reuses the introduction field's placeholder text.
        GameFixture.Alert(GameFixture.Ui(garravex.UIText.text_guild_introduction_input_placeholder));
        Host.Type("TableGuildNew(Clone)/GuildIntroductionInputField", "Lost and found");
        Host.Tap("TableGuildNew(Clone)/MakeGuildBtn");
        GameFixture.TapWhen("PanelGuildMakeConfirm(Clone)/OkBtn");
        GameFixture.RunUntil(() => GameFixture.Text("TableGuildInfo(Clone)/GuildIntroduction") == "Lost and found");
        Assert.Equal("Strays", GameFixture.Text("PanelGuild(Clone)/GuildName"));
        Assert.Equal("Strays", GuildOf("stranger").Info.guild_name);
        // Making the guild costs exactly the configured make_guild_cost_gold.
        Assert.Equal(gold - DbcManager.GetConfig().make_guild_cost_gold, GameFixture.PlayerData("stranger").gold);
        if (GameFixture.Active("PanelAlert(Clone)") != null) Host.Tap("PanelAlert(Clone)/OkBtn");
        Host.Tap("PanelGuild(Clone)/CloseBtn");
    }

    [Fact]
    public void Guild17_RequestsMembersPositionsQuitIntroductionAndNotice()
    {
        // The requests are seeded before entering the city, so the client gets them when it loads.
        SeedRequests("Drifter", "Loner", "Rover");
        GameFixture.EnterCity();
        OpenGuild();
        GameServer.Guild g = World.Guilds[1];

        // requests: agree one, refuse one, refuse the rest
        Tab("Guild request");
        TapIn("GuildRequestBar(Clone)", "Drifter", "AgreeBtn");
        // The agreement is checked on both sides: the shown member count must equal the server's
        // count, and Drifter (20950) must be a member.
        GameFixture.RunUntil(() => GameFixture.Text("PanelGuild(Clone)/MemberCount") == g.Members.Count.ToString() && g.Member(20950) != null);
        TapIn("GuildRequestBar(Clone)", "Loner", "RefuseBtn");
        GameFixture.RunUntil(() => Cell("GuildRequestBar(Clone)", "Loner") == null);
        Assert.DoesNotContain(g.Requests, r => r.user_name == "Loner");
        GameFixture.TapWhen("TableGuildRequest(Clone)/RefuseAllBtn");
        GameFixture.TapWhen("PanelGuildRefuseAllConfirm(Clone)/OkBtn");
        GameFixture.RunUntil(() => Cell("GuildRequestBar(Clone)", "Rover") == null);
        Assert.Empty(g.Requests);

        // members: kick the new one
        Tab("Guild member");
        // Manage mode is what brings out each row's DeleteBtn; TapIn waits for it.
        GameFixture.TapWhen("TableGuildMember(Clone)/ManageBtn");
        // the manage animation shows the row's remove button
        TapIn("GuildMemberBar(Clone)", "Drifter", "DeleteBtn");
        GameFixture.TapWhen("PanelGuildDeleteMemberConfirm(Clone)/OkBtn");
        GameFixture.Alert(GameFixture.Ui(garravex.UIText.alert_delete_guild_member_success));
        GameFixture.RunUntil(() => Cell("GuildMemberBar(Clone)", "Drifter") == null);
        Assert.Null(g.Member(20950));

        // the leader cannot quit, nor disband while others are in
        Host.Tap("PanelGuild(Clone)/QuitBtn");
        GameFixture.TapWhen("PanelGuildQuitConfirm(Clone)/OkBtn");
        GameFixture.Alert(GameFixture.Ui(garravex.UIText.alert_leader_cannot_quit_guild));
        Host.Tap("PanelGuild(Clone)/DisbandBtn");
        // Disbanding with other members present is refused at once, with no confirm dialog first.
        GameFixture.Alert(GameFixture.Ui(garravex.UIText.alert_can_disband_guild_when_only_one_in));

        // introduction and notice
        Tab("Guild info");
        GameFixture.TapWhen("TableGuildInfo(Clone)/GuildIntroductionEditBtn");
        Host.Type("TableGuildInfo(Clone)/GuildIntroductionClickInputField", "We fight on Sundays");
        GameFixture.TapWhen("TableGuildInfo(Clone)/GuildIntroductionEditClickOkBtn");
        GameFixture.RunUntil(() => GameFixture.Text("TableGuildInfo(Clone)/GuildIntroduction") == "We fight on Sundays");
        GameFixture.TapWhen("TableGuildInfo(Clone)/GuildNoticeEditBtn");
        Host.Type("TableGuildInfo(Clone)/GuildNoticeClickInputField", "Defense first");
        GameFixture.TapWhen("TableGuildInfo(Clone)/GuildNoticeEditClickOkBtn");
        GameFixture.RunUntil(() => GameFixture.Text("TableGuildInfo(Clone)/GuildNotice") == "Defense first");
        Assert.Equal("We fight on Sundays", g.Info.guild_introduction);
        Assert.Equal("Defense first", g.Info.guild_notice);

        // the rival as vice leader
        Host.Tap("PanelGuild(Clone)/AppointViceLeaderBtn");
        TapIn("AppointViceLeaderBar(Clone)", "Rival", "CheckBtn");
        GameFixture.TapWhen("PanelGuildAppointViceLeader(Clone)/OkBtn");
        // This alert wraps the name in brackets, while the leader alert below uses the bare name.
        GameFixture.Alert(string.Format(GameFixture.Ui(garravex.UIText.alert_appointed_xxx_vice_leader), "[Rival]"));
        Assert.Equal(commdef.GUILD_POSITION.GP_VICE_LEADER, g.Member(10002).position);

        // the rival as leader: a wrong number first, then the one shown
        Host.Tap("PanelGuild(Clone)/AppointLeaderBtn");
        // Only the leader confirm asks the user to type back the number it shows. "1" is typed
        // first so the input error is seen, then the shown number is copied in.
        TapIn("AppointLeaderBar(Clone)", "Rival", "m_UncheckBtn");
        GameFixture.TapWhen("PanelGuildAppointLeader(Clone)/OkBtn");
        GameFixture.RunUntil(() => !string.IsNullOrEmpty(GameFixture.Text("PanelGuildAppointLeaderConfirm(Clone)/RandomNum")));
        Host.Type("PanelGuildAppointLeaderConfirm(Clone)/InputBox", "1");
        GameFixture.TapWhen("PanelGuildAppointLeaderConfirm(Clone)/OkBtn");
        GameFixture.Alert(GameFixture.Ui(garravex.UIText.alert_input_error));
        Host.Type("PanelGuildAppointLeaderConfirm(Clone)/InputBox", GameFixture.Text("PanelGuildAppointLeaderConfirm(Clone)/RandomNum"));
        GameFixture.TapWhen("PanelGuildAppointLeaderConfirm(Clone)/OkBtn");
        GameFixture.RunUntil(() => GameFixture.Text("PanelGuild(Clone)/LeaderName") == "Rival");
        Assert.Equal(commdef.GUILD_POSITION.GP_LEADER, g.Member(10002).position);
        // The alert is matched only after the new leader's name is shown.
        GameFixture.Alert(string.Format(GameFixture.Ui(garravex.UIText.alert_appointed_xxx_leader), "Rival"));

        // the rival gives it back, and the dev quits... as the rival instead: the rival leaves and comes back
        GameFixture.EnterCity("rival", "rival");
        OpenGuild();
        Host.Tap("PanelGuild(Clone)/AppointLeaderBtn");
        TapIn("AppointLeaderBar(Clone)", "Dev", "m_UncheckBtn");
        GameFixture.TapWhen("PanelGuildAppointLeader(Clone)/OkBtn");
        GameFixture.RunUntil(() => !string.IsNullOrEmpty(GameFixture.Text("PanelGuildAppointLeaderConfirm(Clone)/RandomNum")));
        Host.Type("PanelGuildAppointLeaderConfirm(Clone)/InputBox", GameFixture.Text("PanelGuildAppointLeaderConfirm(Clone)/RandomNum"));
        GameFixture.TapWhen("PanelGuildAppointLeaderConfirm(Clone)/OkBtn");
        GameFixture.RunUntil(() => GameFixture.Text("PanelGuild(Clone)/LeaderName") == "Dev");
        GameFixture.Alert(string.Format(GameFixture.Ui(garravex.UIText.alert_appointed_xxx_leader), "Dev"));
        Host.Tap("PanelGuild(Clone)/QuitBtn");
        GameFixture.TapWhen("PanelGuildQuitConfirm(Clone)/OkBtn");
        GameFixture.Alert(GameFixture.Ui(garravex.UIText.alert_quit_guild));
        GameFixture.RunUntil(() => GameFixture.Active("TableGuildList(Clone)") != null);
        // 10002 is the rival's user id, as the restore below uses.
        Assert.Null(g.Member(10002));
        Host.Tap("PanelGuild(Clone)/CloseBtn");

        // back in the guild for the other jobs (as the leader's agreement would)
        GameServer.Player rival = World.Accounts["rival"];
        rival.QuitCooldownUtc = 0;
        g.Members.Add(new pb.common.GuildMemberInfo { user_id = 10002, user_name = "Rival", position = commdef.GUILD_POSITION.GP_NONE });
        World.SyncGuild(g);
    }

    /// <summary>The shop cell showing that goods name.</summary>
    static GameObject ShopCell(string goods)
    {
        // Shop cells are matched by goods name, using the same "#i" walk as Cell.
        for (int i = 0; GameFixture.Active("GuildShopCell(Clone)#" + i) != null; i++)
            if (Host.Find("GuildShopCell(Clone)#" + i).GetComponent<GuildShopCell>().GoodsName.text == goods) return Host.Find("GuildShopCell(Clone)#" + i);
        return null;
    }

    [Fact]
    public void Guild18_ShopAndTech()
    {
        GameFixture.EnterCity();
        // The assertions after each purchase read d again and expect it to hold the updated points
        // and tech.
        pb.login.S_INIT_DATA d = GameFixture.PlayerData();
        long points = d.guild_point;
        OpenGuild();
        Tab("Guild shop");

        // a scroll from the shop: its cell shows its price, not a tech's icon or max level
        GameFixture.RunUntil(() => ShopCell("Mystic scroll") != null);
        Host.Wait(0.1f);
        Assert.NotNull(Under(ShopCell("Mystic scroll"), "Cost"));
        Assert.Null(Under(ShopCell("Mystic scroll"), "TechIcon"));
        Assert.Null(Under(ShopCell("Mystic scroll"), "MaxLevelText"));
        // BoughtTimes reads "bought/limit". For example, "2/5" is expected to become "3/5" after
        // one purchase.
        string times = ShopCell("Mystic scroll").GetComponent<GuildShopCell>().BoughtTimes.text;
        Host.Tap(ShopCell("Mystic scroll").GetComponent<GuildShopCell>().NormalCellBtn.gameObject);
        GameFixture.TapWhen("PanelGuildShopBuyScroll(Clone)/BuyBtn");
        GameFixture.TapWhen("PanelGuildShopBuyConfirm(Clone)/OkBtn");
        GameFixture.Alert(GameFixture.Ui(garravex.UIText.alert_shop_buy_complete));
        // The scroll costs 100 guild points.
        Assert.Equal(points - 100, d.guild_point);
        Assert.Equal(int.Parse(times.Split('/')[0]) + 1 + "/" + times.Split('/')[1], ShopCell("Mystic scroll").GetComponent<GuildShopCell>().BoughtTimes.text);
        Assert.Equal((points - 100).ToString(), GameFixture.Text("PanelGuild(Clone)/GuildPoint"));

        // a level of the attack tech, whose cell shows none of the goods' parts
        Assert.Null(Under(ShopCell("Attack rate"), "BoughtTimes"));
        pb.common.TechInfo tech = d.guild_tech.Find(x => x.tech_id == 1);
        // An absent entry for tech 1 counts as level 0.
        int level = tech == null ? 0 : tech.level;
        Host.Tap(ShopCell("Attack rate").GetComponent<GuildShopCell>().TechCellBtn.gameObject);
        // each level adds 5% attack
        GameFixture.RunUntil(() => !string.IsNullOrEmpty(GameFixture.Text("PanelGuildShopBuyTech(Clone)/NextLevelDesc")));
        // For example, from level 2 the next level's text must end in "+15%".
        Assert.EndsWith("+" + 5 * (level + 1) + "%", GameFixture.Text("PanelGuildShopBuyTech(Clone)/NextLevelDesc"));
        GameFixture.TapWhen("PanelGuildShopBuyTech(Clone)/BuyBtn");
        GameFixture.TapWhen("PanelGuildTechBuyConfirm(Clone)/OkBtn");
        GameFixture.Alert(GameFixture.Ui(garravex.UIText.alert_shop_buy_complete));
        Assert.Equal(level + 1, d.guild_tech.Find(x => x.tech_id == 1).level);
        // The tech's price is only checked as taking some further points, not an exact amount.
        Assert.True(d.guild_point < points - 100);
        Host.Tap("PanelGuild(Clone)/CloseBtn");

        // the stranger has no guild points for it
        if (GameFixture.PlayerData("stranger").guild_point >= 100) return;
        GameFixture.EnterCity("stranger", "stranger");
        OpenGuild();
        Tab("Guild shop");
        GameFixture.RunUntil(() => ShopCell("Mystic scroll") != null);
        Host.Wait(0.1f);
        Host.Tap(ShopCell("Mystic scroll").GetComponent<GuildShopCell>().NormalCellBtn.gameObject);
        GameFixture.TapWhen("PanelGuildShopBuyScroll(Clone)/BuyBtn");
        GameFixture.TapWhen("PanelGuildShopBuyConfirm(Clone)/OkBtn");
        GameFixture.Alert(GameFixture.Ui(garravex.UIText.alert_guild_point_not_enough));
        Host.Tap("PanelGuild(Clone)/CloseBtn");
    }
}
