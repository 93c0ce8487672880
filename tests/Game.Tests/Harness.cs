using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using DrareVo.Common;
using KLP;
using Player;
using UnityEngine;
using Xunit;

// The engine stand-in is one process-wide loop, as Unity's is: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Starts the program as the Player does (its scene table, the stand-in server in the same
    /// process on a free port of 127.0.0.1) and drives it with the Player's commands.
    /// </summary>
    public sealed class TestGame : IDisposable
    {
        public readonly Host Host = new Host();
        readonly StringBuilder output = new StringBuilder();
        readonly string prefs = Path.Combine(Path.GetTempPath(), "lordedor-test-" + Guid.NewGuid().ToString("N") + ".json");

        public TestGame(bool withServer = true)
        {
            FreshProcess();
            Host.Output = line => { lock (output) output.AppendLine(line); };
            Host.Start(withServer, 0, prefs);
        }

        public string Output { get { lock (output) return output.ToString(); } }

        /// <summary>Runs the commands and returns what they printed.</summary>
        public string Run(params string[] commands)
        {
            int start;
            lock (output) start = output.Length;
            foreach (var c in commands)
                Host.Command(c);
            lock (output) return output.ToString(start, output.Length - start);
        }

        /// <summary>Runs frames until the condition holds; false if it never did within the time.</summary>
        public bool WaitFor(Func<bool> condition, float seconds = 20f)
        {
            for (float t = 0; t < seconds; t += EngineHost.FrameTime)
            {
                if (condition())
                    return true;
                EngineHost.Frame();
                // Replies come from the server's threads: give them real time between frames.
                System.Threading.Thread.Sleep(2);
            }
            return condition();
        }

        public bool WaitForOutput(string text, float seconds = 20f)
        {
            return WaitFor(() => Output.Contains(text), seconds);
        }

        public string Show() { return Host.Show(); }

        public void Dispose()
        {
            // The popups' closing calls are made while the program still runs: made while the
            // engine is reset, they would leave a live singleton behind for the next test.
            PopupTools.CloseAllPopups();
            Host.Command("wait 0.2");
            Host.Stop();
            EngineHost.Reset();
            FreshProcess();
            try { File.Delete(prefs); } catch (IOException) { }
        }

        /// <summary>
        /// What a new process starts with (the tests share one process): the game's plain
        /// singletons and every static reference to an engine object are dropped, so nothing made
        /// by an earlier test is found, and the statics the chain keeps between scenes start over.
        /// </summary>
        public static void FreshProcess()
        {
            if (NmSingleton<KLPConnector>.IsActive && KLPConnector.Instance.IsConnected)
                KLPConnector.Instance.Close();
            var types = new HashSet<Type>();
            foreach (var type in typeof(Sequence).Assembly.GetTypes())
            {
                for (var t = type; t != null; t = t.BaseType)
                {
                    if (!t.ContainsGenericParameters && t.Assembly == type.Assembly)
                        types.Add(t);
                }
            }
            var singletons = new[] { typeof(NmSingleton<>), typeof(NmSingletonMono<>), typeof(PopupBase<>) };
            foreach (var t in types)
            {
                bool singleton = t.IsGenericType && singletons.Contains(t.GetGenericTypeDefinition());
                foreach (var f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsLiteral && !f.IsInitOnly && (singleton && f.Name == "instance" || typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType)))
                        f.SetValue(null, null);
                }
            }
            Intro.logoutDone = false;
            LoadingStage.IsLoading = false;
            ChannelUI.lastTabIndex = 0;
            NGUITools.soundVolume = 1f;
            var flags = BindingFlags.Static | BindingFlags.NonPublic;
            ((LinkedList<PopupInfo>)typeof(PopupTools).GetField("popupLinkedList", flags).GetValue(null)).Clear();
            foreach (var layer in (List<PopupInfo>[])typeof(PopupTools).GetField("popupLayerList", flags).GetValue(null))
                layer.Clear();
        }
    }
}
