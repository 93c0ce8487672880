// The host's part that Unity plays for the game: resources, prefs, the Java-side stand-ins, the
// scene table, the stand-in server, and the typed commands (wait, send, type, key, pause, show, quit).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Player
{
    public class Host
    {
        public Action<string> Output = Console.WriteLine;

        public Server.GameServer Server { get; private set; }

        readonly HashSet<GameObject> shownPopups = new HashSet<GameObject>();

        public void Start(bool withServer, int port, string prefsPath = null)
        {
            EngineHost.Reset();
            // The game reads code page 949 (the chat word list), which the runtime registers on request.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            EngineHost.Output = s => Output(s);
            EngineHost.ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");
            EngineHost.PlayerPrefsPath = prefsPath ?? Path.Combine(Path.GetTempPath(), "lordedor-playerprefs.json");
            EngineHost.SceneLoaded += name => Output("scene: " + name);
            var signIn = System.Text.Json.JsonSerializer.Deserialize<Platform.SignInSettings>(
                File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "SignIn.json")));
            Platform.PlatformStubs.Register(signIn);
            if (withServer)
            {
                Server = new Server.GameServer();
                if (port == 0)
                    global::Server.HttpServerExtensions.SetHttpPort(Server, 0);
                Server.Start(port);
                // The settings name the server's HTTP side, wherever it listens.
                var settings = GalvelioEnvironment.Instance;
                foreach (var value in new[] { settings.Real, settings.Dev, settings.QA, settings.Review, settings.LocalTest })
                {
                    value.ConfigURL = global::Server.HttpServerExtensions.ConfigUrl(Server);
                    value.APIHost = global::Server.HttpServerExtensions.HttpBaseUrl(Server);
                }
            }
            Scenes.Register();
            PopupPrefabs.Build();
            EngineHost.FrameEnded += ReportPopups;
            if (SceneExists("intro"))
                SceneManager.LoadScene("intro");
        }

        static bool SceneExists(string name)
        {
            return Scenes.Names.Contains(name);
        }

        public void Stop()
        {
            if (Server != null)
                Server.Stop();
        }

        /// <summary>Runs one typed command.</summary>
        public void Command(string line)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
                return;
            var parts = line.Split(' ', 2);
            var rest = parts.Length > 1 ? parts[1] : "";
            switch (parts[0])
            {
                case "wait":
                    Wait(float.Parse(rest, CultureInfo.InvariantCulture));
                    break;
                case "send":
                {
                    var a = rest.Split(' ', 3);
                    var go = FindObject(a[0]);
                    if (go == null) { Output("no object: " + a[0]); break; }
                    if (a.Length > 2) go.SendMessage(a[1], Argument(go, a[1], a[2]), SendMessageOptions.DontRequireReceiver);
                    else go.SendMessage(a[1], SendMessageOptions.DontRequireReceiver);
                    EngineHost.Frame();
                    break;
                }
                case "type":
                {
                    var a = rest.Split(' ', 2);
                    var go = FindObject(a[0]);
                    var input = go != null ? go.GetComponent<UIInput>() : null;
                    if (input == null) { Output("no input: " + a[0]); break; }
                    input.Type(a.Length > 1 ? a[1] : "");
                    EngineHost.Frame();
                    break;
                }
                case "key":
                    EngineHost.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), rest, true));
                    EngineHost.Frame();
                    break;
                case "pause":
                    // The app going to the background (true) and coming back (false).
                    EngineHost.ApplicationPause(bool.Parse(rest));
                    EngineHost.Frame();
                    break;
                case "show":
                    Output(Show());
                    break;
                case "web":
                    // The web host's start: its page hands SequenceWeb the start-up JSON (here read
                    // from the file named) through SendMessage.
                    if (!File.Exists(rest)) { Output("no file: " + rest); break; }
                    KLP.KLPMessageMonoSingleton<SequenceWeb>.Instance.SendMessage("Startup", File.ReadAllText(rest));
                    EngineHost.Frame();
                    break;
                case "server":
                    // A line for the in-process stand-in server's console (notice, kick, money, ...).
                    if (Server == null || !Server.ExecuteCommand(rest, new LineWriter(Output)))
                        Output("server: no such command: " + rest);
                    break;
                case "quit":
                    // Quits as the game does (Application.Quit): OnApplicationQuit closes the connection.
                    Application.Quit();
                    break;
                default:
                    Output("unknown command: " + parts[0]);
                    break;
            }
        }

        /// <summary>
        /// Runs frames for that much game time: at 30 a second in real time, or, for tests, as fast
        /// as the server's replies allow.
        /// </summary>
        public static void Wait(float seconds)
        {
            if (EngineHost.RealTime)
            {
                EngineHost.RunFor(seconds);
                return;
            }
            for (float t = 0; t < seconds && !EngineHost.QuitRequested; t += EngineHost.FrameTime)
            {
                EngineHost.Frame();
                System.Threading.Thread.Sleep(2);
            }
        }

        /// <summary>The typed argument as the receiving method takes it (a bool, a number, an enum value or text).</summary>
        static object Argument(GameObject go, string method, string text)
        {
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            foreach (var script in go.GetComponents<MonoBehaviour>())
            {
                var m = script.GetType().GetMethods(all).FirstOrDefault(x => x.Name == method && x.GetParameters().Length == 1);
                if (m == null)
                    continue;
                var type = m.GetParameters()[0].ParameterType;
                if (type.IsEnum)
                    return Enum.Parse(type, text, true);
                if (type.IsPrimitive)
                    return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
                return text;
            }
            return text;
        }

        /// <summary>Finds an active object by name, or by path from a root ("A/B/C").</summary>
        public static GameObject FindObject(string nameOrPath)
        {
            // "NAME#N" is the Nth active object of that name (the rows of a list share one name).
            int hash = nameOrPath.LastIndexOf('#');
            if (hash > 0 && int.TryParse(nameOrPath.Substring(hash + 1), out int nth))
            {
                string name = nameOrPath.Substring(0, hash);
                return EngineHost.AllGameObjects().Where(g => g.activeInHierarchy && (g.name == name || PathOf(g.transform).EndsWith("/" + name)))
                    .Skip(nth - 1).FirstOrDefault();
            }
            var byPath = GameObject.Find(nameOrPath);
            if (byPath != null)
                return byPath;
            return EngineHost.AllGameObjects().FirstOrDefault(g => g.activeInHierarchy && g.name == nameOrPath)
                ?? EngineHost.AllGameObjects().FirstOrDefault(g => g.name == nameOrPath);
        }

        public static string PathOf(Transform t)
        {
            return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
        }

        /// <summary>What the screen shows: the scene, the open popups, every active label.</summary>
        public string Show()
        {
            var sb = new StringBuilder();
            sb.AppendLine("scene: " + SceneManager.GetActiveScene().name);
            foreach (var p in OpenPopups())
                sb.AppendLine("popup: " + p.name);
            foreach (var label in EngineHost.AllGameObjects().Where(g => g.activeInHierarchy)
                         .SelectMany(g => g.GetComponents<UILabel>()))
            {
                if (label.enabled && !string.IsNullOrEmpty(label.text))
                    sb.AppendLine("  " + PathOf(label.transform) + ": " + label.text.Replace("\n", "\\n"));
            }
            return sb.ToString().TrimEnd();
        }

        /// <summary>The popups open now: the active children of the popup root that PopupTools fills.</summary>
        public static IEnumerable<GameObject> OpenPopups()
        {
            return EngineHost.AllGameObjects().Where(g => g.activeInHierarchy && g.transform.parent != null
                && g.transform.parent.name.StartsWith("PopupRoot"));
        }

        void ReportPopups()
        {
            var open = OpenPopups().ToList();
            foreach (var p in open.Where(p => !shownPopups.Contains(p)))
            {
                var labels = p.GetComponentsInChildren<UILabel>()
                    .Where(l => l.gameObject.activeInHierarchy && !string.IsNullOrEmpty(l.text))
                    .Select(l => l.text.Replace("\n", "\\n"));
                Output("popup: " + p.name + " | " + string.Join(" | ", labels));
            }
            shownPopups.Clear();
            shownPopups.UnionWith(open);
        }
    }

    /// <summary>Hands each line written to it on to the start's output.</summary>
    class LineWriter : StringWriter
    {
        readonly Action<string> output;
        public LineWriter(Action<string> output) { this.output = output; }
        public override void WriteLine(string value) { output(value); }
    }
}
