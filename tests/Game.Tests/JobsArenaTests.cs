using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The arena (the defense team, ranks and weekly rewards) and the world boss,
// against the stand-in server.
[Collection("session")]
public class JobsArenaTests
{
    public JobsArenaTests() { GameFixture.ResetWorld(); }

    /// <summary>From the city through the map to the area's panel.</summary>
    static void OpenFromMap(string check, string panel)
    {
        GameFixture.EnterCity();
        GameFixture.TapWhen("MapBtn/AnimBtn");
        GameFixture.TapWhen(check + "/m_CheckBtn");
        GameFixture.RunUntil(() => GameFixture.Active(panel) != null);
        Host.Wait(0.2f);
    }

    /// <summary>Turns on the panel's tab at that place in the tab row.</summary>
    static void Tab(string panel, int index)
    {
        Transform tab = Host.Find(panel + "/m_TableToggleParent").transform.GetChild(index);
        Host.Tap(tab.Find("m_UncheckBtn").gameObject);
        Host.Wait(0.2f);
    }

    static pb.common.ArenaHistory Arena() { return GameFixture.PlayerData().current_rank; }

    [Fact]
    public void ArenaDefenseTeamIsSaved()
    {
        OpenFromMap("ArenaCheck", "PanelArena(Clone)");
        Tab("PanelArena(Clone)", 3);
        string wait = "TableArenaDefense(Clone)/GridLayoutGroup/m_Content/FormationWaitCardSlot(Clone)/SlotToggle/m_CheckBtn";
        int before = GameFixture.PlayerData().arena_defense_formation.Count;
        GameFixture.RunUntil(() => GameFixture.Active(wait + "#" + (before - 1)) != null);
        // the formation has a place for each card the arena takes, and shows each card placed, its leader's and the others
        int slots = DbcManager.GetBattleType(commdef.BATTLE_TYPE.PVE_ARENA_DUEL).battle_card_max;
        Assert.Equal(slots, Enumerable.Range(0, slots + 1).Count(i => GameFixture.Active("TableArenaDefense(Clone)/FormationSlotParents" + i) != null));
        Assert.Equal(before, Enumerable.Range(0, slots).Count(i => GameFixture.Active("TableArenaDefense(Clone)/FormationSlotParents" + i + "/FormationCardSlot(Clone)") != null));

        // the leader dragged off the lineup: no buff; another tab and back: the saved lineup and its leader's buff again
        string buff = "TableArenaDefense(Clone)/LeaderSpellDescBar/LeaderSpellValidDesc";
        string leaderBuff = GameFixture.Text(buff);
        Assert.NotNull(leaderBuff);
        Host.Drag("TableArenaDefense(Clone)/FormationSlotParents0", "TableArenaDefense(Clone)/SettingBtn");
        Assert.Equal(GameFixture.Ui(garravex.UIText.text_no_buff), GameFixture.Text("TableArenaDefense(Clone)/LeaderSpellDescBar/LeaderSpellInvalidDesc"));
        Tab("PanelArena(Clone)", 0);
        Tab("PanelArena(Clone)", 3);
        Assert.Equal(leaderBuff, GameFixture.Text(buff));

        // every card taken out: the tab's own check
        for (int i = 0; i < before; i++) GameFixture.TapWhen(wait + "#0");
        Host.Tap("TableArenaDefense(Clone)/SettingBtn");
        GameFixture.Alert(GameFixture.Ui(garravex.UIText.alert_need_defense_one_card_at_least));
        Assert.Equal(before, GameFixture.PlayerData().arena_defense_formation.Count);

        // one card in: saved
        GameFixture.TapWhen("TableArenaDefense(Clone)/GridLayoutGroup/m_Content/FormationWaitCardSlot(Clone)/SlotToggle/m_UncheckBtn#0");
        Host.Tap("TableArenaDefense(Clone)/SettingBtn");
        GameFixture.Alert(GameFixture.Ui(garravex.UIText.alert_setting_success));
        Assert.Single(GameFixture.PlayerData().arena_defense_formation);
        Assert.Single(Data.PlayerDataMgr.User.ArenaInfo.DefenseFormation);
    }

    [Fact]
    public void ArenaRanksHistoryAndWeeklyRewards()
    {
        OpenFromMap("ArenaCheck", "PanelArena(Clone)");
        // the world rank's next refresh is ahead (the panel counts down to it)
        Assert.True(Data.PlayerDataMgr.User.ArenaInfo.NextRankRefreshUtc > Data.PlayerDataMgr.GetUtcNow());
        Tab("PanelArena(Clone)", 4);
        GameFixture.RunUntil(() => GameFixture.Active("ArenaWorldRankBar(Clone)#0") != null);
        // the server's order: by arena point, highest first
        string[] names = GameFixture.Server.World.Players.Values.Where(p => p.Data != null)
            .OrderByDescending(p => p.Data.current_rank == null ? 0 : p.Data.current_rank.arena_point).Select(p => p.Data.name).ToArray();
        for (int i = 0; i < names.Length; i++) Assert.Equal(names[i], GameFixture.Text("ArenaWorldRankBar(Clone)/PlayerName#" + i));
        GameFixture.RunUntil(() => GameFixture.Text("PanelArena(Clone)/MyRank") == (Array.IndexOf(names, GameFixture.PlayerData().name) + 1).ToString());

        Tab("PanelArena(Clone)", 5);
        GameFixture.RunUntil(() => GameFixture.Active("ArenaWeeklyRewardBar(Clone)#0") != null);
        Assert.False(string.IsNullOrEmpty(GameFixture.Text("ArenaWeeklyRewardBar(Clone)/LevelName#0")));

        Host.Tap("PanelArena(Clone)/HistoryRankBtn");
        GameFixture.RunUntil(() => GameFixture.Active("PanelArenaHistoryRank(Clone)") != null);
        GameFixture.RunUntil(() => GameFixture.Text("PanelArenaHistoryRank(Clone)/CurrentRankBar/Container/MyArenaScore") == Arena().arena_point.ToString());
        Assert.Equal(GameFixture.Ui(garravex.UIText.text_no_rank_info), GameFixture.Text("PanelArenaHistoryRank(Clone)/LastWeekRankBar/NoRankInfoText"));
        Assert.False(Host.Find("PanelArenaHistoryRank(Clone)/LastWeekRankBar").GetComponent<ArenaHistoryRankBar>().MyRank.gameObject.activeInHierarchy);
        Host.Tap("PanelArenaHistoryRank(Clone)/CloseBtn");
        GameFixture.RunUntil(() => GameFixture.Active("PanelArenaHistoryRank(Clone)") == null);
    }

    [Fact]
    public void ArenaWeeklySettlementNotices()
    {
        GameFixture.EnterCity();
        GameFixture.TapWhen("MapBtn/AnimBtn");
        GameFixture.Gm(".arena_settle 600");
        GameFixture.RunUntil(() => Data.PlayerDataMgr.User.ArenaInfo.WeeklySettleEndUtc > 0);
        Assert.Equal(GameFixture.PlayerData().arena_weekly_settle_end_utc, Data.PlayerDataMgr.User.ArenaInfo.WeeklySettleEndUtc);
        // the arena is closed while the week settles: its countdown instead
        GameFixture.TapWhen("ArenaCheck/m_CheckBtn");
        GameFixture.RunUntil(() => GameFixture.Text("PanelCountdown(Clone)/Content") == GameFixture.Ui(garravex.UIText.popup_arena_weekly_settle));
        Assert.Null(GameFixture.Active("PanelArena(Clone)"));
        Host.Tap("PanelCountdown(Clone)/OkBtn");
        GameFixture.RunUntil(() => GameFixture.Active("PanelCountdown(Clone)") == null);

        pb.login.S_INIT_DATA dev = GameFixture.PlayerData();
        int diamond = dev.diamond;
        GameFixture.Gm(".arena_settle 0");
        GameFixture.RunUntil(() => Data.PlayerDataMgr.User.ArenaInfo.WeeklySettleEndUtc == 0);
        Assert.Equal(0, dev.arena_weekly_settle_end_utc);
        Host.Tap("ArenaCheck/m_CheckBtn");
        GameFixture.RunUntil(() => GameFixture.Active("PanelArena(Clone)") != null);
        // the week's rank is last week's history, and its level's reward is given
        Host.Wait(0.2f);
        Host.Tap("PanelArena(Clone)/HistoryRankBtn");
        GameFixture.RunUntil(() => GameFixture.Text("PanelArenaHistoryRank(Clone)/LastWeekRankBar/Container/MyRank") == Arena().rank.ToString());
        Assert.Equal(diamond + DbcManager.GetArenaLevel(Arena().arena_level).diamond_reward, dev.diamond);
        // the next log-in into the city shows the weekly reward, once
        GameFixture.EnterCity();
        GameFixture.RunUntil(() => !string.IsNullOrEmpty(GameFixture.Text("PanelWeeklyArenaReward(Clone)/OkBtn/OkBtnName")));
        Host.Tap("PanelWeeklyArenaReward(Clone)/OkBtn");
        Assert.Null(dev.weekly_arena_reward);
    }

    [Fact]
    public void WorldBossChallengeReplaysTheDamageAndOpensTheChest()
    {
        OpenFromMap("WorldBossCheck", "PanelWorldBoss(Clone)");
        GameServer.Player dev = GameFixture.Server.World.Accounts["dev"];
        int damage = dev.WorldBossDamage, remain = dev.WorldBossRemain;
        GameFixture.RunUntil(() => GameFixture.Text("PanelWorldBoss(Clone)/MyDamage") == damage.ToString());

        GameFixture.TapWhen("TableWorldBossBattle(Clone)/BattleBtn");
        // no card in the formation: the formation's own check
        GameFixture.TapWhen("PanelFormationWorldBoss(Clone)/BattleBtn");
        GameFixture.Alert(string.Format(GameFixture.Ui(garravex.UIText.alert_select_xxx_card_at_least), DbcManager.GetConfig().world_boss_formation_min));

        long gold = GameFixture.PlayerData().gold;
        int energy = dev.Data.energy, cost = DbcManager.GetConfig().world_boss_energy_cost;
        Host.Tap("PanelFormationWorldBoss(Clone)/AutoPlaceBtn");
        // the energy spent where this client has not heard of it yet: the server's own check
        lock (GameFixture.Server.World) dev.Data.energy = cost - 1;
        Host.Tap("PanelFormationWorldBoss(Clone)/BattleBtn");
        GameFixture.Alert(GameFixture.Ui(garravex.UIText.alert_energy_not_enough));
        Assert.Equal(remain, dev.WorldBossRemain);
        lock (GameFixture.Server.World) dev.Data.energy = energy;
        Host.Tap("PanelFormationWorldBoss(Clone)/BattleBtn");
        // the server's damage, replayed, then the chest's grade
        GameFixture.RunUntil(() => GameFixture.Active("PanelBattleEnd(Clone)/Container/WorldBossBattleVictory/WorldBossChestGrade/GradeF") != null, 60f);
        Assert.Equal(remain - 1, dev.WorldBossRemain);
        GameFixture.RunUntil(() => GameFixture.Text("PanelBattleEnd(Clone)/Container/BattleWorldBoss/Damage") == (dev.WorldBossDamage - damage).ToString("N0"));
        Assert.Equal(gold + 100, GameFixture.PlayerData().gold);
        Assert.Equal(energy - cost, dev.Data.energy);
        Assert.Equal(energy - cost, Data.PlayerDataMgr.User.BaseAttr.Energy);

        // the count has ended: a tap opens the chest, and its items show
        Host.Tap("PanelBattleEnd(Clone)/Container/PanelBtn");
        Host.Wait(1f);
        GameFixture.RunUntil(() => GameFixture.Text("WorldBossLootSlot(Clone)/LootCount") == "x100");
        Assert.Equal(GameFixture.Ui(garravex.UIText.text_chest_reward), GameFixture.Text("PanelBattleLootWorldBossChest(Clone)/ChestRewardText"));
        Assert.NotNull(GameFixture.Active("PanelBattleLootWorldBossChest(Clone)/ChestGrade/GradeF"));

        // back at the world boss (the battle's jump): the rank list has the player's damage
        GameFixture.TapWhen("PanelBattleLootWorldBossChest(Clone)/OkBtn");
        GameFixture.RunUntil(() =>
        {
            if (GameFixture.Active("PanelBattleEnd(Clone)/Container/PanelBtn") != null) Host.Tap("PanelBattleEnd(Clone)/Container/PanelBtn");
            Host.Wait(0.5f);
            return GameFixture.Text("PanelWorldBoss(Clone)/MyDamage") == dev.WorldBossDamage.ToString();
        }, 30f);
        Assert.Equal("1", GameFixture.Text("PanelWorldBoss(Clone)/MyRank"));
        Tab("PanelWorldBoss(Clone)", 1);
        GameFixture.RunUntil(() => GameFixture.Text("WorldBossRankBar(Clone)/PlayerName#0") == GameFixture.PlayerData().name);
        Assert.Equal(dev.WorldBossDamage.ToString(), GameFixture.Text("WorldBossRankBar(Clone)/WorldBossDamage#0"));

        // the boss's settlement: the reward of the level the damage reached, which the next log-in into the city shows
        int diamond = dev.Data.diamond;
        GameFixture.EnterCity();
        GameFixture.TapWhen("MapBtn/AnimBtn");
        GameFixture.Gm(".boss_settle 0");
        GameFixture.RunUntil(() => dev.WorldBossDamage == 0);
        Assert.Equal(diamond + DbcManager.GetWorldBossLevel(dev.Data.world_boss_settle.level).diamond_reward, dev.Data.diamond);
        GameFixture.EnterCity();
        GameFixture.RunUntil(() => !string.IsNullOrEmpty(GameFixture.Text("PanelWorldBossReward(Clone)/OkBtn/OkBtnName")));
        Host.Tap("PanelWorldBossReward(Clone)/OkBtn");
        Assert.Null(dev.Data.world_boss_settle);
    }

    /// <summary>Empties the arena formation's saved cards, so the panel opens with none placed.</summary>
    static void ClearFormation() { GamePrefs.GetArenaFormation()?.Clear(); }

    /// <summary>Picks the first waiting card, starts the battle with auto play and taps through
    /// the dialogs and the end panel until the arena score shows; returns the dialogs' lines.</summary>
    static List<string> FightToArenaScore(string formationPanel)
    {
        List<string> lines = new List<string>();
        GameFixture.TapWhen("FormationWaitCardSlot(Clone)/SlotToggle/m_UncheckBtn#0");
        Host.Tap(formationPanel + "/BattleBtn");
        GameFixture.RunUntil(() =>
        {
            if (GameFixture.Active("PanelNpcDialog(Clone)/NextBtn") != null) { lines.Add(GameFixture.Text("PanelNpcDialog(Clone)/Content")); Host.Tap("PanelNpcDialog(Clone)/NextBtn"); }
            else if (GameFixture.Active("AutoToggle/m_UncheckBtn") != null) Host.Tap("AutoToggle/m_UncheckBtn");
            Host.Wait(0.5f);
            return GameFixture.Active("PanelBattleEnd(Clone)") != null;
        }, 120f);
        GameFixture.RunUntil(() =>
        {
            // the end panel's parts hide behind the NPC's dialog
            if (GameFixture.Active("PanelNpcDialog(Clone)/NextBtn") != null) { Assert.Null(GameFixture.Active("BattleVictory")); lines.Add(GameFixture.Text("PanelNpcDialog(Clone)/Content")); Host.Tap("PanelNpcDialog(Clone)/NextBtn"); }
            else if (GameFixture.Active("PanelBattleEnd(Clone)/Container/PanelBtn") != null) Host.Tap("PanelBattleEnd(Clone)/Container/PanelBtn");
            Host.Wait(0.5f);
            return GameFixture.Active("PanelBattleEnd(Clone)/Container/BattleArenaScore/UserName") != null;
        }, 60f);
        Assert.Equal(GameFixture.PlayerData().name, GameFixture.Text("PanelBattleEnd(Clone)/Container/BattleArenaScore/UserName"));
        return lines;
    }

    [Fact]
    public void ArenaNpcChallengeEndsWithTheArenaScore()
    {
        ClearFormation();
        GameFixture.PlayerData().arena_npc.Add(new pb.common.ArenaNpc { id = 2, locked = true });
        OpenFromMap("ArenaCheck", "PanelArena(Clone)");
        Tab("PanelArena(Clone)", 1);
        int ticket = GameFixture.PlayerData().ticket, point = Arena().arena_point;
        // a ready NPC's bar shows its challenge, not a resting one's countdown
        GameFixture.RunUntil(() => GameFixture.Active("ArenaNpcBar(Clone)/ChallengeBtn#0") != null);
        Assert.False(Host.Find("ArenaNpcBar(Clone)/ChallengeBtn#0").GetComponentInParent<ArenaNpcBar>().NpcCountdown.gameObject.activeInHierarchy);
        // a locked NPC's bar shows no rewards
        ArenaNpcBar locked = Host.Find("ArenaNpcBar(Clone)/LockedBtn").GetComponentInParent<ArenaNpcBar>();
        Assert.False(locked.GloryReward.gameObject.activeInHierarchy || locked.DiamondReward.gameObject.activeInHierarchy);
        GameFixture.TapWhen("ArenaNpcBar(Clone)/ChallengeBtn#0");
        // no card in the formation: the server's check
        GameFixture.TapWhen("PanelFormationArenaNpc(Clone)/BattleBtn");
        GameFixture.Alert(GameFixture.Ui(garravex.UIText.alert_please_select_card_to_fight));
        Assert.Equal(ticket, GameFixture.PlayerData().ticket);

        // the NPC speaks before the battle and after it
        List<string> lines = FightToArenaScore("PanelFormationArenaNpc(Clone)");
        garravex.ArenaNpc npc = DbcManager.GetArenaNpc(1);
        Assert.Equal(2, lines.Count);
        Assert.Equal(DbcManager.GetGlobalText(DbcManager.GetNpcDialog(npc.dialog.battle_enter_dialog_id).Last().content_lang_id), lines[0]);
        Assert.Equal(DbcManager.GetGlobalText(npc.name_lang_id), GameFixture.Text("PanelBattleEnd(Clone)/Container/BattleArenaScore/RivalName"));
        Assert.Equal(ticket - 1, GameFixture.PlayerData().ticket);
        Assert.Equal(point + 10, Arena().arena_point);

        // back in the arena, the beaten NPC rests: its bar counts down to its return
        GameFixture.RunUntil(() =>
        {
            if (GameFixture.Active("PanelBattleEnd(Clone)/Container/PanelBtn") != null) Host.Tap("PanelBattleEnd(Clone)/Container/PanelBtn");
            Host.Wait(0.5f);
            return GameFixture.Active("ArenaNpcBar(Clone)/NotReadyBtn") != null;
        }, 60f);
        ArenaInfo.NpcInfo rested = Data.PlayerDataMgr.User.ArenaInfo.NpcId2Info[1];
        GameFixture.RunUntil(() => GameFixture.Text("ArenaNpcBar(Clone)/NotReadyBtn/NpcCountdown") == Utility.LongTimeFormat((int)(rested.RefreshUtc - Data.PlayerDataMgr.GetUtcNow())));
    }

    [Fact]
    public void ArenaDuelListRefreshAndBattleEndWithTheArenaScore()
    {
        ClearFormation();
        OpenFromMap("ArenaCheck", "PanelArena(Clone)");
        Tab("PanelArena(Clone)", 0);
        GameFixture.RunUntil(() => GameFixture.Active("ArenaDuelPlayerBar(Clone)/ChallengeBtn#0") != null);
        // the list just came: its countdown shows, and a refresh waits for it
        Assert.NotNull(GameFixture.Active("TableArenaDuel(Clone)/RefreshCountdownText"));
        Host.Tap("TableArenaDuel(Clone)/RefreshBtn");
        GameFixture.Alert(GameFixture.Ui(garravex.UIText.alert_refresh_cooldowning));
        // the countdown over (on the server; the tab asks again): a new list and a new countdown
        GameServer.Player dev = GameFixture.Server.World.Accounts["dev"];
        dev.ArenaDuelRefreshUtc = 0;
        Tab("PanelArena(Clone)", 1);
        Tab("PanelArena(Clone)", 0);
        GameFixture.RunUntil(() => GameFixture.Active("ArenaDuelPlayerBar(Clone)/ChallengeBtn#0") != null);
        Host.Wait(0.5f);
        GameFixture.RunUntil(() => GameFixture.Active("TableArenaDuel(Clone)/RefreshCountdownText") == null);
        Host.Tap("TableArenaDuel(Clone)/RefreshBtn");
        GameFixture.RunUntil(() => dev.ArenaDuelRefreshUtc > 0);
        Host.Wait(0.5f);
        Assert.Null(GameFixture.Active("PanelAlert(Clone)"));
        GameFixture.RunUntil(() => GameFixture.Active("TableArenaDuel(Clone)/RefreshCountdownText") != null);
        string rival = GameFixture.Text("ArenaDuelPlayerBar(Clone)/PlayerName#0");
        int point = Arena().arena_point;
        GameFixture.TapWhen("ArenaDuelPlayerBar(Clone)/ChallengeBtn#0");
        GameFixture.RunUntil(() => GameFixture.Active("PanelFormationArenaDuel(Clone)/BattleBtn") != null);
        FightToArenaScore("PanelFormationArenaDuel(Clone)");
        Assert.Equal(rival, GameFixture.Text("PanelBattleEnd(Clone)/Container/BattleArenaScore/RivalName"));
        Assert.Equal(point + 10, Arena().arena_point);
    }

    [Fact]
    public void ArenaRevengeEndsWithTheArenaScore()
    {
        ClearFormation();
        OpenFromMap("ArenaCheck", "PanelArena(Clone)");
        Tab("PanelArena(Clone)", 2);
        GameFixture.TapWhen("ArenaRevengeRecordBar(Clone)/RevengeBtn#0");
        GameFixture.RunUntil(() => GameFixture.Active("PanelFormationArenaRevenge(Clone)/BattleBtn") != null);
        int point = Arena().arena_point;
        FightToArenaScore("PanelFormationArenaRevenge(Clone)");
        Assert.Equal(point + 10, Arena().arena_point);

        // back in the arena the record is revenged: its button says so
        GameFixture.RunUntil(() =>
        {
            if (GameFixture.Active("PanelArena(Clone)") != null) return true;
            if (GameFixture.Active("PanelBattleEnd(Clone)/Container/PanelBtn") != null) Host.Tap("PanelBattleEnd(Clone)/Container/PanelBtn");
            Host.Wait(0.5f);
            return false;
        }, 60f);
        Tab("PanelArena(Clone)", 2);
        GameFixture.TapWhen("ArenaRevengeRecordBar(Clone)/ClearedBtn#0");
        GameFixture.Alert(GameFixture.Ui(garravex.UIText.alert_revenge_successfully));
    }
}
