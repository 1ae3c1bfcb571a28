// Stand-in for UnityEngine.Debug (Unity engine): log lines go to standard error.
namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { System.Console.Error.WriteLine(message); }
        /// <summary>
        /// The context is ignored here; Unity uses it to highlight that object in the Editor.
        /// </summary>
        public static void Log(object message, Object context) { Log(message); }
        public static void LogWarning(object message) { System.Console.Error.WriteLine("Warning: " + message); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogError(object message) { System.Console.Error.WriteLine("Error: " + message); }
        public static void LogError(object message, Object context) { LogError(message); }
    }
}
