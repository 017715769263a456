using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The game as the Player starts it, once for the tests that share its static state (engine, sessions, tables):
// the stand-in server in this process, then the first scene, run until the title waits for the log-in.
[CollectionDefinition("session")]
public class SessionCollection : ICollectionFixture<GameFixture> { }

public class GameFixture : IDisposable
{
    GameServer.Server mServer;

    public GameFixture()
    {
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Directory.CreateTempSubdirectory("game-tests").FullName);
        mServer = GameServer.Program.Start();
        SceneManager.LoadScene("Start");
        RunUntil(() => !string.IsNullOrEmpty(Text("LoginBtnName")));
    }

    public void Dispose()
    {
        mServer.Stop();
    }

    /// <summary>Runs frames, in real time as the Player does (the title loads its tables on worker threads), until done holds.</summary>
    public static void RunUntil(Func<bool> done, float seconds = 20f)
    {
        Stopwatch clock = Stopwatch.StartNew();
        while (!done())
        {
            Assert.True(clock.Elapsed.TotalSeconds < seconds, "timed out");
            Runtime.Tick(Host.FrameStep);
            Thread.Sleep(5);
        }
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
