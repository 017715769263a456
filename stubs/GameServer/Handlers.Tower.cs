// Stand-in game server's tower: the client sends no TOWER_C_* request; a won tower battle moves the floor of
// its difficulty on and the next monster pack comes up, pushed as TOWER_S_UPDATE. A week on, the tower starts again.
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public static partial class Handlers
    {
        /// <summary>The player's tower; missing, or past its reset time (the log-in sends that time), it starts again from the
        /// first floor until a week on.</summary>
        static pb.login.TowerData Tower(Player p)
        {
            if (p.Data.tower == null || p.Data.tower.next_reset_time <= World.UtcNow()) p.Data.tower = new pb.login.TowerData { next_reset_time = World.UtcNow() + 7 * 24 * 3600 };
            return p.Data.tower;
        }

        static int TowerLevel(Player p, commdef.TOWER_DIFFICULTY difficulty)
        {
            return difficulty == commdef.TOWER_DIFFICULTY.TD_HARD ? Tower(p).hard_level : Tower(p).normal_level;
        }

        static int TowerMonsterIndex(Player p, commdef.TOWER_DIFFICULTY difficulty)
        {
            return difficulty == commdef.TOWER_DIFFICULTY.TD_HARD ? Tower(p).hard_monster_index : Tower(p).normal_monster_index;
        }

        static void TowerWin(Client c, int battleId)
        {
            JToken row = Dbc.Row("tower_battle", battleId);
            pb.login.TowerData t = Tower(c.Player);
            int stage = Dbc.Int(row, "stage");
            JArray packs = row["monster_pack_id"] as JArray;
            int count = packs == null || packs.Count == 0 ? 1 : packs.Count;
            if (Dbc.Enum<commdef.TOWER_DIFFICULTY>(row, "difficulty") == commdef.TOWER_DIFFICULTY.TD_HARD)
            {
                if (stage > t.hard_level && stage == 100) Announce(c, pb.chat.MESSAGE_TYPE.TOWER_100_HARD);
                if (stage > t.hard_level) t.hard_level = stage;
                t.hard_monster_index = (t.hard_monster_index + 1) % count;
            }
            else
            {
                if (stage > t.normal_level && stage == 100) Announce(c, pb.chat.MESSAGE_TYPE.TOWER_100_NORMAL);
                if (stage > t.normal_level) t.normal_level = stage;
                t.normal_monster_index = (t.normal_monster_index + 1) % count;
            }
            c.Send(pb.OPCODE.TOWER_S_UPDATE, new pb.tower.S_UPDATE { tower = t });
        }
    }
}
