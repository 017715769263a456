using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

// In battle, casting a spell at a chosen target, pause and give up, revive and not revive,
// and the arena's weekly settlement breaking off an arena battle, against the stand-in server.
[Collection("session")]
public class JobsBattleActionsTests
{
    public JobsBattleActionsTests() { GameFixture.ResetWorld(); }

    /// <summary>From the city to chapter 1's first battle with one card; runs until the player's turn waits.</summary>
    static BattleUI Fight()
    {
        JobsBattleTests.OpenChapterFormation();
        JobsBattleTests.Fight("PanelFormationChapter(Clone)");
        return Host.Find("BattleUI").GetComponent<BattleUI>();
    }

    static void WaitTurn(BattleUI ui) { GameFixture.RunUntil(() => ui.GemDragger.enabled, 60f); }

    static List<battle.Unit> Units(BattleUI ui)
    {
        battle.Battle b = (battle.Battle)typeof(BattleUI).GetField("mBattle", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ui);
        return b.UnitList.FindAll(u => u.Card != null && u.Card.gameObject.activeInHierarchy);
    }

    /// <summary>The player's move: the first swap of the client's board that makes a line; runs until the move is sent.</summary>
    static void Move(BattleUI ui)
    {
        (GemSlot a, GemSlot b) = JobsBattleTests.MatchingSwap();
        Host.Drag(a.gameObject, b.gameObject);
        GameFixture.RunUntil(() => !ui.GemDragger.enabled, 10f);
    }

    /// <summary>The server's enemies outlast the test's moves: a lucky chain would otherwise end the stage, and the GM
    /// command's effect would wait for a move in the next.</summary>
    static void Sturdy()
    {
        foreach (GameServer.BattleUnit u in ServerBattle().Units) if (!u.Ally) u.Hp = u.MaxHp = 100000;
    }

    /// <summary>A GM command as the game's console sends it.</summary>
    static void Gm(string text, Func<bool> done)
    {
        Session.SendMessage(pb.OPCODE.GM_C_COMMAND_REQUEST, new pb.gm.C_COMMAND_REQUEST { text = text });
        GameFixture.RunUntil(done);
    }

    /// <summary>Runs until the battle end shows the defeat (once started, the panel hides its other results).</summary>
    static void Defeated()
    {
        GameFixture.RunUntil(() => GameFixture.Active("PanelBattleEnd(Clone)/Container/BattleDefeated") != null && GameFixture.Active("PanelBattleEnd(Clone)/Container/BattleVictory") == null, 30f);
    }

    static GameServer.BattleSim ServerBattle() { return GameFixture.Server.World.Accounts["dev"].Battle; }

    [Fact]
    public void PauseAndGiveUpLosesTheBattle()
    {
        GameFixture.EnterCity();
        long gold = GameFixture.PlayerData().gold;
        BattleUI ui = Fight();
        // the speed button cycles the battle's speeds, saved for the next battles: 2, 3, then 1 again
        Host.Tap("BattleUI/Container/SpeedBtn");
        Assert.Equal(2f, common.Logic.GetBattleSpeedMultiplier());
        Host.Tap("BattleUI/Container/SpeedBtn");
        Host.Tap("BattleUI/Container/SpeedBtn");
        Assert.Equal(1, GamePrefs.GetBattleSpeedMultiplier());
        Host.Tap("BattleUI/Container/SettingBtnLayout/SettingBtn");
        GameFixture.RunUntil(() => GameFixture.Active("PanelBattlePause(Clone)/GiveUpBtn") != null);
        GameFixture.Frames();
        Host.Tap("PanelBattlePause(Clone)/GiveUpBtn");
        GameFixture.RunUntil(() => GameFixture.Active("PanelBattleGiveUpConfirm(Clone)/CancelBtn") != null);
        GameFixture.Frames();
        // cancelled: nothing is sent, the battle goes on
        Host.Tap("PanelBattleGiveUpConfirm(Clone)/CancelBtn");
        GameFixture.RunUntil(() => GameFixture.Active("PanelBattleGiveUpConfirm(Clone)") == null);
        Assert.NotNull(ServerBattle());

        Host.Tap("PanelBattlePause(Clone)/GiveUpBtn");
        GameFixture.RunUntil(() => GameFixture.Active("PanelBattleGiveUpConfirm(Clone)/OkBtn") != null);
        GameFixture.Frames();
        Host.Tap("PanelBattleGiveUpConfirm(Clone)/OkBtn");
        Defeated();
        Assert.Null(ServerBattle());
        Assert.Equal(gold, GameFixture.PlayerData().gold);
        Assert.Null(GameFixture.Active("PanelBattlePause(Clone)"));
        // through the end panel back to the chapter the battle was started from
        GameFixture.RunUntil(() =>
        {
            if (GameFixture.Active("BattleAgain/GotoMapBtn") != null) return true;
            Host.Tap("PanelBattleEnd(Clone)/Container/PanelBtn");
            return false;
        }, 30f);
        Host.Tap("BattleAgain/GotoMapBtn");
        GameFixture.RunUntil(() => GameFixture.Text("PanelChapter(Clone)/PanelName") == "Chapter 1", 30f);
    }

    [Fact]
    public void ArenaWeeklySettlementInterruptsAnArenaBattle()
    {
        GameFixture.EnterCity();
        GamePrefs.GetArenaFormation()?.Clear();
        Host.Tap("MapBtn/AnimBtn");
        GameFixture.RunUntil(() => GameFixture.Active("ArenaCheck/m_CheckBtn") != null);
        GameFixture.Frames();
        Host.Tap("ArenaCheck/m_CheckBtn");
        GameFixture.RunUntil(() => GameFixture.Active("PanelArena(Clone)/m_TableToggleParent") != null);
        GameFixture.Frames();
        Host.Tap(Host.Find("PanelArena(Clone)/m_TableToggleParent").transform.GetChild(1).Find("m_UncheckBtn").gameObject);
        GameFixture.RunUntil(() => GameFixture.Active("ArenaNpcBar(Clone)/ChallengeBtn#0") != null);
        GameFixture.Frames();
        Host.Tap("ArenaNpcBar(Clone)/ChallengeBtn#0");
        GameFixture.RunUntil(() => GameFixture.Active("PanelFormationArenaNpc(Clone)/BattleBtn") != null);
        GameFixture.Frames();
        Host.Tap("FormationWaitCardSlot(Clone)/SlotToggle/m_UncheckBtn#0");
        Host.Tap("PanelFormationArenaNpc(Clone)/BattleBtn");
        GameFixture.RunUntil(() =>
        {
            if (GameFixture.Active("PanelNpcDialog(Clone)/NextBtn") != null) Host.Tap("PanelNpcDialog(Clone)/NextBtn");
            GameObject dragger = GameFixture.Active("BattleUI/Container/GemDragger");
            return dragger != null && dragger.GetComponent<GemDragger>().enabled;
        }, 60f);

        Gm(".arena_settle 600", () => ServerBattle() == null);
        string settle = DbcManager.GetUIText(garravex.UIText.popup_arena_weekly_settle);
        GameFixture.RunUntil(() => GameFixture.Text("PanelBattleInterrupt(Clone)/Content") == settle);
        GameFixture.Frames();
        // back to the city's map, whose arena is closed while the week settles
        Host.Tap("PanelBattleInterrupt(Clone)/OkBtn");
        GameFixture.RunUntil(() => GameFixture.Active("PanelMap(Clone)") != null && GameFixture.Active("PanelBattleInterrupt(Clone)") == null, 30f);
        Assert.Null(GameFixture.Active("BattleUI"));
        Assert.True(Data.PlayerDataMgr.User.ArenaInfo.WeeklySettleEndUtc > 0);
        // the battle saved its formation on the device; saved empty again, as JobsArenaTests expects none
        GamePrefs.GetArenaFormation().Clear();
        typeof(GamePrefs).GetMethod("SaveUserSave", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
    }

    [Fact]
    public void NotReviveLosesAndTooFewDiamondsSendsNothing()
    {
        GameFixture.EnterCity();
        BattleUI ui = Fight();
        Gm(".diamond 5", () => GameFixture.PlayerData().diamond == 5);
        Gm(".defeat 1", () => ServerBattle().Defeat);
        Sturdy();
        Move(ui);
        GameFixture.RunUntil(() => GameFixture.Active("PanelBattleRevive(Clone)/OkBtn") != null, 90f);
        GameFixture.Frames();
        // too few diamonds: the shortage panel, no revive request
        Host.Tap("PanelBattleRevive(Clone)/OkBtn");
        GameFixture.RunUntil(() => GameFixture.Active("PanelDiamondDeficiency(Clone)") != null);
        Assert.Equal(5, GameFixture.PlayerData().diamond);
        GameFixture.Frames();
        Host.Tap("PanelDiamondDeficiency(Clone)/CancelBtn");
        GameFixture.RunUntil(() => GameFixture.Active("PanelDiamondDeficiency(Clone)") == null);
        // refused: the prompt closes, the battle is lost
        Host.Tap("PanelBattleRevive(Clone)/CancelBtn");
        Defeated();
        Assert.Null(GameFixture.Active("PanelBattleRevive(Clone)"));
        Assert.Null(ServerBattle());
    }

    [Fact]
    public void ReviveForDiamondsGoesOnWithTheBattle()
    {
        GameFixture.EnterCity();
        BattleUI ui = Fight();
        long diamond = GameFixture.PlayerData().diamond;
        Gm(".defeat 1", () => ServerBattle().Defeat);
        Sturdy();
        Move(ui);
        GameFixture.RunUntil(() => GameFixture.Active("PanelBattleRevive(Clone)/OkBtn") != null, 90f);
        GameFixture.Frames();
        Assert.Equal(GameServer.BattleSim.ReviveDiamond.ToString(), GameFixture.Text("PanelBattleRevive(Clone)/ReviveCost"));
        Assert.True(Units(ui).Find(u => u.UnitData.IsAlly).IsDead);
        // a double tap: the second revive finds no battle waiting for one, and nothing is taken for it
        Host.Tap("PanelBattleRevive(Clone)/OkBtn");
        Host.Tap("PanelBattleRevive(Clone)/OkBtn");
        GameFixture.RunUntil(() => GameFixture.Active("PanelBattleRevive(Clone)") == null);
        // the cards live again and the player's turn waits
        WaitTurn(ui);
        Assert.False(Units(ui).Find(u => u.UnitData.IsAlly).IsDead);
        Assert.Equal(diamond - GameServer.BattleSim.ReviveDiamond, GameFixture.PlayerData().diamond);
        Assert.Equal(diamond - GameServer.BattleSim.ReviveDiamond, Data.PlayerDataMgr.User.BaseAttr.Diamond);
        Assert.NotNull(ServerBattle());
    }

    [Fact]
    public void SpellCastAtAChosenEnemyOnceTheManaIsFull()
    {
        GameFixture.EnterCity();
        BattleUI ui = Fight();
        battle.Unit caster = Units(ui).Find(u => u.UnitData.IsAlly);

        // mana not full: a tap on the card shows its details, not the cast
        Host.Tap(((BattleCardNormal)caster.Card).CardBtn.gameObject);
        GameFixture.RunUntil(() => GameFixture.Active("PanelBattleCardDetail(Clone)/CloseBtn") != null);
        Assert.Null(GameFixture.Active("PanelSpellCast(Clone)"));
        GameFixture.Frames();
        Host.Tap("PanelBattleCardDetail(Clone)/CloseBtn");
        GameFixture.RunUntil(() => GameFixture.Active("PanelBattleCardDetail(Clone)") == null);

        Sturdy();
        Gm(".mana 1", () => ServerBattle().FillMana);
        Move(ui);
        WaitTurn(ui);
        Host.Tap(((BattleCardNormal)caster.Card).CardBtn.gameObject);
        GameFixture.RunUntil(() => GameFixture.Active("PanelSpellCast(Clone)/CastBtn") != null);
        GameFixture.Frames();
        Host.Tap("PanelSpellCast(Clone)/CastBtn");
        // the target select: the living enemies wait on the select layer
        GameFixture.RunUntil(() => ui.SelectTargetLayer.gameObject.activeInHierarchy);
        battle.Unit target = Units(ui).FindLast(u => !u.UnitData.IsAlly && !u.IsDead);
        GameServer.BattleUnit server = ServerBattle().Unit(target.UnitData.UnitId);
        int hp = server.Hp;
        Host.Tap(((BattleCardNormal)target.Card).CardBtn.gameObject);
        GameFixture.RunUntil(() => !ui.SelectTargetLayer.gameObject.activeInHierarchy, 10f);
        // the server plays the cast on the chosen enemy, and the next turn comes back
        WaitTurn(ui);
        Assert.Equal(hp - GameServer.BattleSim.SpellDamage, server.Hp);
        Assert.Equal(server.Hp, target.Attr.Hp);
        Assert.Equal(0, caster.GetManaSpell().Mana);
    }
}
