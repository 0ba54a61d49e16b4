// Stand-in for the Unity engine (the legacy animation clips, with their events, that a prefab's Animation holds; Unity keeps them in assets): written from the game's callers, not from Unity's source.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine.StandIn
{
	/// <summary>
	/// Clips of legacy Animation components, from 002_Rabbit/data/animations.tsv: rows "key TAB clip name TAB length
	/// in seconds TAB wrap mode (Once, Loop, ClampForever...) TAB events", the events "time:Function" or
	/// "time:Function:text" joined by ";". An Animation gets the clips whose key is the name of a script type on its
	/// GameObject (or a base type of one), else its GameObject's name.
	/// </summary>
	public static class AnimationClips
	{
		/// <summary>The data file's path; when null, 002_Rabbit/data/animations.tsv is looked for beside the prefab map.</summary>
		public static string MapPath;
		static Dictionary<string, List<string[]>> s_rows;

		static Dictionary<string, List<string[]>> Rows
		{
			get
			{
				if (s_rows != null) return s_rows;
				s_rows = new Dictionary<string, List<string[]>>();
				var file = MapPath ?? Prefabs.DataFile("animations.tsv");
				if (file == null || !File.Exists(file)) return s_rows;
				bool header = true;
				foreach (var line in File.ReadAllLines(file))
				{
					if (header) { header = false; continue; }
					if (line.Trim().Length == 0 || line.StartsWith("#")) continue;
					var p = line.Split('\t');
					if (p.Length < 3) continue;
					List<string[]> l;
					if (!s_rows.TryGetValue(p[0], out l)) s_rows[p[0]] = l = new List<string[]>();
					l.Add(p);
				}
				return s_rows;
			}
		}

		/// <summary>New clips for an object's Animation (none when no row names its scripts or name).</summary>
		internal static List<AnimationClip> For(GameObject go)
		{
			var clips = new List<AnimationClip>();
			List<string[]> rows = null;
			foreach (var c in go.m_components)
				for (var t = c.GetType(); t != null && t != typeof(MonoBehaviour) && rows == null && c is MonoBehaviour; t = t.BaseType)
					Rows.TryGetValue(t.Name, out rows);
			if (rows == null) Rows.TryGetValue(go.name.Replace("(Clone)", ""), out rows);
			if (rows == null) return clips;
			foreach (var p in rows)
			{
				var clip = new AnimationClip { name = p[1], length = float.Parse(p[2], CultureInfo.InvariantCulture) };
				if (p.Length > 3 && p[3].Length > 0) clip.wrapMode = (WrapMode)Enum.Parse(typeof(WrapMode), p[3]);
				if (p.Length > 4)
					foreach (var e in p[4].Split(';'))
					{
						var q = e.Trim().Split(':');
						if (q.Length < 2) continue;
						clip.AddEvent(new AnimationEvent { time = float.Parse(q[0], CultureInfo.InvariantCulture), functionName = q[1], stringParameter = q.Length > 2 ? q[2] : "" });
					}
				clips.Add(clip);
			}
			return clips;
		}
	}
}
