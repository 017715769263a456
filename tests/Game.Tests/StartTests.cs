/*
 * Two end-to-end tests of the game and its server, run in the shared session collection. The first
 * opens the title scene if needed and checks that an empty account brings up an alert with the
 * input's placeholder text. It then enters the city and checks that the header matches the
 * player's initial data. The second writes a copy of the client config with free ports into a temp
 * folder and starts the server with that folder as its resources path. It then checks that the
 * server keeps running and accepts a TCP connection.
 */
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

// The start: from the title through the develop log-in to the city, against the stand-in server.
[Collection("session")]
public class StartTests
{
    [Fact]
    public void DevelopLogInReachesTheCityWithThePlayersData()
    {
        if (GameFixture.Active("TitleUI") == null) SceneLoader.Load(SceneType.title);
        // Waiting for the button label to be filled ensures the title UI is ready before anything
        // is typed.
        GameFixture.RunUntil(() => !string.IsNullOrEmpty(GameFixture.Text("LoginBtnName")));

        // an empty account: the title's own check answers with the input's placeholder text
        Host.Type("AccountInput", "");
        Host.Tap("LoginBtn");
        string expected = DbcManager.GetUIText(garravex.UIText.text_account_input_placeholder);
        GameFixture.RunUntil(() => GameFixture.Text("PanelAlert(Clone)/Content") == expected);
        Host.Tap("PanelAlert(Clone)/OkBtn");

        GameFixture.EnterCity();
        pb.login.S_INIT_DATA dev = GameFixture.PlayerData();
        // The label only has to begin with the name, so extra text after it still passes.
        Assert.StartsWith(dev.name, GameFixture.Text("CityUI/Container/PlayerName"));
        Assert.Equal(dev.level.ToString(), GameFixture.Text("CityUI/Container/PlayerLevel"));
        // "N0" groups thousands with no decimals under the current culture, so 12345 reads
        // "12,345" in an English culture.
        Assert.Equal(dev.gold.ToString("N0"), GameFixture.Text("CityUI/Container/Gold"));
        Assert.Equal(dev.diamond.ToString("N0"), GameFixture.Text("CityUI/Container/Diamond"));
    }

    [Fact]
    public void ServerStartedInTheBackgroundRunsUntilKilled()
    {
        // the server program on ports of its own: a settings file naming them
        string resources = Directory.CreateTempSubdirectory("server-resources").FullName;
        JObject cfg = JObject.Parse(File.ReadAllText(Path.Combine(GameServer.Settings.ResourcesPath(), "client_config_json.json")));
        // This port is kept because the startup line and the TCP connection are both checked
        // against it.
        int port = GameFixture.FreePort();
        cfg["remote_cfg"]["game_server_port"] = port;
        cfg["remote_cfg"]["chat_server_port"] = GameFixture.FreePort();
        cfg["remote_cfg"]["url_backend"] = "http://127.0.0.1:" + GameFixture.FreePort() + "/client";
        File.WriteAllText(Path.Combine(resources, "client_config_json.json"), cfg.ToString());
        ProcessStartInfo start = new ProcessStartInfo("dotnet", typeof(GameServer.Program).Assembly.Location) { RedirectStandardInput = true, RedirectStandardOutput = true };
        start.Environment["UNITY_RESOURCES_PATH"] = resources;
        using (Process server = Process.Start(start))
        {
            try
            {
                // as a background job's: its standard input is empty from the start
                server.StandardInput.Close();
                Assert.StartsWith("game 127.0.0.1:" + port, server.StandardOutput.ReadLine());
                // The pause gives a server that quits on closed input time to exit before
                // HasExited is checked.
                Thread.Sleep(1000);
                Assert.False(server.HasExited);
                using (TcpClient game = new TcpClient("127.0.0.1", port)) Assert.True(game.Connected);
            }
            finally
            {
                // Killing in finally stops a failed assertion from leaving the process running,
                // and the wait lets it end before disposal.
                server.Kill();
                server.WaitForExit();
            }
        }
    }
}
