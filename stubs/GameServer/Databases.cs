// The stand-in game server (stubs/GameServer): the download side. Builds master.db from the game's schema file
// (002_Rabbit/data/master_schema.sql) and its rows (master_data.sql), resource.db from resource_data.sql, and the
// sys_info file from the seed; serves each at the hashed path the client asks for (FileManager.ToHash:
// md5(dir + salt)/md5(file + salt), lowercase hex) as the client decrypts it (ResourceAccess: DB and INFO are AES).
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using Microsoft.Data.Sqlite;

namespace GameServer
{
	public class Databases
	{
		readonly Seed seed;
		readonly string dataDir;
		readonly string outDir;
		readonly Dictionary<string, Func<byte[]>> served = new Dictionary<string, Func<byte[]>>(StringComparer.Ordinal);
		readonly object gate = new object();

		public int MasterVersion { get; private set; }
		public int ResourceVersion { get; private set; }
		public string MasterPath { get { return Path.Combine(outDir, "master.db"); } }
		public string ResourcePath { get { return Path.Combine(outDir, "resource.db"); } }

		byte[] masterBytes;
		byte[] resourceBytes;

		public Databases(Seed seed, string dataDir, string outDir)
		{
			this.seed = seed;
			this.dataDir = dataDir;
			this.outDir = outDir;
		}

		public void Build()
		{
			SqliteConnection.ClearAllPools();
			// The files served with content, by the name the client asks for: JsonAccess (charts, AES): "music_json/" + each
			// chart of data/charts; ResourceAccess (AES) of the scripts in data/scenarios: scenario_{id:D5} in "scenario/"
			// (SCENARIO), scenario_chara_{id:D5} in "scenario_chara/" (SCENARIO_CHARA), scene_story_{id:D5} in "chara_story/"
			// (CHARA_STORY); of the run minigame's data in data/rungame (RUNGAME_CONFIG: "scenario/rungame_config/"); the
			// events' asset bundles (below).
			Dictionary<string, byte[]> content = new Dictionary<string, byte[]>(StringComparer.Ordinal);
			string charts = Path.Combine(dataDir, "charts");
			foreach (string chart in Directory.Exists(charts) ? Directory.GetFiles(charts, "*.json") : new string[0]) { content["music_json/" + Path.GetFileName(chart)] = Encrypt(File.ReadAllBytes(chart)); }
			string scenarios = Path.Combine(dataDir, "scenarios");
			foreach (string sc in Directory.Exists(scenarios) ? Directory.GetFiles(scenarios) : new string[0])
			{
				string name = Path.GetFileName(sc);
				string dir = name.StartsWith("scenario_chara_", StringComparison.Ordinal) ? "scenario_chara/" : name.StartsWith("scene_story_", StringComparison.Ordinal) ? "chara_story/" : "scenario/";
				content[dir + name] = Encrypt(File.ReadAllBytes(sc));
			}
			string rungame = Path.Combine(dataDir, "rungame");
			foreach (string rg in Directory.Exists(rungame) ? Directory.GetFiles(rungame) : new string[0]) { content["scenario/rungame_config/" + Path.GetFileName(rg)] = Encrypt(File.ReadAllBytes(rg)); }
			BuildDb(MasterPath, new[] { "master_schema.sql", "master_data.sql", "master_data_live.sql", "master_data_chara.sql", "master_data_menu.sql", "master_data_shop.sql", "master_data_story.sql", "master_data_event.sql", "master_data_hall.sql" });
			if (seed.OpenEvent > 0) { OpenOneEvent(seed.OpenEvent); }
			// AssetBundleAccess (AES, UNITY_ASSET "asset/564/Android/") of each event's bundles (APP_DEFINE.FILE.ASSET_BUNDLE
			// "event/event_{id:D4}_top" ...): their content is their own name, by which the engine stand-in tells one
			// event's prefabs from another's (prefabs.tsv rows "event/event_0004_top/TopSubViewer").
			foreach (Dictionary<string, string> ev in MasterRows("m_event"))
			{
				foreach (string kind in new[] { "top", "dialog", "modal", "title", "bg", "story", "stage", "music_item", "grade_gauge", "medley_music_select" })
				{
					string bundle = "event/event_" + IntOf(ev, "event_id").ToString("D4", System.Globalization.CultureInfo.InvariantCulture) + "_" + kind;
					content["asset/564/Android/" + bundle] = Encrypt(Encoding.UTF8.GetBytes(bundle));
				}
			}
			foreach (KeyValuePair<string, byte[]> kv in content) { byte[] b = kv.Value; served[Hash(kv.Key)] = () => b; }
			BuildDb(ResourcePath, new[] { "resource_data.sql" });
			// a resource row of a file served with content holds the md5 and size of what is served (ResourceAccess.IsValid)
			using (SqliteConnection c = new SqliteConnection("Data Source=" + ResourcePath + ";Pooling=False"))
			{
				c.Open();
				foreach (KeyValuePair<string, byte[]> kv in content)
				{
					using (SqliteCommand cmd = c.CreateCommand())
					{
						cmd.CommandText = "UPDATE resource_file SET md5_value = $md5, file_size = $size WHERE file_name = $name";
						cmd.Parameters.AddWithValue("$md5", Convert.ToHexString(MD5.HashData(kv.Value)).ToLowerInvariant());
						cmd.Parameters.AddWithValue("$size", kv.Value.Length.ToString(System.Globalization.CultureInfo.InvariantCulture));
						cmd.Parameters.AddWithValue("$name", kv.Key);
						cmd.ExecuteNonQuery();
					}
				}
			}
			MasterVersion = ReadVersion(MasterPath, "m_version", "MASTER");
			ResourceVersion = ReadVersion(ResourcePath, "resource_version", "RESOURCE");
			masterBytes = Encrypt(File.ReadAllBytes(MasterPath));
			resourceBytes = Encrypt(File.ReadAllBytes(ResourcePath));

			// DbAccess: FileName = "db/master.db" (APP_DEFINE.FILE.GetFilePathDb), URL = resource base + ToHash(FileName).
			served[Hash("db/master.db")] = () => masterBytes;
			served[Hash("db/resource.db")] = () => resourceBytes;
			// InfoJsonAccess: FileName = "sys_info/sys_info.json", URL = info base + ToHash(FileName).
			served[Hash("sys_info/sys_info.json")] = () => Encrypt(InfoJson());
		}


		void BuildDb(string path, string[] sqlFiles)
		{
			if (File.Exists(path)) { File.Delete(path); }
			using (SqliteConnection c = new SqliteConnection("Data Source=" + path + ";Pooling=False"))
			{
				c.Open();
				using (SqliteTransaction tx = c.BeginTransaction())
				{
					foreach (string f in sqlFiles)
					{
						string p = Path.Combine(dataDir, f);
						if (!File.Exists(p)) { throw new FileNotFoundException("GameServer: data file missing", p); }
						using (SqliteCommand cmd = c.CreateCommand())
						{
							cmd.Transaction = tx;
							cmd.CommandText = File.ReadAllText(p, Encoding.UTF8);
							cmd.ExecuteNonQuery();
						}
					}
					tx.Commit();
				}
			}
		}

		/// <summary>
		/// The seed's open_event: that event stays open and the home's event button (m_event_home_button) leads to it;
		/// every other event of m_event is over (closed at the start of 2021, its exchange left as it is) and its button closed.
		/// </summary>
		void OpenOneEvent(int eventId)
		{
			using (SqliteConnection c = new SqliteConnection("Data Source=" + MasterPath + ";Pooling=False"))
			{
				c.Open();
				using (SqliteCommand cmd = c.CreateCommand())
				{
					cmd.CommandText = "UPDATE m_event SET close_date = $closed WHERE event_id <> $id; UPDATE m_event_home_button SET close_date = $closed WHERE panel_params <> $params";
					cmd.Parameters.AddWithValue("$closed", "2021-01-01 00:00:00");
					cmd.Parameters.AddWithValue("$id", eventId.ToString(System.Globalization.CultureInfo.InvariantCulture));
					cmd.Parameters.AddWithValue("$params", "event_id=" + eventId.ToString(System.Globalization.CultureInfo.InvariantCulture));
					cmd.ExecuteNonQuery();
				}
			}
		}

		static int ReadVersion(string path, string table, string type)
		{
			using (SqliteConnection c = new SqliteConnection("Data Source=" + path + ";Mode=ReadOnly;Pooling=False"))
			{
				c.Open();
				using (SqliteCommand cmd = c.CreateCommand())
				{
					cmd.CommandText = "SELECT version FROM " + table + " WHERE type = $type";
					cmd.Parameters.AddWithValue("$type", type);
					object v = cmd.ExecuteScalar();
					if (v == null || v is DBNull) { throw new InvalidDataException("GameServer: no " + type + " row in " + table + " of " + path); }
					return int.Parse(Convert.ToString(v), System.Globalization.CultureInfo.InvariantCulture);
				}
			}
		}

		/// <summary>Rows of a master table, each as column -> text (for the server's own rules: rewards, steps, ranks).</summary>
		public List<Dictionary<string, string>> MasterRows(string table)
		{
			List<Dictionary<string, string>> rows = new List<Dictionary<string, string>>();
			lock (gate)
			{
				using (SqliteConnection c = new SqliteConnection("Data Source=" + MasterPath + ";Mode=ReadOnly;Pooling=False"))
				{
					c.Open();
					using (SqliteCommand cmd = c.CreateCommand())
					{
						cmd.CommandText = "SELECT * FROM \"" + table.Replace("\"", "") + "\"";
						using (SqliteDataReader r = cmd.ExecuteReader())
						{
							while (r.Read())
							{
								Dictionary<string, string> row = new Dictionary<string, string>(StringComparer.Ordinal);
								for (int i = 0; i < r.FieldCount; i++)
								{
									row[r.GetName(i)] = r.IsDBNull(i) ? null : Convert.ToString(r.GetValue(i), System.Globalization.CultureInfo.InvariantCulture);
								}
								rows.Add(row);
							}
						}
					}
				}
			}
			return rows;
		}

		/// <summary>The m_config (MST_CONFING) row of a key, or null.</summary>
		public Dictionary<string, string> ConfigRow(string key)
		{
			return MasterRows("m_config").Find(r => { string k; return r.TryGetValue("key", out k) && k == key; });
		}

		/// <summary>An m_config value as a number, or def.</summary>
		public int ConfigInt(string key, int def) { return IntOf(ConfigRow(key), "config_value", def); }

		/// <summary>The m_chara row of a card id (empty when the master has none).</summary>
		public Dictionary<string, string> Chara(int charaId)
		{
			foreach (Dictionary<string, string> r in MasterRows("m_chara"))
			{
				if (IntOf(r, "chara_id") == charaId) { return r; }
			}
			return new Dictionary<string, string>();
		}

		public static int IntOf(Dictionary<string, string> row, string col, int def = 0)
		{
			string v;
			int i;
			if (row != null && row.TryGetValue(col, out v) && int.TryParse(v, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out i)) { return i; }
			return def;
		}

		/// <summary>The served bytes for a request path whose last two segments are a hashed dir/file, or null.</summary>
		public byte[] Lookup(string urlPath)
		{
			string[] parts = urlPath.Trim('/').Split('/');
			if (parts.Length < 2) { return null; }
			string key = parts[parts.Length - 2] + "/" + parts[parts.Length - 1];
			Func<byte[]> f;
			if (served.TryGetValue(key, out f)) { return f(); }
			// a resource the stand-in holds no content for (sound banks, actor packs, images): a blank file, encrypted like the others
			return urlPath.StartsWith("assets/", StringComparison.Ordinal) ? Encrypt(new byte[0]) : null;
		}

		public int InfoVersion { get { return seed.InfoVersion; } }

		/// <summary>sys_info.json as SystemDataPack.UpdateSysInfoData reads it: {"version": n, "data": {id: {...}}}.</summary>
		byte[] InfoJson()
		{
			Dictionary<string, object> root = new Dictionary<string, object>();
			root["version"] = seed.InfoVersion;
			root["data"] = seed.Info;
			return JsonSerializer.SerializeToUtf8Bytes(root);
		}

		/// <summary>FileManager.ToHash(path, false): md5(dir + salt) + "/" + md5(file + salt).</summary>
		public string Hash(string path)
		{
			string dir = Path.GetDirectoryName(path) ?? string.Empty;
			string file = Path.GetFileName(path);
			return Md5(dir + seed.Salt) + "/" + Md5(file + seed.Salt);
		}

		static string Md5(string s)
		{
			byte[] h = MD5.HashData(Encoding.UTF8.GetBytes(s));
			StringBuilder sb = new StringBuilder();
			foreach (byte b in h) { sb.Append(b.ToString("x2")); }
			return sb.ToString();
		}

		/// <summary>AES-256-CBC, PKCS7, the key and IV the client is given (APP_CONFIG.SECURITY.RIJINDAEL_MANAGED).</summary>
		byte[] Encrypt(byte[] plain)
		{
			using (Aes aes = Aes.Create())
			{
				aes.Key = Encoding.UTF8.GetBytes(seed.AesKey);
				aes.IV = Encoding.UTF8.GetBytes(seed.AesIv);
				aes.Mode = CipherMode.CBC;
				aes.Padding = PaddingMode.PKCS7;
				using (ICryptoTransform t = aes.CreateEncryptor())
				{
					return t.TransformFinalBlock(plain, 0, plain.Length);
				}
			}
		}
	}
}
