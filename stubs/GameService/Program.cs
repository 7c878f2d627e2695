// Stand-in for the game's web service, run on its own:
// GameService [port] [--account email,password,first,last[,unverified]]... [--ads settingsFile]
// with the settings GAME_SERVICE_ACCOUNTS and GAME_SERVICE_VERIFICATION (see GameServiceServer.FromEnvironment).
using System;
using System.IO;
using System.Threading;

namespace GameService
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = 8765;
            using (GameServiceServer server = GameServiceServer.FromEnvironment(args.Length > 0 && int.TryParse(args[0], out port) ? port : 8765))
            {
                for (int i = 0; i + 1 < args.Length; i++)
                {
                    if (args[i] == "--account")
                    {
                        string[] f = (args[++i] + ",,,").Split(',');
                        server.AddAccount(f[0], f[1], f[2], f[3], f[4] != "unverified");
                    }
                    else if (args[i] == "--ads")
                    {
                        server.AdSettings = File.ReadAllText(args[++i]);
                    }
                }
                server.Start();
                Console.WriteLine("GameService: proxy " + server.ProxyUrl + " (http_proxy=" + server.ProxyUrl + "); Ctrl-C stops it");
                ManualResetEventSlim stop = new ManualResetEventSlim();
                Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
                AppDomain.CurrentDomain.ProcessExit += (sender, e) => stop.Set();
                if (!Console.IsInputRedirected)
                    new Thread(() => { while (Console.ReadLine() != null) { } stop.Set(); }) { IsBackground = true }.Start();
                stop.Wait();
            }
            return 0;
        }
    }
}
