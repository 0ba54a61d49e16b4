// Stand-in for the Unity engine (JsonUtility, ColorUtility, Social): written from the game's callers, not from Unity's source.
using System;
using System.Collections;
using System.Globalization;
using System.Text;
using UnityEngine.StandIn;

namespace UnityEngine
{
	/// <summary>Writes an object's serialized fields (public or [SerializeField]) as compact JSON, as Unity's serializer sees them.</summary>
	public static class JsonUtility
	{
		public static string ToJson(object obj) { return ToJson(obj, false); }
		/// <summary>
		/// The prettyPrint argument is ignored and output is always compact in this stub, unlike
		/// Unity, which indents the JSON when it is true.
		/// </summary>
		public static string ToJson(object obj, bool prettyPrint)
		{
			if (obj == null) return "";
			var sb = new StringBuilder();
			WriteObject(sb, obj, obj.GetType(), 0);
			return sb.ToString();
		}

		static void WriteObject(StringBuilder sb, object obj, Type type, int depth)
		{
			sb.Append('{');
			bool first = true;
			foreach (var f in Serial.Fields(type))
			{
				// Fields holding a UnityEngine.Object are left out of the JSON in this stub, while
				// Unity writes them as an object holding the referenced instance ID.
				if (typeof(Object).IsAssignableFrom(f.FieldType)) continue;
				if (!first) sb.Append(',');
				first = false;
				WriteString(sb, f.Name);
				sb.Append(':');
				WriteValue(sb, f.GetValue(obj), f.FieldType, depth + 1);
			}
			sb.Append('}');
		}

		static void WriteValue(StringBuilder sb, object v, Type t, int depth)
		{
			if (t == typeof(string)) { WriteString(sb, (string)v ?? ""); return; }
			if (t == typeof(bool)) { sb.Append((bool)v ? "true" : "false"); return; }
			if (t.IsEnum) { sb.Append(Convert.ToInt64(v).ToString(CultureInfo.InvariantCulture)); return; }
			if (t == typeof(float)) { sb.Append(((float)v).ToString("R", CultureInfo.InvariantCulture)); return; }
			if (t == typeof(double)) { sb.Append(((double)v).ToString("R", CultureInfo.InvariantCulture)); return; }
			if (t.IsPrimitive) { sb.Append(Convert.ToString(v, CultureInfo.InvariantCulture)); return; }
			var et = Serial.ElementType(t);
			if (et != null)
			{
				sb.Append('[');
				if (v != null)
				{
					bool first = true;
					foreach (var x in (IEnumerable)v) { if (!first) sb.Append(','); first = false; WriteValue(sb, x, et, depth + 1); }
				}
				sb.Append(']');
				return;
			}
			if (depth > 10) { sb.Append("{}"); return; }
			if (v == null) v = Activator.CreateInstance(t, true);
			WriteObject(sb, v, t, depth);
		}

		static void WriteString(StringBuilder sb, string s)
		{
			sb.Append('"');
			foreach (var c in s)
			{
				switch (c)
				{
					case '"': sb.Append("\\\""); break;
					case '\\': sb.Append("\\\\"); break;
					case '\n': sb.Append("\\n"); break;
					case '\r': sb.Append("\\r"); break;
					case '\t': sb.Append("\\t"); break;
					case '\b': sb.Append("\\b"); break;
					case '\f': sb.Append("\\f"); break;
					default:
						if (c < 0x20) sb.Append("\\u").Append(((int)c).ToString("x4")); else sb.Append(c);
						break;
				}
			}
			sb.Append('"');
		}
	}

	/// <summary>HTML colour strings: #RGB, #RRGGBB, #RGBA, #RRGGBBAA and the basic colour names.</summary>
	public static class ColorUtility
	{
		public static bool TryParseHtmlString(string htmlString, out Color color)
		{
			color = new Color(0, 0, 0, 1);
			if (string.IsNullOrEmpty(htmlString)) return false;
			var s = htmlString.Trim();
			if (s[0] != '#')
			{
				switch (s.ToLowerInvariant())
				{
					case "red": color = Color.red; return true;
					case "cyan": color = Color.cyan; return true;
					case "blue": color = Color.blue; return true;
					case "darkblue": color = new Color(0, 0, 160 / 255f, 1); return true;
					case "lightblue": color = new Color(173 / 255f, 216 / 255f, 230 / 255f, 1); return true;
					case "purple": color = new Color(128 / 255f, 0, 128 / 255f, 1); return true;
					case "yellow": color = new Color(1, 1, 0, 1); return true;
					case "lime": color = new Color(0, 1, 0, 1); return true;
					case "fuchsia": case "magenta": color = Color.magenta; return true;
					case "white": color = Color.white; return true;
					case "silver": color = new Color(192 / 255f, 192 / 255f, 192 / 255f, 1); return true;
					case "grey": case "gray": color = new Color(128 / 255f, 128 / 255f, 128 / 255f, 1); return true;
					case "black": color = Color.black; return true;
					case "orange": color = new Color(1, 165 / 255f, 0, 1); return true;
					case "brown": color = new Color(165 / 255f, 42 / 255f, 42 / 255f, 1); return true;
					case "maroon": color = new Color(128 / 255f, 0, 0, 1); return true;
					case "green": color = new Color(0, 128 / 255f, 0, 1); return true;
					case "olive": color = new Color(128 / 255f, 128 / 255f, 0, 1); return true;
					case "navy": color = new Color(0, 0, 128 / 255f, 1); return true;
					case "teal": color = new Color(0, 128 / 255f, 128 / 255f, 1); return true;
					case "aqua": color = Color.cyan; return true;
					default: return false;
				}
			}
			var hex = s.Substring(1);
			foreach (var c in hex) if (!Uri.IsHexDigit(c)) return false;
			if (hex.Length == 3 || hex.Length == 4)
			{
				var sb = new StringBuilder();
				foreach (var c in hex) sb.Append(c).Append(c);
				hex = sb.ToString();
			}
			if (hex.Length != 6 && hex.Length != 8) return false;
			byte r = Convert.ToByte(hex.Substring(0, 2), 16), g = Convert.ToByte(hex.Substring(2, 2), 16), b = Convert.ToByte(hex.Substring(4, 2), 16);
			byte a = hex.Length == 8 ? Convert.ToByte(hex.Substring(6, 2), 16) : (byte)255;
			color = new Color32(r, g, b, a);
			return true;
		}
	}

	/// <summary>The platform's social sign-in: the stand-in user is signed out and sign-in fails.</summary>
	public static class Social
	{
		public static SocialPlatforms.ILocalUser localUser { get; } = new StandInLocalUser();

		sealed class StandInLocalUser : SocialPlatforms.ILocalUser
		{
			public bool authenticated { get { return false; } }
			public string id { get { return ""; } }
			public void Authenticate(Action<bool> callback) { if (callback != null) callback(false); }
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		string id { get; }
		void Authenticate(Action<bool> callback);
	}
}
