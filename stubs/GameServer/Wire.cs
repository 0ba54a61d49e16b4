// The stand-in game server (stubs/GameServer): the wire format. Requests arrive as the client's MiniJSON body
// {"action":{"cmd":...,params},"common":{...}} (ServerAccess.CreateParameter); answers go out as msgpack maps that
// the client's unpacker reads (MsgPackData): integers that fit 32 bits, str for text, real booleans, float64 for double.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;
using MessagePack;

namespace GameServer
{
	/// <summary>A msgpack/JSON map with string keys, in insertion order.</summary>
	public class Map : Dictionary<string, object>
	{
		public Map() : base(StringComparer.Ordinal) { }
	}

	public static class Wire
	{
		/// <summary>Parses a JSON text into Map / List&lt;object&gt; / long / double / string / bool / null.</summary>
		public static object ParseJson(string text)
		{
			using (JsonDocument doc = JsonDocument.Parse(text))
			{
				return FromElement(doc.RootElement);
			}
		}

		static object FromElement(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object:
					Map m = new Map();
					foreach (JsonProperty p in e.EnumerateObject()) { m[p.Name] = FromElement(p.Value); }
					return m;
				case JsonValueKind.Array:
					List<object> l = new List<object>();
					foreach (JsonElement x in e.EnumerateArray()) { l.Add(FromElement(x)); }
					return l;
				case JsonValueKind.String: return e.GetString();
				case JsonValueKind.Number:
					if (e.TryGetInt64(out long n)) { return n; }
					return e.GetDouble();
				case JsonValueKind.True: return true;
				case JsonValueKind.False: return false;
				default: return null;
			}
		}

		/// <summary>Packs a tree of Map / IList / primitives as msgpack.</summary>
		public static byte[] Pack(object tree)
		{
			return MessagePackSerializer.Serialize<object>(Normalize(tree));
		}

		/// <summary>Unpacks msgpack (used by the self-check and tests) into plain objects.</summary>
		public static object Unpack(byte[] bytes)
		{
			return MessagePackSerializer.Deserialize<object>(bytes);
		}

		/// <summary>
		/// Makes every integer an int when it fits (the client's (int) cast reads long as 0), keeps
		/// text as string (packed as str; the client reads str as UTF-8 bytes), bool as bool.
		/// </summary>
		static object Normalize(object o)
		{
			if (o == null || o is string || o is bool || o is int || o is double || o is float) { return o; }
			if (o is long l) { return (l >= int.MinValue && l <= int.MaxValue) ? (object)(int)l : l; }
			if (o is short || o is byte || o is sbyte || o is ushort) { return Convert.ToInt32(o); }
			if (o is uint u) { return u <= int.MaxValue ? (object)(int)u : (long)u; }
			if (o is decimal d) { return (double)d; }
			if (o is DateTime dt) { return Date(dt); }
			if (o is IDictionary<string, object> m)
			{
				Dictionary<object, object> r = new Dictionary<object, object>();
				foreach (KeyValuePair<string, object> kv in m) { r[kv.Key] = Normalize(kv.Value); }
				return r;
			}
			if (o is System.Collections.IDictionary gd)
			{
				Dictionary<object, object> r = new Dictionary<object, object>();
				foreach (System.Collections.DictionaryEntry kv in gd) { r[Convert.ToString(kv.Key, CultureInfo.InvariantCulture)] = Normalize(kv.Value); }
				return r;
			}
			if (o is System.Collections.IEnumerable en)
			{
				List<object> r = new List<object>();
				foreach (object x in en) { r.Add(Normalize(x)); }
				return r.ToArray();
			}
			return o.ToString();
		}

		/// <summary>Dates as the client parses them (DateTime.TryParse of a string).</summary>
		public static string Date(DateTime t)
		{
			return t.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
		}

		// Readers of request values (MiniJSON numbers arrive as long or double, flags sometimes as strings).
		public static int Int(Map m, string key, int def = 0)
		{
			if (m == null || !m.TryGetValue(key, out object v) || v == null) { return def; }
			if (v is long l) { return (int)l; }
			if (v is double d) { return (int)d; }
			if (v is bool b) { return b ? 1 : 0; }
			if (int.TryParse(Convert.ToString(v, CultureInfo.InvariantCulture), NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) { return i; }
			return def;
		}

		public static string Str(Map m, string key, string def = null)
		{
			if (m == null || !m.TryGetValue(key, out object v) || v == null) { return def; }
			return Convert.ToString(v, CultureInfo.InvariantCulture);
		}

		public static List<object> List(Map m, string key)
		{
			if (m == null || !m.TryGetValue(key, out object v)) { return new List<object>(); }
			if (v is List<object> l) { return l; }
			if (v is Map mm) { return new List<object>(mm.Values); }
			if (v is string s && s.Length > 0)
			{
				List<object> r = new List<object>();
				foreach (string p in s.Split(',')) { if (p.Length > 0) { r.Add(p); } }
				return r;
			}
			return new List<object>();
		}
	}
}
