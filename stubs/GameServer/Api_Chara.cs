// The stand-in game server (stubs/GameServer): the card handlers: the card list top (card/deck/top),
// lock, favourite (home card), is-new, sale, storage (send, pick, sell, lock, expand), power-up, over-limit,
// arousal, deck formation (edit, slot, reset, name, main deck) and the Rabbit Note growth board (top, grid open).
// Exp, gold and sale prices follow the client's CalculatingFormula so that the server agrees with what it shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;

namespace GameServer
{
	public static class Api_Chara
	{
		/// <summary>What an account keeps beyond ServerState.User for the card screens.</summary>
		class Side
		{
			public string Favorite;                                                       // home card (unique id), null: the main deck's center
			public Dictionary<string, int> Arousal = new Dictionary<string, int>();       // unique id -> arousal count
			public Dictionary<string, int> ArousalUr = new Dictionary<string, int>();     // unique id -> UR arousal count
			public Dictionary<string, int> SkillExp = new Dictionary<string, int>();      // unique id -> appeal skill exp
			public List<KeyValuePair<string, UserChara>> Storage = new List<KeyValuePair<string, UserChara>>(); // storage row id (a number, as the client parses it) -> card
			public int NextStorageId = 1;
			public Dictionary<int, string> DeckNames = new Dictionary<int, string>();
			public HashSet<int> SeenCharaIds = new HashSet<int>();
			public List<int> ClearedGrids = new List<int>();
			public Dictionary<int, int[]> UpStatus = new Dictionary<int, int[]>();       // chara_profile_id -> shout, beat, melody
		}

		static readonly ConditionalWeakTable<User, Side> sides = new ConditionalWeakTable<User, Side>();

		static Side S(User u) { return sides.GetValue(u, x => new Side()); }

		/// <summary>Decks an account has on the formation screen (CharaFormationPanelController lists every deck it gets).</summary>
		const int DECK_COUNT = 5;

		public static void Register(Dictionary<string, Handler> h)
		{
			h["card/deck/top/index"] = DeckTop;
			h["card/lock/index"] = Lock;
			h["card/storage/lock"] = StorageLock;
			h["card/favorite/result"] = Favorite;
			h["card/isnew/index"] = IsNew;
			h["card/sale/result/index"] = Sale;
			h["card/storage/send"] = StorageSend;
			h["card/storage/pick"] = StoragePick;
			h["card/storage/sell"] = StorageSell;
			h["card/storage/expand"] = StorageExpand;
			h["card/powerup/result/index"] = PowerUp;
			h["card/overlimit/result/index"] = OverLimit;
			h["card/overlimit/ur/result"] = OverLimit;
			h["card/arousal/detail/index"] = ArousalDetail;
			h["card/arousal/detail/ur"] = ArousalDetail;
			h["card/arousal/result/index"] = ArousalResult;
			h["card/arousal/ur/result"] = ArousalResult;
			h["card/deck/edit/index"] = DeckEdit;
			h["card/deck/edit/deck_slot"] = DeckSlot;
			h["card/deck/edit/reset"] = DeckReset;
			h["card/deck/name/index"] = DeckName;
			h["card/deck/select/index"] = DeckSelect;
			h["user/growthboard/top/index"] = BoardTop;
			h["user/growthboard/grid/open"] = GridOpen;
		}

		// ---- user_data ----

		/// <summary>
		/// Adds to Api_UserData.Build's user_data what the card screens read: deck_no "-1" for a card in no deck
		/// (UserCharaData.isDeck), arousal counts, appeal skill exp, the home card, deck names, user_chara_storage,
		/// user_pudding_item and user_chara_up_status.
		/// </summary>
		public static Map Decorate(ServerState st, User u, Map d)
		{
			Side s = S(u);
			Map charas = d.ContainsKey("user_chara") ? d["user_chara"] as Map : null;
			if (charas != null)
			{
				foreach (UserChara c in u.Charas)
				{
					Map m = charas.ContainsKey(c.UniqueId) ? charas[c.UniqueId] as Map : null;
					if (m != null) { Patch(u, s, c, m); }
				}
			}
			Map param = d.ContainsKey("user_param") ? d["user_param"] as Map : null;
			if (param != null && s.Favorite != null && Api_UserData.Find(u, s.Favorite) != null) { param["favorite_chara_unique_id"] = s.Favorite; }
			Map deckParams = d.ContainsKey("user_deck_param") ? d["user_deck_param"] as Map : null;
			if (deckParams != null)
			{
				foreach (object o in deckParams.Values)
				{
					Map p = o as Map;
					string name;
					if (p != null && s.DeckNames.TryGetValue(Convert.ToInt32(p["deck_no"], CultureInfo.InvariantCulture), out name)) { p["name"] = name; }
				}
			}
			Map storage = new Map();
			foreach (KeyValuePair<string, UserChara> kv in s.Storage)
			{
				Map m = Api_UserData.Chara(u, kv.Value);
				Patch(u, s, kv.Value, m);
				m["deck_no"] = "-1";
				m["id"] = kv.Key;
				storage[kv.Key] = m;
			}
			d["user_chara_storage"] = storage;
			Map pudding = new Map();
			foreach (Dictionary<string, string> r in st.Dbs.MasterRows("m_pudding_item"))
			{
				int id = Databases.IntOf(r, "item_id");
				Map m = new Map();
				m["item_id"] = id;
				m["item_count"] = Count(u, id);
				pudding[id.ToString(CultureInfo.InvariantCulture)] = m;
			}
			d["user_pudding_item"] = pudding;
			Map up = new Map();
			foreach (KeyValuePair<int, int[]> kv in s.UpStatus)
			{
				Map m = new Map();
				m["profile_id"] = kv.Key;
				m["shout"] = kv.Value[0];
				m["beat"] = kv.Value[1];
				m["melody"] = kv.Value[2];
				up[kv.Key.ToString(CultureInfo.InvariantCulture)] = m;
			}
			d["user_chara_up_status"] = up;
			// one entry per owned style (UserCharaStyleData): the best level and arousal counts of its cards; the trust the debug page gave (Api_Debug)
			Map styles = new Map();
			foreach (UserChara c in u.Charas)
			{
				int styleId = Databases.IntOf(st.Dbs.Chara(c.CharaId), "chara_style_id");
				string key = styleId.ToString(CultureInfo.InvariantCulture);
				Map m = styles.ContainsKey(key) ? styles[key] as Map : null;
				if (m == null)
				{
					m = new Map();
					m["style_unique_id"] = u.Id.ToString(CultureInfo.InvariantCulture) + "_" + key;
					m["chara_style_id"] = styleId;
					m["max_lv"] = 0;
					m["max_arousal_count"] = 0;
					m["max_arousal_ur_count"] = 0;
					m["trust"] = Api_Debug.Trust(u, styleId);
					styles[key] = m;
				}
				m["max_lv"] = Math.Max((int)m["max_lv"], c.Lv);
				m["max_arousal_count"] = Math.Max((int)m["max_arousal_count"], Get(s.Arousal, c.UniqueId));
				m["max_arousal_ur_count"] = Math.Max((int)m["max_arousal_ur_count"], Get(s.ArousalUr, c.UniqueId));
			}
			d["user_chara_style"] = styles;
			return d;
		}

		static void Patch(User u, Side s, UserChara c, Map m)
		{
			if ((m["deck_no"] as string) == "0") { m["deck_no"] = "-1"; }
			m["arousal_count"] = Get(s.Arousal, c.UniqueId);
			m["arousal_ur_count"] = Get(s.ArousalUr, c.UniqueId);
			m["appeal_skill_exp"] = Get(s.SkillExp, c.UniqueId);
		}

		/// <summary>The account's decks made up to DECK_COUNT (empty ones have no center).</summary>
		static void EnsureDecks(User u)
		{
			for (int no = 1; no <= DECK_COUNT; no++)
			{
				if (!u.Decks.ContainsKey(no)) { u.Decks[no] = new string[5] { "", "", "", "", "" }; }
			}
		}

		/// <summary>Answers the decorated user_data (Router adds the plain one only when the handler gave none).</summary>
		static void Done(ServerState st, Call c)
		{
			EnsureDecks(c.User);
			c.OutCommon["user_data"] = Decorate(st, c.User, Api_UserData.Build(st, c.User));
		}

		static void Fail(Call c, string message, string code)
		{
			c.Status = 500;
			c.Message = message;
			c.Code = code;
		}

		static int Get(Dictionary<string, int> d, string k)
		{
			int v;
			return d.TryGetValue(k, out v) ? v : 0;
		}

		static int Count(User u, int itemId)
		{
			int v;
			return u.Items.TryGetValue(itemId, out v) ? v : 0;
		}

		static bool InDeck(User u, string uniqueId)
		{
			foreach (string[] deck in u.Decks.Values)
			{
				if (Array.IndexOf(deck, uniqueId) >= 0) { return true; }
			}
			return false;
		}

		static List<string> Ids(Map action, string key)
		{
			List<string> r = new List<string>();
			foreach (object o in Wire.List(action, key)) { r.Add(Convert.ToString(o, CultureInfo.InvariantCulture)); }
			return r;
		}

		static double ConfigDouble(ServerState st, string key, double def)
		{
			Dictionary<string, string> r = st.Dbs.ConfigRow(key);
			string v;
			double d;
			return r != null && r.TryGetValue("config_value", out v) && double.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : def;
		}

		static Dictionary<string, string> Row(ServerState st, string table, string col, int id)
		{
			foreach (Dictionary<string, string> r in st.Dbs.MasterRows(table))
			{
				if (Databases.IntOf(r, col) == id) { return r; }
			}
			return new Dictionary<string, string>();
		}

		/// <summary>Gives up a card: out of the list, the decks and the side tables.</summary>
		static void Remove(User u, UserChara c)
		{
			u.Charas.Remove(c);
			foreach (string[] deck in u.Decks.Values)
			{
				for (int i = 0; i < deck.Length; i++) { if (deck[i] == c.UniqueId) { deck[i] = ""; } }
			}
			Side s = S(u);
			s.Arousal.Remove(c.UniqueId);
			s.ArousalUr.Remove(c.UniqueId);
			s.SkillExp.Remove(c.UniqueId);
			if (s.Favorite == c.UniqueId) { s.Favorite = null; }
		}

		// ---- list, lock, favourite, sale ----

		/// <summary>CharaTopPnaelController / CardMaxDialogController: user_overlimit_item (ItemApiData list).</summary>
		static void DeckTop(ServerState st, Call c)
		{
			User u = c.User;
			List<object> items = new List<object>();
			foreach (Dictionary<string, string> r in st.Dbs.MasterRows("m_over_limit_item"))
			{
				int id = Databases.IntOf(r, "item_id");
				Map m = new Map();
				m["item_type"] = 0;
				m["item_id"] = id;
				m["item_quantity"] = Count(u, id);
				items.Add(m);
			}
			c.Out["user_overlimit_item"] = items;
			Done(st, c);
		}

		/// <summary>CharaDetailPanelController: {chara_id (unique id), lock_flg 1/0}.</summary>
		static void Lock(ServerState st, Call c)
		{
			UserChara ch = Api_UserData.Find(c.User, Wire.Str(c.Action, "chara_id"));
			if (ch == null) { Fail(c, "unknown card", "40101"); return; }
			ch.Locked = Wire.Int(c.Action, "lock_flg") == 1;
			Done(st, c);
		}

		static void StorageLock(ServerState st, Call c)
		{
			string id = Wire.Str(c.Action, "chara_id");
			UserChara ch = null;
			foreach (KeyValuePair<string, UserChara> kv in S(c.User).Storage) { if (kv.Value.UniqueId == id) { ch = kv.Value; } }
			if (ch == null) { Fail(c, "unknown stored card", "40102"); return; }
			ch.Locked = Wire.Int(c.Action, "lock_flg") == 1;
			Done(st, c);
		}

		/// <summary>{chara_unique_id}: the home card; asking for the current home card resets it to the main center.</summary>
		static void Favorite(ServerState st, Call c)
		{
			Side s = S(c.User);
			string id = Wire.Str(c.Action, "chara_unique_id");
			if (Api_UserData.Find(c.User, id) == null) { Fail(c, "unknown card", "40103"); return; }
			s.Favorite = s.Favorite == id ? null : id;
			Done(st, c);
		}

		/// <summary>CharaOverLimitPanelController: {chara_id (master id)} -> new_flg 1 when the account never had it.</summary>
		static void IsNew(ServerState st, Call c)
		{
			int id = Wire.Int(c.Action, "chara_id");
			bool had = S(c.User).SeenCharaIds.Contains(id) || c.User.Charas.Exists(x => x.CharaId == id)
				|| S(c.User).Storage.Exists(kv => kv.Value.CharaId == id);
			c.Out["new_flg"] = had ? 0 : 1;
			Done(st, c);
		}

		/// <summary>CalculatingFormula.GetSaleSumPrice of one card.</summary>
		static int SalePrice(ServerState st, UserChara ch)
		{
			Dictionary<string, string> m = st.Dbs.Chara(ch.CharaId);
			Dictionary<string, string> rare = Row(st, "m_chara_rare", "rare_id", Databases.IntOf(m, "rare_id"));
			float k = (float)ConfigDouble(st, "SALE_PRICE_CONST_1", 0);
			return Databases.IntOf(m, "sale_price") + (int)Math.Floor(Databases.IntOf(rare, "rare_price") * (ch.Lv - 1) * k);
		}

		/// <summary>CalculatingFormula.GetSaleScoutPoint of one card.</summary>
		static int ScoutPoint(ServerState st, UserChara ch)
		{
			Dictionary<string, string> m = st.Dbs.Chara(ch.CharaId);
			Dictionary<string, string> rare = Row(st, "m_chara_rare", "rare_id", Databases.IntOf(m, "rare_id"));
			return ch.Lv >= Databases.IntOf(m, "max_lv") ? Databases.IntOf(rare, "max_lv_scout_point") : Databases.IntOf(rare, "normal_scout_point");
		}

		/// <summary>Gold (and, with SCOUT_POINT_GET_FLG 1, scout points as gacha_pt) for the cards sold.</summary>
		static void Pay(ServerState st, User u, List<UserChara> sold)
		{
			int gold = 0, point = 0;
			foreach (UserChara ch in sold) { gold += SalePrice(st, ch); point += ScoutPoint(st, ch); }
			u.GameCoin += gold;
			if ((int)ConfigDouble(st, "SCOUT_POINT_GET_FLG", 0) == 1) { u.GachaPt += point; }
		}

		/// <summary>BaseCharaListController sale: {seq_ids: unique ids}; locked and deck cards are refused.</summary>
		static void Sale(ServerState st, Call c)
		{
			User u = c.User;
			List<UserChara> sold = new List<UserChara>();
			foreach (string id in Ids(c.Action, "seq_ids"))
			{
				UserChara ch = Api_UserData.Find(u, id);
				if (ch == null || sold.Contains(ch)) { Fail(c, "unknown card " + id, "40201"); return; }
				if (ch.Locked || InDeck(u, id)) { Fail(c, "locked or deck card " + id, "40202"); return; }
				sold.Add(ch);
			}
			if (sold.Count == 0) { Fail(c, "nothing to sell", "40203"); return; }
			Pay(st, u, sold);
			foreach (UserChara ch in sold) { Remove(u, ch); }
			Done(st, c);
		}

		// ---- storage ----

		/// <summary>{chara_ids}: cards out of the list into storage (up to chara_storage_max).</summary>
		static void StorageSend(ServerState st, Call c)
		{
			User u = c.User;
			Side s = S(u);
			List<UserChara> moved = new List<UserChara>();
			foreach (string id in Ids(c.Action, "chara_ids"))
			{
				UserChara ch = Api_UserData.Find(u, id);
				if (ch == null || moved.Contains(ch)) { Fail(c, "unknown card " + id, "40301"); return; }
				if (InDeck(u, id)) { Fail(c, "deck card " + id, "40302"); return; }
				moved.Add(ch);
			}
			if (moved.Count == 0) { Fail(c, "nothing to store", "40303"); return; }
			if (s.Storage.Count + moved.Count > u.CharaStorageMax) { Fail(c, "storage is full", "40304"); return; }
			foreach (UserChara ch in moved)
			{
				u.Charas.Remove(ch);
				if (s.Favorite == ch.UniqueId) { s.Favorite = null; }
				s.Storage.Add(new KeyValuePair<string, UserChara>(Api_UserData.UserId(u) + (s.NextStorageId++).ToString("D5", CultureInfo.InvariantCulture), ch));
			}
			Done(st, c);
		}

		/// <summary>{ids (storage rows), chara_ids}: stored cards back into the list (up to chara_max + add_chara_max).</summary>
		static void StoragePick(ServerState st, Call c)
		{
			User u = c.User;
			Side s = S(u);
			List<string> ids = Ids(c.Action, "ids");
			List<KeyValuePair<string, UserChara>> picked = s.Storage.FindAll(kv => ids.Contains(kv.Key));
			if (picked.Count == 0 || picked.Count != ids.Count) { Fail(c, "unknown storage id", "40305"); return; }
			if (u.Charas.Count + picked.Count > u.CharaMax + u.AddCharaMax) { Fail(c, "card list is full", "40306"); return; }
			foreach (KeyValuePair<string, UserChara> kv in picked)
			{
				s.Storage.Remove(kv);
				u.Charas.Add(kv.Value);
			}
			Done(st, c);
		}

		/// <summary>{ids (storage rows)}: stored cards sold; locked ones refused.</summary>
		static void StorageSell(ServerState st, Call c)
		{
			User u = c.User;
			Side s = S(u);
			List<string> ids = Ids(c.Action, "ids");
			List<KeyValuePair<string, UserChara>> picked = s.Storage.FindAll(kv => ids.Contains(kv.Key));
			if (picked.Count == 0 || picked.Count != ids.Count) { Fail(c, "unknown storage id", "40307"); return; }
			if (picked.Exists(kv => kv.Value.Locked)) { Fail(c, "locked card", "40308"); return; }
			Pay(st, u, picked.ConvertAll(kv => kv.Value));
			foreach (KeyValuePair<string, UserChara> kv in picked) { s.Storage.Remove(kv); }
			Done(st, c);
		}

		/// <summary>ShopExpandManager: storage grows by MEMBER_STORAGE_EXPAND_VALUE for MEMBER_STORAGE_EXPAND_NEED_STONE_VALUE stones, up to MEMBER_STORAGE_MAX_VALUE.</summary>
		static void StorageExpand(ServerState st, Call c)
		{
			User u = c.User;
			int add = (int)ConfigDouble(st, "MEMBER_STORAGE_EXPAND_VALUE", 0);
			int cost = (int)ConfigDouble(st, "MEMBER_STORAGE_EXPAND_NEED_STONE_VALUE", 0);
			int max = (int)ConfigDouble(st, "MEMBER_STORAGE_MAX_VALUE", 0);
			if (add <= 0 || u.CharaStorageMax + add > max) { Fail(c, "storage can not grow", "40309"); return; }
			if (u.FreePaidCoin + u.PaidCoin < cost) { Fail(c, "not enough stones", "40310"); return; }
			int fromFree = Math.Min(u.FreePaidCoin, cost);
			u.FreePaidCoin -= fromFree;
			u.PaidCoin -= cost - fromFree;
			u.CharaStorageMax += add;
			Done(st, c);
		}

		// ---- growth formulas (CalculatingFormula) ----

		static double NeedExp(Dictionary<string, string> m, int lv)
		{
			double levelCalcNum = Math.Pow(Databases.IntOf(m, "max_lv"), 3);
			if (lv <= 1 || levelCalcNum <= 1) { return 0; }
			return Math.Ceiling(Databases.IntOf(m, "max_exp") * (Math.Pow(lv, 3) - 1) / (levelCalcNum - 1));
		}

		/// <summary>Adds exp (capped at the max level's) and moves the level as GetNextExp does; attributes grow with the level.</summary>
		internal static void AddCharaExp(Dictionary<string, string> m, UserChara ch, int add)
		{
			int maxLv = Databases.IntOf(m, "max_lv");
			double total = Math.Min((double)ch.Exp + add, NeedExp(m, maxLv));
			int before = ch.Lv;
			int level = Math.Max(1, Math.Min(ch.Lv, maxLv));
			while (level < maxLv && NeedExp(m, level + 1) <= total) { level++; }
			ch.Exp = (int)total;
			ch.Lv = level;
			ch.Red += Attr(m, "red", level) - Attr(m, "red", before);
			ch.Green += Attr(m, "green", level) - Attr(m, "green", before);
			ch.Blue += Attr(m, "blue", level) - Attr(m, "blue", before);
		}

		static int Attr(Dictionary<string, string> m, string color, int lv)
		{
			int start = Databases.IntOf(m, "start_attribute_" + color + "_value");
			int max = Databases.IntOf(m, "max_attribute_" + color + "_value");
			int maxLv = Databases.IntOf(m, "max_lv");
			if (maxLv <= 1) { return max; }
			lv = Math.Max(1, Math.Min(lv, maxLv));
			return start + (int)Math.Floor((double)(max - start) * (lv - 1) / (maxLv - 1));
		}

		static int ApplyExpRate(double exp, bool same, int bonus)
		{
			if (same) { exp *= 1.5f; }
			exp = exp * (100 + bonus) / 100;
			return (int)Math.Floor(exp);
		}

		/// <summary>Appeal skill level for a skill exp, as GetNextSkillLevel (m_skill exp is the total needed for that lv).</summary>
		static int SkillLevel(ServerState st, int skillId, int lv, int exp)
		{
			foreach (Dictionary<string, string> r in st.Dbs.MasterRows("m_skill"))
			{
				if (Databases.IntOf(r, "skill_id") != skillId) { continue; }
				int l = Databases.IntOf(r, "lv");
				if (l > lv && Databases.IntOf(r, "exp") <= exp) { lv = l; }
			}
			return lv;
		}

		/// <summary>
		/// MasterDataPack.GetBonusValueByCharaId(MEMBER_GET_EXP_UP = 20): the bonus_value sum of the m_bonus_campaign
		/// rows open now whose target (0 all, 1 team, 2 profile, 3 style, 4 main attribute; target_ids "a,b") is the card.
		/// </summary>
		static int ExpBonus(ServerState st, Dictionary<string, string> chara)
		{
			int sum = 0;
			DateTime now = st.Now;
			string[] targetCols = { null, "team_id", "chara_profile_id", "chara_style_id", "main_attribute_id" };
			foreach (Dictionary<string, string> r in st.Dbs.MasterRows("m_bonus_campaign"))
			{
				if (Databases.IntOf(r, "bonus_type") != 20) { continue; }
				string sd, ed;
				DateTime start, end;
				r.TryGetValue("start_date", out sd);
				r.TryGetValue("end_date", out ed);
				if (!DateTime.TryParse(sd, CultureInfo.InvariantCulture, DateTimeStyles.None, out start) || !DateTime.TryParse(ed, CultureInfo.InvariantCulture, DateTimeStyles.None, out end)) { continue; }
				if (now < start || now > end) { continue; }
				int type = Databases.IntOf(r, "target_type");
				if (type < 0 || type >= targetCols.Length) { continue; }
				if (type > 0)
				{
					string ids;
					r.TryGetValue("target_ids", out ids);
					string own = Databases.IntOf(chara, targetCols[type]).ToString(CultureInfo.InvariantCulture);
					if (string.IsNullOrEmpty(ids) || Array.IndexOf(ids.Split(','), own) < 0) { continue; }
				}
				sum += Databases.IntOf(r, "bonus_value");
			}
			return sum;
		}

		// ---- power-up ----

		/// <summary>
		/// CharaPowerUpPanelController: {base_unique_id, material_unique_ids, pudding_items {item_id: count}}.
		/// Gold = GetNeedGold, exp = GetExp (with the open MEMBER_GET_EXP_UP campaigns' bonus), appeal skill exp = GetAppealSkillExp; materials are used up.
		/// </summary>
		static void PowerUp(ServerState st, Call c)
		{
			User u = c.User;
			Side s = S(u);
			UserChara b = Api_UserData.Find(u, Wire.Str(c.Action, "base_unique_id"));
			if (b == null) { Fail(c, "unknown base card", "40401"); return; }
			Dictionary<string, string> bm = st.Dbs.Chara(b.CharaId);
			int baseAttr = Databases.IntOf(bm, "main_attribute_id");
			int baseStyle = Databases.IntOf(bm, "chara_style_id");
			int bonus = ExpBonus(st, bm);
			int exp = 0, gold = 0, skillExp = 0;
			List<UserChara> mats = new List<UserChara>();
			foreach (string id in Ids(c.Action, "material_unique_ids"))
			{
				UserChara ch = Api_UserData.Find(u, id);
				if (ch == null || ch == b || mats.Contains(ch)) { Fail(c, "bad material " + id, "40402"); return; }
				if (ch.Locked || InDeck(u, id)) { Fail(c, "locked or deck material " + id, "40403"); return; }
				mats.Add(ch);
				Dictionary<string, string> m = st.Dbs.Chara(ch.CharaId);
				Dictionary<string, string> rare = Row(st, "m_chara_rare", "rare_id", Databases.IntOf(m, "rare_id"));
				double e = Databases.IntOf(rare, "rare_exp") + Databases.IntOf(rare, "rare_exp_add_value") * (ch.Lv - 1) + Databases.IntOf(m, "powerup_exp");
				exp += ApplyExpRate(e, Databases.IntOf(m, "main_attribute_id") == baseAttr, bonus);
				gold += Databases.IntOf(m, "powerup_material_price") + Databases.IntOf(rare, "rare_exp_material_price") * b.Lv;
				if (Databases.IntOf(m, "chara_style_id") == baseStyle) { skillExp += Databases.IntOf(rare, "rare_appeal_skill_exp"); }
				skillExp += Databases.IntOf(m, "powerup_skill_exp");
			}
			Map puddings = c.Action.ContainsKey("pudding_items") ? c.Action["pudding_items"] as Map : null;
			Dictionary<int, int> used = new Dictionary<int, int>();
			if (puddings != null)
			{
				foreach (string key in puddings.Keys)
				{
					int itemId = int.Parse(key, CultureInfo.InvariantCulture);
					int n = Wire.Int(puddings, key);
					Dictionary<string, string> p = Row(st, "m_pudding_item", "item_id", itemId);
					if (n <= 0 || p.Count == 0 || Count(u, itemId) < n) { Fail(c, "bad pudding item " + key, "40404"); return; }
					used[itemId] = n;
					Dictionary<string, string> rare = Row(st, "m_chara_rare", "rare_id", Databases.IntOf(p, "rare_id"));
					exp += ApplyExpRate(Databases.IntOf(rare, "rare_exp") + Databases.IntOf(p, "powerup_exp"), Databases.IntOf(p, "main_attribute_id") == baseAttr, bonus) * n;
					gold += (Databases.IntOf(p, "powerup_material_price") + Databases.IntOf(rare, "rare_exp_material_price") * b.Lv) * n;
					skillExp += (Databases.IntOf(rare, "rare_appeal_skill_exp") + Databases.IntOf(p, "powerup_skill_exp")) * n;
				}
			}
			if (mats.Count == 0 && used.Count == 0) { Fail(c, "no material", "40405"); return; }
			if (u.GameCoin < gold) { Fail(c, "not enough gold", "40406"); return; }

			int beforeExp = b.Exp, beforeR = b.Red, beforeG = b.Green, beforeB = b.Blue, beforeSkill = b.AppealSkillLv;
			u.GameCoin -= gold;
			foreach (KeyValuePair<int, int> kv in used) { u.Items[kv.Key] = Count(u, kv.Key) - kv.Value; }
			foreach (UserChara ch in mats) { Remove(u, ch); }
			AddCharaExp(bm, b, exp);
			int appealSkillId = Databases.IntOf(bm, "appeal_skill_id");
			if (appealSkillId > 0 && skillExp > 0)
			{
				s.SkillExp[b.UniqueId] = Get(s.SkillExp, b.UniqueId) + skillExp;
				b.AppealSkillLv = SkillLevel(st, appealSkillId, b.AppealSkillLv, s.SkillExp[b.UniqueId]);
			}
			c.Out["before_exp"] = beforeExp;
			c.Out["add_exp"] = b.Exp - beforeExp;
			c.Out["before_red_value"] = beforeR;
			c.Out["before_green_value"] = beforeG;
			c.Out["before_blue_value"] = beforeB;
			c.Out["after_red_value"] = b.Red;
			c.Out["after_green_value"] = b.Green;
			c.Out["after_blue_value"] = b.Blue;
			c.Out["before_appeal_skill_lv"] = beforeSkill;
			c.Out["after_appeal_skill_lv"] = b.AppealSkillLv;
			c.Out["success_bonus"] = 1; // APP_DEFINE.CARD.LEVEL_UP_TYPE.SUCCESS: the exp the client previewed
			Done(st, c);
		}

		// ---- over-limit ----

		/// <summary>
		/// CharaOverLimitPanelController: {base_unique_id, material_unique_id}: both cards become one card of the base's
		/// overlimit_chara_id (the base's exp, skill levels, lock and places in the decks carried over; arousals belong to the old style), for the rare's overlimit_price.
		/// </summary>
		static void OverLimit(ServerState st, Call c)
		{
			User u = c.User;
			Side s = S(u);
			UserChara b = Api_UserData.Find(u, Wire.Str(c.Action, "base_unique_id"));
			UserChara mat = Api_UserData.Find(u, Wire.Str(c.Action, "material_unique_id"));
			if (b == null || mat == null || b == mat) { Fail(c, "unknown cards", "40501"); return; }
			// the partner is another card of the same chara_id (OverLimitMaterialComponent)
			if (mat.CharaId != b.CharaId) { Fail(c, "the partner is not the same card", "40505"); return; }
			if (mat.Locked || InDeck(u, mat.UniqueId)) { Fail(c, "locked or deck material", "40502"); return; }
			Dictionary<string, string> bm = st.Dbs.Chara(b.CharaId);
			int nextId = Databases.IntOf(bm, "overlimit_chara_id");
			Dictionary<string, string> nm = st.Dbs.Chara(nextId);
			if (nextId <= 0 || nm.Count == 0) { Fail(c, "the card has no over-limit", "40503"); return; }
			int price = Databases.IntOf(Row(st, "m_chara_rare", "rare_id", Databases.IntOf(bm, "rare_id")), "overlimit_price");
			if (u.GameCoin < price) { Fail(c, "not enough gold", "40504"); return; }
			u.GameCoin -= price;
			int beforeSkill = b.AppealSkillLv;
			UserChara n = st.AddChara(u, nextId);
			n.Locked = b.Locked;
			AddCharaExp(nm, n, b.Exp);
			n.AppealSkillLv = b.AppealSkillLv;
			n.CenterSkillLv = b.CenterSkillLv;
			s.SkillExp[n.UniqueId] = Get(s.SkillExp, b.UniqueId);
			foreach (string[] deck in u.Decks.Values)
			{
				for (int i = 0; i < deck.Length; i++) { if (deck[i] == b.UniqueId) { deck[i] = n.UniqueId; } }
			}
			if (s.Favorite == b.UniqueId) { s.Favorite = n.UniqueId; }
			s.SeenCharaIds.Add(b.CharaId);
			s.SeenCharaIds.Add(mat.CharaId);
			Remove(u, b);
			Remove(u, mat);
			c.Out["chara_unique_id"] = n.UniqueId;
			c.Out["before_appeal_skill_lv"] = beforeSkill;
			c.Out["after_appeal_skill_lv"] = n.AppealSkillLv;
			Done(st, c);
		}

		// ---- arousal ----

		/// <summary>
		/// The materials of a card's next arousal: m_chara_style arousal_data_N (arousal_ur_data_N for cards over UR),
		/// N = arousals done + 1, a JSON list [{"item_id":..,"item_count":..}] of m_arousal_item; cost arousal_price
		/// (arousal_ur_price). Null when the card is at its max_arousal_count (max_ur_arousal_count).
		/// </summary>
		static List<KeyValuePair<int, int>> ArousalNeeds(ServerState st, User u, UserChara ch, out bool ur, out Dictionary<string, string> style, out int price)
		{
			Dictionary<string, string> m = st.Dbs.Chara(ch.CharaId);
			ur = Databases.IntOf(m, "rare_id") > 4;
			style = Row(st, "m_chara_style", "chara_style_id", Databases.IntOf(m, "chara_style_id"));
			price = Databases.IntOf(style, ur ? "arousal_ur_price" : "arousal_price");
			Side s = S(u);
			int done = Get(ur ? s.ArousalUr : s.Arousal, ch.UniqueId);
			if (done >= Databases.IntOf(style, ur ? "max_ur_arousal_count" : "max_arousal_count")) { return null; }
			List<KeyValuePair<int, int>> needs = new List<KeyValuePair<int, int>>();
			string json;
			if (!style.TryGetValue((ur ? "arousal_ur_data_" : "arousal_data_") + (done + 1).ToString(CultureInfo.InvariantCulture), out json) || string.IsNullOrEmpty(json)) { return needs; }
			object parsed = Wire.ParseJson(json);
			List<object> list = parsed as List<object> ?? new List<object> { parsed };
			foreach (object o in list)
			{
				Map it = o as Map;
				if (it != null) { needs.Add(new KeyValuePair<int, int>(Wire.Int(it, "item_id"), Wire.Int(it, "item_count"))); }
			}
			return needs;
		}

		static void AnswerArousal(ServerState st, Call c, UserChara ch)
		{
			bool ur;
			Dictionary<string, string> style;
			int price;
			List<KeyValuePair<int, int>> needs = ArousalNeeds(st, c.User, ch, out ur, out style, out price);
			List<object> mats = new List<object>();
			if (needs != null)
			{
				foreach (KeyValuePair<int, int> n in needs)
				{
					Map m = new Map();
					m["item_id"] = n.Key;
					m["name"] = Row(st, "m_arousal_item", "item_id", n.Key).TryGetValue("name", out string name) && name != null ? name : "";
					m["need_count"] = n.Value;
					m["have_count"] = Count(c.User, n.Key);
					mats.Add(m);
				}
				c.Out["need_game_coin"] = price;
			}
			c.Out["material_list"] = mats;
		}

		/// <summary>CharaArousalPanelController: {chara_id (unique id)} -> material_list, need_game_coin.</summary>
		static void ArousalDetail(ServerState st, Call c)
		{
			UserChara ch = Api_UserData.Find(c.User, Wire.Str(c.Action, "chara_id"));
			if (ch == null) { Fail(c, "unknown card", "40601"); return; }
			AnswerArousal(st, c, ch);
			Done(st, c);
		}

		/// <summary>{chara_unique_id}: materials and gold used, the main attribute up by arousal_status_up_value (UR: arousal_ur_status_up_value).</summary>
		static void ArousalResult(ServerState st, Call c)
		{
			User u = c.User;
			UserChara ch = Api_UserData.Find(u, Wire.Str(c.Action, "chara_unique_id"));
			if (ch == null) { Fail(c, "unknown card", "40601"); return; }
			bool ur;
			Dictionary<string, string> style;
			int price;
			List<KeyValuePair<int, int>> needs = ArousalNeeds(st, u, ch, out ur, out style, out price);
			if (needs == null) { Fail(c, "the card is at its max arousal", "40602"); return; }
			if (u.GameCoin < price) { Fail(c, "not enough gold", "40603"); return; }
			foreach (KeyValuePair<int, int> n in needs) { if (Count(u, n.Key) < n.Value) { Fail(c, "not enough materials", "40604"); return; } }
			u.GameCoin -= price;
			foreach (KeyValuePair<int, int> n in needs) { u.Items[n.Key] = Count(u, n.Key) - n.Value; }
			Side s = S(u);
			Dictionary<string, int> counts = ur ? s.ArousalUr : s.Arousal;
			counts[ch.UniqueId] = Get(counts, ch.UniqueId) + 1;
			int upValue = Databases.IntOf(style, ur ? "arousal_ur_status_up_value" : "arousal_status_up_value");
			c.Out["before_red_value"] = ch.Red;
			c.Out["before_green_value"] = ch.Green;
			c.Out["before_blue_value"] = ch.Blue;
			switch (Databases.IntOf(st.Dbs.Chara(ch.CharaId), "main_attribute_id"))
			{
				case 1: ch.Red += upValue; break;
				case 2: ch.Green += upValue; break;
				case 3: ch.Blue += upValue; break;
			}
			c.Out["after_red_value"] = ch.Red;
			c.Out["after_green_value"] = ch.Green;
			c.Out["after_blue_value"] = ch.Blue;
			AnswerArousal(st, c, ch);
			Done(st, c);
		}

		// ---- decks (slot ids are "<deck id>-<slot no>", Api_UserData) ----

		static int DeckNoOf(User u, string deckId)
		{
			EnsureDecks(u);
			foreach (int no in u.Decks.Keys)
			{
				if (Api_UserData.UserId(u) + "-" + no.ToString(CultureInfo.InvariantCulture) == deckId) { return no; }
			}
			return -1;
		}

		static bool ParseSlot(User u, string slotId, out int deckNo, out int slotNo)
		{
			deckNo = -1;
			slotNo = -1;
			if (string.IsNullOrEmpty(slotId)) { return false; }
			int cut = slotId.LastIndexOf('-');
			if (cut <= 0 || !int.TryParse(slotId.Substring(cut + 1), NumberStyles.Integer, CultureInfo.InvariantCulture, out slotNo)) { return false; }
			deckNo = DeckNoOf(u, slotId.Substring(0, cut));
			return deckNo > 0 && slotNo >= 1 && slotNo <= 5;
		}

		/// <summary>{id, deck_no, center_chara_unique_id, chara_ids {slot id: unique id or "-1"}, remove_chara_ids}: the deck's slots set.</summary>
		static void DeckEdit(ServerState st, Call c)
		{
			User u = c.User;
			int deckNo = DeckNoOf(u, Wire.Str(c.Action, "id"));
			Map slots = c.Action.ContainsKey("chara_ids") ? c.Action["chara_ids"] as Map : null;
			if (deckNo <= 0 || slots == null) { Fail(c, "unknown deck", "40701"); return; }
			string[] next = (string[])u.Decks[deckNo].Clone();
			foreach (KeyValuePair<string, object> kv in slots)
			{
				int dn, sn;
				if (!ParseSlot(u, kv.Key, out dn, out sn) || dn != deckNo) { Fail(c, "bad slot " + kv.Key, "40702"); return; }
				string id = Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
				if (id == "-1" || id == "0") { id = ""; }
				if (id != "" && Api_UserData.Find(u, id) == null) { Fail(c, "unknown card " + id, "40703"); return; }
				next[sn - 1] = id;
			}
			HashSet<string> seen = new HashSet<string>();
			foreach (string id in next) { if (id != "" && !seen.Add(id)) { Fail(c, "a card twice in the deck", "40704"); return; } }
			if (deckNo == u.MainDeckNo && next[2] == "") { Fail(c, "the main deck needs a center", "40705"); return; }
			u.Decks[deckNo] = next;
			Done(st, c);
		}

		/// <summary>{deck_slot_id, chara_unique_id}: one slot set; a card already elsewhere in that deck swaps places.</summary>
		static void DeckSlot(ServerState st, Call c)
		{
			User u = c.User;
			int deckNo, slotNo;
			if (!ParseSlot(u, Wire.Str(c.Action, "deck_slot_id"), out deckNo, out slotNo)) { Fail(c, "bad slot", "40702"); return; }
			string id = Wire.Str(c.Action, "chara_unique_id", "");
			if (id == "-1" || id == "0") { id = ""; }
			if (id != "" && Api_UserData.Find(u, id) == null) { Fail(c, "unknown card " + id, "40703"); return; }
			string[] deck = u.Decks[deckNo];
			if (deckNo == u.MainDeckNo && slotNo == 3 && id == "") { Fail(c, "the main deck needs a center", "40705"); return; }
			int there = id == "" ? -1 : Array.IndexOf(deck, id);
			if (there >= 0) { deck[there] = deck[slotNo - 1]; }
			deck[slotNo - 1] = id;
			Done(st, c);
		}

		/// <summary>{id}: every slot of the deck emptied (not the main deck).</summary>
		static void DeckReset(ServerState st, Call c)
		{
			User u = c.User;
			int deckNo = DeckNoOf(u, Wire.Str(c.Action, "id"));
			if (deckNo <= 0) { Fail(c, "unknown deck", "40701"); return; }
			if (deckNo == u.MainDeckNo) { Fail(c, "the main deck can not be reset", "40706"); return; }
			u.Decks[deckNo] = new string[5] { "", "", "", "", "" };
			Done(st, c);
		}

		/// <summary>{id, deck_name}.</summary>
		static void DeckName(ServerState st, Call c)
		{
			int deckNo = DeckNoOf(c.User, Wire.Str(c.Action, "id"));
			string name = (Wire.Str(c.Action, "deck_name") ?? "").Trim();
			if (deckNo <= 0) { Fail(c, "unknown deck", "40701"); return; }
			if (name.Length == 0) { Fail(c, "empty deck name", "40707"); return; }
			S(c.User).DeckNames[deckNo] = name;
			Done(st, c);
		}

		/// <summary>{deck_no}: the main deck (it needs a center).</summary>
		static void DeckSelect(ServerState st, Call c)
		{
			User u = c.User;
			int deckNo = Wire.Int(c.Action, "deck_no");
			string[] deck;
			if (!u.Decks.TryGetValue(deckNo, out deck)) { Fail(c, "unknown deck", "40701"); return; }
			if (deck[2] == "") { Fail(c, "the deck has no center", "40708"); return; }
			u.MainDeckNo = deckNo;
			Done(st, c);
		}

		// ---- Rabbit Note (growth board) ----

		/// <summary>user_growth_item {item_id: count} for every item a grid asks for, clear_grid_unique_ids [{grid_unique_id}].</summary>
		static void AnswerBoard(ServerState st, Call c)
		{
			User u = c.User;
			Map items = new Map();
			foreach (Dictionary<string, string> g in st.Dbs.MasterRows("m_growth_board_grid"))
			{
				foreach (KeyValuePair<int, int> n in NeedItems(g)) { items[n.Key.ToString(CultureInfo.InvariantCulture)] = Count(u, n.Key); }
			}
			List<object> cleared = new List<object>();
			foreach (int id in S(u).ClearedGrids)
			{
				Map m = new Map();
				m["grid_unique_id"] = id.ToString(CultureInfo.InvariantCulture);
				cleared.Add(m);
			}
			c.Out["user_growth_item"] = items;
			c.Out["clear_grid_unique_ids"] = cleared;
		}

		static List<KeyValuePair<int, int>> NeedItems(Dictionary<string, string> grid)
		{
			List<KeyValuePair<int, int>> r = new List<KeyValuePair<int, int>>();
			string json;
			if (!grid.TryGetValue("need_item", out json) || string.IsNullOrEmpty(json)) { return r; }
			foreach (object o in (Wire.ParseJson(json) as List<object>) ?? new List<object>())
			{
				Map m = o as Map;
				if (m != null) { r.Add(new KeyValuePair<int, int>(Wire.Int(m, "item_id"), Wire.Int(m, "item_count"))); }
			}
			return r;
		}

		/// <summary>RabbitNoteTopPanelController: {}.</summary>
		static void BoardTop(ServerState st, Call c)
		{
			AnswerBoard(st, c);
			Done(st, c);
		}

		/// <summary>
		/// GridDetailView: {grid_unique_id, use_paid_coin_flg}. The grid before it (prev_grid_id on the same board; 0 for
		/// the first) must be open; it costs need_sp and need_item, or need_paid_coin stones with use_paid_coin_flg 1.
		/// clear_reward: chara_status_up raises the board's idol (user_chara_up_status), reward items are given.
		/// </summary>
		static void GridOpen(ServerState st, Call c)
		{
			User u = c.User;
			Side s = S(u);
			int gridUid = Wire.Int(c.Action, "grid_unique_id");
			Dictionary<string, string> g = Row(st, "m_growth_board_grid", "grid_unique_id", gridUid);
			if (g.Count == 0) { Fail(c, "unknown grid", "40801"); return; }
			if (s.ClearedGrids.Contains(gridUid)) { Fail(c, "the grid is open", "40802"); return; }
			int boardId = Databases.IntOf(g, "board_id");
			int prev = Databases.IntOf(g, "prev_grid_id");
			if (prev > 0)
			{
				Dictionary<string, string> pg = st.Dbs.MasterRows("m_growth_board_grid").Find(r => Databases.IntOf(r, "board_id") == boardId && Databases.IntOf(r, "grid_id") == prev);
				// the start grid (grid_type 0) counts as reached (RabbitNoteMapPanelController)
				if (pg != null && Databases.IntOf(pg, "grid_type") != 0 && !s.ClearedGrids.Contains(Databases.IntOf(pg, "grid_unique_id"))) { Fail(c, "the grid before is not open", "40803"); return; }
			}
			if (Wire.Int(c.Action, "use_paid_coin_flg") == 1)
			{
				int cost = Databases.IntOf(g, "need_paid_coin");
				if (cost <= 0 || u.FreePaidCoin + u.PaidCoin < cost) { Fail(c, "not enough stones", "40804"); return; }
				int fromFree = Math.Min(u.FreePaidCoin, cost);
				u.FreePaidCoin -= fromFree;
				u.PaidCoin -= cost - fromFree;
			}
			else
			{
				// use_item_type 3 (only sp) asks for no items (Defines.IsEnoughItem)
				List<KeyValuePair<int, int>> needs = Databases.IntOf(g, "use_item_type") == 3 ? new List<KeyValuePair<int, int>>() : NeedItems(g);
				int sp = Databases.IntOf(g, "need_sp");
				if (u.Sp < sp) { Fail(c, "not enough sp", "40805"); return; }
				foreach (KeyValuePair<int, int> n in needs) { if (Count(u, n.Key) < n.Value) { Fail(c, "not enough items", "40806"); return; } }
				u.Sp -= sp;
				foreach (KeyValuePair<int, int> n in needs) { u.Items[n.Key] = Count(u, n.Key) - n.Value; }
			}
			s.ClearedGrids.Add(gridUid);
			Dictionary<string, string> reward = Row(st, "m_growth_board_grid_reward", "grid_reward_id", Databases.IntOf(g, "grid_reward_id"));
			string json;
			if (reward.TryGetValue("clear_reward", out json) && !string.IsNullOrEmpty(json))
			{
				Map r = Wire.ParseJson(json) as Map;
				Map up = r != null && r.ContainsKey("chara_status_up") ? r["chara_status_up"] as Map : null;
				if (up != null)
				{
					int profile = Databases.IntOf(Row(st, "m_growth_board", "board_id", boardId), "chara_profile_id");
					int[] v;
					if (!s.UpStatus.TryGetValue(profile, out v)) { v = new int[3]; s.UpStatus[profile] = v; }
					v[0] += Wire.Int(up, "shout");
					v[1] += Wire.Int(up, "beat");
					v[2] += Wire.Int(up, "melody");
				}
				foreach (object o in r != null ? Wire.List(r, "reward") : new List<object>())
				{
					Map it = o as Map;
					if (it != null) { st.Give(u, Wire.Int(it, "item_type"), Wire.Int(it, "item_id"), Wire.Int(it, "item_quantity", Wire.Int(it, "item_count"))); }
				}
			}
			AnswerBoard(st, c);
			Done(st, c);
		}
	}
}
