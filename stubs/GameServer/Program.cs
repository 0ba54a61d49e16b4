// The stand-in game server (stubs/GameServer): a plain HTTP server on 127.0.0.1 that answers the game client's
// API paths with msgpack, computed from the request and the user state held in memory (seeded from seed.json),
// and serves the master/resource databases and the sys_info file built from the game's own data files.
// Not the game's real server: written from the client's requests and readers (ServerAccess, MsgPackData, ...).
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace GameServer
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			int port = -1;
			string seedPath = null;
			string dataDir = null;
			string outDir = null;
			for (int i = 0; i < args.Length; i++)
			{
				string a = args[i];
				if (a == "--seed" && i + 1 < args.Length) { seedPath = args[++i]; }
				else if (a == "--data" && i + 1 < args.Length) { dataDir = args[++i]; }
				else if (a == "--out" && i + 1 < args.Length) { outDir = args[++i]; }
				else if (port < 0 && int.TryParse(a, out int p)) { port = p; }
				else { return Usage("unknown argument: " + a); }
			}
			if (port <= 0 || port > 65535) { return Usage("a port is required"); }

			seedPath = seedPath ?? FindUp(Directory.GetCurrentDirectory(), "stubs/GameServer/seed.json") ?? FindUp(AppContext.BaseDirectory, "seed.json") ?? "seed.json";
			dataDir = dataDir ?? FindUp(Directory.GetCurrentDirectory(), "002_Rabbit/data") ?? FindUp(AppContext.BaseDirectory, "002_Rabbit/data");
			if (!File.Exists(seedPath)) { return Usage("seed file not found: " + seedPath); }
			if (dataDir == null || !Directory.Exists(dataDir)) { return Usage("data folder (002_Rabbit/data) not found; give --data"); }
			outDir = outDir ?? Path.Combine(Path.GetTempPath(), "rabbit-gameserver-" + port);
			Directory.CreateDirectory(outDir);

			Seed seed = Seed.Load(seedPath);
			Databases dbs = new Databases(seed, dataDir, outDir);
			dbs.Build();
			ServerState state = new ServerState(seed, dbs);
			Router router = new Router(state, dbs);

			HttpListener listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener.Start();
			Console.WriteLine("[GameServer] listening on http://127.0.0.1:" + port + "/ (master " + dbs.MasterVersion + ", resource " + dbs.ResourceVersion + ", data " + dataDir + ", out " + outDir + ")");
			Console.Out.Flush();

			while (listener.IsListening)
			{
				HttpListenerContext ctx;
				try { ctx = listener.GetContext(); }
				catch (HttpListenerException) { break; }
				catch (ObjectDisposedException) { break; }
				HttpListenerContext c = ctx;
				ThreadPool.QueueUserWorkItem(_ => router.Handle(c));
			}
			return 0;
		}

		static int Usage(string why)
		{
			Console.Error.WriteLine("GameServer: " + why);
			Console.Error.WriteLine("usage: GameServer <port> [--seed seed.json] [--data 002_Rabbit/data] [--out folder for built files]");
			return 2;
		}

		/// <summary>Looks for a relative path in a folder and its parents.</summary>
		static string FindUp(string from, string rel)
		{
			DirectoryInfo d = new DirectoryInfo(from);
			while (d != null)
			{
				string p = Path.Combine(d.FullName, rel);
				if (File.Exists(p) || Directory.Exists(p)) { return p; }
				d = d.Parent;
			}
			return null;
		}
	}
}
