// Stand-in server's in-memory state: accounts and their players, seeded from one small data file (seed.json).
// A player's state is the S_INIT_DATA the client gets at log-in, kept up to date by the handlers.
using System;
using System.Collections.Generic;
using System.IO;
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
    }
}
