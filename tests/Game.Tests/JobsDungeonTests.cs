using System.Linq;
using UnityEngine;
using Xunit;

// Dungeon with its chest's rune or essence and secret ticket, secret dungeon with its tickets,
// tower, against the stand-in server.
[Collection("session")]
public class JobsDungeonTests
{
    public JobsDungeonTests() { GameFixture.ResetWorld(); }

    /// <summary>Picks the first waiting card, starts the battle and wins it; runs until the end panel counts the gold.</summary>
    static void FightAndWin(string formationPanel)
    {
        GameFixture.AutoBattle(formationPanel, () => !string.IsNullOrEmpty(GameFixture.Text("PanelBattleEnd(Clone)/Container/BattleReward/GoldReward")));
    }

    /// <summary>Taps through the end panel's reward and chest until the path (a battle-again choice) shows.</summary>
    static void TapThroughEnd(string path)
    {
        GameFixture.RunUntil(() =>
        {
            if (GameFixture.Active(path) != null) return true;
            Host.Tap("PanelBattleEnd(Clone)/Container/PanelBtn");
            return false;
        }, 30f);
    }

    [Fact]
    public void DungeonBattleFromTheMapClearsTheNextFloor()
    {
        GameFixture.EnterCity();
        long gold = GameFixture.PlayerData().gold;
        int energy = GameFixture.PlayerData().energy;
        int template = 2001;
        pb.common.SecretTicket had = GameFixture.PlayerData().secret_ticket.Find(t => t.card_template == template);
        int count = had == null ? 0 : had.count;
        GameFixture.OpenFromMap("DungeonCheck", "DungeonGiantBar(Clone)/BattleBtn#1");
        Assert.Equal("Basement 2", GameFixture.Text("DungeonGiantBar(Clone)/BasementName#1"));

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
        Assert.Equal("Giant dungeon Basement 2", GameFixture.Text("PanelBattleEnd(Clone)/Container/BattleVictory/BattleName"));
        Assert.Equal(gold + 100, GameFixture.PlayerData().gold);
        Assert.Equal(2, GameFixture.PlayerData().dungeon_progress.Find(p => p.dungeon_type == commdef.DUNGEON_TYPE.D_GIANT).progress);
        // the formation's card cost its born star's energy
        int used = GameFixture.Server.World.CardUsed[commdef.DUNGEON_TYPE.D_GIANT][0].info[0].card_template_id;
        Assert.Equal(energy - DbcManager.GetCardEnergy(DbcManager.GetCard(used).born_star), GameFixture.PlayerData().energy);

        // the giant dungeon loots runes: the chest's rune, 2 stars on basement 2, sold from the loot panel for its price
        TapThroughEnd("PanelBattleLootRune(Clone)/SellBtn");
        GameFixture.Frames();
        pb.common.Rune rune = GameFixture.PlayerData().rune[^1];
        Assert.Equal(2, rune.data.star);
        Assert.Equal(DbcManager.GetRuneUp(2).remove_cost, rune.price);
        Assert.Equal(rune.price.ToString(), GameFixture.Text("PanelBattleLootRune(Clone)/SellPrice"));
        Host.Tap("PanelBattleLootRune(Clone)/SellBtn");
        GameFixture.RunUntil(() => GameFixture.Active("PanelBattleLootRune(Clone)") == null && GameFixture.PlayerData().gold == gold + 100 + rune.price);
        Assert.DoesNotContain(GameFixture.PlayerData().rune, r => r.id == rune.id);
        // beside it, a secret ticket of the floor's first monster card
        Assert.Equal(count + 1, GameFixture.PlayerData().secret_ticket.Find(t => t.card_template == template).count);
        TapThroughEnd("BattleAgainDungeon/StopBtn");
        GameFixture.TapWhen("BattleAgainDungeon/StopBtn");
        GameFixture.RunUntil(() => GameFixture.Active("PanelDungeon(Clone)/CloseBtn") != null, 30f);

        // the fire dungeon loots its element's essence: the level held fewest of (the lowest first), one more owned
        pb.common.EssenceInfo low = GameFixture.PlayerData().essence.Find(e => e.type == commdef.AWAKEN_MATERIAL.ESSENCE_FIRE && e.level == commdef.ESSENCE_LEVEL.LOW);
        int lows = low.number;
        GameFixture.TapWhen("TableToggleDungeon(Clone)/m_UncheckBtn");
        GameFixture.TapWhen("DungeonFireBar(Clone)/BattleBtn#1");
        GameFixture.RunUntil(() => GameFixture.Active("PanelFormationDungeon(Clone)/BattleBtn") != null);
        GameFixture.Frames();
        FightAndWin("PanelFormationDungeon(Clone)");
        TapThroughEnd("PanelBattleLootEssence(Clone)/OkBtn");
        GameFixture.Frames();
        Assert.Equal(lows + 1, low.number);
        Assert.Equal("Low Essence fire", GameFixture.Text("PanelBattleLootEssence(Clone)/LootName"));
        Assert.Equal("x1", GameFixture.Text("PanelBattleLootEssence(Clone)/LootCount"));
        Host.Tap("PanelBattleLootEssence(Clone)/OkBtn");
        TapThroughEnd("BattleAgainDungeon/StopBtn");
        GameFixture.TapWhen("BattleAgainDungeon/StopBtn");
        GameFixture.RunUntil(() => GameFixture.Active("PanelDungeon(Clone)/CloseBtn") != null, 30f);

        // the chat tells of the secret tickets' gain
        string card = DbcManager.GetGlobalText(DbcManager.GetCard(template).name_lang_id);
        GameFixture.TapWhen("PanelDungeon(Clone)/CloseBtn");
        GameFixture.TapWhen("PanelMap(Clone)/MiniChat/ChatBtn");
        GameFixture.RunUntil(() => GameFixture.Active("CellSecretGain/PlayerName#0") != null);
        Assert.Equal(GameFixture.PlayerData().name, GameFixture.Text("CellSecretGain/PlayerName#0"));
        Assert.Equal(GameFixture.Ui(garravex.UIText.chat_notice_secret_ticket_gain).Split("{0}")[0], GameFixture.Text("CellSecretGain/Desc1#0"));
        Assert.Contains(card, GameFixture.Text("CellSecretGain/CardPieceBtn/CardPieceBtnName#0"));
        Host.Tap("PanelChat(Clone)/CloseBtn");
    }

    [Fact]
    public void TowerFloorFromTheMapClimbsOneFloor()
    {
        GameFixture.EnterCity();
        GameFixture.OpenFromMap("TowerCheck", "StageNormalOpenedBtn");
        // the map has picked the tower, and no longer the new chapter it opened on
        Assert.Equal("TowerCheck", Host.Find("PanelMap(Clone)").GetComponentsInChildren<UICheck>().Single(c => c.isOn).name);
        // the seed's tower had no reset time: it starts again, the next reset a week on (less the seconds gone by)
        string day = GameFixture.Ui(garravex.UIText.time_refresh_after_some_day);
        Assert.Contains(GameFixture.Text("PanelTower(Clone)/RefreshTime"), new[] { string.Format(day, 7), string.Format(day, 6) });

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
        GameFixture.TapWhen("BattleAgainTower/StopBtn");
        GameFixture.RunUntil(() => GameFixture.Active("BattleUI") == null, 30f);

        // back on the tower the cleared floor keeps its button, and it opens that floor's formation again
        GameFixture.RunUntil(() => GameFixture.Active("PanelTower(Clone)/RefreshTime") != null, 30f);
        GameFixture.Frames();
        GameFixture.TapWhen("StageNormalClearedBtn");
        GameFixture.RunUntil(() => GameFixture.Active("PanelFormationTower(Clone)/BattleBtn") != null);
    }
    [Fact]
    public void SecretTicketOpensASecretWhoseBattleIsWon()
    {
        GameFixture.EnterCity();
        pb.common.SecretTicket ticket = GameFixture.PlayerData().secret_ticket.Find(t => t.card_template == 1001);
        int count = ticket.count;
        GameFixture.OpenFromMap("DungeonCheck", "TableToggleDungeonSecret(Clone)/m_UncheckBtn");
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
        Assert.NotNull(GameFixture.Active("PanelBattleEnd(Clone)/Container/BattleVictory"));
    }
}
