// Stand-in game server's battle handlers: the BATTLE_C_* requests (every battle start, gem moves, spell casts,
// auto fight, revive, give-up). A start is answered with its BATTLE_S_BATTLE_START_* code, then S_BATTLE_START
// and the first S_BATTLE_ACTION list; a win or loss sends the pushes and S_BATTLE_END before the last actions.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class World
    {
        /// <summary>The cards used on won dungeon floors, all players together, by dungeon type (USER_S_GET_CARD_USED).</summary>
        public readonly Dictionary<commdef.DUNGEON_TYPE, List<pb.user.BattleCardUsed>> CardUsed = new Dictionary<commdef.DUNGEON_TYPE, List<pb.user.BattleCardUsed>>();
    }

    public static partial class Handlers
    {
        // Plainest loot of a won battle.
        const int LootGold = 100, LootCardExp = 50, LootGlory = 10, ArenaPointWin = 10, ArenaPointLose = 5;

        static pb.common.Card FindCard(Player p, int id)
        {
            pb.common.Card card = p.Data.card_in_bag.Find(x => x.id == id);
            return card ?? p.Data.card_in_storage.Find(x => x.id == id);
        }

        /// <summary>The formation's cards as allies. 0 OK, 1 card missing, 2 aid missing, 3 none of the player's own.</summary>
        static int BuildAllies(Player p, List<pb.common.FormationInfo> formation, List<BattleUnit> stage)
        {
            bool own = false;
            foreach (pb.common.FormationInfo f in formation)
            {
                int id = stage.Count + 1;
                if (f.is_aid)
                {
                    pb.common.AidCard aid = p.Data.guild_aid_card.Find(a => a.user_id == f.aid_user_id);
                    if (aid == null) return 2;
                    int[] levels = aid.spells == null ? null : new[] { aid.spells.spell_level_1, aid.spells.spell_level_2, aid.spells.spell_level_3 };
                    int hp = (aid.base_attr == null ? 0 : aid.base_attr.hp) + (aid.extra_attr == null ? 0 : aid.extra_attr.hp);
                    BattleUnit u = BattleSim.TemplateUnit(id, true, f.position_number, aid.template_id, aid.star, aid.awakened, aid.level, hp, levels);
                    u.Aid = true;
                    stage.Add(u);
                    continue;
                }
                pb.common.Card card = FindCard(p, f.card_id);
                if (card == null) return 1;
                stage.Add(BattleSim.CardUnit(id, f.position_number, card, true));
                own = true;
            }
            return own ? 0 : 3;
        }

        /// <summary>The energy the allies cost (card_energy by each own card's born star; aid cards cost nothing), as the formation shows it.</summary>
        static int FormationEnergy(List<BattleUnit> allies)
        {
            int energy = 0;
            foreach (BattleUnit u in allies) if (!u.Aid) energy += Dbc.Int(Dbc.Row("card_energy", Dbc.Int(Dbc.Row("card", u.TemplateId), "born_star")), "energy_cost");
            return energy;
        }

        /// <summary>Takes a started battle's energy and pushes the user's values.</summary>
        static void TakeEnergy(Client c, int energy)
        {
            if (energy <= 0) return;
            c.Player.Data.energy -= energy;
            PushUser(c);
        }

        /// <summary>The monsters of a monster pack (monster_pack or monster_pack_tower) as enemies.</summary>
        static void AddMonsters(List<BattleUnit> stage, string table, int packId, int star, int level)
        {
            JToken pack = Dbc.Row(table, packId);
            if (pack == null || pack["monster"] == null) return;
            foreach (JToken m in pack["monster"])
            {
                stage.Add(BattleSim.TemplateUnit(stage.Count + 1, false, Dbc.Int(m, "number", 1), Dbc.Int(m, "template_id"),
                    Dbc.Int(m, "star", star), m["awakened"] != null && (bool)m["awakened"], Dbc.Int(m, "level", level), 0, null));
            }
        }

        /// <summary>A rival player's cards as enemies: the given formation, else the first cards of the bag.</summary>
        static void AddRivalCards(List<BattleUnit> stage, Player rival, List<pb.common.FormationInfo> formation)
        {
            if (formation != null && formation.Count > 0)
            {
                foreach (pb.common.FormationInfo f in formation)
                {
                    pb.common.Card card = FindCard(rival, f.card_id);
                    if (card != null) stage.Add(BattleSim.CardUnit(stage.Count + 1, f.position_number, card, false));
                }
            }
            for (int i = 0; stage.FindAll(u => !u.Ally).Count == 0 && i < rival.Data.card_in_bag.Count && i < 3; i++)
                stage.Add(BattleSim.CardUnit(stage.Count + 1, i + 1, rival.Data.card_in_bag[i], false));
        }

        static Player Rival(Client c, long userId)
        {
            Player rival;
            return userId != c.Player.Data.user_id && c.World.Players.TryGetValue(userId, out rival) ? rival : null;
        }

        static void SendActions(Client c, List<pb.battle.ActionData> list)
        {
            pb.battle.S_BATTLE_ACTION m = new pb.battle.S_BATTLE_ACTION();
            m.action.AddRange(list);
            c.Send(pb.OPCODE.BATTLE_S_BATTLE_ACTION, m);
        }

        static void StartBattle(Client c, BattleSim b)
        {
            c.Player.Battle = b;
            pb.battle.S_BATTLE_START start = b.StartMessage();
            // The guide's current step (the client counts from 1) waits for the battle scene: this is the newbie battle.
            JArray steps = Dbc.Row("newbie_guide", c.Player.Data.newbie_group_id) as JArray;
            int step = Math.Max(c.Player.Data.newbie_progress, 1);
            start.is_newbie_battle = steps != null && step < steps.Count && (string)steps[step]["complete_type"] == "enter_battle_scene";
            c.Send(pb.OPCODE.BATTLE_S_BATTLE_START, start);
            SendActions(c, b.StageStart());
        }

        static void BATTLE_C_BATTLE_START_CHAPTER(Client c, pb.battle.C_BATTLE_START_CHAPTER m)
        {
            pb.battle.S_BATTLE_START_CHAPTER r = new pb.battle.S_BATTLE_START_CHAPTER();
            JToken row = Dbc.Row("chapter_battle", m.battle_id);
            int chapterId, index;
            commdef.DIFFICULTY difficulty;
            BattleSim b = new BattleSim { Type = commdef.BATTLE_TYPE.PVE_CHAPTER, BattleId = m.battle_id };
            b.Stages.Add(new List<BattleUnit>());
            int err = BuildAllies(c.Player, m.formation, b.Stages[0]);
            int energy = FormationEnergy(b.Stages[0]);
            if (row == null || !ChapterOf(m.battle_id, out chapterId, out difficulty, out index)) r.error_code = pb.battle.S_BATTLE_START_CHAPTER.ERROR_CODE.BATTLE_NOT_EXISTS;
            else if (!ChapterOpen(c.Player, chapterId, difficulty, index)) r.error_code = pb.battle.S_BATTLE_START_CHAPTER.ERROR_CODE.PROGRESS_LIMIT;
            else if (c.Player.Data.energy < energy) r.error_code = pb.battle.S_BATTLE_START_CHAPTER.ERROR_CODE.NOT_ENOUGH_ENERGY;
            else if (err == 1) r.error_code = pb.battle.S_BATTLE_START_CHAPTER.ERROR_CODE.CARD_NOT_EXISTS;
            else if (err == 2) r.error_code = pb.battle.S_BATTLE_START_CHAPTER.ERROR_CODE.AID_NOT_EXISTS;
            else if (err == 3) r.error_code = pb.battle.S_BATTLE_START_CHAPTER.ERROR_CODE.NO_MY_CARD;
            if (r.error_code == pb.battle.S_BATTLE_START_CHAPTER.ERROR_CODE.OK) TakeEnergy(c, energy);
            c.Send(pb.OPCODE.BATTLE_S_BATTLE_START_CHAPTER, r);
            if (r.error_code != pb.battle.S_BATTLE_START_CHAPTER.ERROR_CODE.OK) return;
            AddMonsters(b.Stages[0], "monster_pack", Dbc.Int(row, "monster_pack_id"), 1, 1);
            StartBattle(c, b);
        }

        /// <summary>The chapter, difficulty and 0-based index of a chapter battle id, from the chapter table.</summary>
        static bool ChapterOf(int battleId, out int chapterId, out commdef.DIFFICULTY difficulty, out int index)
        {
            chapterId = 0; difficulty = commdef.DIFFICULTY.LEVEL_NORMAL; index = 0;
            JToken chapters = Dbc.Table("chapter");
            if (chapters == null) return false;
            IEnumerable<JToken> rows = chapters is JArray ? (IEnumerable<JToken>)chapters : ((JObject)chapters).PropertyValues();
            foreach (JToken ch in rows)
            {
                if (ch == null || ch.Type != JTokenType.Object || ch["difficulty"] == null) continue;
                foreach (JProperty d in ((JObject)ch["difficulty"]).Properties())
                {
                    JArray ids = d.Value["battle_id"] as JArray;
                    for (int i = 0; ids != null && i < ids.Count; i++)
                    {
                        if ((int)ids[i] != battleId) continue;
                        chapterId = Dbc.Int(ch, "id");
                        difficulty = (commdef.DIFFICULTY)Enum.Parse(typeof(commdef.DIFFICULTY), d.Name);
                        index = i;
                        return true;
                    }
                }
            }
            return false;
        }

        static bool ChapterOpen(Player p, int chapterId, commdef.DIFFICULTY difficulty, int index)
        {
            pb.common.ChapterProgress cp = p.Data.chapter_progress.Find(x => x.chapter_id == chapterId);
            return cp != null && (difficulty < cp.difficulty || (difficulty == cp.difficulty && index <= cp.progress));
        }

        static void BATTLE_C_BATTLE_START_DUNGEON(Client c, pb.battle.C_BATTLE_START_DUNGEON m)
        {
            pb.battle.S_BATTLE_START_DUNGEON r = new pb.battle.S_BATTLE_START_DUNGEON();
            JToken row = Dbc.Row("dungeon_battle", m.battle_id);
            BattleSim b = new BattleSim { Type = commdef.BATTLE_TYPE.PVE_DUNGEON, BattleId = m.battle_id };
            b.Stages.Add(new List<BattleUnit>());
            int err = BuildAllies(c.Player, m.formation, b.Stages[0]);
            int energy = c.World.OpenActivity(commdef.GAME_ACTIVITY_TYPE.GAT_DUNGEON_FREE) != null ? 0 : FormationEnergy(b.Stages[0]);
            if (row == null) r.error_code = pb.battle.S_BATTLE_START_DUNGEON.ERROR_CODE.BATTLE_NOT_EXISTS;
            else if (c.Player.Data.energy < energy) r.error_code = pb.battle.S_BATTLE_START_DUNGEON.ERROR_CODE.NOT_ENOUGH_ENERGY;
            else if (err == 1) r.error_code = pb.battle.S_BATTLE_START_DUNGEON.ERROR_CODE.CARD_NOT_EXISTS;
            else if (err == 2) r.error_code = pb.battle.S_BATTLE_START_DUNGEON.ERROR_CODE.AID_NOT_EXISTS;
            else if (err == 3) r.error_code = pb.battle.S_BATTLE_START_DUNGEON.ERROR_CODE.NO_MY_CARD;
            if (r.error_code == pb.battle.S_BATTLE_START_DUNGEON.ERROR_CODE.OK) TakeEnergy(c, energy);
            c.Send(pb.OPCODE.BATTLE_S_BATTLE_START_DUNGEON, r);
            if (r.error_code != pb.battle.S_BATTLE_START_DUNGEON.ERROR_CODE.OK) return;
            AddMonsters(b.Stages[0], "monster_pack", Dbc.Int(row, "monster_pack_id"), 1, 1);
            StartBattle(c, b);
        }

        static void BATTLE_C_BATTLE_START_SECRET(Client c, pb.battle.C_BATTLE_START_SECRET m)
        {
            pb.battle.S_BATTLE_START_SECRET r = new pb.battle.S_BATTLE_START_SECRET();
            JToken card = Dbc.Row("card", m.template_id);
            JArray levels = card == null ? null : Dbc.Row("secret_battle", Dbc.Int(card, "born_star")) as JArray;
            JToken row = levels != null && m.level >= 0 && m.level < levels.Count ? levels[m.level] : null;
            BattleSim b = new BattleSim { Type = commdef.BATTLE_TYPE.PVE_SECRET, SecretTemplate = m.template_id, SecretLevel = m.level };
            b.Stages.Add(new List<BattleUnit>());
            int err = BuildAllies(c.Player, m.formation, b.Stages[0]);
            int energy = c.World.OpenActivity(commdef.GAME_ACTIVITY_TYPE.GAT_DUNGEON_FREE) != null ? 0 : Dbc.Int(row, "energy_cost");
            if (row == null || !c.Player.Data.dungeon_secret.Exists(s => s.card_template_id == m.template_id)) r.error_code = pb.battle.S_BATTLE_START_SECRET.ERROR_CODE.BATTLE_NOT_EXISTS;
            else if (c.Player.Data.energy < energy) r.error_code = pb.battle.S_BATTLE_START_SECRET.ERROR_CODE.NOT_ENOUGH_ENERGY;
            else if (err == 1) r.error_code = pb.battle.S_BATTLE_START_SECRET.ERROR_CODE.CARD_NOT_EXISTS;
            else if (err == 2) r.error_code = pb.battle.S_BATTLE_START_SECRET.ERROR_CODE.AID_NOT_EXISTS;
            else if (err == 3) r.error_code = pb.battle.S_BATTLE_START_SECRET.ERROR_CODE.NO_MY_CARD;
            if (r.error_code == pb.battle.S_BATTLE_START_SECRET.ERROR_CODE.OK) TakeEnergy(c, energy);
            c.Send(pb.OPCODE.BATTLE_S_BATTLE_START_SECRET, r);
            if (r.error_code != pb.battle.S_BATTLE_START_SECRET.ERROR_CODE.OK) return;
            // The secret's own card is the enemy.
            b.Stages[0].Add(BattleSim.TemplateUnit(b.Stages[0].Count + 1, false, 1, m.template_id, Dbc.Int(row, "monster_star", 1), false, Dbc.Int(row, "monster_level", 1), 0, null));
            StartBattle(c, b);
        }

        static void BATTLE_C_BATTLE_START_TOWER(Client c, pb.battle.C_BATTLE_START_TOWER m)
        {
            pb.battle.S_BATTLE_START_TOWER r = new pb.battle.S_BATTLE_START_TOWER();
            JToken row = Dbc.Row("tower_battle", m.battle_id);
            BattleSim b = new BattleSim { Type = commdef.BATTLE_TYPE.PVE_TOWER, BattleId = m.battle_id };
            b.Stages.Add(new List<BattleUnit>());
            int err = BuildAllies(c.Player, m.formation, b.Stages[0]);
            int energy = c.World.OpenActivity(commdef.GAME_ACTIVITY_TYPE.GAT_TOWER_FREE) != null ? 0 : Dbc.Int(row, "energy_cost");
            if (row == null) r.error_code = pb.battle.S_BATTLE_START_TOWER.ERROR_CODE.BATTLE_NOT_EXISTS;
            else if (Dbc.Int(row, "stage") > TowerLevel(c.Player, Dbc.Enum<commdef.TOWER_DIFFICULTY>(row, "difficulty")) + 1) r.error_code = pb.battle.S_BATTLE_START_TOWER.ERROR_CODE.LEVEL_CANT_ARRIVE;
            else if (c.Player.Data.energy < energy) r.error_code = pb.battle.S_BATTLE_START_TOWER.ERROR_CODE.NOT_ENOUGH_ENERGY;
            else if (err == 1) r.error_code = pb.battle.S_BATTLE_START_TOWER.ERROR_CODE.WRONG_CARD;
            else if (err == 2) r.error_code = pb.battle.S_BATTLE_START_TOWER.ERROR_CODE.AID_NOT_EXISTS;
            else if (err == 3) r.error_code = pb.battle.S_BATTLE_START_TOWER.ERROR_CODE.NO_MY_CARD;
            if (r.error_code == pb.battle.S_BATTLE_START_TOWER.ERROR_CODE.OK) TakeEnergy(c, energy);
            c.Send(pb.OPCODE.BATTLE_S_BATTLE_START_TOWER, r);
            if (r.error_code != pb.battle.S_BATTLE_START_TOWER.ERROR_CODE.OK) return;
            JArray packs = row["monster_pack_id"] as JArray;
            int packIndex = TowerMonsterIndex(c.Player, Dbc.Enum<commdef.TOWER_DIFFICULTY>(row, "difficulty"));
            int packId = packs == null || packs.Count == 0 ? 0 : (int)packs[packIndex % packs.Count];
            AddMonsters(b.Stages[0], "monster_pack_tower", packId, Dbc.Int(row, "monster_star", 1), Dbc.Int(row, "monster_level", 1));
            StartBattle(c, b);
        }

        static void BATTLE_C_BATTLE_START_ARENA_NPC(Client c, pb.battle.C_BATTLE_START_ARENA_NPC m)
        {
            pb.battle.S_BATTLE_START_ARENA_NPC r = new pb.battle.S_BATTLE_START_ARENA_NPC();
            JToken row = Dbc.Row("arena_npc", m.battle_id);
            pb.common.ArenaNpc npc = c.Player.Data.arena_npc.Find(n => n.id == m.battle_id);
            BattleSim b = new BattleSim { Type = commdef.BATTLE_TYPE.PVE_ARENA_NPC, BattleId = m.battle_id };
            b.Stages.Add(new List<BattleUnit>());
            int err = BuildAllies(c.Player, m.formation, b.Stages[0]);
            if (row == null || npc == null || npc.locked) r.error_code = pb.battle.S_BATTLE_START_ARENA_NPC.ERROR_CODE.BATTLE_NOT_EXISTS;
            else if (c.Player.Data.arena_weekly_settle_end_utc > 0) r.error_code = pb.battle.S_BATTLE_START_ARENA_NPC.ERROR_CODE.CANT_FIGHT_WHEN_SETTLE;
            else if (!npc.ready) r.error_code = pb.battle.S_BATTLE_START_ARENA_NPC.ERROR_CODE.TIME_LIMIT;
            else if (c.Player.Data.ticket < 1) r.error_code = pb.battle.S_BATTLE_START_ARENA_NPC.ERROR_CODE.NOT_ENOUGH_TICKET;
            else if (err == 1) r.error_code = pb.battle.S_BATTLE_START_ARENA_NPC.ERROR_CODE.CARD_NOT_EXISTS;
            else if (err == 2) r.error_code = pb.battle.S_BATTLE_START_ARENA_NPC.ERROR_CODE.CANT_USE_AID;
            else if (err == 3) r.error_code = pb.battle.S_BATTLE_START_ARENA_NPC.ERROR_CODE.NO_MY_CARD;
            if (r.error_code == pb.battle.S_BATTLE_START_ARENA_NPC.ERROR_CODE.OK)
            {
                c.Player.Data.ticket -= 1;
                PushUser(c);
            }
            c.Send(pb.OPCODE.BATTLE_S_BATTLE_START_ARENA_NPC, r);
            if (r.error_code != pb.battle.S_BATTLE_START_ARENA_NPC.ERROR_CODE.OK) return;
            // The pack of the first level range the player's level fits, else the last.
            int packId = 0;
            foreach (JToken pack in row["monster_pack"] ?? new JArray())
            {
                packId = Dbc.Int(pack, "pack_id");
                if (c.Player.Data.level <= Dbc.Int(pack, "user_level_range")) break;
            }
            AddMonsters(b.Stages[0], "monster_pack", packId, 1, 1);
            StartBattle(c, b);
        }

        static void BATTLE_C_BATTLE_START_ARENA_DUEL(Client c, pb.battle.C_BATTLE_START_ARENA_DUEL m)
        {
            pb.battle.S_BATTLE_START_ARENA_DUEL r = new pb.battle.S_BATTLE_START_ARENA_DUEL();
            Player rival = Rival(c, m.rival_user_id);
            pb.arena.DuelPlayer duel = ArenaDuelList(c).Find(d => d.uid == m.rival_user_id);
            BattleSim b = new BattleSim { Type = commdef.BATTLE_TYPE.PVE_ARENA_DUEL, RivalUserId = m.rival_user_id };
            b.Stages.Add(new List<BattleUnit>());
            int err = BuildAllies(c.Player, m.formation, b.Stages[0]);
            if (rival == null || duel == null) r.error_code = pb.battle.S_BATTLE_START_ARENA_DUEL.ERROR_CODE.RIVAL_NOT_EXISTS;
            else if (duel.is_voctory) r.error_code = pb.battle.S_BATTLE_START_ARENA_DUEL.ERROR_CODE.ALREADY_VICTORY;
            else if (c.Player.Data.arena_weekly_settle_end_utc > 0) r.error_code = pb.battle.S_BATTLE_START_ARENA_DUEL.ERROR_CODE.CANT_FIGHT_WHEN_SETTLE;
            else if (c.Player.Data.ticket < 1) r.error_code = pb.battle.S_BATTLE_START_ARENA_DUEL.ERROR_CODE.NOT_ENOUGH_TICKET;
            else if (err == 1) r.error_code = pb.battle.S_BATTLE_START_ARENA_DUEL.ERROR_CODE.CARD_NOT_EXISTS;
            else if (err == 2) r.error_code = pb.battle.S_BATTLE_START_ARENA_DUEL.ERROR_CODE.CANT_USE_AID;
            else if (err == 3) r.error_code = pb.battle.S_BATTLE_START_ARENA_DUEL.ERROR_CODE.NO_MY_CARD;
            if (r.error_code == pb.battle.S_BATTLE_START_ARENA_DUEL.ERROR_CODE.OK)
            {
                c.Player.Data.ticket -= 1;
                PushUser(c);
            }
            c.Send(pb.OPCODE.BATTLE_S_BATTLE_START_ARENA_DUEL, r);
            if (r.error_code != pb.battle.S_BATTLE_START_ARENA_DUEL.ERROR_CODE.OK) return;
            AddRivalCards(b.Stages[0], rival, rival.Data.arena_defense_formation);
            b.RivalName = rival.Data.name;
            StartBattle(c, b);
        }

        static void BATTLE_C_BATTLE_START_ARENA_REVENGE(Client c, pb.battle.C_BATTLE_START_ARENA_REVENGE m)
        {
            pb.battle.S_BATTLE_START_ARENA_REVENGE r = new pb.battle.S_BATTLE_START_ARENA_REVENGE();
            pb.arena.RevengePlayer rec = ArenaRevengeList(c).Find(x => x.id == m.id);
            Player rival = rec == null ? null : Rival(c, rec.user_id);
            BattleSim b = new BattleSim { Type = commdef.BATTLE_TYPE.PVE_ARENA_REVENGE, RevengeId = m.id, RivalUserId = rival == null ? 0 : rival.Data.user_id };
            b.Stages.Add(new List<BattleUnit>());
            int err = BuildAllies(c.Player, m.formation, b.Stages[0]);
            if (rival == null) r.error_code = pb.battle.S_BATTLE_START_ARENA_REVENGE.ERROR_CODE.RIVAL_NOT_EXISTS;
            else if (rec.revenge_result == pb.arena.RevengePlayer.REVENGE_RESULT.VICTORY) r.error_code = pb.battle.S_BATTLE_START_ARENA_REVENGE.ERROR_CODE.ALREADY_VICTORY;
            else if (c.Player.Data.arena_weekly_settle_end_utc > 0) r.error_code = pb.battle.S_BATTLE_START_ARENA_REVENGE.ERROR_CODE.CANT_FIGHT_WHEN_SETTLE;
            else if (c.Player.Data.ticket < 1) r.error_code = pb.battle.S_BATTLE_START_ARENA_REVENGE.ERROR_CODE.NOT_ENOUGH_TICKET;
            else if (err == 1) r.error_code = pb.battle.S_BATTLE_START_ARENA_REVENGE.ERROR_CODE.CARD_NOT_EXISTS;
            else if (err == 2) r.error_code = pb.battle.S_BATTLE_START_ARENA_REVENGE.ERROR_CODE.CANT_USE_AID;
            else if (err == 3) r.error_code = pb.battle.S_BATTLE_START_ARENA_REVENGE.ERROR_CODE.NO_MY_CARD;
            if (r.error_code == pb.battle.S_BATTLE_START_ARENA_REVENGE.ERROR_CODE.OK)
            {
                c.Player.Data.ticket -= 1;
                PushUser(c);
            }
            c.Send(pb.OPCODE.BATTLE_S_BATTLE_START_ARENA_REVENGE, r);
            if (r.error_code != pb.battle.S_BATTLE_START_ARENA_REVENGE.ERROR_CODE.OK) return;
            AddRivalCards(b.Stages[0], rival, rival.Data.arena_defense_formation);
            b.RivalName = rival.Data.name;
            StartBattle(c, b);
        }

        /// <summary>Two rounds, each the player's round formation against the rival's defense of that round.</summary>
        static void BATTLE_C_BATTLE_START_GUILD(Client c, pb.battle.C_BATTLE_START_GUILD m)
        {
            pb.battle.S_BATTLE_START_GUILD r = new pb.battle.S_BATTLE_START_GUILD();
            Player rival = Rival(c, m.rival_user_id);
            // A rival who is not a seeded player defends with the rounds the opponent guild's data gives.
            Guild own = c.World.GuildOf(c.Player);
            pb.guild.S_QUERY_RIVAL_FORMATION defense = rival != null || own == null || own.Opponent == null ? null : c.World.GuildRivalFormation(own.Opponent, m.rival_user_id);
            BattleSim b = new BattleSim { Type = commdef.BATTLE_TYPE.PVE_GUILD_BATTLE, RivalUserId = m.rival_user_id };
            b.Stages.Add(new List<BattleUnit>());
            b.Stages.Add(new List<BattleUnit>());
            int err = BuildAllies(c.Player, m.round_1, b.Stages[0]);
            int err2 = BuildAllies(c.Player, m.round_2, b.Stages[1]);
            bool shared = m.round_1.Exists(a => !a.is_aid && m.round_2.Exists(x => !x.is_aid && x.card_id == a.card_id));
            if (c.Player.Data.guild_info == null) r.error_code = pb.battle.S_BATTLE_START_GUILD.ERROR_CODE.NOT_IN_GUILD;
            else if (rival == null && (defense == null || defense.round_1.Count == 0)) r.error_code = pb.battle.S_BATTLE_START_GUILD.ERROR_CODE.RIVAL_NOT_EXISTS;
            else if (err == 1 || err2 == 1) r.error_code = pb.battle.S_BATTLE_START_GUILD.ERROR_CODE.CARD_NOT_EXISTS;
            else if (err == 2 || err2 == 2) r.error_code = pb.battle.S_BATTLE_START_GUILD.ERROR_CODE.CANT_USE_AID;
            else if (err == 3 || err2 == 3) r.error_code = pb.battle.S_BATTLE_START_GUILD.ERROR_CODE.NO_MY_CARD;
            else if (shared) r.error_code = pb.battle.S_BATTLE_START_GUILD.ERROR_CODE.CANT_USE_SAME_CARD;
            c.Send(pb.OPCODE.BATTLE_S_BATTLE_START_GUILD, r);
            if (r.error_code != pb.battle.S_BATTLE_START_GUILD.ERROR_CODE.OK) return;
            if (rival == null)
            {
                for (int i = 0; i < 2; i++)
                    foreach (pb.guild.RivalCard rc in i == 0 ? defense.round_1 : defense.round_2)
                        b.Stages[i].Add(BattleSim.TemplateUnit(b.Stages[i].Count + 1, false, rc.position_number, rc.template_id, rc.star, rc.awakened, rc.level, 0, null));
                b.RivalName = own.Opponent.Member(m.rival_user_id) == null ? "" : own.Opponent.Member(m.rival_user_id).user_name;
                b.RivalGuildName = own.Opponent.Info.guild_name;
                StartBattle(c, b);
                return;
            }
            AddRivalCards(b.Stages[0], rival, rival.Data.guild_defense_formation_round_1);
            AddRivalCards(b.Stages[1], rival, rival.Data.guild_defense_formation_round_2);
            b.RivalName = rival.Data.name;
            b.RivalGuildName = rival.Data.guild_info == null ? "" : rival.Data.guild_info.guild_name;
            StartBattle(c, b);
        }

        static void BATTLE_C_MOVE_GEM(Client c, pb.battle.C_MOVE_GEM m)
        {
            BattleSim b = c.Player.Battle;
            if (b == null || b.Ended) return;
            bool won;
            List<pb.battle.ActionData> list = b.Move(m.src, m.dst, out won);
            // The client only sends swaps that make a line on its board; one that makes none here
            // is played as the server's own move so the client never waits on nothing.
            if (list == null) list = b.Auto(out won);
            Replay(c, b, list, won);
        }

        static void BATTLE_C_CAST_SPELL(Client c, pb.battle.C_CAST_SPELL m)
        {
            BattleSim b = c.Player.Battle;
            if (b == null || b.Ended) return;
            bool won;
            Replay(c, b, b.Cast(m.spell_id, m.target, out won), won);
        }

        static void BATTLE_C_AUTO(Client c, pb.battle.C_AUTO m)
        {
            BattleSim b = c.Player.Battle;
            if (b == null || b.Ended || m.stage_index != b.StageIndex) return;
            if (m.focus_targetSpecified) b.FocusTarget = m.focus_target;
            bool won;
            Replay(c, b, b.Auto(out won), won);
        }

        /// <summary>A won battle's settlement goes before the actions that end it.</summary>
        static void Replay(Client c, BattleSim b, List<pb.battle.ActionData> list, bool won)
        {
            if (won) Settle(c, b, true);
            SendActions(c, list);
        }

        static void BATTLE_C_REVIVE(Client c, pb.battle.C_REVIVE m)
        {
            BattleSim b = c.Player.Battle;
            // No battle waits for a revive (a second tap, a battle over): nothing is taken, and no reply the client could
            // take for a revive (its codes are OK and NOT_ENOUGH_DIAMOND).
            if (b == null || !b.AwaitRevive) return;
            pb.battle.S_REVIVE r = new pb.battle.S_REVIVE();
            if (c.Player.Data.diamond < BattleSim.ReviveDiamond) r.error_code = pb.battle.S_REVIVE.ERROR_CODE.NOT_ENOUGH_DIAMOND;
            else
            {
                c.Player.Data.diamond -= BattleSim.ReviveDiamond;
                PushUser(c);
            }
            c.Send(pb.OPCODE.BATTLE_S_REVIVE, r);
            if (r.error_code == pb.battle.S_REVIVE.ERROR_CODE.OK) SendActions(c, b.Revive());
        }

        static void BATTLE_C_NOT_REVIVE(Client c, pb.battle.C_NOT_REVIVE m)
        {
            BattleSim b = c.Player.Battle;
            if (b != null) Settle(c, b, false);
            c.Send(pb.OPCODE.BATTLE_S_NOT_REVIVE, new pb.battle.S_NOT_REVIVE());
        }

        static void BATTLE_C_GIVE_UP(Client c, pb.battle.C_GIVE_UP m)
        {
            BattleSim b = c.Player.Battle;
            pb.battle.S_GIVE_UP r = new pb.battle.S_GIVE_UP { stage_index = m.stage_index };
            if (b == null || b.Ended) r.error_code = pb.battle.S_GIVE_UP.ERROR_CODE.NOT_IN_BATTLE;
            c.Send(pb.OPCODE.BATTLE_S_GIVE_UP, r);
            if (r.error_code != pb.battle.S_GIVE_UP.ERROR_CODE.OK) return;
            Settle(c, b, false);
            SendActions(c, b.Lose());
        }

        /// <summary>Applies a battle's outcome to the player, sends the pushes, then S_BATTLE_END.</summary>
        static void Settle(Client c, BattleSim b, bool win)
        {
            Player p = c.Player;
            p.Battle = null;
            pb.battle.S_BATTLE_END end = new pb.battle.S_BATTLE_END { result = win ? commdef.BATTLE_RESULT.BR_WIN : commdef.BATTLE_RESULT.BR_LOSE };
            bool arena = b.Type == commdef.BATTLE_TYPE.PVE_ARENA_NPC || b.Type == commdef.BATTLE_TYPE.PVE_ARENA_DUEL || b.Type == commdef.BATTLE_TYPE.PVE_ARENA_REVENGE;
            if (win && b.Type != commdef.BATTLE_TYPE.PVE_GUILD_BATTLE && !arena)
            {
                // the double gold and double exp activities multiply the loot by their param, the double exp item's time doubles the exp
                end.loot_gold = LootGold * c.World.ActivityParam(commdef.GAME_ACTIVITY_TYPE.GAT_DOUBLE_GOLD, 1);
                end.loot_card_exp = LootCardExp * c.World.ActivityParam(commdef.GAME_ACTIVITY_TYPE.GAT_DOUBLE_EXP, 1)
                    * (p.Data.double_exp != null && p.Data.double_exp.expired_utc > World.UtcNow() ? 2 : 1);
                p.Data.gold += end.loot_gold;
                pb.card.S_UPDATE cards = new pb.card.S_UPDATE();
                foreach (BattleUnit u in b.Stages[0])
                {
                    pb.common.Card card = u.Ally && u.CardId != 0 ? FindCard(p, u.CardId) : null;
                    if (card == null) continue;
                    card.exp += end.loot_card_exp;
                    cards.card.Add(card);
                }
                if (cards.card.Count > 0) c.Send(pb.OPCODE.CARD_S_UPDATE, cards);
            }
            if (arena) end.arena_result = ArenaSettle(c, b, win);
            if (b.Type == commdef.BATTLE_TYPE.PVE_GUILD_BATTLE)
            {
                end.guild_duel_result = GuildDuelSettle(c, b, win);
                c.World.GuildAttackEnd(p, b.RivalUserId, win);
            }
            if (win && b.Type == commdef.BATTLE_TYPE.PVE_CHAPTER) end.chapter_pass_reward = ChapterWin(c, b.BattleId);
            if (win && b.Type == commdef.BATTLE_TYPE.PVE_DUNGEON) end.loot_chest = DungeonLoot(c, b.BattleId, DungeonWin(c, b));
            if (end.chapter_pass_reward) QuestCount(c, "chapter_clear");
            if (win && b.Type == commdef.BATTLE_TYPE.PVE_SECRET) end.loot_chest = SecretLoot(c, b.SecretTemplate);
            if (win && b.Type == commdef.BATTLE_TYPE.PVE_TOWER) TowerWin(c, b.BattleId);
            if (win && arena) end.loot_glory = LootGlory;
            if (win) QuestCount(c, "battle_win");
            PushUser(c);
            c.Send(pb.OPCODE.BATTLE_S_BATTLE_END, end);
        }

        /// <summary>Moves the chapter's progress past a first-cleared battle; true when that cleared the chapter's
        /// last normal battle (the chapter-clear reward), which also opens the next chapter.</summary>
        static bool ChapterWin(Client c, int battleId)
        {
            int chapterId, index;
            commdef.DIFFICULTY difficulty;
            if (!ChapterOf(battleId, out chapterId, out difficulty, out index)) return false;
            pb.common.ChapterProgress cp = c.Player.Data.chapter_progress.Find(x => x.chapter_id == chapterId);
            if (cp == null || cp.difficulty != difficulty || cp.progress != index) return false;
            pb.user.S_CHAPTER_UPDATE up = new pb.user.S_CHAPTER_UPDATE();
            JToken battles = Dbc.Row("chapter", chapterId)["difficulty"];
            JArray ids = battles[difficulty.ToString()]["battle_id"] as JArray;
            bool cleared = index + 1 >= ids.Count;
            if (!cleared) cp.progress = index + 1;
            else if (battles[(difficulty + 1).ToString()] != null)
            {
                cp.difficulty = difficulty + 1;
                cp.progress = 0;
            }
            up.chapter_progress.Add(cp);
            if (cleared && difficulty == commdef.DIFFICULTY.LEVEL_NORMAL && Dbc.Row("chapter", chapterId + 1) != null
                && !c.Player.Data.chapter_progress.Exists(x => x.chapter_id == chapterId + 1))
            {
                pb.common.ChapterProgress next = new pb.common.ChapterProgress { chapter_id = chapterId + 1, difficulty = commdef.DIFFICULTY.LEVEL_NORMAL, progress = 0 };
                c.Player.Data.chapter_progress.Add(next);
                up.chapter_progress.Add(next);
            }
            c.Send(pb.OPCODE.USER_S_CHAPTER_UPDATE, up);
            if (!cleared || difficulty != commdef.DIFFICULTY.LEVEL_NORMAL) return false;
            // The clear reward the end panel shows: the chapter's rune, with as many extra attributes as its quality.
            JToken rune = Dbc.Row("chapter", chapterId)["clear_reward_rune"];
            if (rune != null && Dbc.Enum<commdef.RUNE_TYPE>(rune, "type") != commdef.RUNE_TYPE.RUNE_NONE)
            {
                pb.common.RuneData data = NewRuneData(Dbc.Enum<commdef.RUNE_TYPE>(rune, "type"), Dbc.Int(rune, "star", 1));
                for (int i = 0; i < (int)Dbc.Enum<commdef.RUNE_QUALITY>(rune, "quality"); i++) data.extra_attr.Add(new pb.common.RuneAttrData { attr_type = commdef.ATTR_TYPE.SPEED_FIXED, value = 3 });
                ShopGiveRune(c, data);
            }
            return true;
        }

        /// <summary>A dungeon's progress is the deepest basement cleared (0-based index of its battle + 1); returns the won floor's basement.</summary>
        static int DungeonWin(Client c, BattleSim b)
        {
            int battleId = b.BattleId;
            JToken row = Dbc.Row("dungeon_battle", battleId);
            commdef.DUNGEON_TYPE type = Dbc.Enum<commdef.DUNGEON_TYPE>(row, "dungeon_type");
            int basement = 0;
            JToken all = Dbc.Table("dungeon_battle");
            foreach (JToken d in all is JArray ? (IEnumerable<JToken>)all : ((JObject)all).PropertyValues())
                if (d != null && d.Type == JTokenType.Object && Dbc.Enum<commdef.DUNGEON_TYPE>(d, "dungeon_type") == type && Dbc.Int(d, "battle_id") <= battleId) basement++;
            RecordCardUsed(c.World, type, battleId, b.Stages[0]);
            pb.common.DungeonProgress dp = c.Player.Data.dungeon_progress.Find(x => x.dungeon_type == type);
            if (dp == null) c.Player.Data.dungeon_progress.Add(dp = new pb.common.DungeonProgress { dungeon_type = type });
            if (basement <= dp.progress) return basement;
            dp.progress = basement;
            pb.user.S_DUNGEON_UPDATE up = new pb.user.S_DUNGEON_UPDATE();
            up.dungeon_progress.Add(dp);
            c.Send(pb.OPCODE.USER_S_DUNGEON_UPDATE, up);
            return basement;
        }

        /// <summary>A won dungeon floor's chest: where the dungeon loots runes (dungeon.is_loot_rune), a rune of its
        /// loot_rune_type (one a basement, in turn) with as many stars as the basement; else an essence of the dungeon's
        /// element, of the level the player holds fewest of (the lowest first). Beside it, one secret ticket of the floor's
        /// first monster card (no table names that loot), announced in the chat; the client shows the rune or essence.</summary>
        static pb.battle.Chest DungeonLoot(Client c, int battleId, int basement)
        {
            pb.login.S_INIT_DATA d = c.Player.Data;
            JToken row = Dbc.Row("dungeon_battle", battleId);
            commdef.DUNGEON_TYPE type = Dbc.Enum<commdef.DUNGEON_TYPE>(row, "dungeon_type");
            JToken dungeon = Dbc.Row("dungeon", type);
            JToken pack = Dbc.Row("monster_pack", Dbc.Int(row, "monster_pack_id"));
            int templateId = Dbc.Int(pack["monster"][0], "template_id");
            pb.common.SecretTicket ticket = c.Player.Data.secret_ticket.Find(x => x.card_template == templateId);
            if (ticket == null) c.Player.Data.secret_ticket.Add(ticket = new pb.common.SecretTicket { card_template = templateId });
            ticket.count++;
            pb.user.S_SECRET_TICKET_UPDATE up = new pb.user.S_SECRET_TICKET_UPDATE();
            up.secret_ticket.Add(ticket);
            c.Send(pb.OPCODE.USER_S_SECRET_TICKET_UPDATE, up);
            Announce(c, pb.chat.MESSAGE_TYPE.GAIN_SECRET_ITEM, templateId);
            pb.battle.Chest chest = new pb.battle.Chest { loot_secret_ticket = templateId };
            if ((bool)dungeon["is_loot_rune"])
            {
                JArray runes = (JArray)dungeon["loot_rune_type"];
                commdef.RUNE_TYPE rune = (commdef.RUNE_TYPE)Enum.Parse(typeof(commdef.RUNE_TYPE), (string)runes[(basement - 1) % runes.Count]);
                chest.loot_rune = new pb.battle.ChestLootRune();
                chest.loot_rune.loot_rune.Add(new pb.battle.LootRune { data = ShopGiveRune(c, NewRuneData(rune, basement)) });
                return chest;
            }
            commdef.AWAKEN_MATERIAL element = (commdef.AWAKEN_MATERIAL)Enum.Parse(typeof(commdef.AWAKEN_MATERIAL), "ESSENCE_" + type.ToString().Substring(2));
            pb.common.EssenceInfo essence = new[] { commdef.ESSENCE_LEVEL.LOW, commdef.ESSENCE_LEVEL.MID, commdef.ESSENCE_LEVEL.HIGH }
                .Select(l => d.essence.Find(e => e.type == element && e.level == l) ?? new pb.common.EssenceInfo { type = element, level = l }).OrderBy(e => e.number).First();
            if (!d.essence.Contains(essence)) d.essence.Add(essence);
            essence.number++;
            pb.user.S_ESSENCE_UPDATE eu = new pb.user.S_ESSENCE_UPDATE();
            eu.essence.Add(essence);
            c.Send(pb.OPCODE.USER_S_ESSENCE_UPDATE, eu);
            chest.loot_essence = new pb.common.EssenceInfo { type = element, level = essence.level, number = 1 };
            return chest;
        }

        /// <summary>Counts the allies' cards of a won dungeon floor into the floor's card-used ranking.</summary>
        static void RecordCardUsed(World w, commdef.DUNGEON_TYPE type, int battleId, List<BattleUnit> stage)
        {
            List<pb.user.BattleCardUsed> list;
            if (!w.CardUsed.TryGetValue(type, out list)) w.CardUsed[type] = list = new List<pb.user.BattleCardUsed>();
            pb.user.BattleCardUsed used = list.Find(x => x.battle_id == battleId);
            if (used == null) list.Add(used = new pb.user.BattleCardUsed { battle_id = battleId });
            foreach (BattleUnit u in stage)
            {
                if (!u.Ally) continue;
                pb.user.CardUsedCount n = used.info.Find(x => x.card_template_id == u.TemplateId);
                if (n == null) used.info.Add(n = new pb.user.CardUsedCount { card_template_id = u.TemplateId });
                n.count++;
                used.total_card_count++;
            }
            used.info.Sort((x, y) => y.count.CompareTo(x.count));
        }

        /// <summary>A won secret's chest: one piece of the secret's card (the secret table's loot is card pieces).</summary>
        static pb.battle.Chest SecretLoot(Client c, int templateId)
        {
            pb.common.PieceInfo piece = c.Player.Data.piece.Find(x => x.template_id == templateId);
            if (piece == null) c.Player.Data.piece.Add(piece = new pb.common.PieceInfo { template_id = templateId });
            piece.number++;
            pb.user.S_PIECE_UPDATE up = new pb.user.S_PIECE_UPDATE();
            up.piece.Add(piece);
            c.Send(pb.OPCODE.USER_S_PIECE_UPDATE, up);
            return new pb.battle.Chest { loot_piece = new pb.common.PieceInfo { template_id = templateId, number = 1 } };
        }

        static pb.battle.GuildDuelResult GuildDuelSettle(Client c, BattleSim b, bool win)
        {
            pb.battle.GuildDuelResult r = new pb.battle.GuildDuelResult
            {
                opponent_guild_name = b.RivalGuildName ?? "",
                rival_name = b.RivalName ?? "",
            };
            for (int i = 0; i < 2; i++)
            {
                bool won = win || b.StageIndex > i;
                pb.battle.GuildDuelResultRound round = new pb.battle.GuildDuelResultRound { is_victory = won, rival_hp_lost = won ? 5000 : 0, reward_guild_point = won ? LootGlory : 0, extra_guild_point = 0 };
                if (i == 0) r.round_1 = round; else r.round_2 = round;
                if (won) c.Player.Data.guild_point += round.reward_guild_point;
            }
            return r;
        }
    }
}
