using UnityEngine;
using Xunit;

// Issue 13 (rows 6-9): dungeon, card-used list, secret and hero dungeons with their tickets, tower,
// against the stand-in server.
[Collection("session")]
public class JobsDungeonTests
{
    public JobsDungeonTests() { GameFixture.ResetWorld(); }

    /// <summary>From the city through the map to a map check's panel, until the given path shows.</summary>
    static void OpenFromMap(string check, string shows)
    {
        Host.Tap("MapBtn/AnimBtn");
        GameFixture.RunUntil(() => GameFixture.Active(check + "/m_CheckBtn") != null);
        GameFixture.Frames();
        Host.Tap(check + "/m_CheckBtn");
        GameFixture.RunUntil(() => GameFixture.Active(shows) != null);
        GameFixture.Frames();
    }

    /// <summary>Picks the first waiting card, starts the battle and wins it; runs until the end panel counts the gold.</summary>
    static void FightAndWin(string formationPanel)
    {
        Host.Tap("FormationWaitCardSlot(Clone)/SlotToggle/m_UncheckBtn#0");
        Host.Tap(formationPanel + "/BattleBtn");
        // auto play (kept from an earlier battle, or turned on as the player's turn waits) lets the server's play win it
        GameFixture.RunUntil(() =>
        {
            if (!string.IsNullOrEmpty(GameFixture.Text("PanelBattleEnd(Clone)/BattleReward/GoldReward"))) return true;
            GameObject dragger = GameFixture.Active("BattleUI/GemDragger");
            if (dragger != null && dragger.GetComponent<GemDragger>().enabled && GameFixture.Active("AutoToggle/m_UncheckBtn") != null) Host.Tap("AutoToggle/m_UncheckBtn");
            return false;
        }, 150f);
        // the auto choice is saved for the next battles: off again for the next test's battles
        GamePrefs.SaveBattleAutoFight(false);
    }

    /// <summary>Taps through the end panel's reward and chest until the path (a battle-again choice) shows.</summary>
    static void TapThroughEnd(string path)
    {
        GameFixture.RunUntil(() =>
        {
            if (GameFixture.Active(path) != null) return true;
            Host.Tap("PanelBattleEnd(Clone)/PanelBtn");
            if (GameFixture.Active("PanelBattleLootOther(Clone)/OkBtn") != null) Host.Tap("PanelBattleLootOther(Clone)/OkBtn");
            return false;
        }, 30f);
    }

    [Fact]
    public void DungeonBattleFromTheMapClearsTheNextFloor()
    {
        GameFixture.EnterCity();
        long gold = GameFixture.PlayerData().gold;
        OpenFromMap("DungeonCheck", "DungeonGiantBar(Clone)/BattleBtn#1");
        Assert.Equal("Dungeon xxx basement 2", GameFixture.Text("DungeonGiantBar(Clone)/BasementName#1"));

        // the floor after the next is locked: an alert, no formation
        string locked = DbcManager.GetUIText(garravex.UIText.alert_please_clear_previous_battle);
        Host.Tap("DungeonGiantBar(Clone)/LockedBtn#0");
        GameFixture.RunUntil(() => GameFixture.Text("PanelAlert(Clone)/Content") == locked);
        Host.Tap("PanelAlert(Clone)/OkBtn");
        Assert.Null(GameFixture.Active("PanelFormationDungeon(Clone)"));

        Host.Tap("DungeonGiantBar(Clone)/BattleBtn#1");
        GameFixture.RunUntil(() => GameFixture.Active("PanelFormationDungeon(Clone)/BattleBtn") != null);
        GameFixture.Frames();
        FightAndWin("PanelFormationDungeon(Clone)");
        Assert.Equal("Giant dungeon Dungeon xxx basement 2", GameFixture.Text("PanelBattleEnd(Clone)/BattleVictory/BattleName"));
        Assert.Equal(gold + 100, GameFixture.PlayerData().gold);
        Assert.Equal(2, GameFixture.PlayerData().dungeon_progress.Find(p => p.dungeon_type == commdef.DUNGEON_TYPE.D_GIANT).progress);

        TapThroughEnd("BattleAgainDungeon/StopBtn");
        Host.Tap("BattleAgainDungeon/StopBtn");
        GameFixture.RunUntil(() => !string.IsNullOrEmpty(GameFixture.Text("CityUI/PlayerName")), 30f);
    }
    [Fact]
    public void DungeonCardUsedListAsksTheServerForTheDungeonsFloors()
    {
        GameFixture.EnterCity();
        OpenFromMap("DungeonCheck", "PanelDungeon(Clone)/CardUsedBtn");
        Host.Tap("PanelDungeon(Clone)/CardUsedBtn");
        // the giant dungeon's page offers its floors from the fifth on, and the server's reply lists no card used yet
        GameFixture.RunUntil(() => GameFixture.Text("TableDungeonCardUsedGiant(Clone)/BasementDropdown/m_CaptionText") == "B5");
        Assert.Equal("Dungeon card used", GameFixture.Text("PanelDungeonCardUsed(Clone)/PanelName"));
        GameFixture.Frames();
        Assert.Null(GameFixture.Active("DungeonCardUsedBarContainer(Clone)"));
        Host.Tap("PanelDungeonCardUsed(Clone)/CloseBtn");
        GameFixture.RunUntil(() => GameFixture.Active("PanelDungeonCardUsed(Clone)") == null);
        Host.Tap("PanelDungeon(Clone)/CloseBtn");
    }

    [Fact]
    public void TowerFloorFromTheMapClimbsOneFloor()
    {
        GameFixture.EnterCity();
        OpenFromMap("TowerCheck", "StageNormalOpenedBtn");

        // a floor above the next is locked: an alert, no formation
        string locked = DbcManager.GetUIText(garravex.UIText.alert_not_clear_previous_stage_yet);
        Host.Tap("StageNormalLockedBtn#0");
        GameFixture.RunUntil(() => GameFixture.Text("PanelAlert(Clone)/Content") == locked);
        Host.Tap("PanelAlert(Clone)/OkBtn");
        Assert.Null(GameFixture.Active("PanelFormationTower(Clone)"));

        Host.Tap("StageNormalOpenedBtn");
        GameFixture.RunUntil(() => GameFixture.Active("PanelFormationTower(Clone)/BattleBtn") != null);
        GameFixture.Frames();
        FightAndWin("PanelFormationTower(Clone)");
        Assert.Equal(1, GameFixture.PlayerData().tower.normal_level);

        TapThroughEnd("BattleAgainTower/StopBtn");
        Host.Tap("BattleAgainTower/StopBtn");
        GameFixture.RunUntil(() => !string.IsNullOrEmpty(GameFixture.Text("CityUI/PlayerName")), 30f);
    }
    [Fact]
    public void SecretTicketOpensASecretWhoseBattleIsWon()
    {
        GameFixture.EnterCity();
        pb.common.SecretTicket ticket = GameFixture.PlayerData().secret_ticket.Find(t => t.card_template == 1001);
        int count = ticket.count;
        OpenFromMap("DungeonCheck", "TableToggleDungeonSecret(Clone)/m_UncheckBtn");
        Host.Tap("TableToggleDungeonSecret(Clone)/m_UncheckBtn");
        GameFixture.RunUntil(() => GameFixture.Active("TableDungeonSecret(Clone)/SecretTicketBtn") != null);
        GameFixture.Frames();
        Host.Tap("TableDungeonSecret(Clone)/SecretTicketBtn");
        GameFixture.RunUntil(() => GameFixture.Active("SecretTicketCell(Clone)/UseBtn") != null);
        GameFixture.Frames();

        // each use opens the secret; with none left the server says so
        string opened = DbcManager.GetUIText(garravex.UIText.alert_open_secret_success);
        for (int i = count - 1; i >= 0; i--)
        {
            Host.Tap("SecretTicketCell(Clone)/UseBtn");
            GameFixture.RunUntil(() => GameFixture.Text("PanelAlert(Clone)/Content") == opened);
            Assert.Equal(i.ToString(), GameFixture.Text("SecretTicketCell(Clone)/OwnCount"));
            Host.Tap("PanelAlert(Clone)/OkBtn");
            GameFixture.RunUntil(() => GameFixture.Active("PanelAlert(Clone)") == null);
        }
        Assert.Contains(GameFixture.PlayerData().dungeon_secret, s => s.card_template_id == 1001);
        string none = DbcManager.GetUIText(garravex.UIText.alert_secret_ticket_not_enough);
        Host.Tap("SecretTicketCell(Clone)/UseBtn");
        GameFixture.RunUntil(() => GameFixture.Text("PanelAlert(Clone)/Content") == none);
        Host.Tap("PanelAlert(Clone)/OkBtn");
        Host.Tap("PanelSecretTicket(Clone)/CloseBtn");

        GameFixture.RunUntil(() => GameFixture.Active("DungeonSecretBar(Clone)/BattleBtn#0") != null);
        Host.Tap("DungeonSecretBar(Clone)/BattleBtn#0");
        GameFixture.RunUntil(() => GameFixture.Active("PanelFormationSecret(Clone)/BattleBtn") != null);
        GameFixture.Frames();
        FightAndWin("PanelFormationSecret(Clone)");
        Assert.NotNull(GameFixture.Active("PanelBattleEnd(Clone)/BattleVictory"));
    }
}
