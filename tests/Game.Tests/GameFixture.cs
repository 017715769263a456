using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The game as the Player starts it, once for the tests that share its static state (engine, sessions, tables):
// the stand-in server in this process (on free ports, so a running server is no bother), then the first scene,
// run until the title waits for the log-in.
[CollectionDefinition("session")]
public class SessionCollection : ICollectionFixture<GameFixture> { }

public class GameFixture : IDisposable
{
    public static GameServer.Server Server;

    public GameFixture()
    {
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Directory.CreateTempSubdirectory("game-tests").FullName);
        GameServer.Settings settings = GameServer.Settings.Load();
        settings.GamePort = FreePort();
        settings.ChatPort = FreePort();
        settings.BackendUrl = "http://127.0.0.1:" + FreePort() + "/client";
        Server = GameServer.Server.Start(settings, GameServer.World.Load(GameServer.Settings.SeedPath()));
        SceneManager.LoadScene("Start");
        RunUntil(() => !string.IsNullOrEmpty(Text("LoginBtnName")));
        // the settings file names the ports a Player's server listens on; these tests' server has its own
        GameConfig.RemoteCfg.GameServerPort = settings.GamePort;
        GameConfig.RemoteCfg.ChatServerPort = settings.ChatPort;
        GameConfig.RemoteCfg.UrlBackend = settings.BackendUrl;
    }

    public void Dispose()
    {
        Server.Stop();
    }

    public static int FreePort()
    {
        TcpListener l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    /// <summary>Runs frames, in real time as the Player does (the title loads its tables on worker threads), until done holds;
    /// prints the panels when it times out.</summary>
    public static void RunUntil(Func<bool> done, float seconds = 20f)
    {
        Stopwatch clock = Stopwatch.StartNew();
        while (!done())
        {
            if (clock.Elapsed.TotalSeconds >= seconds) Console.WriteLine(Host.Show("PanelRoot"));
            Assert.True(clock.Elapsed.TotalSeconds < seconds, "timed out");
            Runtime.Tick(Host.FrameStep);
            Thread.Sleep(5);
        }
    }

    /// <summary>Runs a few frames, so that a panel just made has started (its buttons listen).</summary>
    public static void Frames()
    {
        int frames = 0;
        RunUntil(() => ++frames > 5);
    }

    /// <summary>Taps the object once it shows and its panel has started.</summary>
    public static void TapWhen(string path)
    {
        RunUntil(() => Active(path) != null);
        Host.Wait(0.2f);
        RunUntil(() => Active(path) != null);
        Host.Tap(path);
    }

    public static string Ui(garravex.UIText id) { return DbcManager.GetUIText(id); }

    /// <summary>From the city through the map to a map check's panel, until the given path shows.</summary>
    public static void OpenFromMap(string check, string shows)
    {
        Host.Tap("MapBtn/AnimBtn");
        RunUntil(() => Active(check + "/m_CheckBtn") != null);
        Frames();
        Host.Tap(check + "/m_CheckBtn");
        RunUntil(() => Active(shows) != null);
        Frames();
    }

    /// <summary>Picks the first waiting card, starts the battle from the formation panel and leaves it to the server's play
    /// (auto goes on once the player's turn waits) until done holds; the auto choice, saved for the next battles, goes off again.</summary>
    public static void AutoBattle(string formationPanel, Func<bool> done, float seconds = 150f)
    {
        Host.Tap("FormationWaitCardSlot(Clone)/SlotToggle/m_UncheckBtn#0");
        Host.Tap(formationPanel + "/BattleBtn");
        RunUntil(() =>
        {
            if (done()) return true;
            GameObject dragger = Active("BattleUI/Container/GemDragger");
            if (dragger != null && dragger.GetComponent<GemDragger>().enabled && Active("AutoToggle/m_UncheckBtn") != null) Host.Tap("AutoToggle/m_UncheckBtn");
            return false;
        }, seconds);
        GamePrefs.SaveBattleAutoFight(false);
    }

    /// <summary>Waits for the alert saying text, and closes it.</summary>
    public static void Alert(string text)
    {
        RunUntil(() => Text("PanelAlert(Clone)/Content") == text);
        Host.Tap("PanelAlert(Clone)/OkBtn");
        RunUntil(() => Active("PanelAlert(Clone)") == null);
    }

    /// <summary>A GM command typed in the map's chat, as the game's GM player does.</summary>
    public static void Gm(string command)
    {
        RunUntil(() => Data.PlayerDataMgr.Chat.IsChatServerConnected);
        TapWhen("PanelMap(Clone)/MiniChat/ChatBtn");
        RunUntil(() => Active("TableChatGeneral(Clone)/ClickSendBtn") != null);
        Host.Type("ChatClickInputField", command);
        Host.Tap("ClickSendBtn");
        Host.Tap("PanelChat(Clone)/CloseBtn");
        RunUntil(() => Active("PanelChat(Clone)") == null);
    }

    /// <summary>The server's players back to its data file, so a test does not see what the tests before it changed.</summary>
    public static void ResetWorld()
    {
        Server.World = GameServer.World.Load(GameServer.Settings.SeedPath());
    }

    /// <summary>Back to the title (as log-out does) unless the title waits there, then the develop log-in into the city.</summary>
    public static void EnterCity(string account = "dev", string password = "dev")
    {
        if (Active("TitleUI") == null) SceneLoader.Load(SceneType.title);
        RunUntil(() => !string.IsNullOrEmpty(Text("LoginBtnName")) && Active("PanelAlert(Clone)") == null);
        Host.Type("AccountInput", account);
        Host.Type("PasswordInput", password);
        Host.Tap("LoginBtn");
        RunUntil(() => Active("TouchToStartBtn") != null);
        Host.Tap("TouchToStartBtn");
        RunUntil(() => !string.IsNullOrEmpty(Text("CityUI/Container/PlayerName")));
    }

    /// <summary>The server's state of an account's player.</summary>
    public static pb.login.S_INIT_DATA PlayerData(string account = "dev")
    {
        return Server.World.Accounts[account].Data;
    }

    /// <summary>The active object at a path (as the Player's commands name it), or null.</summary>
    public static GameObject Active(string path)
    {
        try { return Host.Find(path); }
        catch (InvalidOperationException) { return null; }
    }

    public static string Text(string path)
    {
        GameObject go = Active(path);
        return go == null ? null : go.GetComponent<UnityEngine.UI.Text>().text;
    }
}
