// Part of the Unity engine stand-in: Debug (logs go through EngineHost.Output when EngineHost.Verbose; errors always to stderr).
using System;

namespace UnityEngine
{
    public static class Debug
    {
        /// <summary>False: the stand-in plays the shipped (release) player.</summary>
        public static bool isDebugBuild
        {
            get { return false; }
        }

        public static void Log(object message)
        {
            if (EngineHost.Verbose)
                EngineHost.Output(Text(message));
        }

        public static void Log(object message, Object context)
        {
            Log(message);
        }

        public static void LogWarning(object message)
        {
            if (EngineHost.Verbose)
                EngineHost.Output("Warning: " + Text(message));
        }

        public static void LogWarning(object message, Object context)
        {
            LogWarning(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine("Error: " + Text(message));
        }

        public static void LogError(object message, Object context)
        {
            LogError(message);
        }

        public static void LogException(Exception exception)
        {
            Console.Error.WriteLine("Exception: " + exception);
        }

        public static void LogException(Exception exception, Object context)
        {
            LogException(exception);
        }

        public static void Assert(bool condition)
        {
            if (!condition)
                LogError("Assertion failed");
        }

        public static void Assert(bool condition, object message)
        {
            if (!condition)
                LogError("Assertion failed: " + Text(message));
        }

        public static void Assert(bool condition, string message)
        {
            if (!condition)
                LogError("Assertion failed: " + message);
        }

        /// <summary>
        /// Does nothing here; in the Unity editor it pauses play.
        /// </summary>
        public static void Break()
        {
        }

        /// <summary>
        /// These draw nothing here; Unity draws them in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration, bool depthTest) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration, bool depthTest) { }

        static string Text(object message)
        {
            return message == null ? "Null" : message.ToString();
        }
    }
}
