// Stand-in for Unity's Debug (UnityEngine): log lines on standard output, prefixed with the level.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Write("Log", message); }

        public static void LogWarning(object message) { Write("Warning", message); }

        public static void LogError(object message) { Write("Error", message); }

        public static void LogException(Exception exception)
        {
            Exception e = exception;
            // Unwraps TargetInvocationException to its inner exception and drops reflection frames
            // from the trace; Unity logs the exception exactly as it is given.
            while (e is System.Reflection.TargetInvocationException && e.InnerException != null)
                e = e.InnerException;
            string text = e.GetType().FullName + ": " + e.Message;
            foreach (string line in (e.StackTrace ?? "").Split('\n'))
                if (line.Trim().Length > 0 && !line.Contains("System.Reflection.") && !line.Contains("InvokeStub_"))
                    text += " | " + line.Trim();
            Write("Exception", text);
        }

        static void Write(string level, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            Console.Out.WriteLine("[" + level + "] " + text.Replace("\r", "").Replace("\n", " "));
        }
    }
}
