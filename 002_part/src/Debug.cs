/*
 * Static wrapper over UnityEngine.Debug that adds a local "HH:mm:ss.fff" timestamp and a trailing
 * newline to each log message before passing it on. Every method except isDebugBuild is marked
 * Conditional("UNITY_EDITOR"), so the compiler drops calls to them, argument expressions included,
 * in builds where that symbol is not defined. The class keeps no state, so methods can be called
 * in any order.
 */
using UnityEngine;
using System;
using System.Diagnostics;
using System.Text;


public static class Debug
{
    /// <summary>
    /// Not conditional, so this is the one member that stays callable in every build.
    /// </summary>
    public static bool isDebugBuild
    {
        get { return UnityEngine.Debug.isDebugBuild; }
    }

    [Conditional("UNITY_EDITOR")]
    public static void Log(object message)
    {
        // For a message "hello" logged at 14:03:07.250 local time, this builds "[14:03:07.250]
        // hello" plus a newline; a null message concatenates as empty text.
        string str = "[" + System.DateTime.Now.ToString("HH:mm:ss.fff") + "] " + message + Environment.NewLine;
        UnityEngine.Debug.Log(str);
    }

    [Conditional("UNITY_EDITOR")]
    public static void LogADL(object message)
    {
        // The timestamp sits outside the purple rich-text color tag, so only the "[ADL]" prefix
        // and the message are colored.
        string str = "[" + System.DateTime.Now.ToString("HH:mm:ss.fff") + "] " + "<color=purple>[ADL] " + message + " </color>" + Environment.NewLine;
        UnityEngine.Debug.Log(str);
    }

    [Conditional("UNITY_EDITOR")]
    public static void Log(object message, UnityEngine.Object context)
    {
        string str = "[" + System.DateTime.Now.ToString("HH:mm:ss.fff") + "] " + message + Environment.NewLine;
        UnityEngine.Debug.Log(str, context);
    }

    [Conditional("UNITY_EDITOR")]
    public static void LogError(object message)
    {
        string str = "[" + System.DateTime.Now.ToString("HH:mm:ss.fff") + "] " + message + Environment.NewLine;
        UnityEngine.Debug.LogError(str);
    }

    [Conditional("UNITY_EDITOR")]
    public static void LogError(object message, UnityEngine.Object context)
    {
        string str = "[" + System.DateTime.Now.ToString("HH:mm:ss.fff") + "] " + message + Environment.NewLine;
        UnityEngine.Debug.LogError(str, context);
    }

    [Conditional("UNITY_EDITOR")]
    public static void LogException(System.Exception e)
    {
        // The exception is logged twice: once as a plain timestamped entry, then through
        // LogException, which reports it as an error with Unity's own stack display.
        string str = "[" + System.DateTime.Now.ToString("HH:mm:ss.fff") + "] " + e.ToString() + Environment.NewLine;
        UnityEngine.Debug.Log(str);
        UnityEngine.Debug.LogException(e);
    }

    [Conditional("UNITY_EDITOR")]
    public static void LogException(System.Exception e, UnityEngine.Object context)
    {
        string str = "[" + System.DateTime.Now.ToString("HH:mm:ss.fff") + "] " + e.ToString() + Environment.NewLine;
        UnityEngine.Debug.Log(str, context);
        UnityEngine.Debug.LogException(e, context);
    }

    [Conditional("UNITY_EDITOR")]
    public static void LogWarning(object message)
    {
        // Unlike Log, this calls message.ToString() directly, so a null message throws
        // NullReferenceException instead of logging empty text.
        string str = "[" + System.DateTime.Now.ToString("HH:mm:ss.fff") + "] " + message.ToString() + Environment.NewLine;
        UnityEngine.Debug.LogWarning(str);
    }

    [Conditional("UNITY_EDITOR")]
    public static void LogWarning(object message, UnityEngine.Object context)
    {
        string str = "[" + System.DateTime.Now.ToString("HH:mm:ss.fff") + "] " + message.ToString() + Environment.NewLine;
        UnityEngine.Debug.LogWarning(str, context);
    }

    [Conditional("UNITY_EDITOR")]
    public static void LogConsole(object message, UnityEngine.Object context)
    {
        string str = "[" + System.DateTime.Now.ToString("HH:mm:ss.fff") + "] " + message + Environment.NewLine;
        // The context argument is not forwarded, so this entry is not linked to any object.
        UnityEngine.Debug.Log(str);
    }

    [Conditional("UNITY_EDITOR")]
    public static void LogMethodName()
    {
        StackTrace st = new StackTrace(true);
        // Frame 0 is LogMethodName itself and is skipped below, so at most four callers are
        // printed; with FrameCount 3, only frames 1 and 2 appear.
        int topfrane = Mathf.Min(5, st.FrameCount);
        StringBuilder sb = new StringBuilder();

        for (int i = 0; i < topfrane; i++)
        {
            if (i == 0)
            {
                continue;
            }
            // Each caller becomes one line of the form "path Line:n Method:name"; passing true to
            // StackTrace is what makes file names and line numbers available.
            sb.AppendFormat(string.Format("{0} Line:{1} Method:{2}{3}", st.GetFrame(i).GetFileName(), st.GetFrame(i).GetFileLineNumber(), st.GetFrame(i).GetMethod().Name, Environment.NewLine), new object[0]);
        }
        string str = "[" + System.DateTime.Now.ToString("HH:mm:ss.fff") + "] " + "method : " + Environment.NewLine + sb.ToString();
        UnityEngine.Debug.Log(str);
    }

    /// <summary>
    /// A duration of 0 draws the line for a single frame; depthTest lets nearer geometry hide it.
    /// </summary>
    [Conditional("UNITY_EDITOR")]
    public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration, bool depthTest)
    {
        UnityEngine.Debug.DrawLine(start, end, color, duration, depthTest);
    }

    [Conditional("UNITY_EDITOR")]
    public static void DrawLine(Vector3 start, Vector3 end, Color color)
    {
        UnityEngine.Debug.DrawLine(start, end, color);
    }

    [Conditional("UNITY_EDITOR")]
    public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration, bool depthTest)
    {
        UnityEngine.Debug.DrawRay(start, dir, color, duration, depthTest);
    }

    [Conditional("UNITY_EDITOR")]
    public static void Assert(bool condition)
    {
        if (!condition)
        {
            // Because of the Conditional attribute, outside the editor the condition is never
            // evaluated and nothing throws.
            throw new System.Exception();
        }
    }

    [Conditional("UNITY_EDITOR")]
    public static void Assert(bool condition, object message)
    {
        if (!condition)
        {
            // The message argument is not included in the thrown exception.
            throw new System.Exception();
        }
    }

    [Conditional("UNITY_EDITOR")]
    public static void Break()
    {
        // Pauses play mode in the editor.
        UnityEngine.Debug.Break();
    }
}
