// Stand-in for the Unity engine (Animator, Animation and their state types): written from the game's callers, not from Unity's source. No controller asset is read: an Animator keeps its parameters and the state last played.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum AnimationBlendMode { Blend = 0, Additive = 1 }

	public class Motion : Object { }

	/// <summary>A clip: length and events only.</summary>
	public sealed class AnimationClip : Motion
	{
		readonly List<AnimationEvent> m_events = new List<AnimationEvent>();
		public AnimationClip() { length = 1f; }
		public float length { get; set; }
		public WrapMode wrapMode { get; set; }
		public bool legacy { get; set; }
		public AnimationEvent[] events { get { return m_events.ToArray(); } set { m_events.Clear(); if (value != null) m_events.AddRange(value); } }
		public void AddEvent(AnimationEvent evt) { m_events.Add(evt); }
	}

	public sealed class AnimationEvent
	{
		public AnimationEvent() { stringParameter = ""; functionName = ""; }
		public string stringParameter { get; set; }
		public string functionName { get; set; }
		public float time { get; set; }
	}

	/// <summary>A placeholder controller: one blank one-second clip.</summary>
	public class RuntimeAnimatorController : Object
	{
		readonly AnimationClip[] m_clips = { new AnimationClip { name = "clip" } };
		public AnimationClip[] animationClips { get { return m_clips; } }
	}

	public abstract class StateMachineBehaviour : ScriptableObject
	{
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
	}

	public struct AnimatorStateInfo
	{
		internal int m_full, m_short, m_tag;
		internal float m_time, m_length, m_speed;
		internal bool m_loop;
		public int fullPathHash { get { return m_full; } }
		public float normalizedTime { get { return m_time; } }
		public float length { get { return m_length; } }
		public float speed { get { return m_speed; } }
		public bool loop { get { return m_loop; } }
		public bool IsName(string name) { int h = Animator.StringToHash(name); return h == m_full || h == m_short; }
		public bool IsTag(string tag) { return Animator.StringToHash(tag) == m_tag; }
	}

	public struct AnimatorClipInfo
	{
		public AnimationClip clip { get; internal set; }
		public float weight { get; internal set; }
	}

	/// <summary>
	/// Parameters by hash and the state last played per layer. With no controller asset, a played state counts as
	/// finished one second (times speed) after it began; triggers stay set until reset. When a state graph
	/// (StandIn.AnimatorGraph) is defined for the object, it runs after Update: default state, transitions on
	/// parameters and exit time, StateMachineBehaviour enter/update/exit.
	/// </summary>
	public sealed class Animator : Behaviour
	{
		static readonly List<Animator> s_all = new List<Animator>();
		readonly HashSet<int> m_triggers = new HashSet<int>();
		StandIn.AnimatorGraph m_graph;
		bool m_graphResolved;
		StandIn.AnimatorGraph.State m_current;
		float m_eventTime; // seconds of the current state already passed for its animation events
		readonly Dictionary<StandIn.AnimatorGraph.State, List<StateMachineBehaviour>> m_behaviours = new Dictionary<StandIn.AnimatorGraph.State, List<StateMachineBehaviour>>();

		readonly Dictionary<int, object> m_params = new Dictionary<int, object>();
		readonly Dictionary<int, int> m_stateFull = new Dictionary<int, int>();
		readonly Dictionary<int, int> m_stateShort = new Dictionary<int, int>();
		readonly Dictionary<int, float> m_stateStart = new Dictionary<int, float>();

		public Animator() { speed = 1f; runtimeAnimatorController = new RuntimeAnimatorController(); s_all.Add(this); }

		StandIn.AnimatorGraph Graph
		{
			get
			{
				if (m_graphResolved || gameObject == null) return m_graph;
				m_graphResolved = true;
				foreach (var c in gameObject.m_components)
					for (var t = c.GetType(); t != null && t != typeof(MonoBehaviour) && m_graph == null; t = t.BaseType)
						if (c is MonoBehaviour) m_graph = StandIn.AnimatorGraph.Find(t.Name);
				if (m_graph == null) m_graph = StandIn.AnimatorGraph.Find(gameObject.name);
				return m_graph;
			}
		}

		List<StateMachineBehaviour> BehavioursOf(StandIn.AnimatorGraph.State s)
		{
			List<StateMachineBehaviour> l;
			if (m_behaviours.TryGetValue(s, out l)) return l;
			l = new List<StateMachineBehaviour>();
			foreach (var n in s.Behaviours)
			{
				var t = StandIn.Prefabs.FindType(n);
				if (t != null && typeof(StateMachineBehaviour).IsAssignableFrom(t)) l.Add((StateMachineBehaviour)ScriptableObject.CreateInstance(t));
			}
			m_behaviours[s] = l;
			return l;
		}

		void Enter(StandIn.AnimatorGraph.State s, float normalizedTime)
		{
			if (m_current != null)
			{
				var info = GetCurrentAnimatorStateInfo(0);
				foreach (var b in BehavioursOf(m_current).ToArray()) Guard(() => b.OnStateExit(this, info, 0));
			}
			StandIn.AnimatorGraph.Prepare(s);
			m_current = s;
			m_eventTime = -1f;
			SetStateRaw(0, s.FullHash, s.ShortHash, normalizedTime);
			var ni = GetCurrentAnimatorStateInfo(0);
			foreach (var b in BehavioursOf(s).ToArray()) Guard(() => b.OnStateEnter(this, ni, 0));
		}
		static void Guard(Action a) { try { a(); } catch (Exception e) { Debug.LogException(e); } }

		/// <summary>Runs the state graphs of the live, enabled animators (after Update).</summary>
		internal static void TickAll()
		{
			s_all.RemoveAll(a => a.m_destroyed);
			foreach (var a in s_all.ToArray())
				if (a.m_enabled && a.gameObject != null && a.gameObject.IsLive && a.gameObject.activeInHierarchy) a.Tick();
			Animation.TickAll();
		}

		/// <summary>
		/// A clip's curve on a script's field, kept in the graph as an event "@child/.../Type.field" whose text is the
		/// value: sets that field of the script on that object under the Animator's object ("@child/.../GameObject.activeSelf": that object's active state).
		/// </summary>
		void SetCurve(string spec, string value)
		{
			int slash = spec.LastIndexOf('/'), dot = spec.LastIndexOf('.');
			var t = dot > slash ? (slash > 0 ? transform.Find(spec.Substring(0, slash)) : transform) : null;
			var type = t != null ? StandIn.Prefabs.FindType(spec.Substring(slash + 1, dot - slash - 1)) : null;
			// "child/GameObject.activeSelf": a clip's curve on the child's active state
			if (type == typeof(GameObject) && t != null) { t.gameObject.SetActive(value == "1" || value.ToLowerInvariant() == "true"); return; }
			var c = type != null ? t.gameObject.GetComponent(type) : null;
			var f = c != null ? type.GetField(spec.Substring(dot + 1)) : null;
			if (f == null) { Debug.LogWarning("animator: no field " + spec + " under " + gameObject.name); return; }
			f.SetValue(c, f.FieldType == typeof(bool) ? (object)(value == "1" || value.ToLowerInvariant() == "true") : Convert.ChangeType(value, f.FieldType, System.Globalization.CultureInfo.InvariantCulture));
		}

		void Tick()
		{
			var g = Graph;
			if (g == null || g.States.Count == 0) return;
			if (m_current == null) { Enter(g.States[0], 0f); return; }
			var info = GetCurrentAnimatorStateInfo(0);
			foreach (var b in BehavioursOf(m_current).ToArray()) Guard(() => b.OnStateUpdate(this, info, 0));
			if (m_current.Events.Count > 0)
			{
				var state = m_current;
				float now = info.normalizedTime * info.length, from = m_eventTime;
				m_eventTime = now;
				foreach (var e in state.Events)
				{
					if (m_current != state) break;
					// A curve holds its last key passed while the state plays (the animator writes the field every frame).
					if (e.functionName.StartsWith("@")) { if (e.time <= now) SetCurve(e.functionName.Substring(1), e.stringParameter); continue; }
					if (e.time <= from || e.time > now) continue;
					if (e.stringParameter.Length > 0) gameObject.SendMessage(e.functionName, e.stringParameter, SendMessageOptions.DontRequireReceiver);
					else gameObject.SendMessage(e.functionName, SendMessageOptions.DontRequireReceiver);
				}
				if (m_current != state) return;
			}
			foreach (var tr in g.Transitions)
			{
				if (tr.From != "Any" && tr.From != m_current.FullName) continue;
				if (tr.From == "Any" && tr.To == m_current.FullName) continue;
				var target = g.StateByName(tr.To);
				if (target == null) continue;
				float exit = tr.ExitTime >= 0f ? tr.ExitTime : (tr.Conditions.Count == 0 ? 1f : -1f);
				if (exit >= 0f && info.normalizedTime < exit) continue;
				bool ok = true;
				foreach (var c in tr.Conditions) if (!Holds(c)) { ok = false; break; }
				if (!ok) continue;
				foreach (var c in tr.Conditions)
				{
					int id = StringToHash(c.Param);
					if (m_triggers.Remove(id)) m_params[id] = false;
				}
				// The target state starts at once at time 0 in this stub. Unity can blend a
				// transition over its duration.
				Enter(target, 0f);
				return;
			}
		}

		bool Holds(StandIn.AnimatorGraph.Condition c)
		{
			object v;
			m_params.TryGetValue(StringToHash(c.Param), out v);
			switch (c.Op)
			{
				case "true": return v is bool && (bool)v;
				case "false": return !(v is bool && (bool)v);
			}
			float f = v is int ? (int)v : v is float ? (float)v : 0f;
			switch (c.Op)
			{
				case ">": return f > c.Value;
				case "<": return f < c.Value;
				case "==": return f == c.Value;
				default: return f != c.Value;
			}
		}
		public float speed { get; set; }
		public RuntimeAnimatorController runtimeAnimatorController { get; set; }
		/// <summary>
		/// This is always 1 here, while Unity counts the layers of the controller.
		/// </summary>
		public int layerCount { get { return 1; } }
		public bool isInitialized { get { return gameObject.activeInHierarchy; } }

		static readonly uint[] s_crc = MakeCrc();
		static uint[] MakeCrc()
		{
			var t = new uint[256];
			for (uint i = 0; i < 256; i++) { uint c = i; for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1; t[i] = c; }
			return t;
		}
		/// <summary>CRC-32 of the UTF-8 name, as an int.</summary>
		public static int StringToHash(string name)
		{
			uint c = 0xFFFFFFFFu;
			foreach (var b in Encoding.UTF8.GetBytes(name ?? "")) c = s_crc[(c ^ b) & 0xFF] ^ (c >> 8);
			return (int)(c ^ 0xFFFFFFFFu);
		}

		T Get<T>(int id) { object v; return m_params.TryGetValue(id, out v) && v is T ? (T)v : default(T); }
		/// <summary>
		/// Any name is stored under its hash here, and a value of another type under the same hash
		/// replaces it. Unity warns and ignores a parameter that its controller lacks or whose type
		/// differs.
		/// </summary>
		public void SetBool(string name, bool value) { m_params[StringToHash(name)] = value; }
		public void SetBool(int id, bool value) { m_params[id] = value; }
		public bool GetBool(string name) { return Get<bool>(StringToHash(name)); }
		public bool GetBool(int id) { return Get<bool>(id); }
		public void SetInteger(string name, int value) { m_params[StringToHash(name)] = value; }
		public void SetInteger(int id, int value) { m_params[id] = value; }
		public int GetInteger(string name) { return Get<int>(StringToHash(name)); }
		public int GetInteger(int id) { return Get<int>(id); }
		public void SetFloat(string name, float value) { m_params[StringToHash(name)] = value; }
		public void SetFloat(int id, float value) { m_params[id] = value; }
		/// <summary>
		/// The damping arguments are ignored here and the value is set at once. Unity moves the
		/// parameter toward the value over dampTime.
		/// </summary>
		public void SetFloat(string name, float value, float dampTime, float deltaTime) { m_params[StringToHash(name)] = value; }
		public float GetFloat(string name) { return Get<float>(StringToHash(name)); }
		public float GetFloat(int id) { return Get<float>(id); }
		public void SetTrigger(string name) { SetTrigger(StringToHash(name)); }
		public void SetTrigger(int id) { m_params[id] = true; m_triggers.Add(id); }
		public void ResetTrigger(string name) { ResetTrigger(StringToHash(name)); }
		public void ResetTrigger(int id) { m_params[id] = false; m_triggers.Remove(id); }

		public void Play(string stateName) { Play(stateName, -1, float.NegativeInfinity); }
		public void Play(string stateName, int layer) { Play(stateName, layer, float.NegativeInfinity); }
		public void Play(string stateName, int layer, float normalizedTime)
		{
			string full = stateName.IndexOf('.') >= 0 ? stateName : "Base Layer." + stateName;
			string shortName = stateName.Substring(stateName.LastIndexOf('.') + 1);
			SetState(layer < 0 ? 0 : layer, StringToHash(full), StringToHash(shortName), normalizedTime);
		}
		public void Play(int stateNameHash) { Play(stateNameHash, -1, float.NegativeInfinity); }
		public void Play(int stateNameHash, int layer) { Play(stateNameHash, layer, float.NegativeInfinity); }
		public void Play(int stateNameHash, int layer, float normalizedTime) { SetState(layer < 0 ? 0 : layer, stateNameHash, stateNameHash, normalizedTime); }
		/// <summary>
		/// The transition duration is ignored here and the state is played at once, with no blend
		/// as in Unity.
		/// </summary>
		public void CrossFade(string stateName, float transitionDuration) { Play(stateName); }
		public void CrossFade(string stateName, float transitionDuration, int layer) { Play(stateName, layer); }
		public void CrossFade(int stateNameHash, float transitionDuration) { Play(stateNameHash); }
		void SetState(int layer, int full, int shortHash, float normalizedTime)
		{
			var g = layer == 0 ? Graph : null;
			var st = g == null ? null : g.StateByHash(full);
			if (st == null && g != null) st = g.StateByHash(shortHash);
			if (st != null) { Enter(st, float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime); return; }
			SetStateRaw(layer, full, shortHash, normalizedTime);
		}
		void SetStateRaw(int layer, int full, int shortHash, float normalizedTime)
		{
			m_stateFull[layer] = full; m_stateShort[layer] = shortHash;
			float t = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime;
			m_stateStart[layer] = Time.time - t / Math.Max(speed, 1e-6f);
		}
		public void Rebind() { m_stateFull.Clear(); m_stateShort.Clear(); m_stateStart.Clear(); m_current = null; }
		/// <summary>
		/// The body is empty here, so calling it advances nothing. In Unity it evaluates the
		/// animator by deltaTime.
		/// </summary>
		public void Update(float deltaTime) { }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			// An enabled animator is in its default state from its first frame on, before its first update.
			if (layerIndex == 0 && m_current == null && m_enabled && Graph != null && Graph.States.Count > 0) Enter(Graph.States[0], 0f);
			int full, sh; float start;
			m_stateFull.TryGetValue(layerIndex, out full); m_stateShort.TryGetValue(layerIndex, out sh);
			if (!m_stateStart.TryGetValue(layerIndex, out start)) start = 0f;
			float len = layerIndex == 0 && m_current != null ? Math.Max(m_current.Length, 1e-4f) : 1f;
			bool loop = layerIndex == 0 && m_current != null && m_current.Loop;
			// normalizedTime is the whole elapsed time multiplied by the current speed. A change
			// of speed therefore also rescales the time already played, while Unity advances each
			// frame by that frame's speed.
			return new AnimatorStateInfo { m_full = full, m_short = sh, m_time = (Time.time - start) * speed / len, m_length = len, m_speed = speed, m_loop = loop };
		}
		/// <summary>The clip the current state of a graph plays: named as the state (its short name), as long as the state; none without a graph.</summary>
		public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
		{
			var info = GetCurrentAnimatorStateInfo(layerIndex);
			if (layerIndex != 0 || m_current == null) return new AnimatorClipInfo[0];
			var clip = new AnimationClip { name = m_current.FullName.Substring(m_current.FullName.LastIndexOf('.') + 1), length = info.length };
			return new[] { new AnimatorClipInfo { clip = clip, weight = 1f } };
		}
		public T GetBehaviour<T>() where T : StateMachineBehaviour { var all = GetBehaviours<T>(); return all.Length > 0 ? all[0] : null; }
		public T[] GetBehaviours<T>() where T : StateMachineBehaviour
		{
			var r = new List<T>();
			var g = Graph;
			if (g != null) foreach (var s in g.States) foreach (var b in BehavioursOf(s)) if (b is T) r.Add((T)b);
			return r.ToArray();
		}

		internal override void CopyEngineState(Component source, Func<object, object> remap)
		{
			var s = (Animator)source;
			m_enabled = s.m_enabled; speed = s.speed; runtimeAnimatorController = s.runtimeAnimatorController;
		}
	}

	/// <summary>A playing clip of a legacy Animation.</summary>
	public sealed class AnimationState
	{
		internal float m_start, m_eventTime;
		internal bool m_playing, m_startSent;
		public AnimationState() { speed = 1f; weight = 1f; }
		public AnimationClip clip { get; internal set; }
		public string name { get; set; }
		public bool enabled { get; set; }
		public float weight { get; set; }
		public WrapMode wrapMode { get; set; }
		public float speed { get; set; }
		public int layer { get; set; }
		public AnimationBlendMode blendMode { get; set; }
		public float length { get { return clip == null ? 0f : clip.length; } }
		public float time { get { return m_playing ? (Time.time - m_start) * speed : 0f; } set { m_start = Time.time - value / Math.Max(speed, 1e-6f); } }
		public float normalizedTime { get { return length > 0f ? time / length : 1f; } set { time = value * length; } }
	}

	/// <summary>
	/// Legacy clip player: a clip plays for its length (times speed) unless it loops; its events are sent to the
	/// object (SendMessage) when the clip's time passes them. The clips an object's prefab gives its Animation come
	/// from StandIn.AnimationClips (002_Rabbit/data/animations.tsv), by the object's script types.
	/// </summary>
	public sealed class Animation : Behaviour, IEnumerable
	{
		static readonly List<Animation> s_all = new List<Animation>();
		readonly List<AnimationState> m_states = new List<AnimationState>();
		bool m_clipsResolved;
		public AnimationClip clip { get; set; }
		public bool playAutomatically { get; set; }
		public WrapMode wrapMode { get; set; }
		public Animation() { playAutomatically = true; s_all.Add(this); }

		public AnimationState this[string name]
		{
			get
			{
				ResolveClips();
				foreach (var s in m_states) if (s.name == name) return s;
				return null;
			}
		}

		void ResolveClips()
		{
			if (m_clipsResolved || gameObject == null) return;
			m_clipsResolved = true;
			foreach (var c in StandIn.AnimationClips.For(gameObject))
				if (!m_states.Exists(x => x.name == c.name)) AddClip(c, c.name);
		}

		/// <summary>Sends the events that the playing clips of the live, enabled players passed this frame.</summary>
		internal static void TickAll()
		{
			s_all.RemoveAll(a => a.m_destroyed);
			foreach (var a in s_all.ToArray())
			{
				if (!a.m_enabled || a.gameObject == null || !a.gameObject.IsLive || !a.gameObject.activeInHierarchy) continue;
				foreach (var s in a.m_states.ToArray())
				{
					if (!s.m_playing || s.clip == null) continue;
					float now = s.time, from = s.m_eventTime;
					s.m_eventTime = now;
					foreach (var e in s.clip.events)
						if (e.time > from && e.time <= now || (from == 0f && e.time == 0f && now > 0f && !s.m_startSent))
						{
							if (e.time == 0f) s.m_startSent = true;
							if (e.stringParameter.Length > 0) a.gameObject.SendMessage(e.functionName, e.stringParameter, SendMessageOptions.DontRequireReceiver);
							else a.gameObject.SendMessage(e.functionName, SendMessageOptions.DontRequireReceiver);
							if (!s.m_playing) break;
						}
				}
			}
		}
		public void AddClip(AnimationClip clip, string newName)
		{
			var s = this[newName];
			if (s == null) { s = new AnimationState { name = newName }; m_states.Add(s); }
			s.clip = clip; s.wrapMode = clip.wrapMode;
		}
		public AnimationClip GetClip(string name) { var s = this[name]; return s == null ? null : s.clip; }
		AnimationState StateFor(string name)
		{
			var s = this[name];
			if (s == null && clip != null && (name == null || name == clip.name)) { AddClip(clip, clip.name); s = this[clip.name]; }
			return s;
		}
		static bool Running(AnimationState s)
		{
			if (!s.m_playing) return false;
			var wm = s.wrapMode;
			if (wm == WrapMode.Loop || wm == WrapMode.PingPong || wm == WrapMode.ClampForever) return true;
			return s.time < s.length;
		}
		public bool isPlaying { get { foreach (var s in m_states) if (Running(s)) return true; return false; } }
		public bool IsPlaying(string name) { var s = this[name]; return s != null && Running(s); }
		internal override void EngineEnable() { if (playAutomatically && clip != null) Play(clip.name); }
		public bool Play() { return clip != null && Play(clip.name); }
		public bool Play(string animation)
		{
			var s = StateFor(animation);
			if (s == null) return false;
			// Every other state stops here, whatever its layer. Unity's default Play stops only
			// the animations on the same layer. The layer, weight and blendMode of a state are
			// stored but never read.
			foreach (var o in m_states) o.m_playing = false;
			s.m_playing = true; s.enabled = true; s.m_start = Time.time; s.m_eventTime = 0f; s.m_startSent = false;
			return true;
		}
		/// <summary>
		/// The fade length is ignored here: the clip starts at once as in Play, with no blend.
		/// </summary>
		public void CrossFade(string animation) { Play(animation); }
		public void CrossFade(string animation, float fadeLength) { Play(animation); }
		public void Stop() { foreach (var s in m_states) { s.m_playing = false; s.enabled = false; } }
		public void Stop(string name) { var s = this[name]; if (s != null) { s.m_playing = false; s.enabled = false; } }
		/// <summary>
		/// The body is empty here. Unity applies the current state of the animations to the object.
		/// </summary>
		public void Sample() { }
		public IEnumerator GetEnumerator() { ResolveClips(); if (clip != null) StateFor(clip.name); return m_states.ToArray().GetEnumerator(); }

		internal override void CopyEngineState(Component source, Func<object, object> remap)
		{
			var s = (Animation)source;
			m_enabled = s.m_enabled; clip = s.clip; playAutomatically = s.playAutomatically; wrapMode = s.wrapMode;
			foreach (var st in s.m_states) m_states.Add(new AnimationState { name = st.name, clip = st.clip, wrapMode = st.wrapMode, speed = st.speed, layer = st.layer, blendMode = st.blendMode, weight = st.weight });
		}
	}
}
