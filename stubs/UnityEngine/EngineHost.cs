// Part of the Unity engine stand-in: the host side (what the Unity player does around the scripts: the frame loop).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Drives the stand-in engine: scene table, frames, keys, and the calls that come from the device side.
    /// Every engine call must be made on the thread that calls Frame.
    /// </summary>
    public static class EngineHost
    {
        public const float FrameTime = 1f / 30f;

        static string s_PlayerPrefsPath;
        static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
        static readonly ConcurrentQueue<string[]> s_SendMessages = new ConcurrentQueue<string[]>();

        // Objects of the running scene.
        internal static readonly List<GameObject> s_Roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        internal static readonly List<KeyValuePair<Object, float>> s_PendingDestroys = new List<KeyValuePair<Object, float>>();
        internal static string s_PendingScene;
        internal static AsyncOperation s_PendingSceneOp;
        internal static bool s_InFrame;
        internal static bool s_InEndOfFrame;
        internal static bool s_QuitPending;

        public static string ResourcesPath { get; set; } = Path.Combine(Directory.GetCurrentDirectory(), "Game", "Resources");

        public static string PlayerPrefsPath
        {
            get { return s_PlayerPrefsPath ?? Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); }
            set { s_PlayerPrefsPath = value; }
        }

        /// <summary>When true, Debug.Log and Debug.LogWarning are written through Output.</summary>
        public static bool Verbose { get; set; }

        public static Action<string> Output { get; set; } = Console.WriteLine;

        /// <summary>When true, RunFor paces frames at about 30 a second of real time.</summary>
        public static bool RealTime { get; set; }

        public static bool QuitRequested { get; private set; }

        /// <summary>Raised after a scene has been built and its objects woken.</summary>
        public static event Action<string> SceneLoaded;

        /// <summary>Raised after each frame (the host reports what opened on screen).</summary>
        public static event Action FrameEnded;

        /// <summary>
        /// Registers a scene: build creates the scene's root objects. Components added while build runs
        /// are wired and woken (Awake, OnEnable) only after build returns, as when Unity loads a scene.
        /// </summary>
        public static void RegisterScene(string name, Action build)
        {
            s_Scenes[name] = build;
        }

        internal static bool HasScene(string name)
        {
            return name != null && s_Scenes.ContainsKey(name);
        }

        /// <summary>Presses a key: it is down in the next frame and up in the frame after.</summary>
        public static void PressKey(KeyCode key)
        {
            Input.Press(key);
        }

        /// <summary>Registers the C# stand-in for a Java class: create gets the constructor arguments.</summary>
        public static void RegisterJavaClass(string javaClassName, Func<object[], object> create)
        {
            AndroidJavaObject.Register(javaClassName, create);
        }

        /// <summary>What the Java side calls: SendMessage on the named object, run on the main loop at the next frame.</summary>
        public static void UnitySendMessage(string objectName, string method, string arg)
        {
            s_SendMessages.Enqueue(new[] { objectName, method, arg });
        }

        /// <summary>Sends OnApplicationPause(paused) to every behaviour.</summary>
        public static void ApplicationPause(bool paused)
        {
            foreach (MonoBehaviour b in s_Behaviours.ToArray())
            {
                if (b && b.gameObject.activeInHierarchy)
                    Messages.Call(b, "OnApplicationPause", paused);
            }
        }

        /// <summary>
        /// A blank object as a scene or prefab holds it (asked for a component it lacks, it gets
        /// one): under the parent, or, with no parent, a prefab as Resources.Load gives it.
        /// </summary>
        public static GameObject Placeholder(string name, Transform parent)
        {
            if (parent == null)
                return Wiring.AssetPlaceholder(name);
            GameObject go = new GameObject(name, parent, parent.gameObject.m_IsAsset);
            go.m_IsPlaceholder = true;
            go.m_PlaceholderDepth = 1;
            return go;
        }

        /// <summary>Every live object of the scene: each root, then its children in order, depth first.</summary>
        public static IEnumerable<GameObject> AllGameObjects()
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject root in s_Roots.ToArray())
                Collect(root, list);
            return list;
        }

        static void Collect(GameObject go, List<GameObject> list)
        {
            if (!go)
                return;
            list.Add(go);
            foreach (Transform child in go.transform.m_Children.ToArray())
                Collect(child.gameObject, list);
        }

        /// <summary>Runs one frame of 1/30 s of game time.</summary>
        public static void Frame()
        {
            if (s_InFrame)
                throw new InvalidOperationException("EngineHost.Frame called from inside a frame");
            s_InFrame = true;
            try
            {
                Time.Advance(FrameTime);
                Input.NextFrame();

                string[] msg;
                while (s_SendMessages.TryDequeue(out msg))
                {
                    GameObject target = GameObject.Find(msg[0]);
                    if (target == null)
                        Debug.LogError("SendMessage: object " + msg[0] + " not found!");
                    else
                        target.SendMessage(msg[1], msg[2], SendMessageOptions.DontRequireReceiver);
                }
                FlushDestroys();

                if (s_PendingScene != null)
                    LoadPendingScene();

                MonoBehaviour[] behaviours = s_Behaviours.ToArray();
                foreach (MonoBehaviour b in behaviours)
                {
                    if (b && !b.m_Started && b.m_Awoken && b.isActiveAndEnabled)
                    {
                        b.m_Started = true;
                        Messages.Call(b, "Start");
                    }
                }

                foreach (MonoBehaviour b in behaviours)
                    Tick(b, "FixedUpdate");
                Coroutines.Run(CoroutinePhase.FixedUpdate);
                foreach (MonoBehaviour b in behaviours)
                    Tick(b, "Update");
                Coroutines.Run(CoroutinePhase.Update);
                Invokes.Run();
                foreach (MonoBehaviour b in behaviours)
                    Tick(b, "LateUpdate");

                s_InEndOfFrame = true;
                Coroutines.Run(CoroutinePhase.EndOfFrame);
                s_InEndOfFrame = false;
                FlushDestroys();

                if (s_QuitPending && !QuitRequested)
                {
                    foreach (MonoBehaviour b in s_Behaviours.ToArray())
                    {
                        if (b)
                            Messages.Call(b, "OnApplicationQuit");
                    }
                    QuitRequested = true;
                }
            }
            finally
            {
                s_InFrame = false;
                s_InEndOfFrame = false;
            }
            FrameEnded?.Invoke();
        }

        static void Tick(MonoBehaviour b, string message)
        {
            if (b && b.m_Started && b.isActiveAndEnabled)
                Messages.Call(b, message);
        }

        /// <summary>Runs frames for that much game time (paced in real time when RealTime is set); stops early on Quit.</summary>
        public static void RunFor(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
            Stopwatch watch = Stopwatch.StartNew();
            for (int i = 0; i < frames && !QuitRequested; i++)
            {
                Frame();
                if (RealTime)
                {
                    int wait = (int)((i + 1) * FrameTime * 1000 - watch.ElapsedMilliseconds);
                    if (wait > 0)
                        Thread.Sleep(wait);
                }
            }
        }

        /// <summary>Destroys everything and forgets scenes, time, registrations and pending work (for tests).</summary>
        public static void Reset()
        {
            foreach (GameObject root in s_Roots.ToArray())
                Lifecycle.DestroyNow(root);
            s_Roots.Clear();
            s_Behaviours.Clear();
            s_PendingDestroys.Clear();
            s_Scenes.Clear();
            string[] ignored;
            while (s_SendMessages.TryDequeue(out ignored)) { }
            s_PendingScene = null;
            s_PendingSceneOp = null;
            s_QuitPending = false;
            QuitRequested = false;
            SceneLoaded = null;
            FrameEnded = null;
            Coroutines.Clear();
            Invokes.Clear();
            Time.Reset();
            Input.Reset();
            Resources.Clear();
            AndroidJavaObject.Clear();
            SceneManager.Reset();
            PlayerPrefs.Unload();
            Lifecycle.Reset();
        }

        internal static void RequestQuit()
        {
            s_QuitPending = true;
            if (!s_InFrame && !QuitRequested)
            {
                foreach (MonoBehaviour b in s_Behaviours.ToArray())
                {
                    if (b)
                        Messages.Call(b, "OnApplicationQuit");
                }
                QuitRequested = true;
            }
        }

        internal static void QueueDestroy(Object obj, float delay)
        {
            s_PendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + Math.Max(0f, delay)));
        }

        static void FlushDestroys()
        {
            if (s_PendingDestroys.Count == 0)
                return;
            float now = Time.time;
            List<KeyValuePair<Object, float>> due = new List<KeyValuePair<Object, float>>();
            for (int i = 0; i < s_PendingDestroys.Count; i++)
            {
                if (s_PendingDestroys[i].Value <= now + 1e-5f)
                {
                    due.Add(s_PendingDestroys[i]);
                    s_PendingDestroys.RemoveAt(i--);
                }
            }
            foreach (KeyValuePair<Object, float> entry in due)
                Lifecycle.DestroyNow(entry.Key);
        }

        static void LoadPendingScene()
        {
            string name = s_PendingScene;
            AsyncOperation op = s_PendingSceneOp;
            s_PendingScene = null;
            s_PendingSceneOp = null;

            foreach (GameObject root in s_Roots.ToArray())
            {
                if (root && !root.m_DontDestroyOnLoad)
                    Lifecycle.DestroyNow(root);
            }
            SceneManager.SetActive(name);
            Action build = s_Scenes[name];
            Lifecycle.BeginBatch();
            try
            {
                build();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            finally
            {
                Lifecycle.EndBatch();
            }
            if (op != null)
                op.Complete();
            Action<string> loaded = SceneLoaded;
            if (loaded != null)
                loaded(name);
        }
    }
}
