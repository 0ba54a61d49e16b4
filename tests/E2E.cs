using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Text.Json.Nodes;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

/// <summary>
/// End-to-end helpers: the stand-in game server on 127.0.0.1:8080 as a child process, the host program on a run
/// folder with a script, and the in-process screen, taps and settle as the host delivers them.
/// </summary>
static class E2E
{
	public const string Url = "http://127.0.0.1:8080/";

	/// <summary>An account past the tutorial, from the splash to Home with its first queue closed: the login bonus, the news topics, the notice of the gifts that arrived.</summary>
	public static readonly string[] ToHome = { "run 200", "tap SplashPanel", "run 600", "settle", "tap TitlePanel", "settle", "tap decideButton", "settle", "tap OK", "settle", "tap decideButton", "settle",
		"tap InfoTopicDialog/cancelButton", "settle", "tap ButtonStandardDialog/decideButton", "settle" };

	public static string Screen() { return HostScreen.Print(); }

	/// <summary>Runs frames until the screen stays the same for four simulated seconds (at most a simulated minute); each quarter second also waits 100 ms of real time for the server's answers.</summary>
	public static void Settle()
	{
		string last = Screen();
		for (int n = 0, same = 0; n < 3600 && same < 16 && !Player.QuitRequested; n += 15)
		{
			Player.Frames(15);
			System.Threading.Thread.Sleep(100);
			string now = Screen();
			same = now == last ? same + 1 : 0;
			last = now;
		}
	}

	public static void Tap(string what)
	{
		var target = HostScreen.Find(what);
		Assert.True(target != null, "no " + what + " on the screen:\n" + Screen());
		UICamera.Tap(target, Vector2.zero);
		Player.Frame();
	}

	/// <summary>A fresh run folder holding a copy of seed.json whose new user is past the tutorial (named Usagi), edited by the caller.</summary>
	public static string RunDirWithSeed(Action<JsonNode> edit = null)
	{
		var seed = JsonNode.Parse(File.ReadAllText(FindUp("stubs/GameServer/seed.json")));
		seed["new_user"]["tutorial_step"] = 100;
		seed["new_user"]["nickname"] = "Usagi";
		if (edit != null) edit(seed);
		var runDir = Path.Combine(Path.GetTempPath(), "rabbit-e2e-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(runDir);
		File.WriteAllText(Path.Combine(runDir, "seed.json"), seed.ToJsonString());
		return runDir;
	}

	/// <summary>The server's accounts (its /admin/users list).</summary>
	public static JsonElement[] Accounts()
	{
		using (var http = new HttpClient())
			return JsonDocument.Parse(http.GetStringAsync(Url + "admin/users").Result).RootElement.EnumerateArray().ToArray();
	}

	/// <summary>The account the last start logged in with, as the stand-in server lists it.</summary>
	public static JsonElement LoggedIn() { return Accounts().Single(a => a.GetProperty("logged_in").GetBoolean()); }

	public static string FindUp(string rel)
	{
		for (var d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
			if (File.Exists(Path.Combine(d.FullName, rel))) return Path.Combine(d.FullName, rel);
		throw new FileNotFoundException(rel);
	}

	/// <summary>A new install of the seed's past-tutorial player (RunDirWithSeed) against its own server: the host reaches Home (ToHome), then runs the commands.</summary>
	public static string[] RunFromHome(params string[] commands)
	{
		string log;
		return RunOnSeed(null, out log, ToHome.Concat(commands).ToArray());
	}

	/// <summary>A new install of the seed's past-tutorial player, the seed edited by the caller, against its own server: the host runs the commands; the game's log.</summary>
	public static string[] RunOnSeed(Action<JsonNode> edit, out string log, params string[] commands)
	{
		string[] screens = null;
		string gameLog = null;
		OnSeed(edit, runDir => screens = RunHost(runDir, out gameLog, commands));
		log = gameLog;
		return screens;
	}

	/// <summary>A new install's run folder of the seed's past-tutorial player (RunDirWithSeed, edited by the caller) and its own server, for the test; the folder is removed after.</summary>
	public static void OnSeed(Action<JsonNode> edit, Action<string> test)
	{
		OnData(edit, null, null, null, test);
	}

	/// <summary>As OnSeed, the server started on a copy of the game's data (002_Rabbit/data) whose file has one text replaced.</summary>
	public static void OnData(Action<JsonNode> edit, string file, string from, string to, Action<string> test)
	{
		var runDir = RunDirWithSeed(edit);
		try
		{
			string data = null;
			if (file != null)
			{
				var source = Path.GetDirectoryName(FindUp("002_Rabbit/data/" + file));
				data = Path.Combine(runDir, "server-data");
				foreach (var f in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
				{
					Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(data, Path.GetRelativePath(source, f))));
					File.Copy(f, Path.Combine(data, Path.GetRelativePath(source, f)));
				}
				var text = File.ReadAllText(Path.Combine(data, file));
				Assert.Contains(from, text);
				File.WriteAllText(Path.Combine(data, file), text.Replace(from, to));
			}
			using (new Server(Path.Combine(runDir, "seed.json"), data))
				test(runDir);
		}
		finally { try { Directory.Delete(runDir, true); } catch (IOException) { } }
	}

	/// <summary>The host program (another start of the game) on a run folder with a script; its output split at each "screen" command.</summary>
	public static string[] RunHost(string runDir, params string[] commands)
	{
		string log;
		return RunHost(runDir, out log, commands);
	}

	/// <summary>As above, with the game's log (the engine's Debug output, on standard error).</summary>
	public static string[] RunHost(string runDir, out string log, params string[] commands)
	{
		var script = Path.Combine(runDir, "script.txt");
		// The host's settle counts simulated frames only: each is given twice, so that a late server answer still lands.
		File.WriteAllLines(script, commands.SelectMany(c => c == "settle" ? new[] { c, c } : new[] { c }).Concat(new[] { "quit" }));
		var errors = new System.Text.StringBuilder();
		var output = Run(errors, "RabbitHost.dll", "--run-dir", runDir, "--server", Url, "--script", script);
		var text = output.StandardOutput.ReadToEndAsync();
		if (!output.WaitForExit(300000)) output.Kill();
		else output.WaitForExit(); // the rest of the log
		output.Dispose();
		lock (errors) log = errors.ToString();
		return text.Result.Split("\n> screen\n");
	}

	public static Process Run(params string[] args) { return Run(null, args); }

	/// <summary>A program of the build as a child process; its standard error goes to errors when given.</summary>
	public static Process Run(System.Text.StringBuilder errors, params string[] args)
	{
		var info = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false };
		info.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, args[0]));
		foreach (var a in args.Skip(1)) info.ArgumentList.Add(a);
		var p = Process.Start(info);
		p.ErrorDataReceived += (s, e) => { if (errors != null && e.Data != null) lock (errors) errors.AppendLine(e.Data); };
		p.BeginErrorReadLine();
		return p;
	}

	/// <summary>The stand-in game server as a child process on port 8080 (its built files in a temporary folder), stopped on Dispose.</summary>
	public sealed class Server : IDisposable
	{
		Process process;
		readonly string outDir = Path.Combine(Path.GetTempPath(), "rabbit-e2e-server-" + Guid.NewGuid().ToString("N"));

		/// <summary>Starts the server; a start that ends before it listens (the last test's port not yet free) is tried again.</summary>
		public Server(string seed, string data = null)
		{
			for (int attempt = 0; attempt < 20; attempt++)
			{
				process = data == null ? Run("GameServer.dll", "8080", "--out", outDir, "--seed", seed) : Run("GameServer.dll", "8080", "--out", outDir, "--seed", seed, "--data", data);
				string line = null;
				for (int i = 0; i < 100; i++)
				{
					line = process.StandardOutput.ReadLine();
					if (line == null || line.Contains("listening")) break;
				}
				if (line != null) break;
				process.WaitForExit(5000);
				System.Threading.Thread.Sleep(500);
			}
			new System.Threading.Thread(() => process.StandardOutput.ReadToEnd()) { IsBackground = true }.Start();
		}

		public void Dispose()
		{
			if (!process.HasExited) process.Kill();
			process.WaitForExit(5000);
			process.Dispose();
			try { Directory.Delete(outDir, true); } catch (IOException) { }
		}
	}
}
