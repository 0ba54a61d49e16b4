// The stand-in game server (stubs/GameServer): the state it keeps in memory: accounts (by uuid and by auth key)
// with their parameters, stamina and its timer, currencies, tutorial step, cards, decks, items and login-bonus
// progress; seeded from seed.json and changed only by the requests. Also the server status (maintenance etc.).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Security.Cryptography;

namespace GameServer
{
	public class UserChara
	{
		public string UniqueId;
		public int CharaId;
		public int Lv = 1;
		public int Exp;
		public int CenterSkillLv = 1;
		public int AppealSkillLv = 1;
		public int Red, Green, Blue;
		public bool Locked;
		public bool IsNew = true;
		public DateTime Created;
	}

	public class User
	{
		public int Id;
		public string Uuid;
		public string AuthKey;
		public string Nickname = "";
		public string StoryName = "";
		public string Comment = "";
		public string Birthday = "";
		public string InviteCode;
		public int Rank = 1;
		public int Exp;
		public int Hp;
		public int HpMax;
		public DateTime HpDate;
		public int GameCoin, FreePaidCoin, PaidCoin, GachaPt, PremiumTicket, Sp;
		public int CharaMax, CharaStorageMax, AddCharaMax, MaterialStorageMax;
		public int MainDeckNo = 1;
		public int TutorialStep = 1;
		public int UserStep = 1;
		public int PinsId;
		public int TermsVersion, PolicyVersion;
		public int Status;            // a per-account status answered instead of 200 (e.g. 230 ban)
		public DateTime Created, Updated;
		public int LoginCount;
		public DateTime LastLogin;
		public string BonusYyyymm = "";
		public int BonusCount;
		public DateTime BonusDate = DateTime.MinValue;
		public int ReviewState;       // REVIEW_STATUS last answered (0 none)
		public DateTime ReviewAskedOn;
		public DateTime MailsNoticed;      // the last home that told of arrived mails (Api.Home)
		public Dictionary<int, int> SubBonusCount = new Dictionary<int, int>();
		public Dictionary<int, DateTime> SubBonusDate = new Dictionary<int, DateTime>();
		public Dictionary<int, DateTime> SpBonusDate = new Dictionary<int, DateTime>();
		public HashSet<int> CareerDays = new HashSet<int>();
		public int TransactionSeq;
		public Dictionary<string, string> Transactions = new Dictionary<string, string>(StringComparer.Ordinal);
		public int NextUniqueId = 1;
		public int TutorialStageCount;
		public List<UserChara> Charas = new List<UserChara>();
		public Dictionary<int, string[]> Decks = new Dictionary<int, string[]>();   // deck_no -> 5 unique ids ("" empty), slot 1 = center
		public Dictionary<int, int> Items = new Dictionary<int, int>();            // use item id -> count
		public List<int> OpenedSteps = new List<int>();
		public Dictionary<int, int> StageHighScores = new Dictionary<int, int>();
		public Dictionary<int, int> StageClearCounts = new Dictionary<int, int>();
	}

	public class ServerState
	{
		public readonly object Gate = new object();
		public readonly Seed Seed;
		public readonly Databases Dbs;
		readonly Dictionary<string, User> byUuid = new Dictionary<string, User>(StringComparer.Ordinal);
		readonly Dictionary<string, User> byKey = new Dictionary<string, User>(StringComparer.Ordinal);
		int nextUserId = 100001;

		/// <summary>The status every answer carries instead of 200 while set (maintenance 210, update 211, reboot 400...).</summary>
		public int ServerStatus;
		public string StatusMessage = "";
		public string StatusCode = "";
		public string UpdateUrl = "";
		public int ErrorType = -1;
		public int RetryFlg = -1;
		public int AppStatus;
		/// <summary>Forced maintenance as the HTTP layer gives it: HTTP status 210 with the message as plain text.</summary>
		public bool HttpMaintenance;
		/// <summary>How far the server's clock stands from this machine's (the "clock" setting: the date and time it shows now).</summary>
		public TimeSpan Clock;

		public ServerState(Seed seed, Databases dbs)
		{
			Seed = seed;
			Dbs = dbs;
			ApplyServer(seed.Server);
			foreach (object o in seed.Users)
			{
				Map m = o as Map;
				if (m == null || string.IsNullOrEmpty(Wire.Str(m, "uuid"))) { continue; }
				User u = NewUser(Wire.Str(m, "uuid"), m);
				byUuid[u.Uuid] = u;
			}
		}

		public void ApplyServer(Map m)
		{
			ServerStatus = Wire.Int(m, "status", ServerStatus == 0 ? 200 : ServerStatus);
			StatusMessage = Wire.Str(m, "message", StatusMessage);
			StatusCode = Wire.Str(m, "code", StatusCode);
			UpdateUrl = Wire.Str(m, "url", UpdateUrl);
			ErrorType = Wire.Int(m, "error_type", ErrorType);
			RetryFlg = Wire.Int(m, "retry_flg", RetryFlg);
			AppStatus = Wire.Int(m, "app_status", AppStatus);
			HttpMaintenance = Wire.Int(m, "http_maintenance", HttpMaintenance ? 1 : 0) == 1;
			DateTime clock;
			if (DateTime.TryParse(Wire.Str(m, "clock", ""), CultureInfo.InvariantCulture, DateTimeStyles.None, out clock)) { Clock = clock - DateTime.Now; }
		}

		public Map ServerMap()
		{
			Map m = new Map();
			m["status"] = ServerStatus;
			m["message"] = StatusMessage;
			m["code"] = StatusCode;
			m["url"] = UpdateUrl;
			m["error_type"] = ErrorType;
			m["retry_flg"] = RetryFlg;
			m["app_status"] = AppStatus;
			m["http_maintenance"] = HttpMaintenance ? 1 : 0;
			m["clock"] = Wire.Date(Now);
			return m;
		}

		public DateTime Now { get { return DateTime.Now + Clock; } }

		public IEnumerable<User> AllUsers() { return byUuid.Values; }

		public User FindByUuid(string uuid)
		{
			User u;
			return byUuid.TryGetValue(uuid, out u) ? u : null;
		}

		public User ByAuthKey(string key)
		{
			if (string.IsNullOrEmpty(key)) { return null; }
			User u;
			return byKey.TryGetValue(key, out u) ? u : null;
		}

		/// <summary>auth/login/index: the account of this uuid, made on first login; a fresh auth key each login.</summary>
		public User Login(string uuid, out bool created)
		{
			User u;
			created = false;
			if (!byUuid.TryGetValue(uuid, out u))
			{
				u = NewUser(uuid, null);
				byUuid[uuid] = u;
				created = true;
			}
			if (u.AuthKey != null) { byKey.Remove(u.AuthKey); }
			u.AuthKey = RandomHex(32);
			byKey[u.AuthKey] = u;
			DateTime now = Now;
			if (u.LastLogin.Date != now.Date) { u.LoginCount++; }
			u.LastLogin = now;
			return u;
		}

		/// <summary>user/reset/index: the account is dropped; the next login with its uuid makes a new one.</summary>
		public void Reset(User u)
		{
			byUuid.Remove(u.Uuid);
			if (u.AuthKey != null) { byKey.Remove(u.AuthKey); }
		}

		User NewUser(string uuid, Map over)
		{
			Map d = Seed.NewUser;
			Func<string, int, int> I = (k, def) => Wire.Int(over, k, Wire.Int(d, k, def));
			DateTime now = Now;
			User u = new User();
			u.Id = nextUserId++;
			u.Uuid = uuid;
			u.Nickname = Wire.Str(over, "nickname", Wire.Str(d, "nickname", ""));
			u.StoryName = u.Nickname;
			u.Comment = Wire.Str(over, "comment", Wire.Str(d, "comment", ""));
			u.InviteCode = InviteCode(u.Id);
			u.Rank = I("rank", 1);
			u.Exp = I("exp", 0);
			u.HpMax = I("hp_max", RankLife(u.Rank, 20));
			u.Hp = I("hp", u.HpMax);
			u.HpDate = now;
			u.GameCoin = I("game_coin", 0);
			u.FreePaidCoin = I("free_paid_coin", 0);
			u.PaidCoin = 0; // billing stand-in: nothing is ever paid
			u.GachaPt = I("gacha_pt", 0);
			u.PremiumTicket = I("premium_ticket", 0);
			u.Sp = I("sp", 0);
			u.CharaMax = I("chara_max", 100);
			u.CharaStorageMax = I("chara_storage_max", 50);
			u.AddCharaMax = I("add_chara_max", 0);
			u.MaterialStorageMax = I("material_storage_max", 50);
			u.TutorialStep = I("tutorial_step", 1);
			u.PinsId = I("pins_id", 1); // a real m_pins row: the client indexes m_pins by it unchecked
			u.UserStep = I("user_step", 1);
			u.TermsVersion = I("terms_version", 0);
			u.PolicyVersion = I("policy_version", 0);
			u.Status = I("status", 0);
			u.Created = now;
			u.Updated = now;
			foreach (object c in Wire.List(over != null && over.ContainsKey("charas") ? over : d, "charas"))
			{
				int id;
				if (int.TryParse(Convert.ToString(c, CultureInfo.InvariantCulture), out id)) { AddChara(u, id); }
			}
			foreach (object s in Wire.List(over != null && over.ContainsKey("opened_steps") ? over : d, "opened_steps"))
			{
				int id;
				if (int.TryParse(Convert.ToString(s, CultureInfo.InvariantCulture), out id)) { u.OpenedSteps.Add(id); }
			}
			Map items = (over != null && over.ContainsKey("items") ? over["items"] : (d.ContainsKey("items") ? d["items"] : null)) as Map;
			if (items != null)
			{
				foreach (KeyValuePair<string, object> kv in items) { u.Items[int.Parse(kv.Key, CultureInfo.InvariantCulture)] = Wire.Int(items, kv.Key); }
			}
			// new_user.mails: the gift box a new account starts with
			foreach (object o in Wire.List(over != null && over.ContainsKey("mails") ? over : d, "mails"))
			{
				if (o is Map mail) { Api_Shop.SendMail(this, u, mail, ""); }
			}
			// deck 1 holds the first five cards, the first one in the center (slot 3, APP_DEFINE.CARD.DECK_CENTER_SLOT_NO)
			string[] slots = new string[5] { "", "", "", "", "" };
			int[] order = { 2, 0, 1, 3, 4 };
			for (int i = 0; i < 5 && i < u.Charas.Count; i++) { slots[order[i]] = u.Charas[i].UniqueId; }
			u.Decks[1] = slots;
			return u;
		}

		/// <summary>Gives a card: a new unique id, level 1, the master's start attributes.</summary>
		public UserChara AddChara(User u, int charaId)
		{
			Dictionary<string, string> m = Dbs.Chara(charaId);
			UserChara c = new UserChara();
			c.UniqueId = u.Id.ToString(CultureInfo.InvariantCulture) + (u.NextUniqueId++).ToString("D5", CultureInfo.InvariantCulture);
			c.CharaId = charaId;
			c.Red = Databases.IntOf(m, "start_attribute_red_value");
			c.Green = Databases.IntOf(m, "start_attribute_green_value");
			c.Blue = Databases.IntOf(m, "start_attribute_blue_value");
			c.Created = Now;
			u.Charas.Add(c);
			return c;
		}

		/// <summary>Brings stamina up to date: one point each hp_recover_seconds up to the maximum.</summary>
		public void Recover(User u)
		{
			DateTime now = Now;
			int step = RecoverSeconds;
			if (u.Hp >= u.HpMax) { u.HpDate = now; return; }
			int gained = (int)((now - u.HpDate).TotalSeconds / step);
			if (gained <= 0) { return; }
			u.Hp = Math.Min(u.HpMax, u.Hp + gained);
			u.HpDate = u.Hp >= u.HpMax ? now : u.HpDate.AddSeconds((double)gained * step);
		}

		/// <summary>Seconds per stamina point: the master's MST_CONFING CURE_HP_SECOND (what the client's timer counts), else the seed's.</summary>
		public int RecoverSeconds
		{
			get
			{
				int v = Dbs.ConfigInt("CURE_HP_SECOND", 0);
				return v > 0 ? v : Seed.HpRecoverSeconds;
			}
		}

		/// <summary>The life (stamina maximum) of a rank from the master's m_user_rank, or def.</summary>
		public int RankLife(int rank, int def)
		{
			foreach (Dictionary<string, string> r in Dbs.MasterRows("m_user_rank"))
			{
				if (Databases.IntOf(r, "rank") == rank) { return Databases.IntOf(r, "life_max", def); }
			}
			return def;
		}

		/// <summary>Adds user exp and raises the rank by m_user_rank (exp = total needed for that rank); life refills on rank up.</summary>
		public bool AddExp(User u, int exp)
		{
			u.Exp += exp;
			bool up = false;
			List<Dictionary<string, string>> ranks = Dbs.MasterRows("m_user_rank");
			ranks.Sort((a, b) => Databases.IntOf(a, "rank").CompareTo(Databases.IntOf(b, "rank")));
			foreach (Dictionary<string, string> r in ranks)
			{
				int rank = Databases.IntOf(r, "rank");
				if (rank > u.Rank && u.Exp >= Databases.IntOf(r, "exp"))
				{
					u.Rank = rank;
					u.HpMax = Databases.IntOf(r, "life_max", u.HpMax);
					u.Hp = Math.Max(u.Hp, u.HpMax);
					u.HpDate = Now;
					up = true;
				}
			}
			return up;
		}

		/// <summary>Gives one reward (ItemApiData: item_type = DROP_TYPE, item_id, item_quantity).</summary>
		public void Give(User u, int dropType, int itemId, int quantity)
		{
			switch (dropType)
			{
				case 1: break; // paid coin: only billing gives it, and billing answers unpaid
				case 2: u.FreePaidCoin += quantity; break;
				case 3: u.GameCoin += quantity; break;
				case 4: u.GachaPt += quantity; break;
				case 5: for (int i = 0; i < Math.Max(1, quantity); i++) { AddChara(u, itemId); } break;
				case 14: u.Sp += quantity; break;
				case 17: Api_Live.GiveCureItem(this, u, itemId, quantity); break;
				case 18: Api_Menu.GivePhoto(u, itemId); break;
				default:
					int have;
					u.Items.TryGetValue(itemId, out have);
					u.Items[itemId] = have + quantity;
					break;
			}
		}

		static string RandomHex(int bytes)
		{
			return Convert.ToHexString(RandomNumberGenerator.GetBytes(bytes)).ToLowerInvariant();
		}

		static string InviteCode(int id)
		{
			const string chars = "ABCDEFGHJKLMNPQRSTUVWXYZ23456789";
			long v = (long)id * 7919 + 104729;
			char[] r = new char[8];
			for (int i = 7; i >= 0; i--) { r[i] = chars[(int)(v % chars.Length)]; v /= chars.Length; }
			return new string(r);
		}
	}
}
