/*
 * Sends log messages to the Unity console, to subscribers of logMessageReceived, and to a text
 * file. Each public method checks logEnabled before the colored console output and m_LogWrite
 * before the file write, so the two outputs are switched on and off separately. Console lines are
 * wrapped in a rich-text color tag with an HH:mm:ss timestamp, while file lines start with the
 * LogType in brackets. The file name and the writer live in static fields and are reused across
 * calls.
 */
using System;
using System.IO;

namespace UnityEngine {
    /// <summary>
    /// 日志类
    /// </summary>
    public sealed class Debugger {

        public delegate void LogCallback(string message, LogType type);

        /// <summary>
        /// Raised with the plain message, without color or timestamp, right after console output;
        /// Print does not raise it.
        /// </summary>
        public static event LogCallback logMessageReceived;

        private static bool m_LogEnabled = false;
        /// <summary>
        /// Controls every file write and is checked separately from logEnabled.
        /// </summary>
        private static bool m_LogWrite = false;
        /// <summary>
        /// Set on the first file write and then kept, so all later writes go to the same file.
        /// </summary>
        private static string m_LogFileName;
        private static StreamWriter m_StreamWriter;

        public static bool logEnabled {
            get { return m_LogEnabled; }
            set { m_LogEnabled = value; }
        }

        /// <summary>
        /// Scales each channel to 0..255 and packs it into one byte of an int, red highest. For
        /// example, opaque red (1,0,0,1) gives 0xFF0000FF, printed as "#FF0000FF". The red shift
        /// can make the int negative, but X8 formatting still prints all eight hex digits.
        /// </summary>
        static string EncodeColor32(Color c) {
            int a = 0;
            a |= Mathf.RoundToInt(c.r * 0xFF) << 24;
            a |= Mathf.RoundToInt(c.g * 0xFF) << 16;
            a |= Mathf.RoundToInt(c.b * 0xFF) << 8;
            a |= Mathf.RoundToInt(c.a * 0xFF) << 0;
            return "#" + a.ToString("X8");
        }

        /// <summary>
        /// Passing invoke as false skips the event; Print uses this.
        /// </summary>
        static void Log(LogType type, string message, string color, bool invoke = true) {
            Debug.LogFormat("<color={0}>{1} {2}</color>", color, DateTime.Now.ToString("HH:mm:ss"), message);
            if (invoke && logMessageReceived != null) {
                logMessageReceived(message, type);
            }
        }

        public static void Print(Color color, string message) {
            if (logEnabled) {
                Log(LogType.Log, message, EncodeColor32(color), false);
            }
        }

        public static void Log(string message) {
            if (logEnabled) {
                Log(LogType.Log, message, "white");
            }
            if (m_LogWrite) { Debugger.WriteLog(message, LogType.Log); }
        }

        public static void LogFormat(string format, params object[] args) {
            if (logEnabled) {
                Log(LogType.Log, string.Format(format, args), "white");
            }
            if (m_LogWrite) { Debugger.WriteLog(string.Format(format, args), LogType.Log); }
        }

        public static void LogWarning(string message) {
            if (logEnabled) {
                Log(LogType.Warning, message, "yellow");                
            }
            if (m_LogWrite) { Debugger.WriteLog(message, LogType.Warning); }
        }

        public static void LogWarningFormat(string format, params object[] args) {
            if (logEnabled) {
                Log(LogType.Warning, string.Format(format, args), "yellow");
            }
            if (m_LogWrite) { Debugger.WriteLog(string.Format(format, args), LogType.Warning); }
        }

        public static void LogError(string message) {
            if (logEnabled) {
                Log(LogType.Error, message, "red");                
            }
            if (m_LogWrite) { Debugger.WriteLog(message, LogType.Error); }
        }

        public static void LogErrorFormat(string format, params object[] args) {
            if (logEnabled) {
                Log(LogType.Error, string.Format(format, args), "red");
            }
            if (m_LogWrite) { Debugger.WriteLog(string.Format(format, args), LogType.Error); }
        }

        /// <summary>
        /// The console and the event get only the message, but the file also gets the stack trace
        /// after a newline.
        /// </summary>
        public static void LogException(Exception exception) {
            if (logEnabled) {
                Log(LogType.Exception, exception.Message, "red");
            }
            if (m_LogWrite) { Debugger.WriteLog(exception.Message + "\n" + exception.StackTrace, LogType.Exception); }
        }

        /// <summary>
        /// Writes only to the file, skipping the console and the event whatever logEnabled is.
        /// </summary>
        public static void LogWrite(string message, LogType type) {
            if (m_LogWrite) { Debugger.WriteLog(message, type); }
        }

        private static void WriteLog(string message, LogType type) {
            string msg = string.Format("[{0}]{1} {2}", type, DateTime.Now.ToString("HH:mm:ss"), message);
            string file_path = Application.persistentDataPath + "/log";
            try {
                if (!Directory.Exists(file_path)) { Directory.CreateDirectory(file_path); }
                if (string.IsNullOrEmpty(m_LogFileName)) {
                    // Built from the local time of the first write, with dots instead of colons in
                    // the time part.
                    m_LogFileName = string.Format("{0}.txt", DateTime.Now.ToString("yyyy-MM-dd HH.mm.ss"));
                }

                file_path = string.Format("{0}/{1}", file_path, m_LogFileName);

                // Opens a new writer if there is none yet or if the file has disappeared since it
                // was opened.
                if (m_StreamWriter == null || !File.Exists(file_path)) {
                    m_StreamWriter = new StreamWriter(new FileStream(file_path, FileMode.OpenOrCreate, FileAccess.ReadWrite));
                }

                m_StreamWriter.WriteLine(msg);
                // Flushing after every line keeps the file up to date even if the process stops
                // suddenly.
                m_StreamWriter.Flush();
            }
            catch (Exception ex) {
                // A failed write is reported to the Unity console as a warning instead of being
                // thrown to the caller.
                Debug.LogWarning(ex.Message);
            }
        }
    }
}
