// The start: does the host's (Unity's) part and no more. It starts the stand-in server on
// 127.0.0.1 in the same process (unless --no-server), registers the scene table, loads the
// intro scene (or the one --scene names) and runs frames at about 30 a second while it reads
// typed commands, one a line, from standard input or from a file given as its argument.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;
using UnityEngine;

namespace Player
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string file = null;
            bool withServer = true;
            int port = 0;
            string scene = null;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--no-server") withServer = false;
                else if (args[i] == "--port" && i + 1 < args.Length) port = int.Parse(args[++i]);
                else if (args[i] == "--scene" && i + 1 < args.Length) scene = args[++i];
                else file = args[i];
            }

            var host = new Host();
            host.Start(withServer, port);
            // A scene named at the start (e.g. the localtest screen) is loaded in place of intro.
            if (scene != null)
                UnityEngine.SceneManagement.SceneManager.LoadScene(scene);
            EngineHost.RealTime = true;

            var lines = new BlockingCollection<string>();
            var reader = new Thread(() =>
            {
                TextReader input = file != null ? new StreamReader(file) : Console.In;
                string line;
                while ((line = input.ReadLine()) != null)
                    lines.Add(line);
                lines.Add("quit");
            }) { IsBackground = true };
            reader.Start();

            while (!EngineHost.QuitRequested)
            {
                if (lines.TryTake(out var line))
                    host.Command(line);
                else
                    EngineHost.RunFor(1f / 30f);
            }
            host.Stop();
            return 0;
        }
    }
}
