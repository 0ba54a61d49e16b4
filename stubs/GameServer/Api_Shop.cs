// The stand-in game server (stubs/GameServer): gacha (top, draw, log), the scout catalog, items (lists, catalog
// and multi-catalog use; cure items are Api_Live's), the shop (list, birthday, stone logs, card-slot and material
// storage expansions paid with stones; member storage is Api_Chara's; billing stays in Api.cs and answers unpaid), serial codes (from seed.json "serial_codes", each usable once per account; the
// reward arrives as a mail) and the mail / gift box. Every answer is computed from the request, the master rows
// and the account's state; the state this area adds lives in ShopBag, one per account.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Json;

namespace GameServer
{
	/// <summary>The per-account state of this area (draw counts and log, scouts, serials used, mails, stone logs).</summary>
	public class ShopBag
	{
		public class GachaCount
		{
			public int Once, TotalOnce, Multiple, TotalMultiple;
			public DateTime LastOnce = DateTime.MinValue, LastMultiple = DateTime.MinValue;
		}

		public class Mail
		{
			public string Id;
			public string Title = "";
			public string Content = "";
			public List<Map> Items = new List<Map>();
			public DateTime Created;
			public DateTime Read = DateTime.MinValue;
			public bool Locked;
		}

		public int DrawSeq;
		public Dictionary<int, GachaCount> Gacha = new Dictionary<int, GachaCount>();
		public List<Map> GachaLog = new List<Map>();
		public Dictionary<int, Dictionary<string, int>> ScoutDaily = new Dictionary<int, Dictionary<string, int>>();   // chara_id -> yyyyMMdd -> count
		public Dictionary<int, Dictionary<string, int>> ScoutMonthly = new Dictionary<int, Dictionary<string, int>>(); // chara_id -> yyyyMM -> count
		public List<Map> ScoutHistory = new List<Map>();
		public HashSet<string> SerialsUsed = new HashSet<string>(StringComparer.Ordinal);
		public List<Mail> Mails = new List<Mail>();
		public int MailSeq;
		public List<Map> GetHistory = new List<Map>();
		public List<Map> UseHistory = new List<Map>();
	}

	public static class Api_Shop
	{
		static readonly Dictionary<User, ShopBag> bags = new Dictionary<User, ShopBag>();

		public static void Register(Dictionary<string, Handler> h)
		{
			// the client's "gacha/top/" and "gacha/result/" arrive with the trailing slash trimmed (Router)
			h["gacha/top"] = GachaTop;
			h["gacha/result"] = GachaResult;
			h["gacha/result/event"] = GachaResultEvent;
			h["gacha/log/index"] = GachaLog;
			h["card/scout/list/index"] = ScoutList;
			h["card/scout/result"] = ScoutResult;
			h["card/scout/history/index"] = ScoutHistory;
			h["user/item/list"] = ItemList;
			h["user/item/list/index"] = ItemList;
			h["user/item/list/arousal"] = ItemListArousal;
			h["user/item/list/overlimit"] = ItemListOverlimit;
			h["user/item/catalog/use"] = CatalogUse;
			h["user/item/multicatalog/use"] = MultiCatalogUse;
			h["shop/top/index"] = ShopTop;
			h["user/birthday/index"] = Birthday;
			h["shop/history/get"] = HistoryGet;
			h["shop/history/use"] = HistoryUse;
			h["user/card/count/increment"] = CardIncrement;
			h["user/card/count/expand_material_storage"] = MaterialStorageExpand;
			h["campaign/input/code"] = SerialCode;
			h["campaign/input/word"] = SerialWord;
			h["user/mail/list/index"] = MailList;
			h["user/mail/read/one"] = MailReadOne;
			h["user/mail/item/accept/one"] = MailReadOne;
			h["user/mail/item/accept/all"] = MailAcceptAll;
			h["user/mail/delete/one"] = MailDeleteOne;
			h["user/mail/delete/all"] = MailDeleteAll;
			h["user/mail/lock/one"] = (st, c) => MailLock(c, true);
			h["user/mail/unlock/one"] = (st, c) => MailLock(c, false);
		}

		public static ShopBag Bag(User u)
		{
			ShopBag b;
			if (!bags.TryGetValue(u, out b)) { b = new ShopBag(); bags[u] = b; }
			return b;
		}

		/// <summary>locked_mail_count: the account's locked mails.</summary>
		static int LockedCount(User u) { return Bag(u).Mails.FindAll(m => m.Locked).Count; }

		static void Fail(Call c, int status, string message, string code)
		{
			c.Status = status;
			c.Message = message;
			c.Code = code;
		}

		static string S(int i) { return i.ToString(CultureInfo.InvariantCulture); }

		static string Text(Dictionary<string, string> row, string col)
		{
			string v;
			return row != null && row.TryGetValue(col, out v) && v != null ? v : "";
		}

		static DateTime DateOf(Dictionary<string, string> row, string col, DateTime def)
		{
			DateTime d;
			return DateTime.TryParse(Text(row, col), CultureInfo.InvariantCulture, DateTimeStyles.None, out d) ? d : def;
		}

		static bool Within(Dictionary<string, string> row, string openCol, string closeCol, DateTime now)
		{
			return now >= DateOf(row, openCol, DateTime.MinValue) && now <= DateOf(row, closeCol, DateTime.MaxValue);
		}

		static Dictionary<string, string> Row(ServerState st, string table, string col, int id)
		{
			foreach (Dictionary<string, string> r in st.Dbs.MasterRows(table))
			{
				if (Databases.IntOf(r, col) == id) { return r; }
			}
			return null;
		}

		internal static Map Item(int type, int id, int quantity)
		{
			Map m = new Map();
			m["item_type"] = type;
			m["item_id"] = id;
			m["item_quantity"] = quantity;
			return m;
		}

		/// <summary>A master JSON cell of items ({item_type, item_id, item_quantity|item_count}, a list or a map of them).</summary>
		internal static List<Map> ItemsOf(string json)
		{
			List<Map> items = new List<Map>();
			if (string.IsNullOrEmpty(json)) { return items; }
			object parsed;
			try { parsed = Wire.ParseJson(json); } catch (Exception) { return items; }
			IEnumerable<object> list = parsed as List<object>;
			if (list == null && parsed is Map pm) { list = pm.ContainsKey("item_type") ? new List<object> { pm } : (IEnumerable<object>)pm.Values; }
			if (list == null) { return items; }
			foreach (object o in list)
			{
				Map m = o as Map;
				if (m == null) { continue; }
				items.Add(Item(Wire.Int(m, "item_type"), Wire.Int(m, "item_id"), Wire.Int(m, "item_quantity", Wire.Int(m, "item_count"))));
			}
			return items;
		}

		internal static void GiveAll(ServerState st, User u, List<Map> items)
		{
			foreach (Map m in items) { st.Give(u, Wire.Int(m, "item_type"), Wire.Int(m, "item_id"), Wire.Int(m, "item_quantity")); }
		}

		static int Have(User u, int itemId)
		{
			int n;
			u.Items.TryGetValue(itemId, out n);
			return n;
		}

		/// <summary>Takes stones: the free ones first, then the paid ones (UtilComponent.GetAfterConsumedStoneCountList); logs the use.</summary>
		static bool PayStones(ServerState st, User u, int price, bool paidOnly, int place, int gachaCount)
		{
			if (price < 0) { return false; }
			int fromFree = paidOnly ? 0 : Math.Min(u.FreePaidCoin, price);
			int fromPaid = price - fromFree;
			if (fromPaid > u.PaidCoin) { return false; }
			u.FreePaidCoin -= fromFree;
			u.PaidCoin -= fromPaid;
			if (price > 0)
			{
				Map log = new Map();
				log["create_date"] = Wire.Date(st.Now);
				log["quantity"] = price;
				log["shop_id"] = 0;
				log["price"] = 0;
				log["paid_coin_quantity"] = fromPaid;
				log["free_paid_coin_quantity"] = fromFree;
				log["place"] = place;
				log["gacha_count"] = gachaCount;
				log["use_type"] = "0";
				Bag(u).UseHistory.Insert(0, log);
			}
			return true;
		}

		// ---- gacha ----

		/// <summary>BaseGachaData.coin: item_quantity when the row has it, else coin.</summary>
		static int Coin(Dictionary<string, string> g)
		{
			string q;
			if (g.TryGetValue("item_quantity", out q) && q != null) { return Databases.IntOf(g, "item_quantity"); }
			return Databases.IntOf(g, "coin");
		}

		static ShopBag.GachaCount Count(User u, int gachaId)
		{
			ShopBag b = Bag(u);
			ShopBag.GachaCount gc;
			if (!b.Gacha.TryGetValue(gachaId, out gc)) { gc = new ShopBag.GachaCount(); b.Gacha[gachaId] = gc; }
			return gc;
		}

		/// <summary>Today's single/multi draws (the count of a day resets); the sale counts per GACHA_SALE_TYPE (1 a day, 2 the period).</summary>
		static int OnceToday(ShopBag.GachaCount gc, DateTime now) { return gc.LastOnce.Date == now.Date ? gc.Once : 0; }
		static int MultipleToday(ShopBag.GachaCount gc, DateTime now) { return gc.LastMultiple.Date == now.Date ? gc.Multiple : 0; }

		static int OnceCount(Dictionary<string, string> g, ShopBag.GachaCount gc, DateTime now)
		{
			return Databases.IntOf(g, "first_sale_type") == 1 ? OnceToday(gc, now) : gc.TotalOnce;
		}

		static int MultipleCount(Dictionary<string, string> g, ShopBag.GachaCount gc, DateTime now)
		{
			return Databases.IntOf(g, "multiple_sale_type") == 1 ? MultipleToday(gc, now) : gc.TotalMultiple;
		}

		/// <summary>A FREE (friend point) gacha with a daily first price of 0: one free draw a day.</summary>
		static bool OneFree(Dictionary<string, string> g, ShopBag.GachaCount gc, DateTime now)
		{
			return Databases.IntOf(g, "gacha_type") == 1 && Databases.IntOf(g, "first_sale_type") == 1
				&& Databases.IntOf(g, "first_sale_coin", -1) == 0 && OnceToday(gc, now) < Math.Max(1, Databases.IntOf(g, "first_sale_count"));
		}

		static bool BonusOpen(Dictionary<string, string> g, DateTime now)
		{
			if (Text(g, "bonus_start_date").Length == 0) { return false; }
			return Within(g, "bonus_start_date", "bonus_end_date", now)
				&& (Text(g, "bonus_item_data").Length > 0 || Text(g, "multiple_bonus_item_data").Length > 0);
		}

		/// <summary>OpenGachaData / GachaData of one gacha for this account (have_count for event gachas).</summary>
		static Map OpenData(ServerState st, User u, Dictionary<string, string> g, bool ev)
		{
			DateTime now = st.Now;
			int id = Databases.IntOf(g, "gacha_id");
			ShopBag.GachaCount gc = Count(u, id);
			Map m = new Map();
			m["once"] = OnceToday(gc, now);
			m["total_once"] = gc.TotalOnce;
			m["last_date_once"] = gc.LastOnce == DateTime.MinValue ? "" : Wire.Date(gc.LastOnce);
			m["multiple"] = MultipleToday(gc, now);
			m["total_multiple"] = gc.TotalMultiple;
			m["last_date_multiple"] = gc.LastMultiple == DateTime.MinValue ? "" : Wire.Date(gc.LastMultiple);
			m["once_count"] = OnceCount(g, gc, now);
			m["multiple_count"] = MultipleCount(g, gc, now);
			m["one_free_flg"] = OneFree(g, gc, now) ? 1 : 0;
			m["bonus_flg"] = BonusOpen(g, now) ? 1 : 0;
			if (ev) { m["have_count"] = Have(u, Databases.IntOf(g, "item_id")); }
			return m;
		}

		/// <summary>GachaTopRepository / GachaTopResponse: open_gacha_data, open_event_gacha_data {gacha_id: OpenGachaData}, user_scout_point.</summary>
		static void GachaTop(ServerState st, Call c)
		{
			DateTime now = st.Now;
			Map open = new Map();
			foreach (Dictionary<string, string> g in st.Dbs.MasterRows("m_gacha"))
			{
				if (Within(g, "start_date", "end_date", now)) { open[Text(g, "gacha_id")] = OpenData(st, c.User, g, false); }
			}
			Map openEvent = new Map();
			foreach (Dictionary<string, string> g in st.Dbs.MasterRows("m_event_gacha"))
			{
				if (Within(g, "start_date", "end_date", now)) { openEvent[Text(g, "gacha_id")] = OpenData(st, c.User, g, true); }
			}
			c.Out["open_gacha_data"] = open;
			c.Out["open_event_gacha_data"] = openEvent;
			c.Out["user_scout_point"] = c.User.Sp;
		}

		static void GachaResult(ServerState st, Call c) { Draw(st, c, false); }

		static void GachaResultEvent(ServerState st, Call c) { Draw(st, c, true); }

		/// <summary>One weighted pick by ratio from the m_gacha_chara rows of a gacha_chara_data_id.</summary>
		static Dictionary<string, string> Pick(List<Dictionary<string, string>> pool, Random rnd)
		{
			int total = 0;
			foreach (Dictionary<string, string> r in pool) { total += Math.Max(0, Databases.IntOf(r, "ratio")); }
			if (total <= 0) { return null; }
			int x = rnd.Next(total);
			foreach (Dictionary<string, string> r in pool)
			{
				x -= Math.Max(0, Databases.IntOf(r, "ratio"));
				if (x < 0) { return r; }
			}
			return pool[pool.Count - 1];
		}

		/// <summary>
		/// GachaPanelController {gacha_id, multiple_flg}: the price (sale price until the sale count is reached) is
		/// taken in the gacha's currency, the cards are drawn from m_gacha_chara by ratio (the last multiple_rare_count
		/// of a multi draw from its rare table) with a random seeded from the account and its draw number, and given.
		/// Answers drop_gacha_data [UserCharaData], update_gacha_data {gacha_id: GachaData}, scout_count_data.
		/// The bonus (while the bonus period is open) goes to the gift box, as the client's bonus dialog says (GACHA_BONUS_NOTICE).
		/// </summary>
		static void Draw(ServerState st, Call c, bool ev)
		{
			User u = c.User;
			DateTime now = st.Now;
			int gachaId = Wire.Int(c.Action, "gacha_id");
			bool multi = Wire.Int(c.Action, "multiple_flg") == 1;
			Dictionary<string, string> g = Row(st, ev ? "m_event_gacha" : "m_gacha", "gacha_id", gachaId);
			if (g == null || !Within(g, "start_date", "end_date", now)) { Fail(c, 500, "This gacha is not open.", "40101"); return; }
			ShopBag.GachaCount gc = Count(u, gachaId);
			int onceCount = OnceCount(g, gc, now), multipleCount = MultipleCount(g, gc, now);
			int price;
			if (multi)
			{
				int max = Databases.IntOf(g, "multiple_max_gacha_count", -1);
				if (Databases.IntOf(g, "multiple_coin", -1) < 0 || (max >= 0 && multipleCount >= max)) { Fail(c, 500, "This gacha cannot be drawn any more.", "40102"); return; }
				price = multipleCount >= Databases.IntOf(g, "multiple_sale_count") ? Databases.IntOf(g, "multiple_coin") : Databases.IntOf(g, "multiple_sale_coin");
			}
			else
			{
				int max = Databases.IntOf(g, "max_gacha_count", -1);
				if (Coin(g) < 0 || (max >= 0 && onceCount >= max)) { Fail(c, 500, "This gacha cannot be drawn any more.", "40102"); return; }
				price = onceCount >= Databases.IntOf(g, "first_sale_count") ? Coin(g) : Databases.IntOf(g, "first_sale_coin");
			}
			int n = multi ? Math.Max(1, Databases.IntOf(g, "multiple_count", 10)) : 1;
			List<Dictionary<string, string>> pool = st.Dbs.MasterRows("m_gacha_chara").FindAll(r => Databases.IntOf(r, "gacha_chara_data_id") == Databases.IntOf(g, "gacha_chara_data_id"));
			List<Dictionary<string, string>> rarePool = st.Dbs.MasterRows("m_gacha_chara").FindAll(r => Databases.IntOf(r, "gacha_chara_data_id") == Databases.IntOf(g, "multiple_rare_gacha_chara_data_id"));
			if (Pick(pool, new Random(0)) == null) { Fail(c, 500, "This gacha has no cards.", "40103"); return; }

			// the price, in the gacha's currency (GACHA_TYPE)
			int type = Databases.IntOf(g, "gacha_type");
			bool paid = false;
			switch (type)
			{
				case 1: // FREE: friend points, or the day's free draw
					if (!multi && OneFree(g, gc, now)) { price = 0; }
					// a multi draw is as many draws (up to multiple_count) as the points pay for, at multiple_coin / multiple_count each (GachaButtonListDataView)
					int each = multi ? Databases.IntOf(g, "multiple_coin") / n : 0;
					if (each > 0) { n = Math.Min(n, u.GachaPt / each); price = n * each; }
					if (u.GachaPt < price || n < 1) { Fail(c, 500, "Not enough friend points.", "40111"); return; }
					u.GachaPt -= price;
					break;
				case 2: // COIN: stones, free ones first
					if (!PayStones(st, u, price, false, multi ? 6 : 5, n)) { Fail(c, 500, "Not enough stones.", "40112"); return; }
					paid = true;
					break;
				case 5: // ONLY_PAID_COIN
					if (!PayStones(st, u, price, true, multi ? 6 : 5, n)) { Fail(c, 500, "Not enough paid stones.", "40113"); return; }
					paid = true;
					break;
				case 3: // TICKET
					if (u.PremiumTicket < price) { Fail(c, 500, "Not enough tickets.", "40114"); return; }
					u.PremiumTicket -= price;
					break;
				case 4: // ITEM
					int itemId = Databases.IntOf(g, "item_id");
					if (Have(u, itemId) < price) { Fail(c, 500, "Not enough items.", "40115"); return; }
					u.Items[itemId] = Have(u, itemId) - price;
					break;
				default:
					Fail(c, 500, "Unknown gacha type.", "40104");
					return;
			}

			// the draw: a random seeded from the account id and its draw number
			ShopBag bag = Bag(u);
			bag.DrawSeq++;
			Random rnd = new Random(unchecked(u.Id * 397 ^ bag.DrawSeq * 7919 ^ gachaId));
			int rareCount = multi ? Math.Min(n, Databases.IntOf(g, "multiple_rare_count")) : 0;
			List<object> drops = new List<object>();
			List<string> ids = new List<string>();
			for (int i = 0; i < n; i++)
			{
				Dictionary<string, string> r = (i >= n - rareCount && rarePool.Count > 0) ? Pick(rarePool, rnd) : null;
				if (r == null) { r = Pick(pool, rnd); }
				int charaId = Databases.IntOf(r, "chara_id");
				bool had = u.Charas.Exists(x => x.CharaId == charaId);
				UserChara got = st.AddChara(u, charaId);
				got.Lv = Math.Max(1, Databases.IntOf(r, "lv", 1));
				got.IsNew = !had;
				drops.Add(Api_UserData.Chara(u, got));
				ids.Add(S(charaId));
			}

			// the counts
			if (multi)
			{
				gc.Multiple = MultipleToday(gc, now) + 1;
				gc.TotalMultiple++;
				gc.LastMultiple = now;
			}
			else
			{
				gc.Once = OnceToday(gc, now) + 1;
				gc.TotalOnce++;
				gc.LastOnce = now;
			}
			Map log = new Map();
			log["gacha_id"] = gachaId;
			log["use_item_quantity"] = price;
			log["drop_chara_ids"] = string.Join(",", ids.ToArray());
			log["update_date"] = Wire.Date(now);
			bag.GachaLog.Insert(0, log);

			c.Out["drop_gacha_data"] = drops;
			Map update = new Map();
			update[S(gachaId)] = OpenData(st, u, g, ev);
			c.Out["update_gacha_data"] = update;
			// scout points: one a card while MST_CONFING SCOUT_POINT_GET_FLG is 1
			if (st.Dbs.ConfigInt("SCOUT_POINT_GET_FLG", 0) == 1)
			{
				Map sc = new Map();
				sc["before_scout_point"] = u.Sp;
				sc["get_scout_point"] = n;
				u.Sp += n;
				c.Out["scout_count_data"] = sc;
			}
			// the bonus while the bonus period is open: a mail to the gift box
			if (BonusOpen(g, now))
			{
				List<Map> bonus = ItemsOf(Text(g, multi ? "multiple_bonus_item_data" : "bonus_item_data"));
				if (bonus.Count > 0) { SendMail(st, u, Text(g, "name"), "Scout bonus", bonus); }
			}
			if (paid) { u.Updated = now; }
		}

		/// <summary>gacha/log/index -> user_gacha_log [UserGachaHistoryData], newest first.</summary>
		static void GachaLog(ServerState st, Call c)
		{
			c.Out["user_gacha_log"] = new List<Map>(Bag(c.User).GachaLog);
		}

		// ---- scout catalog ----

		static int Counted(Dictionary<int, Dictionary<string, int>> counts, int charaId, string key)
		{
			Dictionary<string, int> m;
			int n;
			return counts.TryGetValue(charaId, out m) && m.TryGetValue(key, out n) ? n : 0;
		}

		static void AddCount(Dictionary<int, Dictionary<string, int>> counts, int charaId, string key)
		{
			Dictionary<string, int> m;
			if (!counts.TryGetValue(charaId, out m)) { m = new Dictionary<string, int>(StringComparer.Ordinal); counts[charaId] = m; }
			int n;
			m.TryGetValue(key, out n);
			m[key] = n + 1;
		}

		static string Day(DateTime t) { return t.ToString("yyyyMMdd", CultureInfo.InvariantCulture); }
		static string Month(DateTime t) { return t.ToString("yyyyMM", CultureInfo.InvariantCulture); }

		/// <summary>ScoutCatalogTopPanelController: scout_data {daily_scout_chara_count, m_scout_chara_count} {chara_id: count} of today / this month.</summary>
		static void ScoutList(ServerState st, Call c)
		{
			ShopBag b = Bag(c.User);
			DateTime now = st.Now;
			Map daily = new Map();
			foreach (KeyValuePair<int, Dictionary<string, int>> kv in b.ScoutDaily)
			{
				int n = Counted(b.ScoutDaily, kv.Key, Day(now));
				if (n > 0) { daily[S(kv.Key)] = n; }
			}
			Map monthly = new Map();
			foreach (KeyValuePair<int, Dictionary<string, int>> kv in b.ScoutMonthly)
			{
				int n = Counted(b.ScoutMonthly, kv.Key, Month(now));
				if (n > 0) { monthly[S(kv.Key)] = n; }
			}
			Map data = new Map();
			data["daily_scout_chara_count"] = daily;
			data["m_scout_chara_count"] = monthly;
			c.Out["scout_data"] = data;
		}

		/// <summary>
		/// ScoutCatalogGetCardPanelController {scout_chara_id, scout_pickup_id}: the card of an open scout is given for
		/// its cost in scout points (the pick-up's discount when the card is in an open pick-up), within its daily and
		/// monthly limits; the recruit is logged.
		/// </summary>
		static void ScoutResult(ServerState st, Call c)
		{
			User u = c.User;
			DateTime now = st.Now;
			int scoutCharaId = Wire.Int(c.Action, "scout_chara_id");
			int pickupId = Wire.Int(c.Action, "scout_pickup_id");
			Dictionary<string, string> sc = Row(st, "m_scout_chara", "scout_chara_id", scoutCharaId);
			if (sc == null || !Within(sc, "display_start_date", "display_end_date", now)) { Fail(c, 500, "This member cannot be scouted.", "40201"); return; }
			Dictionary<string, string> scout = Row(st, "m_scout", "scout_id", Databases.IntOf(sc, "scout_id"));
			if (scout == null || !Within(scout, "start_date", "end_date", now)) { Fail(c, 500, "The scout is over.", "40202"); return; }
			int charaId = Databases.IntOf(sc, "chara_id");
			ShopBag b = Bag(u);
			int dailyMax = Databases.IntOf(sc, "daily_max_count", -1), monthlyMax = Databases.IntOf(sc, "scout_max_count", -1);
			if ((dailyMax >= 0 && Counted(b.ScoutDaily, charaId, Day(now)) >= dailyMax) || (monthlyMax >= 0 && Counted(b.ScoutMonthly, charaId, Month(now)) >= monthlyMax))
			{
				Fail(c, 500, "No more scouts of this member for now.", "40203");
				return;
			}
			int cost = Databases.IntOf(sc, "cost");
			bool pickup = false;
			Dictionary<string, string> p = pickupId > 0 ? Row(st, "m_scout_pickup", "scout_pickup_id", pickupId) : null;
			if (p != null && Within(p, "start_date", "end_date", now) && Array.IndexOf(Text(p, "scout_pickup_chara_ids").Split(','), S(charaId)) >= 0)
			{
				pickup = true;
				cost = cost - cost * Databases.IntOf(p, "discount") / 100;
			}
			if (u.Sp < cost) { Fail(c, 500, "Not enough scout points.", "40204"); return; }
			u.Sp -= cost;
			UserChara got = st.AddChara(u, charaId);
			AddCount(b.ScoutDaily, charaId, Day(now));
			AddCount(b.ScoutMonthly, charaId, Month(now));
			Map h = new Map();
			h["scout_history_id"] = Api_UserData.UserId(u) + "-" + S(b.ScoutHistory.Count + 1);
			h["user_id"] = Api_UserData.UserId(u);
			h["chara_id"] = charaId;
			h["scout_id"] = Databases.IntOf(sc, "scout_id");
			h["pickup_flg"] = pickup ? 1 : 0;
			h["scout_point"] = cost;
			h["del_flg"] = 0;
			h["create_date"] = Wire.Date(now);
			b.ScoutHistory.Insert(0, h);
			c.Out["chara_unique_id"] = got.UniqueId;
			c.Out["scout_point"] = u.Sp;
		}

		/// <summary>ScoutCatalogHistoryPanelController: scout_history [UserScoutHistoryData + create_date], newest first.</summary>
		static void ScoutHistory(ServerState st, Call c)
		{
			c.Out["scout_history"] = new List<Map>(Bag(c.User).ScoutHistory);
		}

		// ---- items ----

		static Map HeldItem(int itemId, int count)
		{
			Map m = new Map();
			m["item_id"] = itemId;
			m["item_count"] = count;
			m["count"] = count;
			m["get_flg"] = 1;
			return m;
		}

		/// <summary>The account's items of a master table, {item_id: {item_id, item_count, count, get_flg}}.</summary>
		static Map HeldOf(ServerState st, User u, string table, Func<Dictionary<string, string>, bool> filter, bool withZero)
		{
			Map list = new Map();
			foreach (Dictionary<string, string> r in st.Dbs.MasterRows(table))
			{
				if (filter != null && !filter(r)) { continue; }
				int id = Databases.IntOf(r, "item_id");
				int n = Have(u, id);
				if (n > 0 || withZero) { list[S(id)] = HeldItem(id, n); }
			}
			return list;
		}

		/// <summary>UseItemTopPanelController / UseItemListPanel: item_list {item_id: UserUseItemData} of the m_item items held.</summary>
		static void ItemList(ServerState st, Call c)
		{
			c.Out["item_list"] = HeldOf(st, c.User, "m_item", null, false);
		}

		/// <summary>ItemTopPanelController: item_list {main, mob} of awakening items (m_arousal_item type 1 main, others mob).</summary>
		static void ItemListArousal(ServerState st, Call c)
		{
			Map list = new Map();
			list["main"] = HeldOf(st, c.User, "m_arousal_item", r => Databases.IntOf(r, "type") == 1, true);
			list["mob"] = HeldOf(st, c.User, "m_arousal_item", r => Databases.IntOf(r, "type") != 1, true);
			c.Out["item_list"] = list;
		}

		static void ItemListOverlimit(ServerState st, Call c)
		{
			c.Out["item_list"] = HeldOf(st, c.User, "m_over_limit_item", null, true);
		}

		/// <summary>UseItemCatalogController {item_id, select_id}: one catalog item is used and the chosen entry of m_catalog.item_data given; receive_flg.</summary>
		static void CatalogUse(ServerState st, Call c)
		{
			User u = c.User;
			int itemId = Wire.Int(c.Action, "item_id");
			int select = Wire.Int(c.Action, "select_id", -1);
			Dictionary<string, string> cat = Row(st, "m_catalog", "item_id", itemId);
			if (cat == null) { Fail(c, 500, "This item is not a catalog.", "40301"); return; }
			if (Have(u, itemId) <= 0) { Fail(c, 500, "You do not have this item.", "40302"); return; }
			object parsed;
			try { parsed = Wire.ParseJson(Text(cat, "item_data")); } catch (Exception) { parsed = null; }
			List<object> entries = parsed as List<object>;
			if (entries == null || select < 0 || select >= entries.Count) { Fail(c, 500, "Unknown choice.", "40303"); return; }
			Map entry = entries[select] as Map;
			List<Map> items = new List<Map>();
			if (entry != null && entry.ContainsKey("item_data"))
			{
				foreach (object o in Wire.List(entry, "item_data"))
				{
					Map m = o as Map;
					if (m != null) { items.Add(Item(Wire.Int(m, "item_type"), Wire.Int(m, "item_id"), Wire.Int(m, "item_quantity", Wire.Int(m, "item_count")))); }
				}
			}
			else if (entry != null)
			{
				items.Add(Item(Wire.Int(entry, "item_type"), Wire.Int(entry, "item_id"), Wire.Int(entry, "item_quantity", Wire.Int(entry, "item_count"))));
			}
			u.Items[itemId] = Have(u, itemId) - 1;
			GiveAll(st, u, items);
			c.Out["receive_flg"] = 1;
			c.Out["item_data"] = items;
		}

		/// <summary>MultiCatalogPanelController {multi_catalog_chara_id}: one pack item is used; the card (and its additional_item) given; item_data [ItemApiData].</summary>
		static void MultiCatalogUse(ServerState st, Call c)
		{
			User u = c.User;
			Dictionary<string, string> mc = Row(st, "m_multi_catalog_chara", "multi_catalog_chara_id", Wire.Int(c.Action, "multi_catalog_chara_id"));
			if (mc == null) { Fail(c, 500, "Unknown choice.", "40311"); return; }
			int itemId = Databases.IntOf(mc, "item_id");
			Dictionary<string, string> mi = Row(st, "m_multi_catalog_item", "item_id", itemId);
			if (mi != null && st.Now > DateOf(mi, "close_date", DateTime.MaxValue)) { Fail(c, 500, "This item has expired.", "40312"); return; }
			if (Have(u, itemId) <= 0) { Fail(c, 500, "You do not have this item.", "40302"); return; }
			u.Items[itemId] = Have(u, itemId) - 1;
			List<Map> items = new List<Map>();
			int charaId = Databases.IntOf(mc, "chara_id");
			UserChara got = st.AddChara(u, charaId);
			got.Lv = Math.Max(1, Databases.IntOf(mc, "lv", 1));
			items.Add(Item(5, charaId, 1));
			List<Map> extra = ItemsOf(Text(mc, "additional_item"));
			GiveAll(st, u, extra);
			items.AddRange(extra);
			c.Out["item_data"] = items;
		}

		// ---- shop ----

		/// <summary>PurchaseManager: payment_warning_flg, open_shop_data [{shop_id, lock_flg}] of the m_shop rows on sale now.</summary>
		static void ShopTop(ServerState st, Call c)
		{
			DateTime now = st.Now;
			List<object> list = new List<object>();
			foreach (Dictionary<string, string> r in st.Dbs.MasterRows("m_shop"))
			{
				if (!Within(r, "start_date", "end_date", now)) { continue; }
				Map m = new Map();
				m["shop_id"] = Databases.IntOf(r, "shop_id");
				m["lock_flg"] = 0;
				list.Add(m);
			}
			c.Out["payment_warning_flg"] = 0;
			c.Out["open_shop_data"] = list;
		}

		/// <summary>PurchaseManager.RequestUserBirthdayIndex {birthday} (yyyyMMdd): kept in user_param.birthday.</summary>
		static void Birthday(ServerState st, Call c)
		{
			string b = Wire.Str(c.Action, "birthday", "");
			DateTime d;
			if (!DateTime.TryParseExact(b, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out d) || d > st.Now) { Fail(c, 500, "The birthday is not valid.", "40401"); return; }
			c.User.Birthday = b;
			c.Out["birthday"] = b;
		}

		static List<Map> Page(List<Map> all, Call c)
		{
			int offset = Math.Max(0, Wire.Int(c.Action, "offset"));
			int limit = Wire.Int(c.Action, "limit", 20);
			if (limit <= 0) { limit = 20; }
			List<Map> page = new List<Map>();
			for (int i = offset; i < all.Count && page.Count < limit; i++) { page.Add(all[i]); }
			return page;
		}

		/// <summary>ShopLogPanelController {offset, limit}: get_history (stones bought; the billing stand-in never completes a purchase).</summary>
		static void HistoryGet(ServerState st, Call c)
		{
			c.Out["get_history"] = Page(Bag(c.User).GetHistory, c);
		}

		/// <summary>ShopUseLogPanelController {offset, limit}: use_history (stones spent on gachas and expansions).</summary>
		static void HistoryUse(ServerState st, Call c)
		{
			c.Out["use_history"] = Page(Bag(c.User).UseHistory, c);
		}

		/// <summary>Card slots: INCREMENT_MAX_CARD more up to MAX_CARD for INCREMENT_MAX_CARD_PAID_COIN stones.</summary>
		static void CardIncrement(ServerState st, Call c)
		{
			User u = c.User;
			int max = st.Dbs.ConfigInt("MAX_CARD", int.MaxValue);
			if (u.CharaMax >= max) { Fail(c, 500, "The member slots are at their maximum.", "40411"); return; }
			if (!PayStones(st, u, st.Dbs.ConfigInt("INCREMENT_MAX_CARD_PAID_COIN", 0), false, 3, 0)) { Fail(c, 500, "Not enough stones.", "40112"); return; }
			u.CharaMax = Math.Min(max, u.CharaMax + st.Dbs.ConfigInt("INCREMENT_MAX_CARD", 0));
			c.Out["chara_max"] = u.CharaMax;
		}

		/// <summary>Material storage: EXPAND_MAX_MATERIAL_STORAGE more up to MAX_MATERIAL_STORAGE for EXPAND_MAX_MATERIAL_STORAGE_PAID_COIN stones.</summary>
		static void MaterialStorageExpand(ServerState st, Call c)
		{
			User u = c.User;
			int max = st.Dbs.ConfigInt("MAX_MATERIAL_STORAGE", int.MaxValue);
			if (u.MaterialStorageMax >= max) { Fail(c, 500, "The material storage is at its maximum.", "40412"); return; }
			if (!PayStones(st, u, st.Dbs.ConfigInt("EXPAND_MAX_MATERIAL_STORAGE_PAID_COIN", 0), false, 11, 0)) { Fail(c, 500, "Not enough stones.", "40112"); return; }
			u.MaterialStorageMax = Math.Min(max, u.MaterialStorageMax + st.Dbs.ConfigInt("EXPAND_MAX_MATERIAL_STORAGE", 0));
			c.Out["material_storage_max"] = u.MaterialStorageMax;
		}

		// ---- serial codes ----

		static List<object> serials;

		/// <summary>The "serial_codes" list of seed.json: [{code, type ("code"|"word"), title, content, items [{item_type, item_id, item_quantity}], open_date?, close_date?}].</summary>
		static List<object> Serials()
		{
			if (serials != null) { return serials; }
			serials = new List<object>();
			string path = SeedPath();
			if (path == null) { return serials; }
			Map m = Wire.ParseJson(File.ReadAllText(path, Encoding.UTF8)) as Map;
			serials = Wire.List(m, "serial_codes");
			return serials;
		}

		/// <summary>The seed file the server was started with (--seed, else as Program finds it).</summary>
		static string SeedPath()
		{
			string[] args = Environment.GetCommandLineArgs();
			for (int i = 0; i + 1 < args.Length; i++)
			{
				if (args[i] == "--seed" && File.Exists(args[i + 1])) { return args[i + 1]; }
			}
			foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
			{
				for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
				{
					string p = Path.Combine(d.FullName, "stubs", "GameServer", "seed.json");
					if (File.Exists(p)) { return p; }
					p = Path.Combine(d.FullName, "seed.json");
					if (File.Exists(p)) { return p; }
				}
			}
			return null;
		}

		static void SerialCode(ServerState st, Call c) { Serial(st, c, "code"); }

		static void SerialWord(ServerState st, Call c) { Serial(st, c, "word"); }

		/// <summary>SerialTopPanelController {serial_code}: a known open code not yet used by this account sends its rewards as a mail.</summary>
		static void Serial(ServerState st, Call c, string kind)
		{
			string code = (Wire.Str(c.Action, "serial_code", "") ?? "").Trim();
			Map found = null;
			foreach (object o in Serials())
			{
				Map s = o as Map;
				if (s == null) { continue; }
				string type = Wire.Str(s, "type", "code");
				string sc = Wire.Str(s, "code", "");
				bool match = kind == "word" ? string.Equals(sc, code, StringComparison.Ordinal) : string.Equals(sc, code, StringComparison.OrdinalIgnoreCase);
				if (type == kind && match) { found = s; break; }
			}
			DateTime now = st.Now;
			DateTime open, close;
			if (found == null
				|| (DateTime.TryParse(Wire.Str(found, "open_date", ""), CultureInfo.InvariantCulture, DateTimeStyles.None, out open) && now < open)
				|| (DateTime.TryParse(Wire.Str(found, "close_date", ""), CultureInfo.InvariantCulture, DateTimeStyles.None, out close) && now > close))
			{
				Fail(c, 500, "This code is not valid.", "40501");
				return;
			}
			ShopBag b = Bag(c.User);
			string key = kind + ":" + Wire.Str(found, "code", "").ToUpperInvariant();
			if (b.SerialsUsed.Contains(key)) { Fail(c, 500, "This code has already been used.", "40502"); return; }
			b.SerialsUsed.Add(key);
			SendMail(st, c.User, found, "Serial code");
			c.Out["serial_code"] = code;
		}

		// ---- mail / gift box ----

		/// <summary>Puts a mail with rewards into the account's gift box (serial codes send theirs this way).</summary>
		public static void SendMail(ServerState st, User u, string title, string content, List<Map> items)
		{
			ShopBag b = Bag(u);
			ShopBag.Mail m = new ShopBag.Mail();
			m.Id = Api_UserData.UserId(u) + "-" + (++b.MailSeq).ToString("D6", CultureInfo.InvariantCulture);
			m.Title = title ?? "";
			m.Content = content ?? "";
			m.Items = items ?? new List<Map>();
			m.Created = st.Now;
			b.Mails.Insert(0, m);
		}

		/// <summary>Sends a mail of seed.json (a serial code's, or one of new_user.mails): title, content, items [{item_type, item_id, item_quantity}].</summary>
		public static void SendMail(ServerState st, User u, Map seedMail, string defaultTitle)
		{
			List<Map> items = new List<Map>();
			foreach (object o in Wire.List(seedMail, "items"))
			{
				Map m = o as Map;
				if (m != null) { items.Add(Item(Wire.Int(m, "item_type"), Wire.Int(m, "item_id"), Wire.Int(m, "item_quantity", Wire.Int(m, "item_count")))); }
			}
			SendMail(st, u, Wire.Str(seedMail, "title", defaultTitle), Wire.Str(seedMail, "content", ""), items);
		}

		static bool IsRead(ShopBag.Mail m) { return m.Read != DateTime.MinValue; }

		/// <summary>The deadline the client reads (MailData.OpenDeadline, HistoryDeadline): MAIL_OPEN_PERIOD days from the sending while unread, MAIL_HISTORY_PERIOD days from the opening once read.</summary>
		static DateTime Deadline(ServerState st, ShopBag.Mail m) { return IsRead(m) ? m.Read.AddDays(st.Dbs.ConfigInt("MAIL_HISTORY_PERIOD", 30)) : m.Created.AddDays(st.Dbs.ConfigInt("MAIL_OPEN_PERIOD", 30)); }

		/// <summary>The tab (mail_type) a mail is listed in: 3 (expired) from its deadline on, unless locked (a locked mail stays in its tab, 'Locked (Expired)', until it is unlocked), else 2 once read, else 1.</summary>
		public static int TabOf(ServerState st, ShopBag.Mail m) { return !m.Locked && st.Now >= Deadline(st, m) ? 3 : IsRead(m) ? 2 : 1; }

		static Map MailMap(User u, ShopBag.Mail m)
		{
			Map d = new Map();
			d["mail_unique_id"] = m.Id;
			d["user_id"] = Api_UserData.UserId(u);
			d["send_user_id"] = "0";
			d["send_user"] = "";
			d["title"] = m.Title;
			d["content"] = m.Content;
			d["status"] = IsRead(m) ? 2 : 1;
			d["gift_accept_flg"] = IsRead(m) ? 1 : 0;
			d["del_flg"] = 0;
			d["is_locked"] = m.Locked ? 1 : 0;
			d["create_date"] = Wire.Date(m.Created);
			d["update_date"] = Wire.Date(IsRead(m) ? m.Read : m.Created);
			d["system_update_date"] = Wire.Date(IsRead(m) ? m.Read : m.Created);
			d["mail_read_date"] = IsRead(m) ? Wire.Date(m.Read) : "";
			d["item_data"] = m.Items.Count > 0 ? JsonSerializer.Serialize(m.Items) : "";
			d["variable"] = "";
			return d;
		}

		/// <summary>MailResponse: the page {offset, limit} of a tab (mail_type 1 unread, 2 read, 3 expired), counts, expired_mail_flg, m_mail_datas; an expired mail goes MAIL_DELETEING_PERIOD days past its deadline (MailData.DeletingDeadline).</summary>
		static void MailPage(ServerState st, Call c, int tab)
		{
			ShopBag b = Bag(c.User);
			b.Mails.RemoveAll(m => TabOf(st, m) == 3 && st.Now >= Deadline(st, m).AddDays(st.Dbs.ConfigInt("MAIL_DELETEING_PERIOD", 7)));
			List<ShopBag.Mail> inTab = b.Mails.FindAll(m => TabOf(st, m) == tab);
			int offset = Math.Max(0, Wire.Int(c.Action, "offset"));
			int limit = Wire.Int(c.Action, "limit", st.Dbs.ConfigInt("MAIL_DISPLAY_COUNT_PER_PAGE", 20));
			if (limit <= 0) { limit = 20; }
			List<object> list = new List<object>();
			for (int i = offset; i < inTab.Count && list.Count < limit; i++) { list.Add(MailMap(c.User, inTab[i])); }
			c.Out["mail_list"] = list;
			c.Out["mail_all_count"] = inTab.Count;
			c.Out["mail_unread_count"] = b.Mails.FindAll(m => TabOf(st, m) == 1).Count;
			c.Out["locked_mail_count"] = LockedCount(c.User);
			c.Out["expired_mail_flg"] = b.Mails.Exists(m => TabOf(st, m) == 3) ? 1 : 0;
			Map contents = new Map();
			foreach (Dictionary<string, string> r in st.Dbs.MasterRows("m_mail_content")) { contents[Text(r, "content_id")] = Text(r, "content"); }
			c.Out["m_mail_datas"] = contents;
		}

		static int Tab(Call c) { int t = Wire.Int(c.Action, "mail_type", 1); return t == 2 || t == 3 ? t : 1; }

		static void MailList(ServerState st, Call c) { MailPage(st, c, Tab(c)); }

		/// <summary>Opens a mail: its rewards are given and it moves to the read tab; answers the items as message_list.</summary>
		static List<Map> Receive(ServerState st, User u, ShopBag.Mail m)
		{
			if (IsRead(m)) { return new List<Map>(); }
			m.Read = st.Now;
			GiveAll(st, u, m.Items);
			return m.Items;
		}

		static ShopBag.Mail FindMail(Call c)
		{
			string id = Wire.Str(c.Action, "mail_unique_id", "");
			return Bag(c.User).Mails.Find(m => m.Id == id);
		}

		/// <summary>MailMessageRepository read/one (and accept/one) {mail_unique_id, create_date}: message_list [ItemApiData] received.</summary>
		static void MailReadOne(ServerState st, Call c)
		{
			ShopBag.Mail m = FindMail(c);
			if (m == null) { Fail(c, 500, "This mail no longer exists.", "40601"); return; }
			if (TabOf(st, m) == 3) { Fail(c, 500, "This gift has expired.", "40603"); return; }
			c.Out["message_list"] = Receive(st, c.User, m);
			c.Out["locked_mail_count"] = LockedCount(c.User);
		}

		/// <summary>MailRepository accept/all: every mail of the unread tab is received; message_list of all rewards and the unread tab's first page.</summary>
		static void MailAcceptAll(ServerState st, Call c)
		{
			List<Map> got = new List<Map>();
			foreach (ShopBag.Mail m in Bag(c.User).Mails.FindAll(x => TabOf(st, x) == 1)) { got.AddRange(Receive(st, c.User, m)); }
			MailPage(st, c, 1);
			c.Out["message_list"] = got;
		}

		/// <summary>delete/one {mail_unique_id}: a read, unlocked mail is removed.</summary>
		static void MailDeleteOne(ServerState st, Call c)
		{
			ShopBag.Mail m = FindMail(c);
			if (m == null) { Fail(c, 500, "This mail no longer exists.", "40601"); return; }
			if (!IsRead(m) || m.Locked) { Fail(c, 500, "This mail cannot be deleted.", "40602"); return; }
			Bag(c.User).Mails.Remove(m);
			c.Out["locked_mail_count"] = LockedCount(c.User);
		}

		/// <summary>lock/one and unlock/one {mail_unique_id, create_date}: the mail's lock is set or cleared; answers locked_mail_count.</summary>
		static void MailLock(Call c, bool locked)
		{
			ShopBag.Mail m = FindMail(c);
			if (m == null) { Fail(c, 500, "This mail no longer exists.", "40601"); return; }
			m.Locked = locked;
			c.Out["locked_mail_count"] = LockedCount(c.User);
		}

		/// <summary>delete/all {mail_type}: the read, unlocked mails are removed; answers the tab's first page.</summary>
		static void MailDeleteAll(ServerState st, Call c)
		{
			Bag(c.User).Mails.RemoveAll(m => IsRead(m) && !m.Locked);
			MailPage(st, c, Tab(c));
		}
	}
}
