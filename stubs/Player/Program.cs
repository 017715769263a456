// Stand-in for the Unity player: starts the engine stand-in at the first scene and runs frames in real time
// (Host.FrameStep of game time each), and between frames reads commands from standard input, one a line
// (wait runs its frames in real time too):
// tap PATH | type PATH TEXT | drag PATH PATH | wait SECONDS | show [PATH] | quit. The end of input quits too.
// press PATH SECONDS: a press held that long (a long press), then released. swipe PATH DX DY: a finger on PATH moving
// DX, DY pixels (up and right positive), which scrolls a list or moves a slider.
// guitap TEXT | guitype TEXT: the immediate-mode GUI's button with that text, and its next text field.
// Its StreamingAssets folder (the build's <platform>/dbc and dbc_patch_info.json) is Application.streamingAssetsPath,
// unless UNITY_STREAMING_ASSETS_PATH names another.
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.SceneManagement;

static class Program {
    static int Main() {
        if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("UNITY_STREAMING_ASSETS_PATH")))
            Environment.SetEnvironmentVariable("UNITY_STREAMING_ASSETS_PATH", Path.Combine(AppContext.BaseDirectory, "StreamingAssets"));
        TextReader input = new StreamReader(Console.OpenStandardInput());
        SceneManager.LoadScene("Start");
        Stopwatch clock = Stopwatch.StartNew();
        long frames = 0;
        Task<string> line = input.ReadLineAsync();
        while (true) {
            if (!line.IsCompleted) {
                Runtime.Tick(Host.FrameStep);
                frames++;
                int ahead = (int)(frames * Host.FrameStep * 1000 - clock.ElapsedMilliseconds);
                if (ahead > 0) Thread.Sleep(ahead);
                continue;
            }
            string command = line.Result;
            if (command == null || !Run(command.Trim())) break;
            line = input.ReadLineAsync();
            clock.Restart();
            frames = 0;
        }
        Runtime.Quit();
        return 0;
    }

    // A command's words after the first, as many as its usage names.
    static string[] Args(string rest, string usage) {
        string[] args = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (args.Length != usage.Split(' ').Length - 1) throw new InvalidOperationException(usage);
        return args;
    }

    // Runs one command; false for quit.
    static bool Run(string command) {
        if (command.Length == 0) return true;
        string[] words = command.Split(new[] { ' ' }, 2);
        string rest = words.Length > 1 ? words[1].Trim() : "";
        try {
            switch (words[0]) {
                case "tap": Host.Tap(rest); break;
                case "type": {
                    string[] args = rest.Split(new[] { ' ' }, 2);
                    Host.Type(args[0], args.Length > 1 ? args[1] : "");
                    break;
                }
                case "drag": {
                    string[] args = Args(rest, "drag PATH PATH");
                    Host.Drag(args[0], args[1]);
                    break;
                }
                case "press": {
                    string[] args = Args(rest, "press PATH SECONDS");
                    Host.Press(args[0], float.Parse(args[1], CultureInfo.InvariantCulture));
                    break;
                }
                case "swipe": {
                    string[] args = Args(rest, "swipe PATH DX DY");
                    Host.Swipe(args[0], float.Parse(args[1], CultureInfo.InvariantCulture), float.Parse(args[2], CultureInfo.InvariantCulture));
                    break;
                }
                case "wait": {
                    // Paced to real time, so the game's worker threads (the config tables) keep up with it.
                    Stopwatch clock = Stopwatch.StartNew();
                    float seconds = float.Parse(rest, CultureInfo.InvariantCulture);
                    for (long frames = 1; frames * Host.FrameStep <= seconds; frames++) {
                        Runtime.Tick(Host.FrameStep);
                        int ahead = (int)(frames * Host.FrameStep * 1000 - clock.ElapsedMilliseconds);
                        if (ahead > 0) Thread.Sleep(ahead);
                    }
                    break;
                }
                case "guitap": Host.GuiTap(rest); break;
                case "guitype": Host.GuiType(rest); break;
                case "show": Console.Out.Write(Host.Show(rest)); break;
                case "quit": return false;
                default: throw new InvalidOperationException("unknown command: " + words[0]);
            }
        } catch (Exception ex) when (ex is InvalidOperationException || ex is FormatException) {
            Console.Error.WriteLine("Error: " + ex.Message);
        }
        return true;
    }
}
