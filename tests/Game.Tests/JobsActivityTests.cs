using UnityEngine;
using Xunit;

// What the open activities change elsewhere — free tower and dungeons, double gold, the online
// energy present — against the stand-in server.
[Collection("session")]
public class JobsActivityTests
{
    public JobsActivityTests() { GameFixture.ResetWorld(); }

    static GameServer.World World { get { return GameFixture.Server.World; } }

    /// <summary>Opens an activity of the game_activity id on the server, running for a day, and pushes the list to
    /// the dev account's game connection as the server does when one opens.</summary>
    static void OpenActivity(int id, commdef.GAME_ACTIVITY_TYPE type)
    {
        lock (World)
        {
            World.GameActivities.RemoveAll(a => a.id == id);
            World.GameActivities.Add(new pb.activity.GameActivityInfo { id = id, open_utc = GameServer.World.UtcNow() - 60,
                activity_info = new pb.activity.SubActivityInfo { type = type, expire_utc = GameServer.World.UtcNow() + 86400 } });
            GameServer.Client game = World.Accounts["dev"].Game;
            if (game == null) return;
            pb.activity.S_GAME_ACTIVITY_UPDATE msg = new pb.activity.S_GAME_ACTIVITY_UPDATE();
            msg.data.AddRange(World.GameActivities);
            game.Send(pb.OPCODE.ACTIVITY_S_GAME_ACTIVITY_UPDATE, msg);
        }
    }

    static void Battle(string formationPanel)
    {
        Host.Tap("FormationWaitCardSlot(Clone)/SlotToggle/m_UncheckBtn#0");
        Host.Tap(formationPanel + "/BattleBtn");
    }

    static bool InBattle(commdef.BATTLE_TYPE type)
    {
        GameServer.BattleSim b = World.Accounts["dev"].Battle;
        return b != null && b.Type == type && GameFixture.Active("BattleUI") != null;
    }

    [Fact]
    public void FreeTowerAndDungeonsStartWithoutEnergy()
    {
        pb.login.S_INIT_DATA dev = GameFixture.PlayerData();
        lock (World) { dev.energy = 0; dev.next_energy_utc = GameServer.World.UtcNow() + 3600; }
        GameFixture.EnterCity();
        GameFixture.OpenFromMap("TowerCheck", "StageNormalOpenedBtn");
        Host.Tap("StageNormalOpenedBtn");
        GameFixture.RunUntil(() => GameFixture.Active("PanelFormationTower(Clone)/BattleBtn") != null);
        GameFixture.Frames();
        // no energy, no free tower: the energy popup
        Battle("PanelFormationTower(Clone)");
        GameFixture.RunUntil(() => GameFixture.Active("PanelEnergyDeficiency(Clone)/CancelBtn") != null);
        GameFixture.Frames();
        Host.Tap("PanelEnergyDeficiency(Clone)/CancelBtn");
        GameFixture.RunUntil(() => GameFixture.Active("PanelEnergyDeficiency(Clone)") == null);

        // the free tower opens while the formation shows: its floor costs nothing
        OpenActivity(6, commdef.GAME_ACTIVITY_TYPE.GAT_TOWER_FREE);
        GameFixture.RunUntil(() => Data.PlayerDataMgr.User.FreeMark.IsTowerFree);
        Host.Tap("PanelFormationTower(Clone)/BattleBtn");
        GameFixture.RunUntil(() => InBattle(commdef.BATTLE_TYPE.PVE_TOWER), 30f);
        Assert.Equal(0, dev.energy);

        // free dungeons: the dungeon's formation starts its battle with no energy
        OpenActivity(7, commdef.GAME_ACTIVITY_TYPE.GAT_DUNGEON_FREE);
        GameFixture.EnterCity();
        Assert.True(Data.PlayerDataMgr.User.FreeMark.IsDungeonFree);
        GameFixture.OpenFromMap("DungeonCheck", "DungeonGiantBar(Clone)/BattleBtn#1");
        Host.Tap("DungeonGiantBar(Clone)/BattleBtn#1");
        GameFixture.RunUntil(() => GameFixture.Active("PanelFormationDungeon(Clone)/BattleBtn") != null);
        GameFixture.Frames();
        Battle("PanelFormationDungeon(Clone)");
        GameFixture.RunUntil(() => InBattle(commdef.BATTLE_TYPE.PVE_DUNGEON), 30f);
        Assert.Null(GameFixture.Active("PanelEnergyDeficiency(Clone)"));
        Assert.Equal(0, dev.energy);
    }

    [Fact]
    public void DoubleGoldDoublesAWonBattlesGold()
    {
        OpenActivity(1, commdef.GAME_ACTIVITY_TYPE.GAT_DOUBLE_GOLD);
        GameFixture.EnterCity();
        long gold = GameFixture.PlayerData().gold;
        GameFixture.OpenFromMap("TowerCheck", "StageNormalOpenedBtn");
        Host.Tap("StageNormalOpenedBtn");
        GameFixture.RunUntil(() => GameFixture.Active("PanelFormationTower(Clone)/BattleBtn") != null);
        GameFixture.Frames();
        // auto play lets the server's play win it; the end panel counts the gold up to the loot
        GameFixture.AutoBattle("PanelFormationTower(Clone)", () => GameFixture.Text("PanelBattleEnd(Clone)/Container/BattleReward/GoldReward") == "200");
        Assert.Equal(gold + 200, GameFixture.PlayerData().gold);
        // the won battle counts for the daily quest that asks for one
        Assert.Equal(1, GameFixture.PlayerData().quest.Find(q => q.quest_id == 1).current_value);
        Assert.Equal(1, Data.PlayerDataMgr.User.QuestId2DailyQuest[1].CurrentValue);
    }

    [Fact]
    public void OnlineEnergyIsMailedOnceAWindowAndTaken()
    {
        GameServer.Player p = World.Accounts["dev"];
        lock (World) p.Mail.Clear();
        OpenActivity(8, commdef.GAME_ACTIVITY_TYPE.GAT_ONLINE_PRESENT_ENERGY);
        GameFixture.EnterCity();
        int energy = p.Data.energy;
        Host.Tap("CityUI/Container/MailBtn/MainBtn");
        GameFixture.RunUntil(() => GameFixture.Text("InboxMailBar(Clone)/RewardCount") == "+20");
        GameFixture.Frames();
        Host.Tap("InboxMailBar(Clone)/ReceiveBtn");
        GameFixture.RunUntil(() => GameFixture.Active("InboxMailBar(Clone)") == null);
        Assert.Equal(energy + 20, p.Data.energy);
        Assert.Equal(energy + 20, Data.PlayerDataMgr.User.BaseAttr.Energy);
        Host.Tap("PanelInbox(Clone)/CloseBtn");
        // the same window gives it once
        GameFixture.EnterCity();
        Assert.Empty(p.Mail);
    }
}
