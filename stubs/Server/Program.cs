// The stand-in game server as a console program: `dotnet run --project stubs/Server -- --port N`.
using System;
using System.Threading;

namespace Server
{
    /// <summary>
    /// Starts a GameServer on 127.0.0.1 (port 20001 unless --port says otherwise, its HTTP side on
    /// 20080 unless --http-port does) and runs the
    /// commands typed on standard input ("help" lists them; "quit" stops). With no input left it
    /// keeps serving until Ctrl+C.
    /// </summary>
    public static class Program
    {
        public const int DefaultPort = 20001;

        public static int Main(string[] args)
        {
            int port = DefaultPort;
            int httpPort = HttpServer.DefaultPort;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--port" && i + 1 < args.Length)
                {
                    if (!int.TryParse(args[++i], out port) || port < 0 || port > 65535)
                    {
                        Console.Error.WriteLine("invalid port: " + args[i]);
                        return 2;
                    }
                }
                else if (args[i] == "--http-port" && i + 1 < args.Length)
                {
                    if (!int.TryParse(args[++i], out httpPort) || httpPort < 0 || httpPort > 65535)
                    {
                        Console.Error.WriteLine("invalid port: " + args[i]);
                        return 2;
                    }
                }
                else
                {
                    Console.Error.WriteLine("usage: Server [--port N] [--http-port N]");
                    return 2;
                }
            }

            GameServer server = new GameServer();
            server.SetHttpPort(httpPort);
            server.Start(port);

            ManualResetEvent stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (sender, e) =>
            {
                e.Cancel = true;
                stop.Set();
            };

            Thread input = new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    string command = line.Trim();
                    if (command == "quit" || command == "exit")
                    {
                        stop.Set();
                        return;
                    }
                    if (!server.ExecuteCommand(command, Console.Out))
                    {
                        Console.WriteLine("unknown command: " + command + " (help lists them)");
                    }
                }
            });
            input.IsBackground = true;
            input.Start();

            stop.WaitOne();
            server.Stop();
            return 0;
        }
    }
}
