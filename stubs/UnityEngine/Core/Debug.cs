// Stand-in for the engine's Debug: writes to the console and hands each message to Application's log callbacks.
using System;

namespace UnityEngine
{
    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    public static class Debug
    {
        /// <summary>
        /// Always true here; in Unity it is true only in the editor or in a development build.
        /// </summary>
        public static bool isDebugBuild { get { return true; } }

        public static void Log(object message) { Write(LogType.Log, message, null); }
        public static void Log(object message, Object context) { Write(LogType.Log, message, null); }
        public static void LogWarning(object message) { Write(LogType.Warning, message, null); }
        public static void LogWarning(object message, Object context) { Write(LogType.Warning, message, null); }
        public static void LogError(object message) { Write(LogType.Error, message, null); }
        public static void LogError(object message, Object context) { Write(LogType.Error, message, null); }
        /// <summary>Logs "Type: message"; the console also gets the inner exceptions.</summary>
        public static void LogException(Exception exception)
        {
            string trace = exception.InnerException != null ? exception.ToString() : exception.StackTrace;
            Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, trace);
        }
        public static void LogException(Exception exception, Object context) { LogException(exception); }


        /// <summary>
        /// The DrawLine overloads draw nothing here; Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }

        internal static void Write(LogType type, object message, string stackTrace)
        {
            string text = message == null ? "Null" : message.ToString();
            if (stackTrace == null) stackTrace = type == LogType.Log ? "" : Environment.StackTrace;
            if (Headless.Host.LogToConsole)
            {
                string prefix = type == LogType.Log ? "" : "[" + type + "] ";
                Console.WriteLine(prefix + text + (type == LogType.Exception ? "\n" + stackTrace : ""));
            }
            Application.RaiseLog(text, stackTrace, type);
        }
    }
}
