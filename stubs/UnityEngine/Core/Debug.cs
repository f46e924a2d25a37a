// Stand-in for UnityEngine.Debug (engine stand-in): logs go to the console; exceptions are also kept for the start and tests.
using System;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public static class Debug
    {
        /// <summary>When false (the default), plain logs and warnings are not printed; errors always are.</summary>
        public static bool Verbose { get; set; }

        public static void Log(object message) { if (Verbose) Console.Error.WriteLine(message); }
        public static void Log(object message, Object context) { Log(message); }
        public static void LogWarning(object message) { if (Verbose) Console.Error.WriteLine("Warning: " + message); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogException(Exception exception)
        {
            Engine.Errors.Add(exception.ToString());
            LogError(exception.ToString());
        }
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
    }
}
