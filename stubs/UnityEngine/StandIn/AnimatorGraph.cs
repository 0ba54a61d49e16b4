// Stand-in for the Unity engine (an animator controller's states and transitions, which Unity keeps in an asset): written from the game's callers, not from Unity's source.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine.StandIn
{
	/// <summary>
	/// A controller's state machine: states (full names such as "Base.Playing", a length in seconds, a loop flag,
	/// StateMachineBehaviour types) and transitions (from a state or "Any", conditions on parameters, an optional exit
	/// time). The first state is the default one; a state plays a clip of its short name (GetCurrentAnimatorClipInfo). Graphs come from 002_Rabbit/data/animators.tsv (rows
	/// "key TAB state TAB fullName TAB length TAB loop TAB behaviours" and "key TAB transition TAB from TAB to TAB
	/// conditions TAB exitTime"; conditions "Param", "!Param", "Param>1", "Param<1", "Param==1", "Param!=1" joined by
	/// ";") or from <see cref="Define"/>. A state row may add a seventh column: the animation events of the clip the
	/// state plays, "time:Function" or "time:Function:text" (time in seconds from the state's start) joined by ";",
	/// sent (SendMessage) to the Animator's GameObject when the state's time passes them; an event "time:@child/Type.field:value"
	/// is the clip's curve on a script's field instead (sets the field of that script under the Animator's object, and holds it there while the state plays; "@child/GameObject.activeSelf:1" the child's active state). An Animator uses the graph whose key is the name of a script type on its
	/// GameObject (or a base type of one), else its GameObject's name; with none it only keeps parameters.
	/// </summary>
	public sealed class AnimatorGraph
	{
		public sealed class State
		{
			public string FullName;
			public float Length = 1f;
			public bool Loop;
			public List<string> Behaviours = new List<string>();
			public List<AnimationEvent> Events = new List<AnimationEvent>();
			internal int FullHash, ShortHash;
		}
		public sealed class Condition
		{
			public string Param;
			public string Op; // "true", "false", ">", "<", "==", "!="
			public float Value;
		}
		public sealed class Transition
		{
			public string From; // full name or "Any"
			public string To;
			public List<Condition> Conditions = new List<Condition>();
			public float ExitTime = -1f; // normalized; < 0: none
		}

		public readonly List<State> States = new List<State>();
		public readonly List<Transition> Transitions = new List<Transition>();

		static Dictionary<string, AnimatorGraph> s_graphs;
		/// <summary>The data file's path; when null, 002_Rabbit/data/animators.tsv is looked for beside the prefab map.</summary>
		public static string MapPath;

		public static void Define(string key, AnimatorGraph graph) { Graphs[key] = graph; }

		internal static AnimatorGraph Find(string key) { AnimatorGraph g; return Graphs.TryGetValue(key, out g) ? g : null; }

		static Dictionary<string, AnimatorGraph> Graphs
		{
			get
			{
				if (s_graphs != null) return s_graphs;
				s_graphs = new Dictionary<string, AnimatorGraph>();
				var file = MapPath ?? Prefabs.DataFile("animators.tsv");
				if (file == null || !File.Exists(file)) return s_graphs;
				bool header = true;
				foreach (var line in File.ReadAllLines(file))
				{
					if (header) { header = false; continue; }
					if (line.Trim().Length == 0 || line.StartsWith("#")) continue;
					var p = line.Split('\t');
					if (p.Length < 3) continue;
					AnimatorGraph g;
					if (!s_graphs.TryGetValue(p[0], out g)) s_graphs[p[0]] = g = new AnimatorGraph();
					if (p[1] == "state")
					{
						var st = new State { FullName = p[2] };
						if (p.Length > 3 && p[3].Length > 0) st.Length = float.Parse(p[3], CultureInfo.InvariantCulture);
						if (p.Length > 4) st.Loop = p[4] == "1";
						if (p.Length > 5) foreach (var b in p[5].Split(',')) if (b.Trim().Length > 0) st.Behaviours.Add(b.Trim());
						if (p.Length > 6)
							foreach (var e in p[6].Split(';'))
							{
								var q = e.Trim().Split(':');
								if (q.Length < 2) continue;
								st.Events.Add(new AnimationEvent { time = float.Parse(q[0], CultureInfo.InvariantCulture), functionName = q[1], stringParameter = q.Length > 2 ? q[2] : "" });
							}
						g.States.Add(st);
					}
					else if (p[1] == "transition" && p.Length > 3)
					{
						var tr = new Transition { From = p[2], To = p[3] };
						if (p.Length > 4) foreach (var c in p[4].Split(';')) { var cc = ParseCondition(c.Trim()); if (cc != null) tr.Conditions.Add(cc); }
						if (p.Length > 5 && p[5].Length > 0) tr.ExitTime = float.Parse(p[5], CultureInfo.InvariantCulture);
						g.Transitions.Add(tr);
					}
				}
				return s_graphs;
			}
		}

		static Condition ParseCondition(string c)
		{
			if (c.Length == 0) return null;
			foreach (var op in new[] { "==", "!=", ">", "<" })
			{
				int i = c.IndexOf(op, StringComparison.Ordinal);
				if (i > 0) return new Condition { Param = c.Substring(0, i).Trim(), Op = op, Value = float.Parse(c.Substring(i + op.Length).Trim(), CultureInfo.InvariantCulture) };
			}
			if (c[0] == '!') return new Condition { Param = c.Substring(1), Op = "false" };
			return new Condition { Param = c, Op = "true" };
		}

		internal State StateByName(string name)
		{
			foreach (var s in States) if (s.FullName == name) return s;
			return null;
		}
		internal State StateByHash(int hash)
		{
			foreach (var s in States) { Prepare(s); if (s.FullHash == hash || s.ShortHash == hash) return s; }
			return null;
		}
		internal static void Prepare(State s)
		{
			if (s.FullHash != 0 || s.ShortHash != 0) return;
			s.FullHash = Animator.StringToHash(s.FullName);
			s.ShortHash = Animator.StringToHash(s.FullName.Substring(s.FullName.LastIndexOf('.') + 1));
		}
	}
}
