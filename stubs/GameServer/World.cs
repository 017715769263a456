// Stand-in server's in-memory state: accounts and their players, seeded from one small data file (seed.json).
// A player's state is the S_INIT_DATA the client gets at log-in, kept up to date by the handlers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class World
    {
        public readonly Dictionary<string, Player> Accounts = new Dictionary<string, Player>();
        public readonly Dictionary<long, Player> Players = new Dictionary<long, Player>();
        /// <summary>What a new account's player starts from.</summary>
        public string NewPlayerJson;
        /// <summary>The whole data file, for the areas that read their own sections of it.</summary>
        public JObject Seed;
        long mNextUserId = 20001;
        int mNextId = 100001;

        public static World Load(string seedPath)
        {
            World w = new World();
            JObject seed = JObject.Parse(File.ReadAllText(seedPath));
            w.NewPlayerJson = seed["new_player"].ToString();
            w.Seed = seed;
            foreach (JObject p in seed["players"])
            {
                Player player = new Player
                {
                    Account = (string)p["account"],
                    Password = (string)p["password"],
                    Data = p["data"].ToObject<pb.login.S_INIT_DATA>(),
                    Seed = p,
                    // the data file's players have signed in on the day it is loaded
                    SignDay = UtcNow() / 86400,
                };
                w.Add(player);
            }
            return w;
        }

        public void Add(Player p)
        {
            if (p.Account != null) Accounts[p.Account] = p;
            if (p.Data != null) Players[p.Data.user_id] = p;
        }

        /// <summary>A fresh id for a new card, rune or other entity.</summary>
        public int NextId() { return mNextId++; }

        public Player CreatePlayer(string account, string password, string name)
        {
            Player p = Accounts.ContainsKey(account) ? Accounts[account] : new Player { Account = account, Password = password };
            p.Data = JsonConvert.DeserializeObject<pb.login.S_INIT_DATA>(NewPlayerJson);
            p.Data.user_id = mNextUserId++;
            p.Data.name = name;
            Add(p);
            return p;
        }

        public static long UtcNow() { return DateTimeOffset.UtcNow.ToUnixTimeSeconds(); }

        /// <summary>The open game activity whose running sub-activity is of the type, or null.</summary>
        public pb.activity.GameActivityInfo OpenActivity(commdef.GAME_ACTIVITY_TYPE type)
        {
            long now = UtcNow();
            return GameActivities.Find(a => a.open_utc <= now && a.activity_info != null && a.activity_info.type == type && a.activity_info.expire_utc > now);
        }

        /// <summary>The running sub-activity's param in the tables (game_activity, game_subactivity), or otherwise when none runs.</summary>
        public int ActivityParam(commdef.GAME_ACTIVITY_TYPE type, int otherwise)
        {
            pb.activity.GameActivityInfo a = OpenActivity(type);
            JToken sub = a == null ? null : Dbc.Row("game_subactivity", Dbc.Int(Dbc.Row("game_activity", a.id), "subactivity_id"));
            JArray infos = sub == null ? null : sub["activity_info"] as JArray;
            JToken info = infos == null ? null : infos.FirstOrDefault(i => (string)i["type"] == type.ToString());
            return info == null ? otherwise : Dbc.Int(info, "param");
        }
    }

    public partial class Player
    {
        public string Account;
        public string Password;
        /// <summary>The player's whole state, as S_INIT_DATA carries it; null until the account creates its player.</summary>
        public pb.login.S_INIT_DATA Data;
        /// <summary>The player's entry in the data file (sections beside "data"); null for a new account.</summary>
        public JObject Seed;
        /// <summary>The game connection the player is on, for pushes.</summary>
        public Client Game;
        /// <summary>The end of the online-energy window whose energy the player was given.</summary>
        public long OnlineEnergyUtc;
    }
}
