// Stand-in for Unity's Debug and LogType: plain lines on stdout (logs) and stderr (warnings, errors),
// and Application.logMessageReceived raised for each.
using System;

namespace UnityEngine {
    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    public static class Debug {
        public static bool logEnabled { get; set; } = true;

        static void Write(LogType type, string message, string stackTrace) {
            if (type == LogType.Log) Console.Out.WriteLine(message);
            else Console.Error.WriteLine((type == LogType.Warning ? "Warning: " : type == LogType.Exception ? "Exception: " : "Error: ") + message);
            // Logs, warnings and errors hand the callback an empty stack trace, unlike Unity,
            // which normally passes the caller's.
            Application.RaiseLog(message, stackTrace ?? "", type);
        }

        public static void Log(object message) { Write(LogType.Log, Convert.ToString(message), null); }
        public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
        public static void LogWarning(object message) { Write(LogType.Warning, Convert.ToString(message), null); }
        public static void LogError(object message) { Write(LogType.Error, Convert.ToString(message), null); }
        public static void LogException(Exception exception) { Write(LogType.Exception, exception.ToString(), exception.StackTrace); }
    }
}
