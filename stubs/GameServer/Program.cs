// Game server stand-in: entry point that runs the stand-in for the game's HTTP server.
using System;
using System.IO;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace GameServerStub
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string folder = args.Length > 0 ? args[0] : FindFolder();
            if (folder == null || !File.Exists(Path.Combine(folder, "settings.json")))
            {
                Console.Error.WriteLine("GameServer: settings.json not found; pass the stubs/GameServer folder as first argument");
                return 1;
            }
            JObject settings = JObject.Parse(File.ReadAllText(Path.Combine(folder, "settings.json")));
            GameServer server = new GameServer(folder);
            int port = server.Start((int?)settings["port"] ?? 8088);
            Console.WriteLine("GameServer listening on http://127.0.0.1:" + port + "/");

            ManualResetEvent done = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; done.Set(); };
            done.WaitOne();
            server.Stop();
            return 0;
        }

        private static string FindFolder()
        {
            string here = Path.Combine(Directory.GetCurrentDirectory(), "stubs", "GameServer");
            if (File.Exists(Path.Combine(here, "settings.json"))) return here;
            for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
            {
                if (File.Exists(Path.Combine(d.FullName, "settings.json"))) return d.FullName;
                string sub = Path.Combine(d.FullName, "stubs", "GameServer");
                if (File.Exists(Path.Combine(sub, "settings.json"))) return sub;
            }
            return null;
        }
    }
}
