// Part of the Unity engine stand-in: Time, Application, Screen, Input, SystemInfo and TouchScreenKeyboard of an Android phone with no screen.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    /// <summary>Game time advances by a fixed step per frame (EngineHost.FrameTime), so runs are repeatable.</summary>
    public static class Time
    {
        static float s_Time, s_UnscaledTime, s_DeltaTime;
        static int s_FrameCount;

        public static float time { get { return s_Time; } }
        public static float deltaTime { get { return s_DeltaTime; } }
        /// <summary>Unscaled game time (not the wall clock), so that runs are repeatable.</summary>
        public static float realtimeSinceStartup { get { return s_UnscaledTime; } }
        public static int frameCount { get { return s_FrameCount; } }
        public static float timeScale { get; set; } = 1f;

        internal static void Advance(float step)
        {
            s_FrameCount++;
            s_DeltaTime = step * timeScale;
            s_UnscaledTime += step;
            s_Time += s_DeltaTime;
        }

        internal static void Reset()
        {
            s_Time = s_UnscaledTime = s_DeltaTime = 0f;
            s_FrameCount = 0;
            timeScale = 1f;
        }
    }

    public static class Application
    {
        static string s_PersistentDataPath;

        public static int targetFrameRate { get; set; } = -1;
        public static bool isPlaying { get { return true; } }
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static string unityVersion { get { return "5.6.7f1"; } }
        public static string version { get; set; } = "1.0.0";
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        /// <summary>Where the game keeps its files (a folder under the system's temporary folder unless set).</summary>
        public static string persistentDataPath
        {
            get
            {
                if (s_PersistentDataPath == null)
                    s_PersistentDataPath = Path.Combine(Path.GetTempPath(), "unity-standin", "files");
                Directory.CreateDirectory(s_PersistentDataPath);
                return s_PersistentDataPath;
            }
            set { s_PersistentDataPath = value; }
        }

        public static string streamingAssetsPath
        {
            get { return EngineHost.ResourcesPath; }
        }

        public static void OpenURL(string url)
        {
            EngineHost.Output("OpenURL " + url);
        }

        /// <summary>Printed; the frame loop ends after this frame (OnApplicationQuit is sent first).</summary>
        public static void Quit()
        {
            EngineHost.Output("Quit");
            EngineHost.RequestQuit();
        }

        public static void ExternalCall(string functionName, params object[] args)
        {
            EngineHost.Output("ExternalCall " + functionName + "(" + string.Join(", ", Array.ConvertAll(args ?? new object[0], a => a == null ? "null" : a.ToString())) + ")");
        }
    }

    public static class Screen
    {
        public static int width { get; } = 1280;
        public static int height { get; } = 720;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
        public static bool autorotateToPortrait { get; set; }
        public static bool autorotateToPortraitUpsideDown { get; set; }
        public static bool autorotateToLandscapeLeft { get; set; } = true;
        public static bool autorotateToLandscapeRight { get; set; } = true;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    /// <summary>Keys pressed by the host (EngineHost.PressKey): down in the next frame, up in the frame after. No touches, no mouse.</summary>
    public static class Input
    {
        static readonly List<KeyCode> s_Queued = new List<KeyCode>();
        static readonly HashSet<KeyCode> s_Down = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_Up = new HashSet<KeyCode>();

        internal static void Press(KeyCode key)
        {
            lock (s_Queued)
                s_Queued.Add(key);
        }

        internal static void NextFrame()
        {
            s_Up.Clear();
            foreach (KeyCode k in s_Down)
                s_Up.Add(k);
            s_Down.Clear();
            lock (s_Queued)
            {
                foreach (KeyCode k in s_Queued)
                {
                    s_Down.Add(k);
                    s_Up.Remove(k);
                }
                s_Queued.Clear();
            }
        }

        internal static void Reset()
        {
            lock (s_Queued)
                s_Queued.Clear();
            s_Down.Clear();
            s_Up.Clear();
        }

        public static bool GetKeyDown(KeyCode key) { return s_Down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return s_Up.Contains(key); }
        public static string inputString { get { return ""; } }
        public static bool GetButton(string buttonName) { return false; }
    }

    public static class SystemInfo
    {
        static string s_DeviceId;

        /// <summary>Stable for a machine: a hash of its name.</summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                if (s_DeviceId == null)
                {
                    using (MD5 md5 = MD5.Create())
                    {
                        byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes("standin-device:" + Environment.MachineName));
                        s_DeviceId = BitConverter.ToString(hash).Replace("-", "").ToLowerInvariant();
                    }
                }
                return s_DeviceId;
            }
        }

        public static string deviceName { get { return "standin"; } }
    }

    /// <summary>
    /// The on-screen keyboard of the Android player: supported, as on the device, though none is
    /// drawn (text is typed through the host).
    /// </summary>
    public class TouchScreenKeyboard
    {
        public static bool isSupported { get { return true; } }
        public static bool hideInput { get; set; }
        public static bool visible { get { return false; } }

        public string text { get; set; } = "";
        public bool active { get; set; }
        public bool done { get { return true; } }

        public static TouchScreenKeyboard Open(string text)
        {
            return new TouchScreenKeyboard { text = text ?? "" };
        }
    }
}
