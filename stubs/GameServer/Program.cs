// Stand-in for the game's servers: `dotnet run --project stubs/GameServer` serves the game socket, the chat socket
// and the backend's HTTP on 127.0.0.1, on the ports of the client's own settings file (client_config_json).
using System;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Server server = Start();
            Console.WriteLine("game 127.0.0.1:{0}, chat 127.0.0.1:{1}, backend {2}", server.Settings.GamePort, server.Settings.ChatPort, server.Settings.BackendUrl);
            // Runs until killed, whatever its standard input (a background job's is empty).
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        /// <summary>Starts the servers in this process on the settings file's ports and the data file (what tests call; Stop ends them).</summary>
        public static Server Start()
        {
            return Server.Start(Settings.Load(), World.Load(Settings.SeedPath()));
        }
    }
}
