// Part of the Unity engine stand-in: SceneManager and Scene (scenes are built from the table the host registers).
namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1
    }

    public struct Scene
    {
        readonly string m_Name;
        readonly int m_Handle;

        internal Scene(string name, int handle)
        {
            m_Name = name;
            m_Handle = handle;
        }

        public string name
        {
            get { return m_Name ?? ""; }
        }

        public bool isLoaded
        {
            get { return m_Handle > 0; }
        }

        public static bool operator ==(Scene a, Scene b)
        {
            return a.m_Handle == b.m_Handle;
        }

        public static bool operator !=(Scene a, Scene b)
        {
            return a.m_Handle != b.m_Handle;
        }

        public override bool Equals(object other)
        {
            return other is Scene && (Scene)other == this;
        }

        public override int GetHashCode()
        {
            return m_Handle;
        }
    }

    public static class SceneManager
    {
        static Scene s_Active;
        static int s_Loads;

        public static Scene GetActiveScene()
        {
            return s_Active;
        }

        /// <summary>Loads the scene at the start of the next frame: every root not kept by DontDestroyOnLoad goes.</summary>
        public static void LoadScene(string sceneName)
        {
            Request(sceneName);
        }

        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            // The mode is ignored here and in LoadSceneAsync below, so Additive replaces the scene
            // too, unlike Unity, which keeps the loaded scenes.
            Request(sceneName);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return Request(sceneName);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            return Request(sceneName);
        }

        static AsyncOperation Request(string sceneName)
        {
            if (!EngineHost.HasScene(sceneName))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
                return null;
            }
            AsyncOperation op = new AsyncOperation();
            EngineHost.s_PendingScene = sceneName;
            EngineHost.s_PendingSceneOp = op;
            return op;
        }

        internal static void SetActive(string name)
        {
            s_Active = new Scene(name, ++s_Loads);
        }

        internal static void Reset()
        {
            s_Active = default(Scene);
            s_Loads = 0;
        }
    }
}
