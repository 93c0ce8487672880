using System;
using System.IO;
using System.Linq;
using System.Text;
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
            Host.Stop();
            EngineHost.Reset();
            try { File.Delete(prefs); } catch (IOException) { }
        }
    }
}
