// Stand-in for the Unity engine's UnityEngine.Debug: log lines go to standard error.
using System;

namespace UnityEngine
{
    public class Debug
    {
        static readonly object sLock = new object();

        static void Write(string kind, object message)
        {
            lock (sLock) Console.Error.WriteLine(kind + (message == null ? "Null" : message.ToString()));
        }

        public static void Log(object message) { Write("", message); }
        public static void LogWarning(object message) { Write("Warning: ", message); }
        public static void LogError(object message) { Write("Error: ", message); }
        /// <summary>
        /// The context object is dropped; Unity uses it only to select that object in the editor.
        /// </summary>
        public static void Log(object message, Object context) { Write("", message); }
        public static void LogWarning(object message, Object context) { Write("Warning: ", message); }
        public static void LogError(object message, Object context) { Write("Error: ", message); }
        public static void LogException(Exception exception) { Write("Exception: ", exception); }
    }
}
