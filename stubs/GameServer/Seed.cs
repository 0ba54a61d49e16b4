// The stand-in game server (stubs/GameServer): the seed data file (seed.json) it starts from: the client's
// hashing salt and AES key (the project's own APP_CONFIG.SECURITY values), the server status that reaches the
// error paths (210 maintenance, 211 forced update, 230 ban, 400 reboot...), the starting values of a new
// account, tutorial gifts, the sys_info notices and accounts that exist at start.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace GameServer
{
	public class Seed
	{
		public string Salt;
		public string AesKey;
		public string AesIv;
		public Map Server;
		public int ServerGmtOffset;
		public int HpRecoverSeconds;
		public int InfoVersion;
		public Map Info;
		public Map NewUser;
		public Map Tutorial;
		public int ReviewAfterLogins;
		public List<object> Users;
		/// <summary>"career_bonus": [{day, items [{item_type, item_id, item_quantity}]}]: what an account gets on that day of its career.</summary>
		public List<object> CareerBonus;
		public Map StatusMessages;
		/// <summary>The one event of m_event that stays open (0: all as the master has them); see Databases.OpenOneEvent.</summary>
		public int OpenEvent;

		public static Seed Load(string path)
		{
			Map m = (Map)Wire.ParseJson(File.ReadAllText(path, Encoding.UTF8));
			Seed s = new Seed();
			s.Salt = Need(m, "salt");
			s.AesKey = Need(m, "aes_key");
			s.AesIv = Need(m, "aes_iv");
			if (Encoding.UTF8.GetByteCount(s.AesKey) != 32 || Encoding.UTF8.GetByteCount(s.AesIv) != 16)
			{
				throw new InvalidDataException("seed: aes_key must be 32 bytes and aes_iv 16 bytes (APP_CONFIG.SECURITY)");
			}
			s.Server = m.TryGetValue("server", out object sv) && sv is Map sm ? sm : new Map();
			s.ServerGmtOffset = Wire.Int(m, "server_gmt_offset", 9);
			s.HpRecoverSeconds = Math.Max(1, Wire.Int(m, "hp_recover_seconds", 180));
			s.InfoVersion = Wire.Int(m, "info_version", 1);
			s.Info = m.TryGetValue("info", out object inf) && inf is Map im ? im : new Map();
			s.NewUser = m.TryGetValue("new_user", out object nu) && nu is Map nm ? nm : new Map();
			s.Tutorial = m.TryGetValue("tutorial", out object tu) && tu is Map tm ? tm : new Map();
			s.ReviewAfterLogins = Wire.Int(m, "review_after_logins", 0);
			s.StatusMessages = m.TryGetValue("status_messages", out object smm) && smm is Map smap ? smap : new Map();
			s.OpenEvent = Wire.Int(m, "open_event", 0);
			s.Users = m.TryGetValue("users", out object us) && us is List<object> ul ? ul : new List<object>();
			s.CareerBonus = Wire.List(m, "career_bonus");
			return s;
		}

		static string Need(Map m, string key)
		{
			string v = Wire.Str(m, key);
			if (string.IsNullOrEmpty(v)) { throw new InvalidDataException("seed: '" + key + "' is required"); }
			return v;
		}
	}
}
