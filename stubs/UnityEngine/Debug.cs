// Stand-in for Unity's Debug and ILogger: messages go to standard error unless the logger is switched off.
using System;

namespace UnityEngine
{
    public interface ILogger
    {
        bool logEnabled { get; set; }
    }

    public static class Debug
    {
        private class Logger : ILogger
        {
            public bool logEnabled { get; set; } = true;
        }

        private static readonly Logger s_Logger = new Logger();

        public static ILogger logger { get { return s_Logger; } }

        public static void Log(object message) { Write("", message, null); }
        public static void Log(object message, Object context) { Write("", message, context); }
        public static void LogWarning(object message) { Write("Warning: ", message, null); }
        public static void LogError(object message) { Write("Error: ", message, null); }
        public static void LogException(Exception exception) { Write("Exception: ", exception, null); }

        internal static void ResetLogger() { s_Logger.logEnabled = true; }

        private static void Write(string prefix, object message, Object context)
        {
            if (!s_Logger.logEnabled)
                return;
            string text = message == null ? "Null" : message.ToString();
            // Unity links the message to the context without adding its name to the text.
            if ((object)context != null)
                text += " (" + context.name + ")";
            Console.Error.WriteLine(prefix + text);
        }
    }
}
