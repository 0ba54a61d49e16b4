// The host: the Unity player's part of the game, short. It tells the engine stand-in which root objects each
// scene has (built with the game's own classes), drives frames on simulated time, reads typed commands and
// prints the screen as text. Everything else is done by the game's code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.StandIn;

static class Program
{
	const int SettleLimit = 3600;

	static int Main(string[] args)
	{
		string runDir = Environment.GetEnvironmentVariable("RABBIT_RUN_DIR");
		string server = Environment.GetEnvironmentVariable(APP_CONFIG.ENV_SERVER_URL);
		TextReader input = Console.In;
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			switch (args[i])
			{
				case "--run-dir": runDir = args[i + 1]; break;
				case "--server": server = args[i + 1]; break;
				case "--script": input = new StringReader(File.ReadAllText(args[i + 1])); break;
				default: Console.Error.WriteLine("usage: RabbitHost [--run-dir DIR] [--server URL] [--script FILE]"); return 2;
			}
		}
		if (runDir != null) Environment.SetEnvironmentVariable("RABBIT_RUN_DIR", Path.GetFullPath(runDir));
		if (server != null) Environment.SetEnvironmentVariable(APP_CONFIG.ENV_SERVER_URL, server);

		HostScenes.PresetStreamingAssets();
		HostScenes.Register();
		Player.LoadScene(HostScenes.First);
		Console.WriteLine("commands: run N | settle | screen | tap PATH-or-LABEL[N] | type TEXT | submit | back | pause | resume | slide PATH-or-LABEL[N] VALUE | press X Y | move X Y | release | fields PATH-or-LABEL[N] | quit");
		string line;
		while (!Player.QuitRequested && (line = input.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			Console.WriteLine("> " + line);
			try { if (!Command(line)) break; }
			catch (Exception e) { Console.WriteLine("error: " + e); }
		}
		Console.Out.Flush();
		// The player's end also ends the game's worker threads.
		Environment.Exit(0);
		return 0;
	}

	static bool Command(string line)
	{
		int sp = line.IndexOf(' ');
		string verb = sp < 0 ? line : line.Substring(0, sp);
		string arg = sp < 0 ? "" : line.Substring(sp + 1).Trim();
		switch (verb)
		{
			case "run": Player.Frames(arg.Length == 0 ? 1 : int.Parse(arg)); break;
			case "settle": Console.WriteLine("settled after " + Settle() + " frames"); break;
			case "screen": Console.Write(HostScreen.Print()); break;
			case "tap":
				var target = HostScreen.Find(arg);
				if (target == null) { Console.WriteLine("no such object: " + arg); break; }
				// A touch is also the engine's mouse button 0 ("Fire1"), which some screens poll (e.g. the gacha draw animation).
				HostInput.Click(Vector2.zero);
				UICamera.Tap(target, Vector2.zero);
				Player.Frame();
				break;
			case "type":
				if (UIInput.selection == null) { Console.WriteLine("no input is selected (tap one first)"); break; }
				UIInput.selection.Insert(arg);
				Player.Frame();
				break;
			case "submit": UICamera.Submit(); Player.Frame(); break;
			case "back": HostInput.PressKey(KeyCode.Escape); Player.Frames(2); break;
			case "pause": Player.ApplicationPause(true); Player.Frame(); break;
			case "resume": Player.ApplicationPause(false); Player.Frame(); break;
			case "slide":
				// A drag of the slider's thumb to that share of its length (0..1): pressed, moved and released as NGUI does.
				int cut = arg.LastIndexOf(' ');
				var bar = cut < 0 ? null : HostScreen.Find(arg.Substring(0, cut), false);
				var slider = bar == null ? null : bar.GetComponentInChildren<UISlider>() ?? bar.GetComponentInParent<UISlider>();
				if (slider == null) { Console.WriteLine("no slider: " + arg); break; }
				UICamera.Notify(slider.gameObject, "OnPress", true);
				slider.SetValueFromShare(float.Parse(arg.Substring(cut + 1), System.Globalization.CultureInfo.InvariantCulture));
				UICamera.Notify(slider.gameObject, "OnPress", false);
				if (slider.onDragFinished != null) slider.onDragFinished();
				Player.Frame();
				break;
			case "press":
				// The player's finger down at a screen point (pixels from the bottom left of 1280x720), held until "release";
				// "move" slides it (a flick is a move within a few frames).
				var at = arg.Split(' ');
				HostInput.TouchDown(new Vector2(float.Parse(at[0]), float.Parse(at[1])));
				Player.Frame();
				break;
			case "move":
				var to = arg.Split(' ');
				if (Input.touchCount == 0) { Console.WriteLine("no finger on the screen (press first)"); break; }
				HostInput.TouchMove(new Vector2(float.Parse(to[0]), float.Parse(to[1])));
				Player.Frame();
				break;
			case "release": HostInput.TouchUp(); Player.Frame(); break;
			case "fields": Console.Write(HostScreen.Fields(arg)); break;
			case "quit": return false;
			default: Console.WriteLine("unknown command: " + verb); break;
		}
		return true;
	}

	/// <summary>Runs frames until the printed screen stays the same for four simulated seconds (or a minute passes); the screen is compared every quarter second, its clocks left out.</summary>
	static int Settle()
	{
		string last = Still(HostScreen.Print());
		int same = 0, n = 0;
		while (n < SettleLimit && same < 16 && !Player.QuitRequested)
		{
			Player.Frames(15); n += 15;
			string now = Still(HostScreen.Print());
			same = now == last ? same + 1 : 0;
			last = now;
		}
		return n;
	}

	/// <summary>The screen with its clocks and countdowns (h:mm, mm:ss, h:mm:ss) blanked: a ticking timer (the header's stamina, a time limit) is no change of the screen.</summary>
	static string Still(string screen)
	{
		return System.Text.RegularExpressions.Regex.Replace(screen, @"\d+:\d\d(:\d\d)?", "#");
	}
}

/// <summary>The scenes of the build (Main, Loading, OtoGame) and their root objects.</summary>
public static class HostScenes
{
	public const string First = "Main";

	/// <summary>
	/// A scene's DialogManager: its dialogs go under its camera (no target), which draws them over the pages, with its shadow there,
	/// hidden until a dialog opens.
	/// </summary>
	static readonly string[] Dialogs = new[] { "DialogManager", "DialogManager.target=", "displayCamera/Camera.depth=1",
		"DialogManager.objShadow=@displayCamera/objShadow" }.Concat(Cover("displayCamera/objShadow")).ToArray();

	/// <summary>A shadow (hidden at first) that covers the screen just under the panel of the dialog or modal shown over it (DialogManager puts an older dialog's panel 100 under it).</summary>
	static string[] Cover(string path)
	{
		return new[] { path + "/GameObject.activeSelf=false", path + "/BoxCollider", path + "/BoxCollider.size=1280,720,1", path + "/UIPanel", path + "/UIPanel.depth=-1" };
	}

	static readonly Dictionary<string, string[]> Roots = new Dictionary<string, string[]>
	{
		{ "Main", new[] { "MainSceneMonoManager",
			// the modals go under the dialogs' camera too (the sub tutorials' LOAD_IMAGE_MODAL_LAYER is that camera), each manager's shadow a cover
			"displayCamera/modalMgr/ModalMonoManager", "MainSceneMonoManager.modalMgr=@displayCamera/modalMgr",
			"displayCamera/sysModalMgr/ModalMonoManager", "MainSceneMonoManager.sysModalMgr=@displayCamera/sysModalMgr",
			// The footer's buttons, wired to FooterController as the scene wires them.
			"footerCtrl/btnHome/UIButton.onClick>OnHome", "footerCtrl/btnMember/UIButton.onClick>OnMember",
			"footerCtrl/btnLive/UIButton.onClick>OnLive", "footerCtrl/btnStory/UIButton.onClick>OnStory",
			"footerCtrl/btnGacha/UIButton.onClick>OnAudition", "footerCtrl/btnShop/UIButton.onClick>OnShop",
			"footerCtrl/btnHall/UIButton.onClick>OnHall", "footerCtrl/btnMenu/UIButton.onClick>OnMenu",
			// the scene's home button (SceneMonoManager.btnFooterHome) is the footer's btnHome
			"footerCtrl/btnHome/FooterButtonComponent", "MainSceneMonoManager.btnFooterHome=@footerCtrl/btnHome",
			// the header's pin (UserParamDataView.LoadPinsImage) is a pins icon
			"headerCtrl/userParamData/pinsImage/GameImageView.imageType=PINS_ICON",
			// the pin opens the pins page (UserParamDataView.OnPinsBtn); the rank opens the rank info, whose next-rank part (objNextExp) holds the exp gauge's share
			"headerCtrl/userParamData/pinsImage/UIButton.onClick>OnPinsBtn", "headerCtrl/userParamData/pinsImage/BoxCollider",
			"headerCtrl/userParamData/lblRank/UIButton.onClick>OnRankInfo", "headerCtrl/userParamData/lblRank/BoxCollider", "headerCtrl/objNextExp/GameObject.activeSelf=false",
			"headerCtrl/objNextExp/lblExpGauge/UILabel", "headerCtrl/HeaderController.lblExpGauge=@headerCtrl/objNextExp/lblExpGauge",
			// The header's stone purchase button (a ButtonComponent whose UnityEvent the scene sets).
			"headerCtrl/userParamData/purchaseButton/ButtonComponent.unityEvent>OnPurchaseBtn",
			// The header's panel name and back button sit in its panel info, which HeaderController.ActivateBackButton shows or hides.
			"headerCtrl/objPanelInfo/lblPanelName/UILabel", "headerCtrl/HeaderController.lblPanelName=@headerCtrl/objPanelInfo/lblPanelName",
			"headerCtrl/objPanelInfo/objBackButton/UIButton.onClick>OnBack", "headerCtrl/HeaderController.objBackButton=@headerCtrl/objPanelInfo/objBackButton",
			// The BGM source loops its cue until stopped (AppCriAtomSource.Play and Repeat treat it as the looping source).
			"audioMgr/sourceBgm/source/CriAtomSource.loop=true" }.Concat(Dialogs).Concat(Cover("displayCamera/modalMgr/texShadow")).Concat(Cover("displayCamera/sysModalMgr/texShadow")).ToArray() },
		{ "Loading", new[] { "OtoGameLoadingScene" } },
		{ "OtoGame", new[] { "OtoGameSceneMonoManager" }.Concat(Dialogs).ToArray() },
		// The debug page's music test tool (APP_DEFINE.SCENE.TYPE.OTO_DEBUG_PLAY): a MIDI chart and a sound file picked from the
		// persistent data folder, a difficulty (the chart's track), play, and back to Main.
		{ "DebugTestPlay", new[] { "DebugTestPlayController",
			"testButtonMidi/DebugTestPlayFileButton._filePattern=*.mid", "testButtonMidi/DebugTestPlayFileButton.debugController=@",
			"testButtonMidi/UIButton.onClick>OnClickMidi", "testButtonMp3/DebugTestPlayFileButton.debugController=@", "testButtonMp3/UIButton.onClick>OnClickMp3",
			"btnPlay/UIButton.onClick>CallPlayGame", "backButton/UIButton", "AnchorTran/UIAnchor", "playGame/DebugTestPlayGame.musicSetList=@musicSetList",
			"musicSetList/levelLabels[4]:UILabel", "musicSetList/levelLabels0/UIButton.onClick>OnPushLabel1", "musicSetList/levelLabels1/UIButton.onClick>OnPushLabel2",
			"musicSetList/levelLabels2/UIButton.onClick>OnPushLabel3", "musicSetList/levelLabels3/UIButton.onClick>OnPushLabel4" } },
	};

	/// <summary>Components that a scene's objects hold beside the one their manager's field names (scene, object, components).</summary>
	static readonly string[][] Extras =
	{
		new[] { "Main", "gestureCustom", "BasicDetector", "TapDetector", "DragDetector", "SwipeDetector" },
		new[] { "OtoGame", "gestureCustom", "BasicDetector", "TapDetector", "DragDetector", "SwipeDetector" },
	};

	/// <summary>A scene's further root objects (scene, object name, components): the rhythm game's 2D UI root holds its runner (an Animator-driven state machine); SBR_Main holds its timeline data.</summary>
	static readonly string[][] MoreRoots =
	{
		new[] { "OtoGame", "UI Root (2D)", "UIRoot", "Animator", "OtoGameRunner",
			// its UI camera, as NGUI makes one: orthographic, one unit high, seeing both sides of the UI's plane; it takes the touches
			"_UICamera/UICamera", "_UICamera/Camera.orthographic=true", "_UICamera/Camera.orthographicSize=1", "_UICamera/Camera.nearClipPlane=-10" },
		new[] { "OtoGame", "SBR_Main", "SBR_Main" },
		// the scene's camera tagged MainCamera (Camera.main), e.g. TutorialCharactorSelectCardOne anchors its card to it;
		// the UI's camera under it takes the touches: orthographic over the screen's pixels (the scene's UI is not scaled)
		new[] { "Main", "Main Camera", "Camera",
			"_UICamera/UICamera", "_UICamera/Camera.orthographic=true", "_UICamera/Camera.orthographicSize=360", "_UICamera/Camera.nearClipPlane=-10" },
	};

	public static void Register()
	{
		Player.SceneNames.AddRange(Roots.Keys);
		foreach (var scene in Roots) Prefabs.Define("Scenes/" + scene.Key, scene.Value);
		foreach (var more in MoreRoots) Prefabs.Define("Scenes/" + more[0] + "/" + more[1], more.Skip(2).ToArray());
		Player.SceneBuilder = Build;
		Player.FrameGate = Gate;
		// the managers are the scenes' own (SceneMonoManager.threadMgr), so they are looked for once a scene is loaded
		UnityEngine.SceneManagement.SceneManager.sceneLoaded += (scene, mode) => Managers = UnityEngine.Object.FindObjectsOfType<ThreadMonoManager>();
	}

	static readonly System.Reflection.FieldInfo JobList = typeof(ThreadMonoManager).GetField("jobList", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic),
		MyLock = typeof(ThreadMonoManager).GetField("myLock", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
	static readonly System.Diagnostics.Stopwatch SinceIdle = System.Diagnostics.Stopwatch.StartNew();
	static ThreadMonoManager[] Managers = new ThreadMonoManager[0];

	/// <summary>
	/// The game's worker threads (ThreadMonoManager) run in real time, the frames on simulated time: a frame starts and ends only
	/// once the live managers' queues are empty (a job leaves its queue after its callback), and holds each manager's lock (the one
	/// its worker takes to pick a job), so a job queued in a frame runs after it, not beside it: a busy machine gives the frames an
	/// idle one does. A queue kept busy for a real minute holds the frames back no longer.
	/// </summary>
	static void Gate(Action frame)
	{
		var locks = Idle().Select(m => MyLock.GetValue(m)).ToArray();
		foreach (var l in locks) System.Threading.Monitor.Enter(l);
		try { frame(); }
		finally { foreach (var l in locks) System.Threading.Monitor.Exit(l); }
		Idle();
	}

	/// <summary>Waits (in real time) until the live managers' queues are empty; those managers.</summary>
	static ThreadMonoManager[] Idle()
	{
		var managers = Managers.Where(m => m != null).ToArray();
		while (managers.Any(m => ((System.Collections.ICollection)JobList.GetValue(m)).Count > 0))
		{
			if (SinceIdle.ElapsedMilliseconds > 60000) return managers;
			System.Threading.Thread.Sleep(1);
		}
		SinceIdle.Restart();
		return managers;
	}

	/// <summary>
	/// What the build ships in StreamingAssets: the CRI sound files the game lists (blank, as the sound stand-in
	/// plays nothing) and the preset local databases (db/local.db, db/user.db, db/system.db),
	/// made on first run from the game's schema file 002_Rabbit/data/local_schema.sql.
	/// </summary>
	public static void PresetStreamingAssets()
	{
		foreach (var sound in StreamingAssetsSetting.FILE_PATHS)
		{
			var file = Path.Combine(Application.streamingAssetsPath, sound);
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			if (!File.Exists(file)) File.WriteAllBytes(file, new byte[0]);
		}
		var dir = Path.Combine(Application.streamingAssetsPath, "db");
		Directory.CreateDirectory(dir);
		var schema = File.ReadAllText(DataFile("local_schema.sql"));
		foreach (var name in new[] { "local.db", "user.db", "system.db" })
		{
			var path = Path.Combine(dir, name);
			if (File.Exists(path)) continue;
			var db = new SQLiteDB();
			db.Open(path);
			var code = string.Join("\n", schema.Split('\n').Where(l => !l.TrimStart().StartsWith("--")).ToArray());
			foreach (var statement in code.Split(';'))
			{
				var sql = statement.Trim();
				if (sql.Length == 0) continue;
				var query = new SQLiteQuery(db, sql);
				query.Step();
				query.Release();
			}
			db.Close();
		}
	}

	/// <summary>A file of 002_Rabbit/data, looked for above the current and the program's folder.</summary>
	static string DataFile(string name)
	{
		foreach (var start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
			for (var d = new DirectoryInfo(start); d != null; d = d.Parent)
			{
				var f = Path.Combine(d.FullName, "002_Rabbit", "data", name);
				if (File.Exists(f)) return f;
			}
		throw new FileNotFoundException(name);
	}

	/// <summary>A scene's root object is built like a prefab: the scene's manager and the objects its fields name.</summary>
	static IEnumerable<GameObject> Build(string name)
	{
		if (!Roots.ContainsKey(name)) throw new ArgumentException("no such scene: " + name);
		var root = UnityEngine.Object.Instantiate(Prefabs.Prefab("Scenes/" + name));
		root.name = name;
		foreach (var extra in Extras)
		{
			if (extra[0] != name) continue;
			var target = root.transform.Find(extra[1]);
			for (int i = 2; i < extra.Length; i++) target.gameObject.AddComponent(Prefabs.FindType(extra[i]));
		}
		var roots = new List<GameObject> { root };
		foreach (var more in MoreRoots)
		{
			if (more[0] != name) continue;
			var other = UnityEngine.Object.Instantiate(Prefabs.Prefab("Scenes/" + more[0] + "/" + more[1]));
			other.name = more[1];
			if (other.GetComponent<Camera>() != null) other.tag = "MainCamera";
			roots.Add(other);
		}
		return roots;
	}
}

/// <summary>The screen as text: the active objects with their labels' text, sprites' and images' names and buttons.</summary>
public static class HostScreen
{
	public static string Print()
	{
		var sb = new StringBuilder();
		foreach (var root in Player.RootObjects())
			if (root.activeInHierarchy && root.hideFlags == HideFlags.None) Node(root.transform, 0, sb);
		return sb.ToString();
	}

	static bool Node(Transform t, int depth, StringBuilder sb)
	{
		var go = t.gameObject;
		var own = Describe(go);
		var children = new StringBuilder();
		for (int i = 0; i < t.childCount; i++)
		{
			var c = t.GetChild(i);
			if (c.gameObject.activeInHierarchy) Node(c, depth + 1, children);
		}
		if (own.Length == 0 && children.Length == 0 && depth > 0) return false;
		sb.Append(' ', depth * 2).Append(go.name);
		if (own.Length > 0) sb.Append("  ").Append(own);
		sb.Append('\n').Append(children);
		return true;
	}

	static string Describe(GameObject go)
	{
		var parts = new List<string>();
		var view = go.GetComponent<PrefabBehaviour>();
		if (view != null) parts.Add("<" + view.GetType().Name + ">");
		var label = go.GetComponent<UILabel>();
		if (label != null && label.enabled && !string.IsNullOrEmpty(label.text)) parts.Add("\"" + label.text.Replace("\n", "\\n") + "\"");
		var sprite = go.GetComponent<UISprite>();
		if (sprite != null && sprite.enabled && !string.IsNullOrEmpty(sprite.spriteName)) parts.Add("[sprite " + sprite.spriteName + "]");
		var image = go.GetComponent<ImageComponent>();
		if (image != null && image.enabled && !string.IsNullOrEmpty(image.currentFileName)) parts.Add("[image " + image.currentFileName + "]");
		var texture = go.GetComponent<UITexture>();
		// (a texture the prefab left blank is named after UITexture's own field, mTexture: nothing is drawn)
		if (texture != null && texture.enabled && texture.mainTexture != null && texture.mainTexture.name.Length > 0 && texture.mainTexture.name != "mTexture") parts.Add("[texture " + texture.mainTexture.name + "]");
		var drawn = go.GetComponent<SpriteRenderer>();
		if (drawn != null && drawn.enabled && drawn.sprite != null && drawn.sprite.name.Length > 0) parts.Add("[sprite " + drawn.sprite.name + "]");
		if (IsButton(go)) parts.Add((go.GetComponent<UIButton>() != null && !go.GetComponent<UIButton>().isEnabled) || (go.GetComponent<Collider>() != null && !go.GetComponent<Collider>().enabled) ? "(button, off)" : "(button)");
		var slider = go.GetComponent<UISlider>();
		if (slider != null) parts.Add("(slider " + slider.value.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) + ")");
		var input = go.GetComponent<UIInput>();
		if (input != null) parts.Add("(input \"" + input.value + "\")");
		return string.Join(" ", parts.ToArray());
	}

	/// <summary>The field values of an object's scripts (for looking into a state the screen doesn't show).</summary>
	public static string Fields(string what)
	{
		var go = Find(what, false);
		if (go == null) return "no such object: " + what + "\n";
		var sb = new StringBuilder();
		foreach (var c in go.GetComponents<Component>())
		{
			sb.Append(c.GetType().Name).Append('\n');
			for (var t = c.GetType(); t != null && t.Assembly == c.GetType().Assembly && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (var f in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
				{
					object v; try { v = f.GetValue(c); } catch (Exception) { continue; }
					var o = v as UnityEngine.Object;
					sb.Append("  ").Append(f.Name).Append(" = ").Append(o != null ? o.name + (o is GameObject ? ((GameObject)o).activeInHierarchy ? " (active)" : " (inactive)" : "") : v == null ? "null" : v.ToString()).Append('\n');
				}
		}
		return sb.ToString();
	}

	static readonly Dictionary<Type, bool> Tappable = new Dictionary<Type, bool>();

	/// <summary>An object that takes taps: NGUI's buttons and triggers, or a script of the game that receives OnClick or OnPress.</summary>
	static bool IsButton(GameObject go)
	{
		if (go.GetComponent<UIButton>() != null || go.GetComponent<UIEventListener>() != null || go.GetComponent<UIToggle>() != null
			|| go.GetComponent<UIEventTrigger>() != null) return true;
		foreach (var c in go.GetComponents<MonoBehaviour>())
		{
			var t = c.GetType();
			bool yes;
			if (!Tappable.TryGetValue(t, out yes))
			{
				const System.Reflection.BindingFlags all = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic;
				Tappable[t] = yes = t.GetMethod("OnClick", all) != null || t.GetMethod("OnPress", all) != null;
			}
			if (yes && c.enabled) return true;
		}
		return false;
	}

	/// <summary>
	/// An object by path (with '/') or by the text of its label; a label's tap goes to its nearest tappable ancestor.
	/// "what[N]" is the Nth (from 1, in screen order) of the objects that fit, for list rows and cards of one name.
	/// </summary>
	public static GameObject Find(string what, bool tappable = true)
	{
		int nth = 1;
		var index = System.Text.RegularExpressions.Regex.Match(what, @"^(.+)\[(\d+)\]$");
		if (index.Success) { what = index.Groups[1].Value; nth = int.Parse(index.Groups[2].Value); }
		var all = new List<GameObject>();
		foreach (var root in Player.RootObjects()) Collect(root.transform, all);
		if (what.IndexOf('/') >= 0 && nth == 1)
		{
			var byPath = GameObject.Find(what);
			if (byPath != null) return byPath;
		}
		Func<GameObject, bool>[] fits =
		{
			g => g.name == what && IsButton(g),
			g => { var l = g.GetComponent<UILabel>(); return l != null && l.text == what; },
			g => { var l = g.GetComponent<UILabel>(); return l != null && l.text != null && l.text.Contains(what); },
			g => g.name == what,
		};
		var hit = fits.Select(f => all.Where(f).Skip(nth - 1).FirstOrDefault()).FirstOrDefault(g => g != null);
		for (var t = hit != null && tappable ? hit.transform : null; t != null; t = t.parent)
			if (IsButton(t.gameObject) || t.GetComponent<Collider>() != null) return t.gameObject;
		return hit;
	}

	static void Collect(Transform t, List<GameObject> all)
	{
		if (!t.gameObject.activeInHierarchy) return;
		all.Add(t.gameObject);
		for (int i = 0; i < t.childCount; i++) Collect(t.GetChild(i), all);
	}
}
