using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Chapter, dungeon, secret and tower battles, the battle itself and the battle end's chain,
// against the stand-in server.
[Collection("session")]
public class JobsBattleTests
{
    public JobsBattleTests() { GameFixture.ResetWorld(); }

    /// <summary>From the city through the map and chapter 1 to the first battle's formation, its saved formation emptied.</summary>
    internal static void OpenChapterFormation()
    {
        GamePrefs.GetChapterFormation()?.Clear();
        Host.Tap("MapBtn/AnimBtn");
        GameFixture.RunUntil(() => GameFixture.Active("ChapterChecks0/m_CheckBtn") != null);
        GameFixture.Frames();
        Host.Tap("ChapterChecks0/m_CheckBtn");
        GameFixture.RunUntil(() => GameFixture.Active("ChapterBattleBar(Clone)/BattleBtn#0") != null);
        GameFixture.Frames();
        Host.Tap("ChapterBattleBar(Clone)/BattleBtn#0");
        GameFixture.RunUntil(() => GameFixture.Active("PanelFormationChapter(Clone)/BattleBtn") != null);
        GameFixture.Frames();
    }

    /// <summary>Picks the first waiting card and starts the battle; runs until the player's turn waits.</summary>
    internal static void Fight(string formationPanel)
    {
        Host.Tap("FormationWaitCardSlot(Clone)/SlotToggle/m_UncheckBtn#0");
        Host.Tap(formationPanel + "/BattleBtn");
        // the dragger is off from the battle's first step until the player's turn waits
        GameFixture.RunUntil(() => GameFixture.Active("BattleUI/Container/GemDragger") != null && !GameFixture.Active("BattleUI/Container/GemDragger").GetComponent<GemDragger>().enabled, 30f);
        GameFixture.RunUntil(() => GameFixture.Active("BattleUI/Container/GemDragger").GetComponent<GemDragger>().enabled, 60f);
    }

    /// <summary>Two neighbouring gems of the client's board whose swap makes a line of three.</summary>
    internal static (GemSlot, GemSlot) MatchingSwap()
    {
        BattleUI ui = Host.Find("BattleUI").GetComponent<BattleUI>();
        int n = ui.GemMatrixSize;
        commdef.MANA[,] board = new commdef.MANA[n, n];
        for (int x = 0; x < n; x++) for (int y = 0; y < n; y++) board[x, y] = ui.GemArray[x, y].ManaType;
        Func<int, int, bool> line = (x, y) =>
        {
            commdef.MANA m = board[x, y];
            int h = 1, v = 1;
            for (int i = x - 1; i >= 0 && board[i, y] == m; i--) h++;
            for (int i = x + 1; i < n && board[i, y] == m; i++) h++;
            for (int i = y - 1; i >= 0 && board[x, i] == m; i--) v++;
            for (int i = y + 1; i < n && board[x, i] == m; i++) v++;
            return h >= 3 || v >= 3;
        };
        for (int x = 0; x < n; x++)
            for (int y = 0; y < n; y++)
                foreach ((int dx, int dy) in new[] { (1, 0), (0, 1) })
                {
                    int x2 = x + dx, y2 = y + dy;
                    if (x2 >= n || y2 >= n) continue;
                    commdef.MANA a = board[x, y];
                    board[x, y] = board[x2, y2];
                    board[x2, y2] = a;
                    bool made = line(x, y) || line(x2, y2);
                    board[x2, y2] = board[x, y];
                    board[x, y] = a;
                    if (made) return (ui.GemArray[x, y], ui.GemArray[x2, y2]);
                }
        string dump = "";
        for (int y = 0; y < n; y++) { for (int x = 0; x < n; x++) dump += (int)board[x, y] + ","; dump += "|"; }
        throw new InvalidOperationException("no swap makes a line " + dump);
    }

    [Fact]
    public void ChapterBattleFromTheMapToTheEndChainAndBackToTheChapter()
    {
        GameFixture.EnterCity();
        long gold = GameFixture.PlayerData().gold;
        int energy = GameFixture.PlayerData().energy;
        OpenChapterFormation();

        // no card in the formation: the formation says so and sends nothing
        Host.Tap("PanelFormationChapter(Clone)/BattleBtn");
        string noCard = DbcManager.GetUIText(garravex.UIText.alert_please_select_card_to_fight);
        GameFixture.RunUntil(() => GameFixture.Text("PanelAlert(Clone)/Content") == noCard);
        Host.Tap("PanelAlert(Clone)/OkBtn");
        Assert.Null(GameFixture.Active("BattleUI"));

        Fight("PanelFormationChapter(Clone)");
        // the formation's card cost its born star's energy
        GameServer.BattleUnit ally = GameFixture.Server.World.Accounts["dev"].Battle.Stages[0].Find(u => u.Ally);
        Assert.Equal(energy - DbcManager.GetCardEnergy(DbcManager.GetCard(ally.TemplateId).born_star), GameFixture.PlayerData().energy);
        Host.Tap("AutoToggle/m_UncheckBtn");
        // the server's auto play wins; the end panel counts the loot
        GameFixture.RunUntil(() => GameFixture.Text("PanelBattleEnd(Clone)/Container/BattleReward/GoldReward") == "100", 120f);
        GamePrefs.SaveBattleAutoFight(false);
        Assert.Equal("Battle 1-1", GameFixture.Text("PanelBattleEnd(Clone)/Container/BattleVictory/BattleName"));
        Assert.Equal(gold + 100, GameFixture.PlayerData().gold);

        // taps through the reward, dialog and chest to the battle-again choices, then back to the chapter
        GameFixture.RunUntil(() =>
        {
            if (GameFixture.Active("BattleAgain/GotoMapBtn") != null) return true;
            Host.Tap("PanelBattleEnd(Clone)/Container/PanelBtn");
            return false;
        }, 30f);
        Assert.NotNull(GameFixture.Active("BattleAgainChapter/BattleAgainBtn"));
        Host.Tap("BattleAgain/GotoMapBtn");
        GameFixture.RunUntil(() => GameFixture.Text("PanelChapter(Clone)/PanelName") == "Chapter 1", 30f);

        // the mistake: the energy went elsewhere meanwhile (the city's count is behind), so the server refuses the battle
        GameFixture.PlayerData().energy = 0;
        GameFixture.TapWhen("ChapterBattleBar(Clone)/BattleBtn#0");
        GameFixture.RunUntil(() => GameFixture.Active("PanelFormationChapter(Clone)/BattleBtn") != null);
        GameFixture.Frames();
        Host.Tap("FormationWaitCardSlot(Clone)/SlotToggle/m_UncheckBtn#0");
        Host.Tap("PanelFormationChapter(Clone)/BattleBtn");
        GameFixture.Alert(GameFixture.Ui(garravex.UIText.alert_energy_not_enough));
        Assert.Null(GameFixture.Server.World.Accounts["dev"].Battle);
    }

    [Fact]
    public void GemSwapIsADragThatTheServerPlays()
    {
        GameFixture.EnterCity();
        OpenChapterFormation();
        Fight("PanelFormationChapter(Clone)");
        Assert.NotNull(GameFixture.Server.World.Accounts["dev"].Battle);

        // a drag onto a gem that makes no line: nothing moves, the turn still waits
        BattleUI ui = Host.Find("BattleUI").GetComponent<BattleUI>();
        (GemSlot a, GemSlot b) = MatchingSwap();
        commdef.MANA before = a.ManaType;
        GemSlot far = ui.GemArray[(a.Position % 7 + 3) % 7, (a.Position / 7 + 3) % 7];
        Host.Drag(a.gameObject, far.gameObject);
        GameFixture.RunUntil(() => true);
        Assert.Equal(before, a.ManaType);

        // a row's last gem and the next row's first are no neighbours: a tap on each moves the selection, a drag
        // from one to the other does nothing, and the turn still waits
        GemSlot last = ui.GemArray[ui.GemMatrixSize - 1, 0], first = ui.GemArray[0, 1];
        Host.Tap(last.SlotBtn.gameObject);
        Host.Tap(first.SlotBtn.gameObject);
        Assert.True(ui.GemDragger.enabled);
        Host.Drag(last.gameObject, first.gameObject);
        Assert.True(ui.GemDragger.enabled);

        Host.Drag(a.gameObject, b.gameObject);
        // the swap is sent, played and answered: the turn comes back with a new board
        GameFixture.RunUntil(() => !ui.GemDragger.enabled, 10f);
        GameFixture.RunUntil(() => ui.GemDragger.enabled, 60f);
    }
}
