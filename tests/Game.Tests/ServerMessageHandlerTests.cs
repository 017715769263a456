/*
 * Checks that server messages, sent over a real loopback TCP connection, end up in the game's
 * static data stores. Each test instance opens a listener on a port the OS picks and connects the
 * Common session to it. It then writes frames built by SessionFramingTests.Frame from the accepted
 * server-side client and pumps ThreadEvent and Session until a temporary ProtocolEvent listener
 * sees the message. Finally it asserts on Data.PlayerDataMgr or Data.BattleDataMgr. Those stores
 * are static and shared across tests, and xUnit does not run tests in one collection in parallel,
 * so most tests begin by sending S_INIT_DATA to set the user to a known state.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

// Server pushes reach the data the panels read the way the game joins them: the start (GameFixture) has registered
// the handlers, a loopback server writes frames into the Common socket, Session.Update() dispatches.
[Collection("session")]
public class ServerMessageHandlerTests : IDisposable
{
    /// <summary>
    /// Listener that stands in for the game server, bound to loopback only.
    /// </summary>
    TcpListener mListener;
    /// <summary>
    /// Server end of the accepted connection; writing to its stream is how each test pushes a
    /// message to the session.
    /// </summary>
    TcpClient mServer;

    public ServerMessageHandlerTests()
    {
        // Port 0 makes the OS pick a free port, which is read back from LocalEndpoint when
        // connecting.
        mListener = new TcpListener(IPAddress.Loopback, 0);
        mListener.Start();
        // Stays null until the connect callback runs; Pump below waits for it to be set.
        AsyncSocket.ConnectResult? result = null;
        Session.Connect(SessionType.Common, "127.0.0.1", ((IPEndPoint)mListener.LocalEndpoint).Port, 3000, r => result = r);
        // Must come after Connect: AcceptTcpClient blocks until the session's connection reaches
        // the listener.
        mServer = mListener.AcceptTcpClient();
        Pump(() => result != null);
        // A failed connect throws here in the constructor, so every test in the class fails before
        // it sends anything.
        Assert.Equal(AsyncSocket.ConnectResult.Success, result);
    }

    /// <summary>
    /// Runs after each test, so every test gets its own connection; the session is closed before
    /// the server end and the listener.
    /// </summary>
    public void Dispose()
    {
        Session.Close(SessionType.Common);
        mServer.Close();
        mListener.Stop();
    }

    /// <summary>
    /// The header layout is whatever SessionFramingTests.Frame writes; the frame goes out in one
    /// Write on the server stream.
    /// </summary>
    void Send(pb.OPCODE opcode, object msg)
    {
        byte[] frame = SessionFramingTests.Frame(opcode, msg);
        mServer.GetStream().Write(frame, 0, frame.Length);
    }

    /// <summary>
    /// Polls for up to 500 rounds with a 10 ms sleep between them, about 5 seconds, and then
    /// asserts done, so a message that never arrives fails the test instead of hanging it.
    /// </summary>
    static void Pump(Func<bool> done)
    {
        for (int i = 0; i < 500 && !done(); i++)
        {
            ThreadEvent.DispatchAll();
            Session.Update();
            if (!done()) Thread.Sleep(10);
        }
        Assert.True(done());
    }

    // Sends one message and waits until its handler has dispatched it to ProtocolEvent, as the panels listen.
    void SendAndWait<T>(pb.OPCODE opcode, T msg)
    {
        // The listener is registered before Send, so a message that is dispatched quickly cannot
        // be missed.
        bool seen = false;
        Callback<T> listener = m => seen = true;
        ProtocolEvent.GetRegister().Register<T>((int)opcode, listener);
        try
        {
            Send(opcode, msg);
            Pump(() => seen);
        }
        finally
        {
            // Unregistering in finally also covers a Pump timeout, which throws, so listeners do
            // not pile up across tests.
            ProtocolEvent.GetRegister().Unregister<T>((int)opcode, listener);
        }
    }

    /// <summary>
    /// Star is fixed at 3; only id, template and level vary between the cards the tests build.
    /// </summary>
    static pb.common.Card Card(int id, int templateId, int level)
    {
        return new pb.common.Card { id = id, template_id = templateId, star = 3, level = level };
    }

    // The city shows the name, level, gold and diamond, and the bag lists the cards, from S_INIT_DATA.
    [Fact]
    public void InitDataFillsWhatTheCityShows()
    {
        var msg = new pb.login.S_INIT_DATA { user_id = 7001, name = "Ayla", level = 12, gold = 34567, diamond = 89, utc = 1700000000 };
        msg.card_in_bag.Add(Card(501, 10101, 5));
        SendAndWait(pb.OPCODE.LOGIN_S_INIT_DATA, msg);

        var user = Data.PlayerDataMgr.User;
        Assert.Equal(7001, user.Id);
        Assert.Equal("Ayla", user.Name);
        Assert.Equal(12, user.BaseAttr.Level);
        Assert.Equal(34567, user.BaseAttr.Gold);
        Assert.Equal(89, user.BaseAttr.Diamond);
        Assert.Equal(1700000000, Data.PlayerDataMgr.ServerUtc);
        // Single shows that S_INIT_DATA leaves the bag holding only the cards it carries, whatever
        // earlier tests put there.
        Assert.Single(user.CardId2BagCardInfo);
        Assert.Equal(10101, user.CardId2BagCardInfo[501].TemplateId);
        Assert.Equal(5, user.CardId2BagCardInfo[501].Level);
    }

    // CARD_S_UPDATE replaces the card's bag entry; CARD_S_DEL removes it.
    [Fact]
    public void CardUpdateReplacesAndCardDelRemovesTheBagEntry()
    {
        var init = new pb.login.S_INIT_DATA { user_id = 1, name = "n", level = 1 };
        init.card_in_bag.Add(Card(501, 10101, 5));
        init.card_in_bag.Add(Card(502, 10102, 1));
        SendAndWait(pb.OPCODE.LOGIN_S_INIT_DATA, init);

        // Card 501 goes from level 5 to 6; the count stays 2, so the entry is replaced rather than
        // added, and 502 is untouched.
        var update = new pb.card.S_UPDATE();
        update.card.Add(Card(501, 10101, 6));
        SendAndWait(pb.OPCODE.CARD_S_UPDATE, update);
        // The dictionary is captured once, so the later ContainsKey checks pass only if CARD_S_DEL
        // removes from this same object rather than swapping in a new one.
        var bag = Data.PlayerDataMgr.User.CardId2BagCardInfo;
        Assert.Equal(2, bag.Count);
        Assert.Equal(6, bag[501].Level);

        var del = new pb.card.S_DEL();
        del.card_id.Add(502);
        SendAndWait(pb.OPCODE.CARD_S_DEL, del);
        Assert.False(bag.ContainsKey(502));
        Assert.True(bag.ContainsKey(501));
    }

    // BATTLE_S_BATTLE_START becomes the battle's type, id, layouts and the stage unit lists; the own card's
    // unit takes its template/level from the bag.
    [Fact]
    public void BattleStartBuildsTheStageUnitsTheBattleReads()
    {
        // Inline tables: battle_type PVE_CHAPTER supplies the ally formation NORMAL_4, and
        // chapter_battle 1003 supplies the enemy formation; the formation asserts below read these
        // back.
        DbcManager.LoadIndividualFromJson("Dbc", "battle_type", "{\"PVE_CHAPTER\":{\"ally_formation_type\":\"NORMAL_4\",\"battle_card_max\":4}}");
        DbcManager.LoadIndividualFromJson("Dbc", "chapter_battle", "{\"1003\":{\"monster_formation_type\":\"NORMAL_3_CENTER_ALIGNMENT\",\"monster_pack_id\":1}}");
        var init = new pb.login.S_INIT_DATA { user_id = 1, name = "n", level = 1 };
        init.card_in_bag.Add(Card(501, 10101, 5));
        SendAndWait(pb.OPCODE.LOGIN_S_INIT_DATA, init);
        // the title's asset load fills the battle music map before any battle; none is needed here
        Data.PlayerDataMgr.Config.BattleType2Bgm = new System.Collections.Generic.Dictionary<commdef.BATTLE_TYPE, BackgroundMusic>();
        // Reset to nil, so the loading assertion at the end shows that S_BATTLE_START changed it.
        SceneLoader.LoadedScene = SceneType.nil;

        var msg = new pb.battle.S_BATTLE_START { battle_type = commdef.BATTLE_TYPE.PVE_CHAPTER, battle_id = 1003 };
        var stage1 = new pb.battle.StageUnits();
        // The ally carries card_id 501 but no template_id or level; the test expects 10101 and 5
        // from the bag entry sent above, while hp and max_hp come from the message.
        stage1.unit.Add(new pb.battle.Unit { unit_id = 1, is_ally = true, position_number = 2, card_id = 501, hp = 900, max_hp = 1000 });
        // Enemy units carry template_id and level directly, since they have no bag card.
        stage1.unit.Add(new pb.battle.Unit { unit_id = 2, is_ally = false, position_number = 1, template_id = 20001, level = 3, hp = 500, max_hp = 500 });
        var stage2 = new pb.battle.StageUnits();
        stage2.unit.Add(new pb.battle.Unit { unit_id = 3, is_ally = false, position_number = 1, template_id = 20002, level = 4, hp = 700, max_hp = 700 });
        msg.stage_unit.Add(stage1);
        msg.stage_unit.Add(stage2);
        SendAndWait(pb.OPCODE.BATTLE_S_BATTLE_START, msg);

        var battle = Data.BattleDataMgr;
        Assert.Equal(commdef.BATTLE_TYPE.PVE_CHAPTER, battle.Data.BattleType);
        Assert.Equal(1003, battle.Data.BattleId);
        Assert.Equal(commdef.FORMATION_TYPE.NORMAL_4, battle.AllyFormationType);
        Assert.Equal(commdef.FORMATION_TYPE.NORMAL_3_CENTER_ALIGNMENT, battle.EnemyFormationType);
        // Two StageUnits give two lists, indexed as [stage][unit] in the order they were sent.
        Assert.Equal(2, battle.Data.StageUnitDataList.Count);
        UnitData ally = battle.Data.StageUnitDataList[0][0];
        Assert.True(ally.IsAlly);
        Assert.Equal(2, ally.PositionNumber);
        Assert.Equal(10101, ally.TemplateId);
        Assert.Equal(5, ally.Level);
        Assert.Equal(900, ally.Hp);
        Assert.Equal(1000, ally.MaxHp);
        Assert.Equal(20001, battle.Data.StageUnitDataList[0][1].TemplateId);
        Assert.Equal(3, battle.Data.StageUnitDataList[0][1].Level);
        Assert.Equal(20002, battle.Data.StageUnitDataList[1][0].TemplateId);
        // then the battle scene is loaded, through the loading scene
        Assert.Equal(SceneType.loading, SceneLoader.LoadedScene);
        Assert.Equal(SceneType.battle, SceneLoader.AsyncLoadScene);
    }

    // BATTLE_S_BATTLE_END fills the settlement the battle-end panels read.
    [Fact]
    public void BattleEndFillsTheSettlement()
    {
        // A fresh BattleDataManager, so no settlement from an earlier test can satisfy the
        // asserts; no S_INIT_DATA is sent because only battle data is read.
        Data.BattleDataMgr = new BattleDataManager();
        var msg = new pb.battle.S_BATTLE_END { result = commdef.BATTLE_RESULT.BR_WIN, loot_gold = 1200, loot_card_exp = 340, loot_diamond = 5 };
        SendAndWait(pb.OPCODE.BATTLE_S_BATTLE_END, msg);

        BattleSettlement settlement = Data.BattleDataMgr.Settlement;
        Assert.Equal(commdef.BATTLE_RESULT.BR_WIN, settlement.Result);
        Assert.Equal(1200, settlement.LootGold);
        // The message field loot_card_exp is stored as LootExp.
        Assert.Equal(340, settlement.LootExp);
        Assert.Equal(5, settlement.LootDiamond);
    }

    // Entering a guild fills the guild and its members; leaving clears them (Id 0 = no guild).
    [Fact]
    public void EnterAndLeaveGuildChangeWhatTheGuildPanelReads()
    {
        // User 7001 is also one of the members sent below.
        SendAndWait(pb.OPCODE.LOGIN_S_INIT_DATA, new pb.login.S_INIT_DATA { user_id = 7001, name = "Ayla", level = 12 });

        var enter = new pb.guild.S_ENTER_GUILD { guild_info = new pb.common.GuildInfo { guild_id = 42, guild_name = "Owls", guild_level = commdef.GUILD_LEVEL.GL_COPPER, guild_notice = "hi" } };
        enter.guild_member.Add(new pb.common.GuildMemberInfo { user_id = 7001, user_name = "Ayla", user_level = 12 });
        enter.guild_member.Add(new pb.common.GuildMemberInfo { user_id = 7002, user_name = "Bo", user_level = 9 });
        SendAndWait(pb.OPCODE.GUILD_S_ENTER_GUILD, enter);

        var guild = Data.PlayerDataMgr.User.GuildInfo;
        Assert.Equal(42, guild.Id);
        Assert.Equal("Owls", guild.Name);
        Assert.Equal(commdef.GUILD_LEVEL.GL_COPPER, guild.Level);
        Assert.Equal("hi", guild.Notice);
        Assert.Equal(2, guild.UserId2MemberInfo.Count);
        Assert.Equal("Bo", guild.UserId2MemberInfo[7002].Name);
        // Member level comes from user_level in the message.
        Assert.Equal(12, guild.UserId2MemberInfo[7001].Level);

        // The leave message carries no fields; its arrival alone clears the guild.
        SendAndWait(pb.OPCODE.GUILD_S_LEAVE_GUILD, new pb.guild.S_LEAVE_GUILD());
        Assert.Equal(0, Data.PlayerDataMgr.User.GuildInfo.Id);
        Assert.Empty(Data.PlayerDataMgr.User.GuildInfo.UserId2MemberInfo);
    }

    // A magic shop update replaces the bought slot and leaves the others.
    [Fact]
    public void MagicShopUpdateReplacesItsSlot()
    {
        SendAndWait(pb.OPCODE.LOGIN_S_INIT_DATA, new pb.login.S_INIT_DATA { user_id = 1, name = "n", level = 1 });
        var list = new pb.shop.S_LIST_MAGIC_SHOP { refresh_utc = 1 };
        list.slot_info.Add(new pb.shop.MagicShopSlot { slot = 1, state = commdef.MAGIC_SHOP_STATE.BUYABLE, goods = new pb.shop.MagicShopItem { type = commdef.MAGIC_SHOP_GOODS.MSG_CARD, price = 100, card_template_id = 10101 } });
        list.slot_info.Add(new pb.shop.MagicShopSlot { slot = 2, state = commdef.MAGIC_SHOP_STATE.BUYABLE, goods = new pb.shop.MagicShopItem { type = commdef.MAGIC_SHOP_GOODS.MSG_CARD, price = 200, card_template_id = 10102 } });
        SendAndWait(pb.OPCODE.SHOP_S_LIST_MAGIC_SHOP, list);

        var update = new pb.shop.S_MAGIC_SHOP_UPDATE();
        // The update names only slot 1, now SOLD_OUT.
        update.slot_info.Add(new pb.shop.MagicShopSlot { slot = 1, state = commdef.MAGIC_SHOP_STATE.SOLD_OUT, goods = new pb.shop.MagicShopItem { type = commdef.MAGIC_SHOP_GOODS.MSG_CARD, price = 100, card_template_id = 10101 } });
        SendAndWait(pb.OPCODE.SHOP_S_MAGIC_SHOP_UPDATE, update);

        var cells = Data.PlayerDataMgr.User.MagicShopInfo.SlotId2ShopCellInfo;
        // Slot 2, absent from the update, still holds BUYABLE and template 10102, so the update
        // merges by slot number instead of replacing the whole list.
        Assert.Equal(2, cells.Count);
        Assert.Equal(commdef.MAGIC_SHOP_STATE.SOLD_OUT, cells[1].State);
        Assert.Equal(commdef.MAGIC_SHOP_STATE.BUYABLE, cells[2].State);
        Assert.Equal(10102, cells[2].Goods.CardTemplateId);
    }
}
