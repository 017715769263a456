/*
 * Provides an in-game debug overlay that collects log messages and can send GM commands. Unity and
 * Debugger logs both end up in AddLogInfo, which drops repeats of the last entry and keeps at most
 * 300 entries. OnGUI draws the scrolling log, a toggle button coloured by the worst level seen,
 * the traffic summary and the command field. The first exception is also reported over HTTP on
 * mobile platforms. Initialize creates the single persistent instance if none exists.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;

// 控制台
public class Consoler : MonoBehaviour {

    /// <summary>
    /// One logged message split on newlines. MaxWidth is the widest line in pixels, used as the
    /// label width when drawing.
    /// </summary>
    private class LogInfo
    {
        public LogType Type;
        public string Time;
        public string[] Lines;
        public int MaxWidth;
    }

    /// <summary>
    /// The field names are serialized as-is, so they become the JSON keys of the crash report.
    /// </summary>
    private class BugReportInfo
    {
        public string platform;
        public string app_version;
        public string bundle_id;
        public string product_name;
        public string install_mode;
        public string condition;
        public string stack_trace;
    }

    /// <summary>
    /// Counts exceptions so that only the first one triggers ReportCrash; later ones are still
    /// listed and written.
    /// </summary>
    private int m_ExceptionCount = 0;
    private int m_LabelFontSize = 20;
    private int m_LineSpacing = 5;
    private Font m_Font;
    /// <summary>
    /// Once the list grows past this count, the oldest entry is removed.
    /// </summary>
    private int m_ConsoleLimit = 300;
    private bool m_Showed = false;
    private GUIStyle m_LogLabelStyle;
    private TextGenerator m_TextGenerator;
    private TextGenerationSettings m_TextGenerationSettings;
    private Vector2 m_ScrollPosition = Vector2.zero;
    /// <summary>
    /// This initial text does not start with '.', so pressing Send with it sends nothing.
    /// </summary>
    private string m_GMContent = "请输入GM命令";
    private List<LogInfo> m_LogInfos = new List<LogInfo>();
    private static Consoler m_Instance = null;

    private void Awake()
    {
        // Awake runs during AddComponent, so Initialize's new GameObject sets this before
        // Initialize returns.
        m_Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    private void OnDestroy()
    {
        m_Instance = null;
    }

    // Use this for initialization
    void Start () 
    {
        Application.logMessageReceived += OnLogCall;

        // Debugger messages go to a separate overload that queues the add rather than performing
        // it directly.
        Debugger.logMessageReceived += OnLogCall;

        m_Font = Font.CreateDynamicFontFromOSFont("Arial", m_LabelFontSize);
        // If no font can be created from "Arial", any installed OS font name is passed as the
        // fallback list.
        if (null == m_Font)
        {
            //以Arial属性获取字体，若不存在则有OS指定一种字体
            string[] fontNames = Font.GetOSInstalledFontNames();
            m_Font = Font.CreateDynamicFontFromOSFont(fontNames, m_LabelFontSize);
        }
        m_TextGenerator = new TextGenerator();
        m_TextGenerationSettings = new TextGenerationSettings();
        m_TextGenerationSettings.font = m_Font;
        m_TextGenerationSettings.fontSize = m_LabelFontSize;
        m_TextGenerationSettings.lineSpacing = m_LineSpacing;
        m_LogLabelStyle = new GUIStyle();
        m_LogLabelStyle.font = m_Font;
        m_LogLabelStyle.fontSize = m_LabelFontSize;
    }

    private string GetTrafficConsume()
    {
        float secs = Time.time - Session.GetSessionStartTime();
        int nSendBytes = Session.GetTotalSendBytes(SessionType.Common) + Session.GetTotalSendBytes(SessionType.Chat);
        int nRecvBytes = Session.GetTotalRecvBytes(SessionType.Common) + Session.GetTotalRecvBytes(SessionType.Chat);
        int nTotalBytes = nSendBytes + nRecvBytes;
        // The rate uses whole seconds and is 0 under one second. For example, 5000 bytes over 10.7
        // s gives 5000 / 10 = 500 per second.
        int nRateBytes = 0 == (int)secs ? 0 : nTotalBytes/(int)secs;
        return string.Format("[Time:{0}] [Send:{1}] [Recv:{2}] [Total:{3}] [Rate:{4}/s]", 
            Utility.TimeFormat((int)secs), Utility.B2KBOrMB(nSendBytes), Utility.B2KBOrMB(nRecvBytes), 
            Utility.B2KBOrMB(nTotalBytes), Utility.B2KBOrMB(nRateBytes)); 
    }

    private void OnGUI()
    {
        // 手机版，日志不可用
        if (!Debugger.logEnabled)
        {
            return;
        }

        if (m_Showed)
        {
            // Each row is font size plus spacing, 25 pixels. The content height is 25 times the
            // total line count, and the content width is the widest line of any entry.
            m_ScrollPosition = GUI.BeginScrollView(new Rect(5, 45, Screen.width - 10, Screen.height - 50), m_ScrollPosition,
                                                    new Rect(0, 0, GetLogMaxWidth(), (m_LabelFontSize + m_LineSpacing) * GetLogTotalLine()));
            int index = 0;
            for (int i = 0; i < m_LogInfos.Count; i++ )
            {
                m_LogLabelStyle.normal.textColor = GetLogColor(m_LogInfos[i].Type);
                for (int j = 0; j < m_LogInfos[i].Lines.Length; j++)
                {
                    // The row index keeps counting across entries. If the first entry has 3 lines,
                    // the second entry starts at y = 75.
                    GUI.Label(new Rect(0f, (m_LabelFontSize + m_LineSpacing) * (index + j), m_LogInfos[i].MaxWidth, m_LabelFontSize + m_LineSpacing), m_LogInfos[i].Lines[j], m_LogLabelStyle);
                }
                index += m_LogInfos[i].Lines.Length;
            }
            GUI.EndScrollView();
        }

        GUI.color = GetConsolerColor();
        if (GUI.Button(new Rect(0, 0, 85, 40), "Consoler"))
        {
            // The button stays drawn while the log is hidden, so it can reopen the log.
            m_Showed = !m_Showed;
        }

        GUI.color = Color.cyan;
        GUI.Label(new Rect(0, Screen.height-20, 500, 30), GetTrafficConsume());

        GUI.color = Color.white;
        // The command field is limited to 50 characters.
        m_GMContent = GUI.TextField(new Rect((Screen.width-200)/2, 20, 200, 40), m_GMContent, 50);
        // Only text starting with '.' and longer than one character is acted on.
        if (GUI.Button(new Rect((Screen.width-200)/2+200+5, 20, 70, 40), "Send") && !string.IsNullOrEmpty(m_GMContent) 
            && m_GMContent.Length > 1 && m_GMContent[0] == '.')
        {
            // This command works in any scene and does not need GM rights, because it is handled
            // locally.
            if (m_GMContent.Equals(".clear game save"))
            {
                // 清除用户存储的游戏数据
                GamePrefs.ClearGameSave();
                Debug.Log("已清除游戏存储。");
            }
            else if (SceneType.Logo != SceneLoader.LoadedScene && SceneType.start != SceneLoader.LoadedScene 
                && SceneType.title != SceneLoader.LoadedScene && null != Data.PlayerDataMgr && null != Data.PlayerDataMgr.User && Data.PlayerDataMgr.User.IsGM)
            {
                Session.SendMessage(pb.OPCODE.GM_C_COMMAND_REQUEST, new pb.gm.C_COMMAND_REQUEST { text = m_GMContent });
            }
            // The field is cleared after every accepted Send, whether or not anything was sent.
            m_GMContent = string.Empty;
        }
    }

    void AddLogInfo(string message, LogType type)
    {
        string[] lines = message.Split(new char[] { '\n' });
        if (m_LogInfos.Count > 0)
        {
            LogInfo li = m_LogInfos[m_LogInfos.Count - 1];
            // A message identical to the last entry, line by line, is dropped. Repeats separated
            // by a different message are still kept.
            if (IsSameLog(li.Lines, lines))
            {
                return;
            }
        }
        m_LogInfos.Add(new LogInfo { Type = type, Time = DateTime.Now.ToString("HH:mm:ss"), Lines = lines, MaxWidth = GetLineMaxWidth(lines) });
        if (m_LogInfos.Count > m_ConsoleLimit)
        {
            m_LogInfos.RemoveAt(0);
        }
    }

    bool IsSameLog(string[] lines1, string[] lines2)
    {
        if (lines1.Length != lines2.Length)
        {
            return false;
        }
        // Two line arrays count as the same only when they have equal length and every line
        // matches at the same index.
        return !lines1.Where((t, i) => !t.Equals(lines2[i])).Any();

    }

    int GetLineMaxWidth(string[] lines)
    {
        // Each line is measured with the console's font settings and rounded up; the result is the
        // largest width, or 0 for no lines.
        return lines.Aggregate(0, (current, t) => Mathf.Max(current, Mathf.CeilToInt(m_TextGenerator.GetPreferredWidth(t, m_TextGenerationSettings))));
    }

    int GetLogTotalLine()
    {
        return m_LogInfos.Sum(t => t.Lines.Length);
    }

    int GetLogMaxWidth(int minWidth = 0)
    {
        return m_LogInfos.Aggregate(minWidth, (current, t) => Mathf.Max(current, t.MaxWidth));
    }

    Color GetLogColor(LogType logType)
    {
        switch (logType)
        {
            case LogType.Error:
            case LogType.Exception:
                return Color.red;
            case LogType.Warning:
                return Color.yellow;
            default:
                return Color.white;
        }
    }

    Color GetConsolerColor()
    {
        // Error and Exception take priority and stop the scan. Otherwise any Warning makes the
        // button yellow, and with neither it stays white.
        Color color = Color.white;
        foreach (LogInfo li in m_LogInfos)
        {
            if (li.Type == LogType.Exception || li.Type == LogType.Error)
            {
                color = Color.red;
                break;
            }
            if (li.Type == LogType.Warning)
            {
                color = Color.yellow;
            }
        }
        return color;
    }

    private string GetReportCrashUrl(string report)
    {
        string url = GameConfig.GetUrl(GameConfig.PHPCfg.UrlReportCrash);
        Debugger.Log("Consoler::GetReportCrashUrl，url="+url);
        // The JSON report is hex-encoded into the report query parameter, and the current UTC time
        // is sent as time.
        return string.Format("{0}?report={1}&time={2}", url, Utility.Bin2Hex(report), Utility.GetUtcNow());
    }

    // 提交错误日志到服务器
    private void ReportCrash(string condition, string stackTrace)
    {
        // Reports are sent only on mobile platforms and only when the platform name is not empty.
        if (!Application.isMobilePlatform)
        {
            // 只有手机版才提交错误日志
            return;
        }
        string platform = Utility.GetPlatformName();
        if (string.IsNullOrEmpty(platform))
        {
            // 未知平台不提交
            return;
        }
        // 生成json结构
        string jsonStr = Newtonsoft.Json.JsonConvert.SerializeObject(new BugReportInfo
        {
            platform = platform,
            app_version = Application.version,
            bundle_id = Application.bundleIdentifier,
            product_name = Application.productName,
            install_mode = Application.installMode.ToString(),
            condition = condition,
            stack_trace = stackTrace
        });
        string url = GetReportCrashUrl(jsonStr);
        string response = string.Empty;
        // The response is read into a local and then not used.
        HttpRequest.SyncGet(url, ref response);
    }

    void OnLogCall(string condition, string stackTrace, LogType type)
    {
        // 忽略颜色标记的Log
        if (type == LogType.Log && condition.Contains("color"))
        {
            return;
        }
        // 日志写入文件
        if (LogType.Exception == type)
        {
            ++m_ExceptionCount;
            if (1 == m_ExceptionCount)
            {
                ReportCrash(condition, stackTrace);
            }
            // For exceptions, the stack trace is appended so it appears in both the on-screen log
            // and the written log.
            AddLogInfo(condition + "\n" + stackTrace, type);
            Debugger.LogWrite(condition + "\n" + stackTrace, type);
        }
        else
        {
            AddLogInfo(condition, type);
            Debugger.LogWrite(condition, type);
        }
    }

    void OnLogCall(string message, LogType type)
    {
        // The message and type are captured in a callback handed to ThreadEvent, so the entry is
        // added when that queue runs it.
        ThreadEvent.AddEvent(new Callback(()=> { AddLogInfo(message, type); }));
    }

    public static void Initialize()
    {
        if (null == m_Instance)
        {
            // The component is added through the GameObject constructor, and its Awake makes it
            // persistent.
            GameObject go = new GameObject("Consoler", new System.Type[]{ typeof(Consoler) });
        }
    }

}
