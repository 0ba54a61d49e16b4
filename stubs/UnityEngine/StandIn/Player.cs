// Stand-in for the Unity engine (the player loop, object registry and scene switch): written from the game's callers, not from Unity's source.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine.StandIn
{
	/// <summary>
	/// The host's handle on the engine stand-in. The host registers <see cref="SceneBuilder"/>, loads the first
	/// scene with <see cref="LoadScene"/> and calls <see cref="Frame"/> once per frame; simulated time advances by
	/// <see cref="FrameStep"/> seconds each frame.
	/// </summary>
	public static class Player
	{
		/// <summary>Builds a scene's root objects by name. Objects made inside it wake (Awake/OnEnable) after it returns.</summary>
		public static Func<string, IEnumerable<GameObject>> SceneBuilder;
		/// <summary>Scene names in build order (for LoadScene(int), Application.LoadLevel(int), buildIndex).</summary>
		public static List<string> SceneNames = new List<string>();
		/// <summary>Seconds of simulated time per frame.</summary>
		public static float FrameStep = 1f / 60f;
		/// <summary>Where Debug output goes (stderr by default).</summary>
		public static System.IO.TextWriter LogWriter = Console.Error;
		/// <summary>Set by Application.Quit.</summary>
		public static bool QuitRequested { get; internal set; }
		/// <summary>URLs passed to Application.OpenURL, oldest first.</summary>
		public static readonly List<string> OpenedUrls = new List<string>();
		/// <summary>Set by the host: runs each frame (the frame's step passed to it), e.g. to hold it until the game's worker threads are done.</summary>
		public static Action<Action> FrameGate;

		internal static int s_dormantDepth;
		static readonly List<GameObject> s_objects = new List<GameObject>();
		static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
		static readonly List<MonoBehaviour> s_pendingStart = new List<MonoBehaviour>();
		static readonly List<KeyValuePair<Object, float>> s_destroyQueue = new List<KeyValuePair<Object, float>>();
		static bool s_compact;
		internal static string s_pendingScene;
		internal static AsyncOperation s_pendingSceneOp;
		internal static Scene s_activeScene;
		static int s_sceneHandle;
		internal static bool s_inEndOfFrame;

		// ---------- host API ----------

		/// <summary>
		/// Runs one frame: time, Start, FixedUpdate, 2D physics, Update, Invoke, coroutines, LateUpdate, end of frame, destroys, scene switch.
		/// While the app is paused (in the background) no frame runs: the step passes on the real-time clock only, and in
		/// real time too, as the game reads the device's clock (DateTime.Now) for the time spent in the background.
		/// </summary>
		public static void Frame() { if (FrameGate != null) FrameGate(Step); else Step(); }

		static void Step()
		{
			if (Paused) { Time.Background(FrameStep); System.Threading.Thread.Sleep((int)(FrameStep * 1000)); return; }
			Time.Advance(FrameStep);
			Input.BeginFrame();
			RunStarts();
			CallAll("FixedUpdate");
			try { Physics2DStep.Step(Time.deltaTime); } catch (Exception e) { Debug.LogException(e); }
			CallAll("Update");
			Scheduler.RunInvokes();
			Scheduler.Resume(false);
			try { Animator.TickAll(); } catch (Exception e) { Debug.LogException(e); }
			RunStarts();
			CallAll("LateUpdate");
			s_inEndOfFrame = true;
			try { Scheduler.Resume(true); } finally { s_inEndOfFrame = false; }
			ProcessDestroyQueue();
			if (s_pendingScene != null)
			{
				var name = s_pendingScene; var op = s_pendingSceneOp;
				if (op == null || op.allowSceneActivation)
				{
					s_pendingScene = null; s_pendingSceneOp = null;
					LoadScene(name);
					if (op != null) op.Finish();
				}
			}
			Compact();
		}

		/// <summary>Runs <paramref name="count"/> frames.</summary>
		public static void Frames(int count) { for (int i = 0; i < count; i++) Frame(); }

		/// <summary>Switches to a scene now: destroys what isn't kept, builds the scene's roots and wakes them.</summary>
		public static void LoadScene(string name)
		{
			foreach (var go in Roots()) if (!go.m_keep) DestroyNow(go);
			Compact();
			s_activeScene = new Scene(name, ++s_sceneHandle, SceneNames.IndexOf(name));
			Time.LevelLoaded();
			var roots = new List<GameObject>();
			s_dormantDepth++;
			try { if (SceneBuilder != null) { var r = SceneBuilder(name); if (r != null) roots.AddRange(r); } }
			finally { s_dormantDepth--; }
			foreach (var go in roots) SetDormant(go, false);
			foreach (var go in roots) if (go.activeInHierarchy) Activate(go);
			SceneManager.RaiseLoaded(s_activeScene);
		}

		/// <summary>The live root objects in creation order (for printing the screen).</summary>
		public static GameObject[] RootObjects() { return Roots().ToArray(); }

		/// <summary>Sends a Unity message to an object's scripts (no error when none receives it).</summary>
		public static void SendMessage(GameObject target, string message, object argument)
		{
			Messages.Send(target, message, argument, argument != null, SendMessageOptions.DontRequireReceiver);
		}

		/// <summary>Set by ApplicationPause: the app is in the background.</summary>
		public static bool Paused { get; private set; }
		/// <summary>Java calls that return nothing (class.method(args)), oldest first: what the game hands the device (e.g. notifications).</summary>
		public static readonly List<string> JavaCalls = new List<string>();

		/// <summary>Delivers OnApplicationPause(paused) to every live script; until the app resumes, frames pass in the background.</summary>
		public static void ApplicationPause(bool paused) { if (!paused) Paused = false; Broadcast("OnApplicationPause", paused); Paused = paused; }
		/// <summary>Delivers OnApplicationFocus(focused) to every live script.</summary>
		public static void ApplicationFocus(bool focused) { Broadcast("OnApplicationFocus", focused); }
		/// <summary>Delivers OnApplicationQuit to every live script.</summary>
		public static void ApplicationQuit() { Broadcast("OnApplicationQuit", null); }

		static void Broadcast(string message, object arg)
		{
			foreach (var b in s_behaviours.ToArray())
				if (!b.m_destroyed && b.m_gameObject.IsLive && b.m_gameObject.activeInHierarchy)
					Messages.CallIfExists(b, message, arg, arg != null);
		}

		// ---------- registry ----------

		internal static void Register(GameObject go) { s_objects.Add(go); }
		internal static void RegisterBehaviour(MonoBehaviour b) { s_behaviours.Add(b); }

		internal static IEnumerable<GameObject> LiveObjects()
		{
			foreach (var go in s_objects.ToArray()) if (go.IsLive) yield return go;
		}
		static List<GameObject> Roots()
		{
			var r = new List<GameObject>();
			foreach (var go in s_objects) if (go.IsLive && go.m_transform.m_parent == null) r.Add(go);
			return r;
		}
		internal static int RootIndex(Transform t) { return Roots().IndexOf(t.gameObject); }

		internal static GameObject FindByPath(string name)
		{
			if (name.IndexOf('/') >= 0)
			{
				var path = name.TrimStart('/');
				int i = path.IndexOf('/');
				string first = i < 0 ? path : path.Substring(0, i);
				foreach (var go in Roots())
				{
					if (go.name != first) continue;
					var t = i < 0 ? go.m_transform : go.m_transform.Find(path.Substring(i + 1));
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				if (name.StartsWith("/")) return null;
				foreach (var go in LiveObjects())
				{
					if (!go.activeInHierarchy) continue;
					var t = go.m_transform.Find(path);
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				return null;
			}
			foreach (var go in s_objects) if (go.IsLive && go.name == name && go.activeInHierarchy) return go;
			return null;
		}

		internal static void SetDormant(GameObject go, bool dormant)
		{
			go.m_dormant = dormant;
			foreach (var c in go.m_transform.m_children) SetDormant(c.gameObject, dormant);
		}

		internal static void KeepOnLoad(Object target)
		{
			var go = target as GameObject;
			if (go == null && target is Component) go = ((Component)target).gameObject;
			if (go != null) go.m_transform.root.gameObject.m_keep = true;
		}

		static void Compact()
		{
			if (!s_compact) return;
			s_compact = false;
			s_objects.RemoveAll(g => g.m_destroyed);
			s_behaviours.RemoveAll(b => b.m_destroyed);
		}

		// ---------- lifecycle ----------

		internal static void Activate(GameObject go)
		{
			foreach (var c in go.m_components.ToArray())
			{
				if (!go.activeInHierarchy || !go.IsLive) return;
				ActivateComponent(c);
			}
			foreach (var ch in go.m_transform.m_children.ToArray())
				if (ch.gameObject.activeInHierarchy && ch.gameObject.IsLive) Activate(ch.gameObject);
		}

		internal static void ActivateComponent(Component c)
		{
			if (c.m_destroyed) return;
			var mb = c as MonoBehaviour;
			if (!c.m_awoken)
			{
				c.m_awoken = true;
				if (mb != null) { RegisterBehaviour(mb); Messages.Lifecycle(mb, "Awake"); }
			}
			var b = c as Behaviour;
			if ((b == null || b.m_enabled) && !c.m_enabledCalled && !c.m_destroyed && c.m_gameObject.activeInHierarchy)
			{
				c.m_enabledCalled = true;
				if (mb != null)
				{
					Messages.Lifecycle(mb, "OnEnable");
					if (!mb.m_started) s_pendingStart.Add(mb);
				}
				else c.EngineEnable();
			}
		}

		internal static void Deactivate(GameObject go)
		{
			foreach (var c in go.m_components.ToArray())
			{
				var mb = c as MonoBehaviour;
				if (c.m_enabledCalled)
				{
					c.m_enabledCalled = false;
					if (mb != null) Messages.Lifecycle(mb, "OnDisable");
				}
				if (mb != null) Scheduler.StopAll(mb);
			}
			foreach (var ch in go.m_transform.m_children.ToArray())
				if (ch.gameObject.m_activeSelf) Deactivate(ch.gameObject);
		}

		internal static void EnabledChanged(Behaviour b)
		{
			var go = b.m_gameObject;
			if (go == null || !go.IsLive || !go.activeInHierarchy || b.m_destroyed) return;
			var mb = b as MonoBehaviour;
			if (b.m_enabled)
			{
				if (!b.m_awoken) { ActivateComponent(b); return; }
				if (!b.m_enabledCalled)
				{
					b.m_enabledCalled = true;
					if (mb != null)
					{
						Messages.Lifecycle(mb, "OnEnable");
						if (!mb.m_started) s_pendingStart.Add(mb);
					}
					else b.EngineEnable();
				}
			}
			else if (b.m_enabledCalled)
			{
				b.m_enabledCalled = false;
				if (mb != null) Messages.Lifecycle(mb, "OnDisable");
			}
		}

		internal static void ParentChanged(GameObject go, bool wasActive)
		{
			if (!go.IsLive) return;
			bool now = go.activeInHierarchy;
			if (!wasActive && now) Activate(go);
			else if (wasActive && !now) Deactivate(go);
		}

		static void RunStarts()
		{
			while (s_pendingStart.Count > 0)
			{
				var list = s_pendingStart.ToArray();
				s_pendingStart.Clear();
				foreach (var mb in list)
				{
					if (mb.m_started || mb.m_destroyed || !mb.isActiveAndEnabled || !mb.m_gameObject.IsLive) continue;
					mb.m_started = true;
					Messages.Lifecycle(mb, "Start");
				}
			}
		}

		static void CallAll(string message)
		{
			foreach (var b in s_behaviours.ToArray())
			{
				if (b.m_destroyed || !b.m_started || !b.m_enabled || !b.m_gameObject.IsLive || !b.m_gameObject.activeInHierarchy) continue;
				Messages.CallLoop(b, message);
			}
		}

		// ---------- destroy ----------

		internal static void Destroy(Object obj, float t)
		{
			if (ReferenceEquals(obj, null) || obj.m_destroyed) return;
			s_destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		static void ProcessDestroyQueue()
		{
			if (s_destroyQueue.Count == 0) return;
			var now = Time.time;
			var due = new List<Object>();
			s_destroyQueue.RemoveAll(p => { if (p.Value <= now + 1e-6f) { due.Add(p.Key); return true; } return false; });
			foreach (var o in due) DestroyNow(o);
		}

		internal static void DestroyNow(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj.m_destroyed) return;
			s_compact = true;
			var go = obj as GameObject;
			if (go != null)
			{
				if (go.IsLive && go.activeInHierarchy) Deactivate(go);
				DestroyTree(go);
				var p = go.m_transform.m_parent;
				if (p != null) p.m_children.RemoveAll(x => ReferenceEquals(x, go.m_transform));
				return;
			}
			var c = obj as Component;
			if (c != null)
			{
				if (c is Transform) { DestroyNow(c.gameObject); return; }
				var mb = c as MonoBehaviour;
				if (c.m_enabledCalled) { c.m_enabledCalled = false; if (mb != null) Messages.Lifecycle(mb, "OnDisable"); }
				if (mb != null)
				{
					if (mb.m_awoken && mb.m_gameObject.IsLive) Messages.Lifecycle(mb, "OnDestroy");
					Scheduler.StopAll(mb); Scheduler.CancelInvoke(mb, null);
				}
				c.m_destroyed = true;
				if (c.m_gameObject != null) c.m_gameObject.m_components.RemoveAll(x => ReferenceEquals(x, c));
				return;
			}
			obj.m_destroyed = true;
		}

		static void DestroyTree(GameObject go)
		{
			bool live = go.IsLive;
			foreach (var c in go.m_components.ToArray())
			{
				var mb = c as MonoBehaviour;
				if (mb != null)
				{
					if (mb.m_awoken && live) Messages.Lifecycle(mb, "OnDestroy");
					Scheduler.StopAll(mb); Scheduler.CancelInvoke(mb, null);
				}
			}
			foreach (var ch in go.m_transform.m_children.ToArray()) DestroyTree(ch.gameObject);
			foreach (var c in go.m_components) c.m_destroyed = true;
			go.m_destroyed = true;
		}
	}
}
