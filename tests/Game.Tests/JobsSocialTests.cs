using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Daily quests and achievements, the inbox (mail, notices, the double-exp item), chat (channels, guild chat,
// GM lines, blocking, the player card), another player's detail, activities, collection and essences, and the newbie
// guide, against the stand-in server.
[Collection("session")]
public class JobsSocialTests
{
    /// <summary>
    /// Every test starts from a reset world. Server-side edits are made under lock(World).
    /// </summary>
    public JobsSocialTests() { GameFixture.ResetWorld(); }

    static GameServer.World World { get { return GameFixture.Server.World; } }

    /// <summary>The texts of every active object at the path (list cells share a name).</summary>
    static List<string> Texts(string path)
    {
        List<string> texts = new List<string>();
        // The list stops at the first missing index, so an inactive cell ends it and hides any
        // cells after it.
        for (int i = 0; GameFixture.Active(path + "#" + i) != null; i++) texts.Add(GameFixture.Text(path + "#" + i));
        return texts;
    }

    static string TabName(garravex.PanelTableId id)
    {
        // This is the activity panel's tab row for the id, in the current language. First throws
        // if the table has no such row.
        return DbcManager.GetGlobalText(DbcManager.GetPanelTable(garravex.PanelId.activity).First(t => t.id == id).name_lang_id);
    }

    /// <summary>Runs frames for a while in real time (the chat's send interval is measured in ticks).</summary>
    static void Pause(double seconds)
    {
        // Real time is measured, not game time, since the chat's interval is counted in ticks.
        System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
        GameFixture.RunUntil(() => clock.Elapsed.TotalSeconds >= seconds);
    }

    static long UtcNow() { return GameServer.World.UtcNow(); }

    /// <summary>A line of another player, as the chat server relays it to the dev account's general channel.</summary>
    static void Say(string account, string text, pb.chat.MESSAGE_TYPE type = pb.chat.MESSAGE_TYPE.TEXT, int cardTemplateId = 0)
    {
        // The lock holds while the channel map is read and the line sent.
        lock (World)
        {
            pb.login.S_INIT_DATA from = GameFixture.PlayerData(account);
            pb.chat.S_CHANNEL_MESSAGE msg = new pb.chat.S_CHANNEL_MESSAGE();
            msg.message.Add(new pb.chat.MessageData { type = type, user_id = from.user_id, user_name = from.name, time_utc = UtcNow(), content = text });
            // Only a nonzero template id is set; 0 means the line carries no card.
            if (cardTemplateId != 0) msg.message[0].card_template_id = cardTemplateId;
            // ToList copies the connected chat clients before any send. Only the dev account's
            // connections get the line, and none does once the sender is blocked.
            foreach (GameServer.Client c in World.ChatChannels.Keys.Intersect(GameFixture.Server.Clients()).ToList())
                if (c.Player.Account == "dev" && !c.Player.Blocked.Contains(from.user_id)) c.Send(pb.OPCODE.CHAT_S_CHANNEL_MESSAGE, msg);
        }
    }

    static void OpenChat()
    {
        // The chat button is only tapped once the chat server is connected.
        GameFixture.RunUntil(() => Data.PlayerDataMgr.Chat.IsChatServerConnected);
        GameFixture.TapWhen("CityUI/MiniChat/ChatBtn");
        GameFixture.RunUntil(() => GameFixture.Active("TableChatGeneral(Clone)/ClickSendBtn") != null);
    }

    static void SendChat(string text)
    {
        Host.Type("ChatClickInputField", text);
        Host.Tap("ClickSendBtn");
    }

    [Fact]
    public void DailyQuestAndAchievementRewardsAreTaken()
    {
        pb.login.S_INIT_DATA dev = GameFixture.PlayerData();
        pb.common.QuestData quest;
        pb.common.AchievementData ach;
        lock (World)
        {
            // an account reset (another job) leaves the lists empty
            quest = dev.quest.FirstOrDefault(q => q.quest_id == 1);
            if (quest == null) dev.quest.Add(quest = new pb.common.QuestData { quest_id = 1, required_value = 1 });
            ach = dev.achievement.FirstOrDefault(a => a.achievement_id == 1);
            if (ach == null) dev.achievement.Add(ach = new pb.common.AchievementData { achievement_id = 1, required_value = 1 });
            quest.is_completed = false;
            quest.current_value = quest.required_value;
            ach.is_completed = false;
            ach.current_value = ach.required_value;
        }
        GameFixture.EnterCity();
        // the level achievement follows the level, here one short of its 10
        GameFixture.TapWhen("MapBtn/AnimBtn");
        GameFixture.Gm(".level 9");
        GameFixture.TapWhen("PanelMap(Clone)/CloseBtn");
        long gold = dev.gold;
        GameFixture.TapWhen("CityUI/Container/QuestBtn/MainBtn");
        GameFixture.RunUntil(() => GameFixture.Text("DailyQuestBar(Clone)/QuestNameSubmit") != null);
        Assert.Equal(DbcManager.GetGlobalText(DbcManager.GetDailyQuest(1).name_lang_id), GameFixture.Text("DailyQuestBar(Clone)/QuestNameSubmit"));
        // The description is literal English text, followed by the requirement.
        Assert.Contains("Win battles: " + quest.required_value, Host.Find("DailyQuestBar(Clone)/QuestNameSubmit").GetComponentInParent<QuestBar>().QuestDesc.text);
        GameFixture.TapWhen("DailyQuestBar(Clone)/ReceiveBtn");
        GameFixture.RunUntil(() => GameFixture.Active("PanelDailyQuestReward(Clone)") != null);
        Assert.True(quest.is_completed);
        Assert.True(dev.gold > gold);
        GameFixture.TapWhen("PanelDailyQuestReward(Clone)/OkBtn");
        // the taken quest shows as completed, with nothing left to take on this tab (no receive button, nor its label) and no rewards
        GameFixture.RunUntil(() => GameFixture.Active("PanelDailyQuestReward(Clone)") == null && GameFixture.Active("DailyQuestBar(Clone)/ReceiveBtn") == null);
        Assert.Contains(DbcManager.GetGlobalText(DbcManager.GetDailyQuest(1).name_lang_id), Texts("DailyQuestBar(Clone)/QuestNameCompleted"));
        // No "#0" label means no receive label is left anywhere on the tab.
        Assert.Null(GameFixture.Active("ReceiveBtnName#0"));
        Assert.DoesNotContain(Host.Find("DailyQuestBar(Clone)/QuestNameCompleted#0").GetComponentInParent<QuestBar>().QuestRewardBarList, r => r.gameObject.activeInHierarchy);

        GameFixture.TapWhen("TableToggleQuestAchievement(Clone)/m_UncheckBtn");
        // After achievement 1 is taken, achievement 2 (level 10) shows as in progress.
        GameFixture.RunUntil(() => GameFixture.Text("AchievementBar(Clone)/QuestNameQuesting") == DbcManager.GetGlobalText(DbcManager.GetAchievementQuest(2).name_lang_id));
        Assert.Contains("(9/10)", Host.Find("AchievementBar(Clone)/QuestNameQuesting").GetComponentInParent<QuestBar>().QuestDesc.text);
        // Level × 1,000,000 is added so that a level-up still counts as a rise after exp resets.
        // For example, level 9 with 500 exp gives 9,000,500, and level 10 with 0 exp gives
        // 10,000,000.
        long exp = dev.exp + dev.level * 1000000L, diamond = dev.diamond;
        gold = dev.gold;
        GameFixture.TapWhen("AchievementBar(Clone)/ReceiveBtn");
        GameFixture.RunUntil(() => GameFixture.Active("PanelAchievementReward(Clone)") != null);
        Assert.True(ach.is_completed);
        // Any one of the three rewards shows the achievement paid.
        Assert.True(dev.gold > gold || dev.diamond > diamond || dev.exp + dev.level * 1000000L > exp);
        GameFixture.TapWhen("PanelAchievementReward(Clone)/OkBtn");
        GameFixture.RunUntil(() => GameFixture.Active("PanelAchievementReward(Clone)") == null);
        Host.Tap("PanelQuest(Clone)/CloseBtn");
    }

    [Fact]
    public void InboxMailIsTakenAndTheDoubleExpItemUsed()
    {
        GameServer.Player p = World.Accounts["dev"];
        pb.login.S_INIT_DATA dev = p.Data;
        List<pb.mail.MailData> kept;
        pb.common.DoubleExpTime doubleExp = dev.double_exp;
        lock (World)
        {
            // The mail is kept and restored in finally, so this test's mails do not reach later
            // tests.
            kept = new List<pb.mail.MailData>(p.Mail);
            p.Mail.Clear();
            p.Mail.Add(new pb.mail.MailData { mail_id = 901, item_type = commdef.MAIL_ITEM_TYPE.MI_GOLD, item_count = 500, expire_utc = UtcNow() + 86400, desc_type = commdef.MAIL_DESC.MD_BUG_COMPENSATION });
            p.Mail.Add(new pb.mail.MailData { mail_id = 902, item_type = commdef.MAIL_ITEM_TYPE.MI_DOUBLE_EXP_HOUR, item_count = 2, expire_utc = UtcNow() + 86400, desc_type = commdef.MAIL_DESC.MD_ACTIVITY });
            // An expiry of 0 makes the city start without the double exp indicator.
            dev.double_exp = new pb.common.DoubleExpTime { expired_utc = 0 };
        }
        try
        {
            GameFixture.EnterCity();
            Assert.Null(GameFixture.Active("CityUI/Container/DoubleExp"));
            long gold = dev.gold;
            GameFixture.TapWhen("CityUI/Container/MailBtn/MainBtn");
            GameFixture.RunUntil(() => Texts("InboxMailBar(Clone)/Title").Count == 2);
            Host.Wait(0.1f);
            Assert.Equal("2", GameFixture.Text("TableToggleInboxMail(Clone)/MailCountContainer/MailCount"));
            // The gold mail shows its amount as "+500".
            Assert.Equal("+500", GameFixture.Text("InboxMailBar(Clone)/RewardCount#0"));
            Host.Tap("InboxMailBar(Clone)/ReceiveBtn#0");
            GameFixture.RunUntil(() => Texts("InboxMailBar(Clone)/Title").Count == 1);
            Assert.Equal(gold + 500, dev.gold);
            Assert.Equal("1", GameFixture.Text("TableToggleInboxMail(Clone)/MailCountContainer/MailCount"));

            // the double-exp item is used, after its confirmation: the city shows it once the inbox closes
            GameFixture.TapWhen("InboxMailBar(Clone)/UseBtn");
            GameFixture.TapWhen("PanelUseDoubleExpConfirm(Clone)/OkBtn");
            GameFixture.RunUntil(() => Data.PlayerDataMgr.User.DoubleExpExpiredUtc != 0);
            // Two hours added to an expiry of 0 put the end more than an hour ahead.
            Assert.True(dev.double_exp.expired_utc > UtcNow() + 3600);
            // A mail that has been used is removed as well.
            Assert.Empty(p.Mail);

            GameFixture.TapWhen("TableToggleInboxNotice(Clone)/m_UncheckBtn");
            GameFixture.RunUntil(() => GameFixture.Active("InboxNoticeBar(Clone)/Title") != null);
            Host.Tap("PanelInbox(Clone)/CloseBtn");
            // The indicator only shows once the inbox has closed.
            Assert.NotNull(GameFixture.Active("CityUI/Container/DoubleExp"));
        }
        finally
        {
            lock (World)
            {
                p.Mail.Clear();
                p.Mail.AddRange(kept);
                dev.double_exp = doubleExp;
            }
        }
    }

    [Fact]
    public void CardMailWithAFullBagOffersToExpandTheBag()
    {
        GameServer.Player p = World.Accounts["dev"];
        pb.login.S_INIT_DATA dev = p.Data;
        List<pb.mail.MailData> kept;
        // The real capacity is restored in finally.
        int capacity = dev.bag_capacity;
        lock (World)
        {
            kept = new List<pb.mail.MailData>(p.Mail);
            p.Mail.Clear();
            p.Mail.Add(new pb.mail.MailData { mail_id = 903, item_type = commdef.MAIL_ITEM_TYPE.MI_RAINBOW2_CARD, item_count = 1, expire_utc = UtcNow() + 86400, desc_type = commdef.MAIL_DESC.MD_ACTIVITY });
            // A capacity equal to the card count makes the bag full.
            dev.bag_capacity = dev.card_in_bag.Count;
        }
        try
        {
            GameFixture.EnterCity();
            GameFixture.TapWhen("CityUI/Container/MailBtn/MainBtn");
            GameFixture.TapWhen("InboxMailBar(Clone)/ReceiveBtn");
            // Either panel answers a full bag; both are accepted.
            GameFixture.RunUntil(() => GameFixture.Active("PanelBagFullExpand(Clone)") != null || GameFixture.Active("PanelAlert(Clone)") != null);
            // The card mail stays because nothing could be received.
            Assert.Single(p.Mail);
            Assert.Equal(dev.bag_capacity, dev.card_in_bag.Count);
        }
        finally
        {
            lock (World)
            {
                p.Mail.Clear();
                p.Mail.AddRange(kept);
                dev.bag_capacity = capacity;
            }
        }
        // the next EnterCity leaves the city and its panels
    }

    [Fact]
    public void ChatChannelsGuildChatAndGmLines()
    {
        // The GM flag is set before entering the city, so the login carries it.
        lock (World) GameFixture.PlayerData().is_gm = true;
        GameFixture.EnterCity();
        OpenChat();
        GameFixture.RunUntil(() => GameFixture.Text("ChannelClickSetBtnName") == string.Format(DbcManager.GetUIText(garravex.UIText.btn_chat_channel), 1));

        // A ticks suffix keeps this line apart from earlier runs' lines in the channel.
        string line = "hello " + DateTime.UtcNow.Ticks % 100000;
        SendChat(line);
        GameFixture.RunUntil(() => Texts("CellTextGeneral/Content").Contains(line));
        Assert.Contains("[" + GameFixture.PlayerData().name + "]", Texts("CellTextGeneral/UserName"));

        // too soon after the last line: the client warns and sends nothing
        SendChat("again");
        GameFixture.RunUntil(() => GameFixture.Text("PanelAlert(Clone)/Content") == DbcManager.GetUIText(garravex.UIText.alert_chat_too_often));
        GameFixture.TapWhen("PanelAlert(Clone)/OkBtn");
        // More than a second of real time passes before "again" is checked, and it clears the send
        // interval for the next line.
        Pause(1.1);
        Assert.DoesNotContain("again", Texts("CellTextGeneral/Content"));

        // channel 1000 is out of range and ignored; channel 7 is joined
        Host.Type("ChannelClickInputField", "1000");
        Host.Tap("ChannelClickSetBtn");
        Host.Type("ChannelClickInputField", "7");
        Host.Tap("ChannelClickSetBtn");
        GameFixture.RunUntil(() => GameFixture.Text("ChannelClickSetBtnName") == string.Format(DbcManager.GetUIText(garravex.UIText.btn_chat_channel), 7));
        // The server itself holds the dev account in channel 7.
        Assert.Contains(World.ChatChannels, x => x.Key.Player.Account == "dev" && x.Value == 7);

        // a GM command typed in the chat comes back as a GM line
        Pause(1.1);
        // Setting gold to its current value leaves the balance unchanged.
        SendChat(".gold " + GameFixture.PlayerData().gold);
        GameFixture.RunUntil(() => Texts("CellGM/Content").Any(t => t != null && t.Contains(".gold")));

        // the guild channel (the dev account's guild, unless a guild job left it)
        if (GameFixture.PlayerData().guild_info == null || GameFixture.PlayerData().guild_info.guild_id == 0) return;
        GameFixture.TapWhen("TableToggle(Clone)/m_UncheckBtn#0");
        GameFixture.RunUntil(() => GameFixture.Active("TableChatGuild(Clone)/ClickSendBtn") != null);
        Pause(1.1);
        string guildLine = "guild " + DateTime.UtcNow.Ticks % 100000;
        Host.Type("TableChatGuild(Clone)/ChatClickInputField", guildLine);
        Host.Tap("TableChatGuild(Clone)/ClickSendBtn");
        // The line may show through either the table's content or a guild cell.
        GameFixture.RunUntil(() => Texts("TableChatGuild(Clone)/Content").Contains(guildLine) || Texts("CellTextGuild/Content").Contains(guildLine));
        Assert.Contains(guildLine, World.GuildChat[GameFixture.PlayerData().guild_info.guild_id].Select(m => m.content));
        Host.Tap("PanelChat(Clone)/CloseBtn");
    }

    [Fact]
    public void SystemLinesShowAsTheirCells()
    {
        pb.login.S_INIT_DATA rival = GameFixture.PlayerData("rival");
        GameFixture.EnterCity();
        OpenChat();
        // The rival's first card stands in as the summoned card.
        int card = rival.card_in_bag[0].template_id;
        Say("rival", "", pb.chat.MESSAGE_TYPE.SUMMON_BORN_STAR_5, card);
        Say("rival", "", pb.chat.MESSAGE_TYPE.TOWER_100_NORMAL);
        GameFixture.RunUntil(() => GameFixture.Text("CellCardSummon/PlayerName") != null && GameFixture.Text("CellTower100Clear/PlayerName") != null);
        Assert.Contains(rival.name, GameFixture.Text("CellCardSummon/PlayerName"));
        Assert.Contains(rival.name, GameFixture.Text("CellTower100Clear/PlayerName"));
        // the summoned card's detail
        GameFixture.TapWhen("CellCardSummon/CardBtn");
        GameFixture.RunUntil(() => GameFixture.Active("PanelBaseCardDetail(Clone)") != null);
        GameFixture.TapWhen("PanelBaseCardDetail(Clone)/CloseBtn");
        GameFixture.RunUntil(() => GameFixture.Active("PanelBaseCardDetail(Clone)") == null);
        Host.Tap("PanelChat(Clone)/CloseBtn");
    }

    [Fact]
    public void PlayerCardFromTheChatShowsTheirDetailAndBlocksThem()
    {
        pb.login.S_INIT_DATA rival = GameFixture.PlayerData("rival");
        GameServer.Player dev = World.Accounts["dev"];
        // Unblocking first stops a block left by an earlier run from hiding the line.
        lock (World) dev.Blocked.Remove(rival.user_id);
        GameFixture.EnterCity();
        OpenChat();
        Say("rival", "rival says hi");
        GameFixture.RunUntil(() => Texts("CellTextGeneral/Content").Contains("rival says hi"));
        Host.Wait(0.1f);
        // The rival's line's row gives the index of the name button that has to be tapped.
        int i = Texts("CellTextGeneral/UserName").IndexOf("[" + rival.name + "]");
        Host.Tap("CellTextGeneral/UserNameBtn#" + i);
        // The filter panel shows "name Lv.level".
        GameFixture.RunUntil(() => GameFixture.Text("PanelFilterSpeak(Clone)/PlayerName") == rival.name + " Lv." + rival.level);

        // the player's detail: their cards
        GameFixture.TapWhen("PanelFilterSpeak(Clone)/PlayerDetailBtn");
        GameFixture.RunUntil(() => GameFixture.Active("PanelPlayerDetail(Clone)") != null);
        List<string> names = rival.card_in_bag.Select(c => DbcManager.GetGlobalText(DbcManager.GetCard(c.template_id).name_lang_id)).ToList();
        GameFixture.RunUntil(() => names.Contains(GameFixture.Text("PanelPlayerDetail(Clone)/CardName")));
        Assert.NotEmpty(Texts("PlayerCardBagSlot(Clone)/SlotToggle/m_UncheckBtn/m_UncheckBtnName"));
        GameFixture.TapWhen("PanelPlayerDetail(Clone)/CloseBtn");
        GameFixture.RunUntil(() => GameFixture.Active("PanelPlayerDetail(Clone)") == null);

        // blocking: the server stops relaying their lines
        Host.Tap("PanelFilterSpeak(Clone)/FilterSpeakBtn");
        GameFixture.TapWhen("PanelFilterSpeakConfirm(Clone)/OkBtn");
        // Blocking is stored on the server, and Say checks it there.
        GameFixture.RunUntil(() => dev.Blocked.Contains(rival.user_id));
        Say("rival", "rival again");
        // The line's absence is only checked after half a second of real time.
        Pause(0.5);
        Assert.DoesNotContain("rival again", Texts("CellTextGeneral/Content"));
        lock (World) dev.Blocked.Remove(rival.user_id);
    }

    [Fact]
    public void ActivitiesPanelListsTheOpenActivitiesAndSetsTheirFreeMarks()
    {
        List<pb.activity.GameActivityInfo> added = new List<pb.activity.GameActivityInfo>();
        // Activities 5 to 9 opened a minute ago and end in a day, so all are open at login.
        foreach (var a in new[] { (5, commdef.GAME_ACTIVITY_TYPE.GAT_RUNE_REMOVE_FREE), (6, commdef.GAME_ACTIVITY_TYPE.GAT_TOWER_FREE),
            (7, commdef.GAME_ACTIVITY_TYPE.GAT_DUNGEON_FREE), (8, commdef.GAME_ACTIVITY_TYPE.GAT_ONLINE_PRESENT_ENERGY), (9, commdef.GAME_ACTIVITY_TYPE.GAT_5_STAR_REVIEW) })
            added.Add(new pb.activity.GameActivityInfo { id = a.Item1, open_utc = UtcNow() - 60, activity_info = new pb.activity.SubActivityInfo { type = a.Item2, expire_utc = UtcNow() + 86400 } });
        lock (World) World.GameActivities.AddRange(added);
        try
        {
            GameFixture.EnterCity();
            // The client sets its free marks at login from the open activities.
            Assert.True(Data.PlayerDataMgr.User.FreeMark.IsTowerFree);
            Assert.True(Data.PlayerDataMgr.User.FreeMark.IsDungeonFree);
            Assert.True(Data.PlayerDataMgr.User.FreeMark.IsRuneRemoveFree);
            GameFixture.TapWhen("CityUI/Container/ActivityBtn/MainBtn");
            // each tab's name shows on its checked or its unchecked button
            string tab = "PanelGameActivity(Clone)/m_TableToggleParent/TableToggle(Clone)/";
            Func<List<string>> names = () => Texts(tab + "m_CheckBtn/m_CheckBtnName").Concat(Texts(tab + "m_UncheckBtn/m_UncheckBtnName")).ToList();
            // There is one tab per activity in the world, including ones the world already had.
            GameFixture.RunUntil(() => names().Count == World.GameActivities.Count);
            List<string> tabs = names();
            Assert.Contains(TabName(garravex.PanelTableId.activity_panel_table_tower_free), tabs);
            Assert.Contains(TabName(garravex.PanelTableId.activity_panel_table_double_exp_gold), tabs);
            Host.Tap("PanelGameActivity(Clone)/CloseBtn");
        }
        finally
        {
            // Only the activities this test added are removed, matched by reference.
            lock (World) World.GameActivities.RemoveAll(added.Contains);
        }
    }

    [Fact]
    public void CollectionAlbumAndEssencesShowThePlayersCounts()
    {
        GameFixture.EnterCity();
        pb.login.S_INIT_DATA dev = GameFixture.PlayerData();
        GameFixture.TapWhen("CityUI/Container/CollectionBtn/MainBtn");
        GameFixture.RunUntil(() => !string.IsNullOrEmpty(GameFixture.Text("PanelCollectionTile(Clone)/CollectionCount")));
        // The count shown is the number of collected cards.
        Assert.Equal(dev.card_collected.Count.ToString(), GameFixture.Text("PanelCollectionTile(Clone)/CollectionCount"));
        // the first school's album: a collected card opens its page
        GameFixture.TapWhen("CollectionSlot(Clone)/SlotBtn#0");
        GameFixture.RunUntil(() => GameFixture.Active("PanelCollectionPage(Clone)") != null);
        GameFixture.TapWhen("PanelCollectionPage(Clone)/OkBtn");
        GameFixture.RunUntil(() => GameFixture.Active("PanelCollectionPage(Clone)") == null);
        GameFixture.TapWhen("PanelCollectionTile(Clone)/CloseBtn");
        GameFixture.RunUntil(() => GameFixture.Active("PanelCollectionTile(Clone)") == null);

        GameFixture.TapWhen("CityUI/Container/EssenceBtn/MainBtn");
        // There are six essence bars, one per essence type.
        GameFixture.RunUntil(() => Texts("EssenceBar(Clone)/EssenceTypeName").Count == 6);
        GameFixture.TapWhen("PanelEssence(Clone)/CloseBtn");
    }

    [Fact]
    public void NewbieGuideLeadsANewPlayerToTheQuestButtonThenIntoTheNewbieBattle()
    {
        // A ticks suffix makes a new account on every run, so the guide starts from its first
        // group.
        string account = "guide" + DateTime.UtcNow.Ticks;
        SceneLoader.Load(SceneType.title);
        // Login is only tried once the button has its label and no alert covers it.
        GameFixture.RunUntil(() => !string.IsNullOrEmpty(GameFixture.Text("LoginBtnName")) && GameFixture.Active("PanelAlert(Clone)") == null);
        Host.Type("AccountInput", account);
        Host.Type("PasswordInput", account);
        Host.Tap("LoginBtn");
        GameFixture.TapWhen("TouchToStartBtn");
        GameFixture.RunUntil(() => GameFixture.Active("NicknameInput") != null);
        Host.Type("NicknameInput", "G" + DateTime.UtcNow.Ticks % 100000);
        Host.Tap("NicknameBtn");
        // the first day's sign-in shows beside the guide
        GameFixture.TapWhen("PanelSignIn(Clone)/CloseBtn");

        // the group's first step: the guide's dialog over a mask
        GameFixture.RunUntil(() => GameFixture.Active("PanelNpcDialog(Clone)") != null);
        Assert.NotNull(GameFixture.Active("NewbieGuider(Clone)/Mask"));
        GameFixture.RunUntil(() => !string.IsNullOrEmpty(GameFixture.Text("PanelNpcDialog(Clone)/Content")));
        string first = GameFixture.Text("PanelNpcDialog(Clone)/Content");
        Host.Tap("PanelNpcDialog(Clone)/NextBtn");
        Assert.NotEqual(first, GameFixture.Text("PanelNpcDialog(Clone)/Content"));
        Host.Tap("PanelNpcDialog(Clone)/NextBtn");
        GameFixture.RunUntil(() => GameFixture.Active("PanelNpcDialog(Clone)") == null);
        pb.login.S_INIT_DATA data = GameFixture.PlayerData(account);
        // Closing the dialog moves the server's progress to step 2.
        GameFixture.RunUntil(() => data.newbie_progress == 2);

        // the pointer sits on the quest button; another button does not complete the step
        GameFixture.RunUntil(() => GameFixture.Active("CityUI/Container/QuestBtn/NewbieGuideArrow(Clone)") != null);
        Host.Tap("CityUI/Container/CardBtn/MainBtn");
        GameFixture.TapWhen("PanelCard(Clone)/CloseBtn");
        GameFixture.RunUntil(() => GameFixture.Active("PanelCard(Clone)") == null);
        // Tapping any button other than the pointed-at one leaves the step unchanged.
        Assert.Equal(2, data.newbie_progress);
        Assert.NotNull(GameFixture.Active("CityUI/Container/QuestBtn/NewbieGuideArrow(Clone)"));

        Host.Tap("CityUI/Container/QuestBtn/MainBtn");
        GameFixture.RunUntil(() => GameFixture.Active("PanelQuest(Clone)") != null && data.newbie_progress == 3);
        // the last step done, the group is over: the table's next group follows, on the server and in the guide
        GameFixture.TapWhen("PanelQuest(Clone)/CloseBtn");
        // The server and the client's guide have to agree on group 2, with progress back at 1.
        GameFixture.RunUntil(() => data.newbie_group_id == 2 && Data.PlayerDataMgr.User.Newbie.NewbieGroupId == 2);
        Assert.Null(GameFixture.Active("CityUI/Container/QuestBtn/NewbieGuideArrow(Clone)"));
        Assert.Equal(1, data.newbie_progress);
        Assert.Null(GameFixture.Active("NewbieGuider(Clone)/Mask"));

        // logged in again at this step, which has no indicator: no mask over the city either
        GameFixture.EnterCity(account, account);
        GameFixture.RunUntil(() => GameFixture.Active("NewbieGuider(Clone)") != null);
        Assert.Null(GameFixture.Active("NewbieGuider(Clone)/Mask"));

        // group 2 waits for the battle scene at its first step: the new player's first chapter battle is the newbie battle
        GamePrefs.GetChapterFormation()?.Clear();
        GameFixture.TapWhen("MapBtn/AnimBtn");
        GameFixture.TapWhen("ChapterChecks0/m_CheckBtn");
        GameFixture.TapWhen("ChapterBattleBar(Clone)/BattleBtn#0");
        GameFixture.RunUntil(() => GameFixture.Active("PanelFormationChapter(Clone)/BattleBtn") != null);
        Pause(0.2);
        Host.Tap("FormationWaitCardSlot(Clone)/SlotToggle/m_UncheckBtn#0");
        Host.Tap("PanelFormationChapter(Clone)/BattleBtn");
        // the dragger is off from the battle's first step until the player's turn waits
        GameFixture.RunUntil(() => GameFixture.Active("BattleUI/Container/GemDragger") != null && !GameFixture.Active("BattleUI/Container/GemDragger").GetComponent<GemDragger>().enabled);
        GameFixture.RunUntil(() => GameFixture.Active("BattleUI/Container/GemDragger").GetComponent<GemDragger>().enabled);
        Assert.True(Data.BattleDataMgr.Data.IsNewbieBattle);
        // Auto battle stays locked during the newbie battle.
        Assert.True(Host.Find("BattleUI").GetComponent<BattleUI>().AutoToggle.isLocked);

        // giving the newbie battle up is refused with the alert
        Pause(0.2);
        Host.Tap("BattleUI/Container/SettingBtnLayout/SettingBtn");
        GameFixture.TapWhen("PanelBattlePause(Clone)/GiveUpBtn");
        string refused = DbcManager.GetUIText(garravex.UIText.alert_cannot_give_up_newbie_battle);
        GameFixture.RunUntil(() => GameFixture.Text("PanelAlert(Clone)/Content") == refused);
        Host.Tap("PanelAlert(Clone)/OkBtn");
        // The give-up panel never opens.
        Assert.Null(GameFixture.Active("PanelBattleGiveUp(Clone)"));
    }

    [Fact]
    public void AFiveStarSummonShowsItsSystemLineInTheChatAndCountsForItsQuest()
    {
        // Quest 2's count is read before the summon, to compare afterwards.
        int summoned = GameFixture.PlayerData().quest.Find(q => q.quest_id == 2).current_value;
        lock (World)
        {
            pb.login.S_INIT_DATA dev = GameFixture.PlayerData();
            // no other scrolls: the exclusive ones show at the top of the summon list
            foreach (pb.common.ScrollInfo other in dev.scroll) other.number = 0;
            pb.common.ScrollInfo scroll = dev.scroll.Find(s => s.type == commdef.SCROLL_TYPE.SCROLL_STONE_LEGEND);
            if (scroll == null) dev.scroll.Add(scroll = new pb.common.ScrollInfo { type = commdef.SCROLL_TYPE.SCROLL_STONE_LEGEND });
            scroll.number = 1;
        }
        GameFixture.EnterCity();
        GameFixture.RunUntil(() => Data.PlayerDataMgr.Chat.IsChatServerConnected);
        // the exclusive legend scroll summons a card born 5 stars
        GameFixture.TapWhen("SummonBtn/MainBtn");
        GameFixture.RunUntil(() => GameFixture.Active("SummonBar(Clone)#1") != null);
        // Up to 30 bars are scanned for the one holding the legend scroll.
        Func<GameObject> legend = () => Enumerable.Range(0, 30).Select(i => GameFixture.Active("SummonBar(Clone)#" + i))
            .FirstOrDefault(b => b != null && b.GetComponent<SummonBar>().ScrollType == commdef.SCROLL_TYPE.SCROLL_STONE_LEGEND);
        GameFixture.RunUntil(() => legend() != null);
        GameObject bar = legend();
        Host.Tap(bar.transform.Find("BarToggle/m_UncheckBtn").gameObject);
        GameFixture.TapWhen("PanelSummon(Clone)/SummonBtn");
        Host.Tap("PanelSummon(Clone)/SkipBtn");
        // The summon gets a 40 second limit, even with its animation skipped.
        GameFixture.RunUntil(() => GameFixture.Active("PanelSummonResult(Clone)") != null, 40f);
        GameFixture.TapWhen("PanelSummonResult(Clone)/OkBtn");
        GameFixture.RunUntil(() => GameFixture.Active("PanelSummonResult(Clone)") == null);
        Host.Tap("PanelSummon(Clone)/CloseBtn");
        GameFixture.RunUntil(() => GameFixture.Active("PanelSummon(Clone)") == null);

        OpenChat();
        GameFixture.RunUntil(() => GameFixture.Text("CellCardSummon/PlayerName") != null);
        Assert.Contains(GameFixture.PlayerData().name, GameFixture.Text("CellCardSummon/PlayerName"));
        Host.Tap("PanelChat(Clone)/CloseBtn");

        // the summon counts for the daily quest that asks for one, whose end is days away
        pb.common.QuestData quest = GameFixture.PlayerData().quest.Find(q => q.quest_id == 2);
        Assert.Equal(summoned + 1, quest.current_value);
        GameFixture.TapWhen("CityUI/Container/QuestBtn/MainBtn");
        string name = DbcManager.GetGlobalText(DbcManager.GetDailyQuest(2).name_lang_id);
        Func<DailyQuestBar> questBar = () => Enumerable.Range(0, 10).Select(i => GameFixture.Active("DailyQuestBar(Clone)#" + i)).Where(b => b != null)
            .Select(b => b.GetComponent<DailyQuestBar>()).FirstOrDefault(b => b.QuestNameQuesting.gameObject.activeSelf && b.QuestNameQuesting.text == name);
        GameFixture.RunUntil(() => questBar() != null);
        Assert.Contains("(" + quest.current_value + "/" + quest.required_value + ")", questBar().QuestDesc.text);
        // The days left are counted in whole days, e.g. 200000 s / 86400 gives 2.
        Assert.Equal(string.Format(GameFixture.Ui(garravex.UIText.time_some_day_remaining), (quest.expired_utc - UtcNow()) / 86400), questBar().ExpiredTime.text);
        Host.Tap("PanelQuest(Clone)/CloseBtn");
    }
}
