// Stand-in for the game server's battle simulation: the 7x7 gem board, the units of a battle and the action
// lists (pb.battle.ActionData) the client replays. Plainest rules: a swap must make a line of 3+; matched gems
// are removed, the gems above fall and new gems that make no line fill the top; every matched gem deals a fixed
// damage to the focused (else first living) enemy; enemies never act, so the player loses only by giving up.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class Player
    {
        /// <summary>The battle the player is in; null outside battle.</summary>
        public BattleSim Battle;
    }

    /// <summary>Rows of the client's config tables (Resources/Dbc and DbcBoot JSON), read as JSON.</summary>
    public static class Dbc
    {
        static readonly Dictionary<string, JToken> sTables = new Dictionary<string, JToken>();

        public static JToken Table(string name)
        {
            JToken t;
            if (sTables.TryGetValue(name, out t)) return t;
            foreach (string dir in new[] { "Dbc", "DbcBoot" })
            {
                string path = Path.Combine(Settings.ResourcesPath(), dir, name + ".json");
                if (File.Exists(path)) return sTables[name] = JToken.Parse(File.ReadAllText(path));
            }
            return null;
        }

        /// <summary>A row by id (object tables keyed by id or enum name, array tables indexed by id).</summary>
        public static JToken Row(string table, object key)
        {
            JToken t = Table(table);
            if (t is JArray)
            {
                int i = Convert.ToInt32(key);
                return i >= 0 && i < ((JArray)t).Count && t[i].Type != JTokenType.Null ? t[i] : null;
            }
            if (t is JObject) return t[key.ToString()];
            return null;
        }

        public static int Int(JToken row, string field, int dflt = 0)
        {
            JToken v = row == null ? null : row[field];
            return v == null || v.Type == JTokenType.Null ? dflt : (int)v;
        }

        public static T Enum<T>(JToken row, string field) where T : struct
        {
            JToken v = row == null ? null : row[field];
            if (v == null || v.Type == JTokenType.Null) return default(T);
            if (v.Type == JTokenType.String) return (T)System.Enum.Parse(typeof(T), (string)v);
            return (T)System.Enum.ToObject(typeof(T), (int)v);
        }
    }

    public class BattleUnit
    {
        public int Id;
        public bool Ally;
        public bool Aid;
        public int Position;
        public int CardId;          // the player's own card, else 0
        public int TemplateId, Star, Level;
        public bool Awakened;
        public int Hp, MaxHp;
        public List<pb.battle.UnitSpell> Spells = new List<pb.battle.UnitSpell>();
        public int ManaSpellId;
        public commdef.MANA ManaColor;
        public int Mana, MaxMana;

        public bool Dead { get { return Hp <= 0; } }

        public pb.battle.Unit ToPb()
        {
            pb.battle.Unit u = new pb.battle.Unit { unit_id = Id, is_ally = Ally, position_number = Position, hp = Hp, max_hp = MaxHp };
            if (CardId != 0) u.card_id = CardId;
            else { u.template_id = TemplateId; u.star = Star; u.awakened = Awakened; u.level = Level; }
            if (Aid) u.is_aid = true;
            u.spell.AddRange(Spells);
            return u;
        }
    }

    public class BattleSim
    {
        public const int Size = 7;
        public const int DamagePerGem = 40;
        public const int SpellDamage = 150;
        public const int ReviveDiamond = 10;
        static readonly Random sRandom = new Random();

        public commdef.BATTLE_TYPE Type;
        public int BattleId;
        public int SecretTemplate, SecretLevel;
        public long RivalUserId;     // arena duel/revenge and guild battle
        public int RevengeId;
        public string RivalName, RivalGuildName;
        /// <summary>Units of each stage: the allies and the enemies of that stage.</summary>
        public List<List<BattleUnit>> Stages = new List<List<BattleUnit>>();
        public int StageIndex;
        public commdef.MANA[] Board = new commdef.MANA[Size * Size];
        public int TurnUnitId;
        public int FocusTarget;
        public int Number;
        public bool Ended;
        public bool AwaitRevive;
        /// <summary>GM ".mana"/".defeat": at the end of the player's next move the allies' mana is full / the enemies defeat the allies.</summary>
        public bool FillMana, Defeat;

        public List<BattleUnit> Units { get { return Stages[StageIndex]; } }

        public BattleUnit Unit(int id) { return Units.Find(u => u.Id == id); }

        // ---- units ----

        /// <summary>A unit of a card template (monster or rival card); spells at the given levels.</summary>
        public static BattleUnit TemplateUnit(int id, bool ally, int pos, int template, int star, bool awakened, int level, int hp, int[] spellLevels)
        {
            BattleUnit u = new BattleUnit { Id = id, Ally = ally, Position = pos, TemplateId = template, Star = star, Awakened = awakened, Level = level };
            JToken card = Dbc.Row("card", template);
            JToken data = card == null ? null : card[awakened ? "awakened_data" : "normal_data"];
            u.MaxHp = u.Hp = hp > 0 ? hp : Math.Max(1, Dbc.Int(data, "hp", 100)) + 10 * Math.Max(0, level - 1);
            for (int i = 0; i < 3; i++)
            {
                int spellId = Dbc.Int(data, "spell_id_" + (i + 1));
                JToken spell = spellId == 0 ? null : Dbc.Row("spell", spellId);
                if (spell == null) continue;
                pb.battle.UnitSpell s = new pb.battle.UnitSpell { id = spellId, level = spellLevels != null && spellLevels[i] > 0 ? spellLevels[i] : 1 };
                if (Dbc.Enum<commdef.SPELL_TYPE>(spell, "spell_type") == commdef.SPELL_TYPE.SPELL_MANA && u.ManaSpellId == 0)
                {
                    u.ManaSpellId = spellId;
                    u.ManaColor = Dbc.Enum<commdef.MANA>(spell, "main_mana");
                    u.MaxMana = Math.Max(1, Dbc.Int(spell, "mana_cost", 10));
                    s.mana = 0;
                    s.max_mana = u.MaxMana;
                    s.max_cooldown = Dbc.Int(spell, "cooldown");
                }
                u.Spells.Add(s);
            }
            return u;
        }

        /// <summary>A unit of one of the player's own cards.</summary>
        public static BattleUnit CardUnit(int id, int pos, pb.common.Card card, bool ally)
        {
            int hp = (card.base_attr == null ? 0 : card.base_attr.hp) + (card.extra_attr == null ? 0 : card.extra_attr.hp);
            int[] levels = card.spells == null ? null : new[] { card.spells.spell_level_1, card.spells.spell_level_2, card.spells.spell_level_3 };
            BattleUnit u = TemplateUnit(id, ally, pos, card.template_id, card.star, card.awakened, card.level, hp, levels);
            if (ally) u.CardId = card.id;
            return u;
        }

        public pb.battle.S_BATTLE_START StartMessage()
        {
            pb.battle.S_BATTLE_START m = new pb.battle.S_BATTLE_START { battle_type = Type, battle_id = BattleId, secret_card_template = SecretTemplate, secret_level = SecretLevel };
            foreach (List<BattleUnit> stage in Stages)
            {
                pb.battle.StageUnits su = new pb.battle.StageUnits();
                foreach (BattleUnit u in stage) su.unit.Add(u.ToPb());
                m.stage_unit.Add(su);
            }
            return m;
        }

        // ---- actions ----

        pb.battle.ActionData Add(List<pb.battle.ActionData> list)
        {
            pb.battle.ActionData a = new pb.battle.ActionData { number = ++Number };
            list.Add(a);
            return a;
        }

        BattleUnit NextAlly()
        {
            List<BattleUnit> allies = Units.FindAll(u => u.Ally && !u.Dead);
            if (allies.Count == 0) return null;
            int i = allies.FindIndex(u => u.Id == TurnUnitId);
            return allies[(i + 1) % allies.Count];
        }

        /// <summary>Stage start with a full board, then the first ally's turn.</summary>
        public List<pb.battle.ActionData> StageStart()
        {
            List<pb.battle.ActionData> list = new List<pb.battle.ActionData>();
            NewBoard();
            pb.battle.StageStart ss = new pb.battle.StageStart { stage_index = StageIndex };
            if (RivalName != null) ss.rival_name = RivalName;
            if (RivalGuildName != null) ss.rival_guild_name = RivalGuildName;
            // Column by column left to right, bottom to top, as the client consumes them.
            for (int x = 0; x < Size; x++)
                for (int y = 0; y < Size; y++) ss.gem.Add(Board[x + y * Size]);
            Add(list).stage_start = ss;
            TurnUnitId = 0;
            BeginTurn(list);
            return list;
        }

        void BeginTurn(List<pb.battle.ActionData> list)
        {
            BattleUnit next = NextAlly();
            TurnUnitId = next.Id;
            Add(list).turn_start = new pb.battle.TurnStart { unit_id = next.Id };
            Add(list).instruction_all = true;
        }

        bool EnemiesDead() { return !Units.Exists(u => !u.Ally && !u.Dead); }

        BattleUnit Target()
        {
            BattleUnit t = Unit(FocusTarget);
            if (t != null && !t.Ally && !t.Dead) return t;
            List<BattleUnit> enemies = Units.FindAll(u => !u.Ally && !u.Dead);
            enemies.Sort((a, b) => a.Position.CompareTo(b.Position));
            return enemies.Count > 0 ? enemies[0] : null;
        }

        /// <summary>Deals damage to the target (then the next living enemies) as one flutter.</summary>
        pb.battle.Flutter Hit(int damage, BattleUnit first)
        {
            pb.battle.Flutter f = new pb.battle.Flutter();
            BattleUnit t = first != null && !first.Ally && !first.Dead ? first : Target();
            while (damage > 0 && t != null)
            {
                int d = Math.Min(damage, t.Hp);
                damage -= d;
                t.Hp -= d;
                f.damage.Add(new pb.battle.SpellDamage { unit_id = t.Id, type = commdef.SPELL_DAMAGE_TYPE.NORMAL, damage = d });
                pb.battle.UnitUpdate up = new pb.battle.UnitUpdate { unit_id = t.Id, hp = t.Hp };
                if (t.Dead) up.dead = true;
                f.update.Add(up);
                t = Target();
            }
            return f;
        }

        /// <summary>The end of the player's turn: the next ally's turn, or the stage (and battle) end.</summary>
        /// <returns>true when the battle is won by these actions.</returns>
        bool EndTurn(List<pb.battle.ActionData> list)
        {
            if (FillMana)
            {
                FillMana = false;
                pb.battle.Flutter full = new pb.battle.Flutter();
                foreach (BattleUnit u in Units.FindAll(x => x.Ally && !x.Dead && x.ManaSpellId != 0))
                {
                    u.Mana = u.MaxMana;
                    pb.battle.UnitUpdate up = new pb.battle.UnitUpdate { unit_id = u.Id };
                    up.spell.Add(new pb.battle.SpellUpdate { id = u.ManaSpellId, mana = u.Mana });
                    full.update.Add(up);
                }
                Add(list).flutter = full;
            }
            Add(list).turn_end = true;
            if (Defeat && !EnemiesDead())
            {
                Defeat = false;
                pb.battle.Flutter f = new pb.battle.Flutter();
                foreach (BattleUnit u in Units.FindAll(x => x.Ally && !x.Dead))
                {
                    u.Hp = 0;
                    f.update.Add(new pb.battle.UnitUpdate { unit_id = u.Id, hp = 0, dead = true });
                }
                Add(list).flutter = f;
                Ended = AwaitRevive = true;
                Add(list).battle_end = new pb.battle.BattleEnd { can_revive = true, revive_diamond = ReviveDiamond };
                return false;
            }
            if (!EnemiesDead())
            {
                BeginTurn(list);
                return false;
            }
            Add(list).stage_end = new pb.battle.StageEnd { stage_index = StageIndex, win = true };
            if (StageIndex + 1 < Stages.Count)
            {
                StageIndex++;
                list.AddRange(StageStart());
                return false;
            }
            Ended = true;
            Add(list).battle_end = new pb.battle.BattleEnd { can_revive = false };
            return true;
        }

        /// <summary>Battle end after a loss (give-up or refused revive).</summary>
        public List<pb.battle.ActionData> Lose()
        {
            Ended = true;
            List<pb.battle.ActionData> list = new List<pb.battle.ActionData>();
            Add(list).battle_end = new pb.battle.BattleEnd { can_revive = false };
            return list;
        }

        /// <summary>A swap on the player's turn; null when it makes no line (nothing to replay).</summary>
        public List<pb.battle.ActionData> Move(int src, int dst, out bool won)
        {
            won = false;
            if (!Adjacent(src, dst) || !Swap(Board, src, dst)) return null;
            List<pb.battle.ActionData> list = new List<pb.battle.ActionData>();
            Add(list).exchange = new pb.battle.ExchangeGem { src = src, dst = dst };
            int gems = 0;
            for (List<List<int>> groups = Matches(Board); groups.Count > 0; groups = Matches(Board))
            {
                pb.battle.ActionData match = Add(list);
                foreach (List<int> g in groups)
                {
                    commdef.MANA color = Board[g[0]];
                    pb.battle.MatchGem mg = new pb.battle.MatchGem();
                    mg.slot.AddRange(g);
                    foreach (BattleUnit u in Units)
                    {
                        if (!u.Ally || u.Dead || u.ManaSpellId == 0 || u.ManaColor != color || u.Mana >= u.MaxMana) continue;
                        u.Mana = Math.Min(u.MaxMana, u.Mana + g.Count);
                        mg.absorb.Add(new pb.battle.MatchGemAbsorb { unit_id = u.Id, mana = u.Mana });
                    }
                    match.match.Add(mg);
                    foreach (int i in g) Board[i] = commdef.MANA.MANA_NONE;
                    gems += g.Count;
                }
                Add(list).fill.AddRange(Fill());
            }
            pb.battle.Flutter f = Hit(gems * DamagePerGem, null);
            if (f.damage.Count > 0) Add(list).flutter = f;
            won = EndTurn(list);
            return list;
        }

        /// <summary>The server plays the player's move: the first swap that makes a line.</summary>
        public List<pb.battle.ActionData> Auto(out bool won)
        {
            won = false;
            for (int p = 0; p < Size * Size; p++)
                foreach (int q in new[] { p + 1, p + Size })
                    if (Adjacent(p, q) && MakesLine(Board, p, q)) return Move(p, q, out won);
            // No move left: a fresh board, then the same turn again.
            List<pb.battle.ActionData> list = new List<pb.battle.ActionData>();
            NewBoard();
            Add(list).mana_reset.AddRange(RowMajor());
            Add(list).instruction_all = true;
            return list;
        }

        /// <summary>The turn unit casts its full mana spell at the target (or the first living enemy).</summary>
        public List<pb.battle.ActionData> Cast(int spellId, pb.battle.SpellTarget target, out bool won)
        {
            won = false;
            List<pb.battle.ActionData> list = new List<pb.battle.ActionData>();
            BattleUnit caster = Unit(TurnUnitId);
            if (caster == null || caster.ManaSpellId != spellId || caster.Mana < caster.MaxMana)
            {
                Add(list).instruction_all = true;
                return list;
            }
            caster.Mana = 0;
            BattleUnit first = target != null && target.type == pb.battle.TARGET_TYPE.TARGET_UNIT ? Unit(target.unit_id) : null;
            pb.battle.Flutter f = Hit(SpellDamage, first);
            pb.battle.SpellCastInfo info = new pb.battle.SpellCastInfo { caster_id = caster.Id, spell_id = spellId, manual_target = target };
            pb.battle.SpellShoot shoot = new pb.battle.SpellShoot { flutter = f };
            foreach (pb.battle.SpellDamage d in f.damage) shoot.effect_target.Add(d.unit_id);
            info.shoot.Add(shoot);
            Add(list).cast = new pb.battle.SpellCast { main_cast = info };
            pb.battle.UnitUpdate up = new pb.battle.UnitUpdate { unit_id = caster.Id };
            up.spell.Add(new pb.battle.SpellUpdate { id = spellId, mana = 0 });
            pb.battle.Flutter reset = new pb.battle.Flutter();
            reset.update.Add(up);
            Add(list).flutter = reset;
            won = EndTurn(list);
            return list;
        }

        /// <summary>Every ally back to full health, then an ally's turn.</summary>
        public List<pb.battle.ActionData> Revive()
        {
            AwaitRevive = false;
            Ended = false;
            List<pb.battle.ActionData> list = new List<pb.battle.ActionData>();
            pb.battle.Flutter f = new pb.battle.Flutter();
            foreach (BattleUnit u in Units)
            {
                if (!u.Ally) continue;
                pb.battle.UnitUpdate up = new pb.battle.UnitUpdate { unit_id = u.Id, hp = u.MaxHp };
                if (u.Dead) up.dead = false;
                u.Hp = u.MaxHp;
                f.update.Add(up);
            }
            Add(list).flutter = f;
            BeginTurn(list);
            return list;
        }

        // ---- board ----

        static bool Adjacent(int a, int b)
        {
            if (a < 0 || b < 0 || a >= Size * Size || b >= Size * Size) return false;
            int ax = a % Size, ay = a / Size, bx = b % Size, by = b / Size;
            return Math.Abs(ax - bx) + Math.Abs(ay - by) == 1;
        }

        /// <summary>Swaps when the swap makes a line of 3+; otherwise leaves the board.</summary>
        static bool Swap(commdef.MANA[] board, int a, int b)
        {
            if (!MakesLine(board, a, b)) return false;
            commdef.MANA t = board[a]; board[a] = board[b]; board[b] = t;
            return true;
        }

        static bool MakesLine(commdef.MANA[] board, int a, int b)
        {
            commdef.MANA t = board[a]; board[a] = board[b]; board[b] = t;
            bool line = LineAt(board, a) || LineAt(board, b);
            board[b] = board[a]; board[a] = t;
            return line;
        }

        static commdef.MANA At(commdef.MANA[] board, int x, int y)
        {
            return x < 0 || y < 0 || x >= Size || y >= Size ? commdef.MANA.MANA_NONE : board[x + y * Size];
        }

        /// <summary>Whether the gem at p stands in a horizontal or vertical line of 3+.</summary>
        static bool LineAt(commdef.MANA[] board, int p)
        {
            int x = p % Size, y = p / Size;
            commdef.MANA c = board[p];
            if (c == commdef.MANA.MANA_NONE) return false;
            int h = 1, v = 1;
            for (int i = x - 1; At(board, i, y) == c; i--) h++;
            for (int i = x + 1; At(board, i, y) == c; i++) h++;
            for (int j = y - 1; At(board, x, j) == c; j--) v++;
            for (int j = y + 1; At(board, x, j) == c; j++) v++;
            return h >= 3 || v >= 3;
        }

        /// <summary>Lines of 3+, lines of one colour that share a gem merged into one group.</summary>
        static List<List<int>> Matches(commdef.MANA[] board)
        {
            int[] group = new int[Size * Size];
            for (int i = 0; i < group.Length; i++) group[i] = i;
            Func<int, int> find = null;
            find = i => group[i] == i ? i : (group[i] = find(group[i]));
            bool[] inLine = new bool[Size * Size];
            for (int dir = 0; dir < 2; dir++)
                for (int a = 0; a < Size; a++)
                    for (int b = 0; b < Size; )
                    {
                        int p = dir == 0 ? b + a * Size : a + b * Size;
                        int n = 1;
                        while (b + n < Size && board[dir == 0 ? b + n + a * Size : a + (b + n) * Size] == board[p]) n++;
                        if (n >= 3 && board[p] != commdef.MANA.MANA_NONE)
                            for (int k = 0; k < n; k++)
                            {
                                int q = dir == 0 ? b + k + a * Size : a + (b + k) * Size;
                                inLine[q] = true;
                                group[find(q)] = find(p);
                            }
                        b += n;
                    }
            Dictionary<int, List<int>> groups = new Dictionary<int, List<int>>();
            List<List<int>> result = new List<List<int>>();
            for (int i = 0; i < inLine.Length; i++)
            {
                if (!inLine[i]) continue;
                List<int> g;
                if (!groups.TryGetValue(find(i), out g)) { groups[find(i)] = g = new List<int>(); result.Add(g); }
                g.Add(i);
            }
            return result;
        }

        static bool HasMove(commdef.MANA[] board)
        {
            for (int p = 0; p < Size * Size; p++)
                foreach (int q in new[] { p + 1, p + Size })
                    if (Adjacent(p, q) && MakesLine(board, p, q)) return true;
            return false;
        }

        static commdef.MANA NoLineGem(commdef.MANA[] board, int p)
        {
            for (int tries = 0; ; tries++)
            {
                board[p] = (commdef.MANA)sRandom.Next(1, 7);
                if (!LineAt(board, p) || tries > 50) return board[p];
            }
        }

        void NewBoard()
        {
            do
            {
                for (int i = 0; i < Board.Length; i++) Board[i] = commdef.MANA.MANA_NONE;
                for (int x = 0; x < Size; x++)
                    for (int y = 0; y < Size; y++) NoLineGem(Board, x + y * Size);
            } while (Matches(Board).Count > 0 || !HasMove(Board));
        }

        /// <summary>Gravity, then new gems for the holes (column by column, bottom to top), none making a line.</summary>
        List<commdef.MANA> Fill()
        {
            for (int x = 0; x < Size; x++)
            {
                int to = 0;
                for (int y = 0; y < Size; y++)
                {
                    commdef.MANA g = Board[x + y * Size];
                    if (g == commdef.MANA.MANA_NONE) continue;
                    Board[x + y * Size] = commdef.MANA.MANA_NONE;
                    Board[x + to++ * Size] = g;
                }
            }
            commdef.MANA[] holes = (commdef.MANA[])Board.Clone();
            List<commdef.MANA> fill = new List<commdef.MANA>();
            for (int tries = 0; tries < 20; tries++)
            {
                Array.Copy(holes, Board, Board.Length);
                fill.Clear();
                for (int x = 0; x < Size; x++)
                    for (int y = 0; y < Size; y++)
                        if (Board[x + y * Size] == commdef.MANA.MANA_NONE) fill.Add(NoLineGem(Board, x + y * Size));
                if (HasMove(Board)) break;
            }
            return fill;
        }

        List<commdef.MANA> RowMajor()
        {
            return new List<commdef.MANA>(Board);
        }
    }
}
