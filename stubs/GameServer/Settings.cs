// Stand-in server's settings: the host and ports come from the same client_config_json the client reads.
using System;
using System.IO;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public class Settings
    {
        public int GamePort;
        public int ChatPort;
        public string BackendUrl;   // e.g. http://127.0.0.1:5001/client

        public static string ResourcesPath()
        {
            string env = Environment.GetEnvironmentVariable("UNITY_RESOURCES_PATH");
            if (!string.IsNullOrEmpty(env)) return env;
            for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
            {
                string p = Path.Combine(d.FullName, "002_battle", "Resources");
                if (Directory.Exists(p)) return p;
            }
            return Path.Combine(Directory.GetCurrentDirectory(), "002_battle", "Resources");
        }

        public static string SeedPath()
        {
            string env = Environment.GetEnvironmentVariable("GAME_SERVER_SEED");
            return string.IsNullOrEmpty(env) ? Path.Combine(AppContext.BaseDirectory, "seed.json") : env;
        }

        public static Settings Load()
        {
            JObject cfg = JObject.Parse(File.ReadAllText(Path.Combine(ResourcesPath(), "client_config_json.json")));
            JObject remote = (JObject)cfg["remote_cfg"];
            return new Settings
            {
                GamePort = (int)remote["game_server_port"],
                ChatPort = (int)remote["chat_server_port"],
                BackendUrl = (string)remote["url_backend"],
            };
        }
    }
}
