// The stand-in game server (stubs/GameServer): the hall and the minigames. Hall stage and save slots (top, edit
// get/set, cheers), wardrobe (costumes), ornaments, the hall shop (buy, sell, storage expansion), friend visits and
// likes, talks; Rabbit Run (scores); Mofu (care rewards toward next_mofu_pt, items, treasures, coin exchange). Each handler
// reads what the client's caller sends and answers the keys its reader reads, computed from the account's hall state
// and the master rows of 002_Rabbit/data/master_data_hall.sql. The pudding factory saves on the device only.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;

namespace GameServer
{
	public static class Api_Hall
	{
		/// <summary>One owned avatar item (idol, stage item, background, wall, roof).</summary>
		class OwnedItem
		{
			public int Id;
			public int Count = 1;
			public int Exp;
			public int TmpGauge;
			public DateTime DeliverDate;
			public DateTime Created;
			public bool New = true;
		}

		/// <summary>One save slot of the stage (slot 0 is the stage as it stands).</summary>
		class Slot
		{
			public string Name = "";
			public List<Map> Body = new List<Map>();
			public DateTime Updated;
			public bool New;
		}

		/// <summary>What the hall and the minigames keep per account (the account classes are not partial, so it lives here).</summary>
		class HallState
		{
			public Dictionary<int, OwnedItem> Items = new Dictionary<int, OwnedItem>();
			public Slot[] Slots = new Slot[SLOT_COUNT];
			/// <summary>chara_profile_id -> the idol item (costume) that character wears.</summary>
			public Dictionary<int, int> Wear = new Dictionary<int, int>();
			public int OrnamentMax;
			public int MusicId;
			public string Color = "FFFFFF";
			public Dictionary<int, int> ExchangeAll = new Dictionary<int, int>();
			public Dictionary<int, int> ExchangeToday = new Dictionary<int, int>();
			public DateTime ExchangeDay;
			public int LikeCount;
			/// <summary>user id -> the day this account last liked that hall.</summary>
			public Dictionary<int, DateTime> Liked = new Dictionary<int, DateTime>();
			/// <summary>user id -> when this account last looked at that hall.</summary>
			public Dictionary<int, DateTime> Visited = new Dictionary<int, DateTime>();
			/// <summary>the talks this account has read to the end</summary>
			public HashSet<int> TalksRead = new HashSet<int>();
			// Rabbit Run
			public int RunBest, RunPlays, RunItems, RunSubItems;
			// Mofu
			public int MofuPt, MofuCoin, MofuCares;
			public int NextMofuPt;
			public DateTime MofuVisit;
			public DateTime LastCare = DateTime.MinValue;
			public Dictionary<int, int> MofuItems = new Dictionary<int, int>();
			public HashSet<int> MofuNewItems = new HashSet<int>();
			public List<int> Treasures = new List<int>();
			public HashSet<int> NewTreasures = new HashSet<int>();
			public Dictionary<int, int> MofuExchanged = new Dictionary<int, int>();
		}

		const int SLOT_COUNT = 4;
		const int CATEGORY_IDOL = 1;
		const int PRICE_GOLD = 3, PRICE_SP = 14;
		const int LIMIT_ALL = 1, LIMIT_DAILY = 2;
		const int MOFU_COIN = 1, MOFU_CARE_ITEM = 2, MOFU_TREASURE = 3;
		// Rabbit.Model.Hall.STS_CD.HALL
		const string YELL_POINT_UPDATE_FAILED = "8001";
		const string AVATAR_SHOP_ZERO_BUY_REQUEST = "8101";
		const string AVATAR_SHOP_NOT_FOUND = "8102";
		const string AVATAR_SHOP_INVALID_COST_TYPE = "8104";
		const string AVATAR_SHOP_SHORTAGE_GOLD = "8105";
		const string AVATAR_SHOP_UPDATE_FAILED = "8106";
		const string TALK_NOT_FOUND = "8201";

		static readonly ConditionalWeakTable<User, HallState> states = new ConditionalWeakTable<User, HallState>();

		public static void Register(Dictionary<string, Handler> h)
		{
			h["user/hall/top/index"] = TopIndex;
			h["user/hall/top/yell"] = Yell;
			h["user/hall/edit/get"] = EditGet;
			h["user/hall/edit/set"] = EditSet;
			h["user/hall/backstage/get_costume"] = GetCostume;
			h["user/hall/backstage/change_costume"] = ChangeCostume;
			h["user/hall/backstage/get_ornament"] = GetOrnament;
			h["user/hall/exchange/index"] = ExchangeIndex;
			h["user/hall/exchange/buy"] = ExchangeBuy;
			h["user/hall/exchange/sell"] = ExchangeSell;
			h["user/hall/ornament/get_count"] = OrnamentGetCount;
			h["user/hall/ornament/increment"] = OrnamentIncrement;
			h["user/hall/friend/detail"] = FriendDetail;
			h["user/hall/friend/like"] = FriendLike;
			h["user/hall/talk/index"] = TalkIndex;
			h["user/hall/talk/read"] = TalkRead;
			h["event/minigame/run/list/index"] = RunList;
			h["event/minigame/run/result/index"] = RunResult;
			h["event/minigame/mofu/top"] = MofuTop;
			h["event/minigame/mofu/care"] = MofuCare;
			h["event/minigame/mofu/item/list"] = MofuItemList;
			h["event/minigame/mofu/item/use"] = MofuItemUse;
			h["event/minigame/mofu/item/treasure/list"] = MofuTreasureList;
			h["event/minigame/mofu/exchange/list"] = MofuExchangeList;
			h["event/minigame/mofu/exchange/result"] = MofuExchangeResult;
		}

		static void Fail(Call c, string message, string code)
		{
			c.Status = 500;
			c.Message = message;
			c.Code = code;
		}

		// ---- state and master ----

		/// <summary>The account's hall; a new one owns every avatar item the shop does not sell, placed on the stage.</summary>
		static HallState Of(ServerState st, User u)
		{
			HallState s;
			if (states.TryGetValue(u, out s)) { return s; }
			s = new HallState();
			DateTime now = st.Now;
			HashSet<int> sold = new HashSet<int>();
			foreach (Dictionary<string, string> e in st.Dbs.MasterRows("m_avatar_exchange")) { sold.Add(Databases.IntOf(e, "avatar_item_id")); }
			for (int i = 0; i < SLOT_COUNT; i++) { s.Slots[i] = new Slot(); }
			s.Slots[0].Updated = now;
			int idols = 0;
			foreach (Dictionary<string, string> r in Sorted(st.Dbs.MasterRows("m_avatar_item"), "avatar_item_id"))
			{
				int id = Databases.IntOf(r, "avatar_item_id");
				if (sold.Contains(id)) { continue; }
				OwnedItem it = Give(s, id, 1, now);
				int category = Databases.IntOf(r, "category");
				if (category == CATEGORY_IDOL)
				{
					int profile = Databases.IntOf(r, "chara_profile_id");
					if (s.Wear.ContainsKey(profile)) { continue; }
					s.Wear[profile] = id;
					// idols stand in a row across the stage front, alternately facing left and right
					s.Slots[0].Body.Add(Body(id, -240f + 160f * idols, -120f, idols, idols % 2));
					idols++;
				}
				else if (category != 2)
				{
					// background, wall and roof: one of each is set
					if (!s.Slots[0].Body.Exists(b => Category(st, Wire.Int(b, "avatar_item_id")) == category)) { s.Slots[0].Body.Add(Body(id, 0f, 0f, 0, 0)); }
				}
				it.DeliverDate = now;
			}
			s.OrnamentMax = st.Dbs.ConfigInt("HALL_ORNAMENT_START_MAX", 30);
			foreach (Dictionary<string, string> m in Sorted(st.Dbs.MasterRows("m_music"), "music_id")) { s.MusicId = Databases.IntOf(m, "music_id"); break; }
			s.NextMofuPt = MofuTarget(0);
			s.MofuVisit = now;
			states.Add(u, s);
			return s;
		}

		static OwnedItem Give(HallState s, int id, int count, DateTime now)
		{
			OwnedItem it;
			if (s.Items.TryGetValue(id, out it))
			{
				it.Count += count;
				it.New = true;
				return it;
			}
			it = new OwnedItem { Id = id, Count = count, Created = now, DeliverDate = now };
			s.Items[id] = it;
			return it;
		}

		static Map Body(int id, float x, float y, int z, int direction)
		{
			Map b = new Map();
			b["avatar_item_id"] = id;
			b["x"] = x;
			b["y"] = y;
			b["z"] = z;
			b["direction"] = direction;
			return b;
		}

		static List<Dictionary<string, string>> Sorted(List<Dictionary<string, string>> rows, string key)
		{
			rows.Sort((a, b) => Databases.IntOf(a, key).CompareTo(Databases.IntOf(b, key)));
			return rows;
		}

		static Dictionary<string, string> Row(ServerState st, string table, string key, int id)
		{
			foreach (Dictionary<string, string> r in st.Dbs.MasterRows(table))
			{
				if (Databases.IntOf(r, key) == id) { return r; }
			}
			return null;
		}

		static Dictionary<string, string> Item(ServerState st, int id) { return Row(st, "m_avatar_item", "avatar_item_id", id); }

		static int Category(ServerState st, int id) { return Databases.IntOf(Item(st, id), "category"); }

		static string Num(float v) { return v.ToString("0.###", CultureInfo.InvariantCulture); }

		static float Float(Map m, string key)
		{
			object v;
			if (m == null || !m.TryGetValue(key, out v) || v == null) { return 0f; }
			float f;
			return float.TryParse(Convert.ToString(v, CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out f) ? f : 0f;
		}

		// ---- levels and cheers ----

		/// <summary>Exp per level: the item's max_exp spread evenly over its levels.</summary>
		static int PerLevel(Dictionary<string, string> m)
		{
			int maxLv = Math.Max(1, Databases.IntOf(m, "max_lv", 1));
			return maxLv <= 1 ? 0 : Math.Max(1, Databases.IntOf(m, "max_exp") / (maxLv - 1));
		}

		static int Level(Dictionary<string, string> m, int exp)
		{
			int maxLv = Math.Max(1, Databases.IntOf(m, "max_lv", 1));
			int per = PerLevel(m);
			return per == 0 ? 1 : Math.Min(maxLv, 1 + exp / per);
		}

		/// <summary>The cheer gauge now: the stored gauge plus one point each ADD_YELL_SECOND since the last delivery, up to pool_exp.</summary>
		static int Gauge(ServerState st, OwnedItem it, Dictionary<string, string> m)
		{
			int step = Math.Max(1, st.Dbs.ConfigInt("ADD_YELL_SECOND", 60));
			int gained = (int)((st.Now - it.DeliverDate).TotalSeconds / step);
			return Math.Min(Databases.IntOf(m, "pool_exp"), it.TmpGauge + Math.Max(0, gained));
		}

		/// <summary>When the gauge of an item will be full (the local notification of UserHallEditSetResponse / yell).</summary>
		static DateTime FullAt(ServerState st, OwnedItem it, Dictionary<string, string> m)
		{
			int step = Math.Max(1, st.Dbs.ConfigInt("ADD_YELL_SECOND", 60));
			int missing = Math.Max(0, Databases.IntOf(m, "pool_exp") - it.TmpGauge);
			return it.DeliverDate.AddSeconds((double)missing * step);
		}

		/// <summary>The motions an item has learned (m_avatar_unlock up to its level).</summary>
		static List<object> Motions(ServerState st, int id, int lv)
		{
			List<object> l = new List<object>();
			foreach (Dictionary<string, string> r in Sorted(st.Dbs.MasterRows("m_avatar_unlock"), "unlock_lv"))
			{
				if (Databases.IntOf(r, "avatar_item_id") == id && Databases.IntOf(r, "unlock_lv") <= lv) { l.Add(Databases.IntOf(r, "motion_id")); }
			}
			return l;
		}

		/// <summary>The skill the item has at its level (the highest m_avatar_skill row at or below it), 0 when none.</summary>
		static int Skill(ServerState st, int id, int lv)
		{
			int skill = 0, best = -1;
			foreach (Dictionary<string, string> r in st.Dbs.MasterRows("m_avatar_skill"))
			{
				int at = Databases.IntOf(r, "avatar_lv");
				if (Databases.IntOf(r, "avatar_item_id") == id && at <= lv && at > best) { best = at; skill = Databases.IntOf(r, "skill_id"); }
			}
			return skill;
		}

		static int SetCount(HallState s, int slot, int id)
		{
			int n = 0;
			foreach (Map b in s.Slots[slot].Body) { if (Wire.Int(b, "avatar_item_id") == id) { n++; } }
			return n;
		}

		/// <summary>UserHallTopIndexResponse.UserAvatarItemInfo / UserAvatarItemInfoResponse / UserAvatarItemData.</summary>
		static Map Info(ServerState st, HallState s, OwnedItem it)
		{
			Dictionary<string, string> m = Item(st, it.Id);
			int lv = Level(m, it.Exp);
			int per = PerLevel(m);
			int maxLv = Math.Max(1, Databases.IntOf(m, "max_lv", 1));
			Map r = new Map();
			r["avatar_item_id"] = it.Id;
			r["lv"] = lv;
			r["exp"] = it.Exp;
			// the exp at which the current level began (AvatarCostumeDetailModel: gained = exp - this)
			r["exp_from_current_level"] = (lv - 1) * per;
			r["exp_to_next_level"] = lv >= maxLv ? 0 : lv * per - it.Exp;
			r["exp_tmp_gauge"] = it.TmpGauge;
			r["exp_deliver_date"] = Wire.Date(it.DeliverDate);
			r["skill_id"] = Skill(st, it.Id, lv);
			r["count"] = it.Count;
			r["rare"] = Databases.IntOf(m, "rare");
			r["new_flg"] = it.New ? 1 : 0;
			r["wear_flg"] = SetCount(s, 0, it.Id) > 0 ? 1 : 0;
			r["create_date"] = Wire.Date(it.Created);
			r["motion_list"] = Motions(st, it.Id, lv);
			for (int i = 0; i < SLOT_COUNT; i++) { r["set_count_" + i.ToString(CultureInfo.InvariantCulture)] = SetCount(s, i, it.Id); }
			return r;
		}

		static List<object> Infos(ServerState st, HallState s, Predicate<int> category)
		{
			List<object> l = new List<object>();
			List<int> ids = new List<int>(s.Items.Keys);
			ids.Sort();
			foreach (int id in ids)
			{
				if (s.Items[id].Count <= 0 || !category(Category(st, id))) { continue; }
				l.Add(Info(st, s, s.Items[id]));
			}
			return l;
		}

		static Map SlotMap(HallState s, int n)
		{
			Slot slot = s.Slots[n];
			Map m = new Map();
			m["slot_number"] = n;
			m["name"] = slot.Name;
			m["new_flg"] = slot.New ? 1 : 0;
			m["update_date"] = Wire.Date(slot.Updated == DateTime.MinValue ? new DateTime(2000, 1, 1) : slot.Updated);
			List<object> body = new List<object>();
			foreach (Map b in slot.Body)
			{
				// AvatarSet.Body parses x and y with float.Parse of a string
				Map o = new Map();
				o["avatar_item_id"] = Wire.Int(b, "avatar_item_id");
				o["x"] = Num(Float(b, "x"));
				o["y"] = Num(Float(b, "y"));
				o["z"] = Wire.Int(b, "z");
				o["direction"] = Wire.Int(b, "direction");
				body.Add(o);
			}
			m["body"] = body;
			return m;
		}

		static List<object> WearInfo(HallState s)
		{
			List<object> l = new List<object>();
			List<int> profiles = new List<int>(s.Wear.Keys);
			profiles.Sort();
			foreach (int p in profiles)
			{
				Map m = new Map();
				m["chara_profile_id"] = p;
				m["avatar_item_id"] = s.Wear[p];
				l.Add(m);
			}
			return l;
		}

		/// <summary>The earliest time a placed idol's cheer gauge fills (none: no key).</summary>
		static void NotifyYell(ServerState st, HallState s, Call c)
		{
			DateTime best = DateTime.MaxValue;
			foreach (OwnedItem it in s.Items.Values)
			{
				Dictionary<string, string> m = Item(st, it.Id);
				if (Databases.IntOf(m, "category") != CATEGORY_IDOL || SetCount(s, 0, it.Id) == 0 || Databases.IntOf(m, "pool_exp") <= 0) { continue; }
				DateTime at = FullAt(st, it, m);
				if (at > st.Now && at < best) { best = at; }
			}
			if (best != DateTime.MaxValue) { c.Out["notify_yell_date"] = Wire.Date(best); }
		}

		// ---- hall top, cheers, slots ----

		/// <summary>HallTopRepository: no parameters -> UserHallTopIndexResponse.</summary>
		static void TopIndex(ServerState st, Call c)
		{
			User u = c.User;
			HallState s = Of(st, u);
			c.Out["is_open"] = 1;
			Map status = new Map();
			status["music_id"] = s.MusicId;
			int lead = 0;
			foreach (Map b in s.Slots[0].Body) { int id = Wire.Int(b, "avatar_item_id"); if (Category(st, id) == CATEGORY_IDOL) { lead = id; break; } }
			status["avatar_item_id"] = lead;
			status["color"] = s.Color;
			status["comment"] = u.Comment ?? "";
			status["ornament_max"] = s.OrnamentMax;
			c.Out["user_hall_status"] = status;
			List<object> sets = new List<object>();
			for (int i = 0; i < SLOT_COUNT; i++) { sets.Add(SlotMap(s, i)); }
			c.Out["avatar_set"] = sets;
			c.Out["user_avatar_item_info"] = Infos(st, s, cat => true);
			List<object> music = new List<object>();
			foreach (Dictionary<string, string> m in Sorted(st.Dbs.MasterRows("m_music"), "music_id")) { music.Add(Databases.IntOf(m, "music_id")); }
			c.Out["music_list"] = music;
			c.Out["chara_wear_info"] = WearInfo(s);
			c.Out["like_count"] = s.LikeCount;
			c.Out["talk_unread"] = Talks(st, s).FindAll(id => !s.TalksRead.Contains(id)).Count;
			List<object> friends = new List<object>();
			Dictionary<int, DateTime> mine = Api_Story.Of(u).Friends;
			foreach (User o in st.AllUsers())
			{
				if (o != u && mine.ContainsKey(o.Id)) { friends.Add(FriendEntry(st, u, o, true)); }
			}
			// other halls to visit after the friends: accounts that are not friends, up to five
			int others = 0;
			foreach (User o in st.AllUsers())
			{
				if (others >= 5) { break; }
				if (o == u || mine.ContainsKey(o.Id) || (o.Status != 0 && o.Status != 200)) { continue; }
				friends.Add(FriendEntry(st, u, o, false));
				others++;
			}
			c.Out["friend_list"] = friends;
			// the NEW marks were shown with this answer
			foreach (OwnedItem it in s.Items.Values) { it.New = false; }
		}

		/// <summary>Rabbit.Hall.Friend.FriendResponse of account o as u sees it.</summary>
		static Map FriendEntry(ServerState st, User u, User o, bool friend)
		{
			HallState me = Of(st, u);
			HallState hall = Of(st, o);
			string[] deck;
			o.Decks.TryGetValue(o.MainDeckNo, out deck);
			UserChara center = deck != null ? Api_UserData.Find(o, deck[2]) : null;
			Dictionary<string, string> cm = center != null ? st.Dbs.Chara(center.CharaId) : new Dictionary<string, string>();
			Map m = new Map();
			m["friend_flg"] = friend ? 1 : 0;
			m["user_id"] = Api_UserData.UserId(o);
			m["rank"] = o.Rank;
			m["main_center_chara_id"] = center != null ? center.CharaId : 0;
			m["main_center_chara_lv"] = center != null ? center.Lv : 0;
			m["main_center_chara_arousal_count"] = 0;
			m["main_center_chara_center_skill_id"] = Databases.IntOf(cm, "center_skill_id");
			m["main_center_chara_appeal_skill_id"] = Databases.IntOf(cm, "appeal_skill_id");
			m["main_center_chara_center_skill_lv"] = center != null ? center.CenterSkillLv : 0;
			m["main_center_chara_appeal_skill_lv"] = center != null ? center.AppealSkillLv : 0;
			m["main_center_chara_red_value"] = center != null ? center.Red : 0;
			m["main_center_chara_green_value"] = center != null ? center.Green : 0;
			m["main_center_chara_blue_value"] = center != null ? center.Blue : 0;
			m["main_center_chara_red_up_status"] = 0;
			m["main_center_chara_green_up_status"] = 0;
			m["main_center_chara_blue_up_status"] = 0;
			m["main_deck_no"] = o.MainDeckNo;
			m["nickname"] = o.Nickname ?? "";
			m["pins_id"] = o.PinsId;
			m["tutorial_step"] = o.TutorialStep;
			m["comment"] = o.Comment ?? "";
			m["my_invite_code"] = o.InviteCode ?? "";
			m["last_login_date"] = Wire.Date(o.LastLogin == DateTime.MinValue ? o.Created : o.LastLogin);
			DateTime since;
			Api_Story.Of(u).Friends.TryGetValue(o.Id, out since);
			m["friend_update_date"] = Wire.Date(hall.Slots[0].Updated > since ? hall.Slots[0].Updated : since);
			DateTime seen;
			m["new_flg"] = !me.Visited.TryGetValue(o.Id, out seen) || hall.Slots[0].Updated > seen ? 1 : 0;
			DateTime liked;
			m["liked_flg"] = me.Liked.TryGetValue(o.Id, out liked) && liked.Date == st.Now.Date ? 1 : 0;
			return m;
		}

		/// <summary>
		/// UserHallTopYellRepository {avatar_item_id}: the idol's cheer gauge is collected into its exp (up to
		/// max_exp); answers lv_up_flg, modal_message (what the new levels taught), the item's info and when the
		/// emptied gauge will be full again.
		/// </summary>
		static void Yell(ServerState st, Call c)
		{
			HallState s = Of(st, c.User);
			int id = Wire.Int(c.Action, "avatar_item_id");
			OwnedItem it;
			Dictionary<string, string> m = Item(st, id);
			if (!s.Items.TryGetValue(id, out it) || Databases.IntOf(m, "category") != CATEGORY_IDOL) { Fail(c, "no such idol", YELL_POINT_UPDATE_FAILED); return; }
			int before = Level(m, it.Exp);
			int gauge = Gauge(st, it, m);
			it.Exp = Math.Min(Databases.IntOf(m, "max_exp"), it.Exp + gauge);
			it.TmpGauge = 0;
			it.DeliverDate = st.Now;
			int after = Level(m, it.Exp);
			List<string> learned = new List<string>();
			foreach (Dictionary<string, string> r in Sorted(st.Dbs.MasterRows("m_avatar_unlock"), "unlock_lv"))
			{
				int at = Databases.IntOf(r, "unlock_lv");
				if (Databases.IntOf(r, "avatar_item_id") != id || at <= before || at > after) { continue; }
				Dictionary<string, string> motion = Row(st, "m_avatar_motion", "motion_id", Databases.IntOf(r, "motion_id"));
				if (motion != null && !string.IsNullOrEmpty(motion["name"])) { learned.Add(motion["name"]); }
			}
			foreach (Dictionary<string, string> r in st.Dbs.MasterRows("m_avatar_skill"))
			{
				int at = Databases.IntOf(r, "avatar_lv");
				if (Databases.IntOf(r, "avatar_item_id") == id && at > before && at <= after && !string.IsNullOrEmpty(r["name"])) { learned.Add(r["name"]); }
			}
			c.Out["lv_up_flg"] = after > before;
			c.Out["modal_message"] = after > before ? string.Join("\n", learned.ToArray()) : "";
			c.Out["user_avatar_item_info"] = Info(st, s, it);
			if (Databases.IntOf(m, "pool_exp") > 0) { c.Out["notify_yell_date"] = Wire.Date(FullAt(st, it, m)); }
		}

		/// <summary>UserHallEditGetRepository {slot_number} -> avatar_set (that slot), chara_wear_info.</summary>
		static void EditGet(ServerState st, Call c)
		{
			HallState s = Of(st, c.User);
			int n = Wire.Int(c.Action, "slot_number", -1);
			if (n < 0 || n >= SLOT_COUNT) { Fail(c, "no such slot " + n, AVATAR_SHOP_UPDATE_FAILED); return; }
			s.Slots[n].New = false;
			c.Out["avatar_set"] = SlotMap(s, n);
			c.Out["chara_wear_info"] = WearInfo(s);
		}

		/// <summary>
		/// UserHallEditRepository {slot_number, name, avatar_set: JsonUtility JSON {"body":[{avatar_item_id,x,y,z,
		/// direction}]}}: the slot takes the layout (only owned items, no more copies than owned); slot 0 is the stage,
		/// and the idols on it become what their characters wear. Answers update_date, name, user_avatar_item_info,
		/// chara_wear_info, notify_yell_date.
		/// </summary>
		static void EditSet(ServerState st, Call c)
		{
			HallState s = Of(st, c.User);
			int n = Wire.Int(c.Action, "slot_number", -1);
			if (n < 0 || n >= SLOT_COUNT) { Fail(c, "no such slot " + n, AVATAR_SHOP_UPDATE_FAILED); return; }
			Map set;
			try { set = Wire.ParseJson(Wire.Str(c.Action, "avatar_set", "{}")) as Map; }
			catch (Exception) { set = null; }
			if (set == null) { Fail(c, "avatar_set is not a JSON object", AVATAR_SHOP_UPDATE_FAILED); return; }
			List<Map> body = new List<Map>();
			Dictionary<int, int> used = new Dictionary<int, int>();
			foreach (object o in Wire.List(set, "body"))
			{
				Map b = o as Map;
				if (b == null) { continue; }
				int id = Wire.Int(b, "avatar_item_id");
				OwnedItem it;
				int alreadyUsed;
				used.TryGetValue(id, out alreadyUsed);
				if (!s.Items.TryGetValue(id, out it) || alreadyUsed >= it.Count) { Fail(c, "avatar item " + id + " is not owned (enough)", AVATAR_SHOP_UPDATE_FAILED); return; }
				used[id] = alreadyUsed + 1;
				body.Add(Body(id, Float(b, "x"), Float(b, "y"), Wire.Int(b, "z"), Wire.Int(b, "direction")));
			}
			Slot slot = s.Slots[n];
			slot.Body = body;
			string name = Wire.Str(c.Action, "name");
			if (name != null) { slot.Name = name; }
			slot.Updated = st.Now;
			slot.New = false;
			if (n == 0)
			{
				foreach (Map b in body)
				{
					int id = Wire.Int(b, "avatar_item_id");
					Dictionary<string, string> m = Item(st, id);
					if (Databases.IntOf(m, "category") == CATEGORY_IDOL) { s.Wear[Databases.IntOf(m, "chara_profile_id")] = id; }
				}
			}
			c.Out["update_date"] = Wire.Date(slot.Updated);
			c.Out["name"] = slot.Name;
			c.Out["user_avatar_item_info"] = Infos(st, s, cat => true);
			c.Out["chara_wear_info"] = WearInfo(s);
			NotifyYell(st, s, c);
		}

		// ---- wardrobe and ornaments ----

		/// <summary>HallBackstageGetCostumeRepository: the idol items (costumes) and what each character wears.</summary>
		static void GetCostume(ServerState st, Call c)
		{
			HallState s = Of(st, c.User);
			c.Out["user_avatar_item_info"] = Infos(st, s, cat => cat == CATEGORY_IDOL);
			c.Out["chara_wear_info"] = WearInfo(s);
		}

		/// <summary>
		/// HallBackstageChangeCostumeRepository {chara_profile_id, costume_id}: the character wears its owned idol item
		/// of that costume; where it stands on a slot's stage, the worn item takes the old one's place.
		/// </summary>
		static void ChangeCostume(ServerState st, Call c)
		{
			HallState s = Of(st, c.User);
			int profile = Wire.Int(c.Action, "chara_profile_id");
			int costume = Wire.Int(c.Action, "costume_id");
			OwnedItem found = null;
			foreach (OwnedItem it in s.Items.Values)
			{
				Dictionary<string, string> m = Item(st, it.Id);
				if (Databases.IntOf(m, "category") == CATEGORY_IDOL && Databases.IntOf(m, "chara_profile_id") == profile && Databases.IntOf(m, "costume_id") == costume) { found = it; break; }
			}
			if (found == null) { Fail(c, "costume " + costume + " of character " + profile + " is not owned", AVATAR_SHOP_NOT_FOUND); return; }
			int old;
			if (s.Wear.TryGetValue(profile, out old) && old != found.Id)
			{
				foreach (Slot slot in s.Slots)
				{
					foreach (Map b in slot.Body) { if (Wire.Int(b, "avatar_item_id") == old) { b["avatar_item_id"] = found.Id; } }
				}
			}
			s.Wear[profile] = found.Id;
			found.New = false;
			c.Out["user_avatar_item_info"] = Info(st, s, found);
		}

		/// <summary>HallOrnamentRepository: the items other than idols and the ornament storage size.</summary>
		static void GetOrnament(ServerState st, Call c)
		{
			HallState s = Of(st, c.User);
			c.Out["user_avatar_item_info"] = Infos(st, s, cat => cat != CATEGORY_IDOL);
			Map status = new Map();
			status["ornament_max"] = s.OrnamentMax;
			c.Out["user_hall_status"] = status;
		}

		static int OrnamentCount(ServerState st, HallState s)
		{
			int n = 0;
			foreach (OwnedItem it in s.Items.Values) { if (Category(st, it.Id) != CATEGORY_IDOL) { n += it.Count; } }
			return n;
		}

		static void NewDay(ServerState st, HallState s)
		{
			if (s.ExchangeDay.Date != st.Now.Date) { s.ExchangeToday.Clear(); s.ExchangeDay = st.Now; }
		}

		static Map Counts(Dictionary<int, int> d)
		{
			Map m = new Map();
			foreach (KeyValuePair<int, int> kv in d) { m[kv.Key.ToString(CultureInfo.InvariantCulture)] = kv.Value; }
			return m;
		}

		/// <summary>HallShopRepository: purchases per exchange id (all time, today), owned items, ornament count and max.</summary>
		static void ExchangeIndex(ServerState st, Call c)
		{
			HallState s = Of(st, c.User);
			NewDay(st, s);
			c.Out["all_exchange_count"] = Counts(s.ExchangeAll);
			c.Out["today_exchange_count"] = Counts(s.ExchangeToday);
			c.Out["user_avatar_item_info"] = Infos(st, s, cat => true);
			c.Out["ornament_count"] = OrnamentCount(st, s);
			c.Out["ornament_max"] = s.OrnamentMax;
			c.Out["is_open"] = 1;
		}

		/// <summary>
		/// ExchangeRepository {exchange_items: {exchange_id: count}}: each line is checked against the master (open
		/// window, limit per all time or per day, price in gold or sp) and storage; all is paid and given at once.
		/// Money reaches the client through user_data.
		/// </summary>
		static void ExchangeBuy(ServerState st, Call c)
		{
			User u = c.User;
			HallState s = Of(st, u);
			NewDay(st, s);
			Map lines = c.Action.ContainsKey("exchange_items") ? c.Action["exchange_items"] as Map : null;
			if (lines == null || lines.Count == 0) { Fail(c, "nothing to buy", AVATAR_SHOP_ZERO_BUY_REQUEST); return; }
			int gold = 0, sp = 0, ornaments = 0;
			List<KeyValuePair<Dictionary<string, string>, int>> buy = new List<KeyValuePair<Dictionary<string, string>, int>>();
			foreach (KeyValuePair<string, object> kv in lines)
			{
				int exchangeId;
				int.TryParse(kv.Key, NumberStyles.Integer, CultureInfo.InvariantCulture, out exchangeId);
				int count = Wire.Int(lines, kv.Key);
				if (count <= 0) { Fail(c, "count must be above zero", AVATAR_SHOP_ZERO_BUY_REQUEST); return; }
				Dictionary<string, string> e = Row(st, "m_avatar_exchange", "exchange_id", exchangeId);
				DateTime open, close;
				if (e == null || !DateTime.TryParse(e["open_date"], CultureInfo.InvariantCulture, DateTimeStyles.None, out open)
					|| !DateTime.TryParse(e["close_date"], CultureInfo.InvariantCulture, DateTimeStyles.None, out close) || st.Now < open || st.Now > close)
				{
					Fail(c, "exchange " + exchangeId + " is not on sale", AVATAR_SHOP_NOT_FOUND);
					return;
				}
				int limit = Databases.IntOf(e, "limit_count");
				int all, today;
				s.ExchangeAll.TryGetValue(exchangeId, out all);
				s.ExchangeToday.TryGetValue(exchangeId, out today);
				int type = Databases.IntOf(e, "limit_type");
				if ((type == LIMIT_ALL && all + count > limit) || (type == LIMIT_DAILY && today + count > limit)) { Fail(c, "exchange " + exchangeId + " is over its limit", AVATAR_SHOP_NOT_FOUND); return; }
				int price = Databases.IntOf(e, "price") * count;
				int priceType = Databases.IntOf(e, "price_item_type");
				if (priceType == PRICE_GOLD) { gold += price; }
				else if (priceType == PRICE_SP) { sp += price; }
				else { Fail(c, "price type " + priceType, AVATAR_SHOP_INVALID_COST_TYPE); return; }
				if (Category(st, Databases.IntOf(e, "avatar_item_id")) != CATEGORY_IDOL) { ornaments += count; }
				buy.Add(new KeyValuePair<Dictionary<string, string>, int>(e, count));
			}
			if (u.GameCoin < gold || u.Sp < sp) { Fail(c, "not enough gold", AVATAR_SHOP_SHORTAGE_GOLD); return; }
			if (ornaments > 0 && OrnamentCount(st, s) + ornaments > s.OrnamentMax) { Fail(c, "ornament storage is full", AVATAR_SHOP_UPDATE_FAILED); return; }
			u.GameCoin -= gold;
			u.Sp -= sp;
			foreach (KeyValuePair<Dictionary<string, string>, int> b in buy)
			{
				int exchangeId = Databases.IntOf(b.Key, "exchange_id");
				int have;
				s.ExchangeAll.TryGetValue(exchangeId, out have);
				s.ExchangeAll[exchangeId] = have + b.Value;
				s.ExchangeToday.TryGetValue(exchangeId, out have);
				s.ExchangeToday[exchangeId] = have + b.Value;
				Give(s, Databases.IntOf(b.Key, "avatar_item_id"), b.Value, st.Now);
			}
			c.Out["all_exchange_count"] = Counts(s.ExchangeAll);
			c.Out["today_exchange_count"] = Counts(s.ExchangeToday);
			c.Out["ornament_count"] = OrnamentCount(st, s);
			c.Out["ornament_max"] = s.OrnamentMax;
		}

		/// <summary>
		/// OrnamentSellRepository {exchange_items: {avatar_item_id: count}}: copies not placed on any slot are sold
		/// for the master's sell_price each; answers game_coin_rise.
		/// </summary>
		static void ExchangeSell(ServerState st, Call c)
		{
			User u = c.User;
			HallState s = Of(st, u);
			Map lines = c.Action.ContainsKey("exchange_items") ? c.Action["exchange_items"] as Map : null;
			if (lines == null || lines.Count == 0) { Fail(c, "nothing to sell", AVATAR_SHOP_ZERO_BUY_REQUEST); return; }
			int rise = 0;
			foreach (KeyValuePair<string, object> kv in lines)
			{
				int id;
				int.TryParse(kv.Key, NumberStyles.Integer, CultureInfo.InvariantCulture, out id);
				int count = Wire.Int(lines, kv.Key);
				OwnedItem it;
				Dictionary<string, string> m = Item(st, id);
				if (count <= 0 || !s.Items.TryGetValue(id, out it) || Databases.IntOf(m, "category") == CATEGORY_IDOL) { Fail(c, "item " + id + " cannot be sold", AVATAR_SHOP_NOT_FOUND); return; }
			}
			foreach (KeyValuePair<string, object> kv in lines)
			{
				int id = int.Parse(kv.Key, CultureInfo.InvariantCulture);
				int count = Wire.Int(lines, kv.Key);
				OwnedItem it = s.Items[id];
				it.Count -= count;
				if (it.Count <= 0) { s.Items.Remove(id); }
				// what was sold from a stage comes off it (the client has asked whether to sell a placed ornament)
				for (int i = 0; i < SLOT_COUNT; i++) { while (SetCount(s, i, id) > Math.Max(it.Count, 0)) { s.Slots[i].Body.Remove(s.Slots[i].Body.Find(b => Wire.Int(b, "avatar_item_id") == id)); } }
				rise += Databases.IntOf(Item(st, id), "sell_price") * count;
			}
			u.GameCoin += rise;
			c.Out["game_coin_rise"] = rise;
		}

		/// <summary>ShopTopPanelController: the ornament storage size.</summary>
		static void OrnamentGetCount(ServerState st, Call c)
		{
			HallState s = Of(st, c.User);
			c.Out["ornament_max"] = s.OrnamentMax;
			c.Out["ornament_count"] = OrnamentCount(st, s);
		}

		/// <summary>
		/// ExpendOrnamentManager: storage grows by INCREMENT_MAX_ORNAMENT (up to MAX_ORNAMENT) for
		/// INCREMENT_MAX_ORNAMENT_PAID_COIN stones, free ones first (UtilComponent.GetAfterConsumedStoneCountList).
		/// </summary>
		static void OrnamentIncrement(ServerState st, Call c)
		{
			User u = c.User;
			HallState s = Of(st, u);
			int cost = st.Dbs.ConfigInt("INCREMENT_MAX_ORNAMENT_PAID_COIN", 10);
			if (s.OrnamentMax >= st.Dbs.ConfigInt("MAX_ORNAMENT", 100)) { Fail(c, "ornament storage is at its largest", AVATAR_SHOP_UPDATE_FAILED); return; }
			if (u.FreePaidCoin + u.PaidCoin < cost) { Fail(c, "not enough stones", AVATAR_SHOP_SHORTAGE_GOLD); return; }
			int free = Math.Min(u.FreePaidCoin, cost);
			u.FreePaidCoin -= free;
			u.PaidCoin -= cost - free;
			s.OrnamentMax += st.Dbs.ConfigInt("INCREMENT_MAX_ORNAMENT", 10);
			c.Out["ornament_max"] = s.OrnamentMax;
		}

		// ---- friend visits ----

		static User UserById(ServerState st, string id)
		{
			foreach (User o in st.AllUsers()) { if (Api_UserData.UserId(o) == id) { return o; } }
			return null;
		}

		/// <summary>
		/// FriendDetailRepository {user_id}: that hall's stage (slot 0), friend_status as FriendMenuUseCase reads it
		/// (1 I asked them, 2 friends, 3 neither, 4 they asked me), new_flg (changed since my last visit).
		/// </summary>
		static void FriendDetail(ServerState st, Call c)
		{
			User u = c.User;
			User o = UserById(st, Wire.Str(c.Action, "user_id", ""));
			if (o == null || o == u) { Fail(c, "no such user", "40301"); return; }
			HallState me = Of(st, u);
			HallState hall = Of(st, o);
			DateTime seen;
			bool isNew = !me.Visited.TryGetValue(o.Id, out seen) || hall.Slots[0].Updated > seen;
			me.Visited[o.Id] = st.Now;
			int status = 3;
			if (Api_Story.Of(u).Friends.ContainsKey(o.Id)) { status = 2; }
			else if (Api_Story.Of(u).SentRequests.ContainsKey(o.Id)) { status = 1; }
			else if (Api_Story.Of(o).SentRequests.ContainsKey(u.Id)) { status = 4; }
			c.Out["avatar_set"] = SlotMap(hall, 0);
			c.Out["friend_status"] = status;
			c.Out["new_flg"] = isNew ? 1 : 0;
		}

		/// <summary>
		/// FriendMenuRepository like {user_id}: once a day per hall; the visited hall's like count grows and the
		/// visitor gets HALL_LIKE_REWARD_GAME_COIN gold (item_data, ItemDataResponse).
		/// </summary>
		static void FriendLike(ServerState st, Call c)
		{
			User u = c.User;
			User o = UserById(st, Wire.Str(c.Action, "user_id", ""));
			if (o == null || o == u) { Fail(c, "no such user", "40301"); return; }
			HallState me = Of(st, u);
			DateTime last;
			List<object> items = new List<object>();
			if (!me.Liked.TryGetValue(o.Id, out last) || last.Date != st.Now.Date)
			{
				me.Liked[o.Id] = st.Now;
				Of(st, o).LikeCount++;
				int gold = st.Dbs.ConfigInt("HALL_LIKE_REWARD_GAME_COIN", 0);
				if (gold > 0)
				{
					st.Give(u, 3, 0, gold);
					Map it = new Map();
					it["item_type"] = 3;
					it["item_id"] = 0;
					it["item_quantity"] = gold;
					items.Add(it);
				}
			}
			c.Out["item_data"] = items;
		}

		// ---- talk ----

		/// <summary>The talks whose idols (m_avatar_talk avatar_item_id_1..4, 0 for none) the account owns.</summary>
		static List<int> Talks(ServerState st, HallState s)
		{
			List<int> l = new List<int>();
			foreach (Dictionary<string, string> r in Sorted(st.Dbs.MasterRows("m_avatar_talk"), "talk_id"))
			{
				bool owned = true;
				for (int i = 1; i <= 4; i++)
				{
					int id = Databases.IntOf(r, "avatar_item_id_" + i.ToString(CultureInfo.InvariantCulture));
					OwnedItem it;
					if (id != 0 && (!s.Items.TryGetValue(id, out it) || it.Count <= 0)) { owned = false; }
				}
				if (owned) { l.Add(Databases.IntOf(r, "talk_id")); }
			}
			return l;
		}

		/// <summary>HallTalkListPanelController: talk_list [{talk_id, talk_unique_id, status}], status as AvatarTalkStatus (0 unread, 2 read).</summary>
		static void TalkIndex(ServerState st, Call c)
		{
			HallState s = Of(st, c.User);
			List<object> l = new List<object>();
			foreach (int id in Talks(st, s))
			{
				Map t = new Map();
				t["talk_id"] = id;
				// one talk per account and talk, so the talk's id serves as the account's own
				t["talk_unique_id"] = id;
				t["status"] = s.TalksRead.Contains(id) ? 2 : 0;
				l.Add(t);
			}
			c.Out["talk_list"] = l;
		}

		/// <summary>HallTalkPanelController {talk_unique_id}: the talk has been read to the end.</summary>
		static void TalkRead(ServerState st, Call c)
		{
			HallState s = Of(st, c.User);
			int id = Wire.Int(c.Action, "talk_unique_id");
			if (!Talks(st, s).Contains(id)) { Fail(c, "no such talk", TALK_NOT_FOUND); return; }
			s.TalksRead.Add(id);
		}

		// ---- Rabbit Run ----

		static Map RunData(HallState s)
		{
			// RunGameResultDialog reads each with int.Parse((string)...)
			Map d = new Map();
			d["score"] = s.RunBest.ToString(CultureInfo.InvariantCulture);
			d["play_count"] = s.RunPlays.ToString(CultureInfo.InvariantCulture);
			d["item_count"] = s.RunItems.ToString(CultureInfo.InvariantCulture);
			d["sub_item_count"] = s.RunSubItems.ToString(CultureInfo.InvariantCulture);
			return d;
		}

		/// <summary>RunGameResultDialog / RunGameResultModal: run_data once the account has played.</summary>
		static void RunList(ServerState st, Call c)
		{
			HallState s = Of(st, c.User);
			if (s.RunPlays > 0) { c.Out["run_data"] = RunData(s); }
		}

		/// <summary>{score, item_count, sub_item_count}: play count and collected totals grow; answers best_score, score_up_flg.</summary>
		static void RunResult(ServerState st, Call c)
		{
			HallState s = Of(st, c.User);
			int score = Math.Max(0, Wire.Int(c.Action, "score"));
			bool up = score > s.RunBest;
			if (up) { s.RunBest = score; }
			s.RunPlays++;
			s.RunItems += Math.Max(0, Wire.Int(c.Action, "item_count"));
			s.RunSubItems += Math.Max(0, Wire.Int(c.Action, "sub_item_count"));
			c.Out["score_up_flg"] = up ? 1 : 0;
			c.Out["best_score"] = s.RunBest;
			c.Out["run_data"] = RunData(s);
		}

		// ---- Mofu ----

		/// <summary>The care points the next reward needs after n rewards: 100, 150, 200, ... up to 500.</summary>
		static int MofuTarget(int cares) { return Math.Min(500, 100 + 50 * cares); }

		static List<Dictionary<string, string>> MofuItems(ServerState st, int type)
		{
			List<Dictionary<string, string>> l = new List<Dictionary<string, string>>();
			foreach (Dictionary<string, string> r in Sorted(st.Dbs.MasterRows("m_event_mofu_item"), "item_id")) { if (Databases.IntOf(r, "item_type") == type) { l.Add(r); } }
			return l;
		}

		/// <summary>UserEventMofuStatusData.</summary>
		static Map MofuStatus(ServerState st, HallState s)
		{
			Map m = new Map();
			m["mofu_visit_date"] = Wire.Date(s.MofuVisit);
			m["last_care_date"] = s.LastCare == DateTime.MinValue ? "" : Wire.Date(s.LastCare);
			bool itemsComplete = true;
			foreach (Dictionary<string, string> r in MofuItems(st, MOFU_CARE_ITEM)) { if (!s.MofuItems.ContainsKey(Databases.IntOf(r, "item_id"))) { itemsComplete = false; } }
			m["item_complete_flg"] = itemsComplete ? 1 : 0;
			m["pt"] = s.MofuPt;
			m["coin"] = s.MofuCoin;
			m["treasure_item_complete"] = TreasureLeft(st, s) == null ? 1 : 0;
			return m;
		}

		/// <summary>The first treasure (by id) not yet found, of the given visitor or any when 0; null when all are found.</summary>
		static Dictionary<string, string> TreasureLeft(ServerState st, HallState s, int chara = 0)
		{
			foreach (Dictionary<string, string> r in MofuItems(st, MOFU_TREASURE))
			{
				if (s.Treasures.Contains(Databases.IntOf(r, "item_id"))) { continue; }
				if (chara == 0 || Databases.IntOf(r, "mofu_chara_id") == chara) { return r; }
			}
			return null;
		}

		static int CoinItemId(ServerState st)
		{
			List<Dictionary<string, string>> coins = MofuItems(st, MOFU_COIN);
			return coins.Count > 0 ? Databases.IntOf(coins[0], "item_id") : 0;
		}

		/// <summary>Adds a MofuGameCareRewardData: who brought it, the item and count, and a treasure when one was found.</summary>
		static void Reward(Call c, int chara, int itemId, int count, Dictionary<string, string> treasure)
		{
			c.Out["mofu_chara_id"] = chara;
			c.Out["mofu_item_id"] = itemId;
			c.Out["mofu_item_count"] = count;
			if (treasure != null) { c.Out["mofu_treasure_item_id"] = Databases.IntOf(treasure, "item_id"); }
		}

		static void FindTreasure(HallState s, Dictionary<string, string> t)
		{
			if (t == null) { return; }
			int id = Databases.IntOf(t, "item_id");
			s.Treasures.Add(id);
			s.NewTreasures.Add(id);
		}

		/// <summary>
		/// MofuGameTopPanelController: status and next_mofu_pt. Once MOFU_EVENT_VISITOR_INTERVAL_SECOND has passed
		/// since the last visit, a visitor (m_event_mofu_chara type 2, in turn) comes with a care item and, while
		/// that visitor has one left, a treasure (answered as the entry reward).
		/// </summary>
		static void MofuTop(ServerState st, Call c)
		{
			HallState s = Of(st, c.User);
			int interval = Math.Max(1, st.Dbs.ConfigInt("MOFU_EVENT_VISITOR_INTERVAL_SECOND", 3600));
			List<Dictionary<string, string>> visitors = new List<Dictionary<string, string>>();
			foreach (Dictionary<string, string> r in Sorted(st.Dbs.MasterRows("m_event_mofu_chara"), "mofu_chara_id")) { if (Databases.IntOf(r, "type") == 2) { visitors.Add(r); } }
			List<Dictionary<string, string>> careItems = MofuItems(st, MOFU_CARE_ITEM);
			if (visitors.Count > 0 && careItems.Count > 0 && (st.Now - s.MofuVisit).TotalSeconds >= interval)
			{
				int visits = (int)((st.Now - s.MofuVisit).TotalSeconds / interval);
				s.MofuVisit = s.MofuVisit.AddSeconds((double)visits * interval);
				int turn = s.MofuCares + s.Treasures.Count;
				Dictionary<string, string> visitor = visitors[turn % visitors.Count];
				int chara = Databases.IntOf(visitor, "mofu_chara_id");
				int itemId = Databases.IntOf(careItems[turn % careItems.Count], "item_id");
				int have;
				s.MofuItems.TryGetValue(itemId, out have);
				s.MofuItems[itemId] = have + 1;
				s.MofuNewItems.Add(itemId);
				Dictionary<string, string> treasure = TreasureLeft(st, s, chara);
				FindTreasure(s, treasure);
				Reward(c, chara, itemId, 1, treasure);
			}
			c.Out["user_mofu_status"] = MofuStatus(st, s);
			c.Out["next_mofu_pt"] = s.NextMofuPt;
		}

		/// <summary>
		/// MofuGameRewardModel.ExecCheckPoint, when the care points reached next_mofu_pt: the points count into pt, the
		/// mofu gives coins (a tenth of the target) and every third reward a treasure while any is left; the next target
		/// rises.
		/// </summary>
		static void MofuCare(ServerState st, Call c)
		{
			HallState s = Of(st, c.User);
			if (s.NextMofuPt <= 0) { c.Out["next_mofu_pt"] = 0; c.Out["user_mofu_status"] = MofuStatus(st, s); return; }
			int reached = s.NextMofuPt;
			s.MofuPt += reached;
			s.MofuCares++;
			s.LastCare = st.Now;
			int coins = Math.Max(1, reached / 10);
			s.MofuCoin += coins;
			Dictionary<string, string> treasure = s.MofuCares % 3 == 0 ? TreasureLeft(st, s) : null;
			FindTreasure(s, treasure);
			s.NextMofuPt = MofuTarget(s.MofuCares);
			int mofu = 0;
			foreach (Dictionary<string, string> r in Sorted(st.Dbs.MasterRows("m_event_mofu_chara"), "mofu_chara_id")) { if (Databases.IntOf(r, "type") == 0) { mofu = Databases.IntOf(r, "mofu_chara_id"); break; } }
			Reward(c, mofu, CoinItemId(st), coins, treasure);
			c.Out["next_mofu_pt"] = s.NextMofuPt;
			c.Out["user_mofu_status"] = MofuStatus(st, s);
		}

		/// <summary>MofuGameItemListDialogController: the care items held (MofuGameItemApiData: item_id, count, new_flg).</summary>
		static void MofuItemList(ServerState st, Call c)
		{
			HallState s = Of(st, c.User);
			List<object> l = new List<object>();
			List<int> ids = new List<int>(s.MofuItems.Keys);
			ids.Sort();
			foreach (int id in ids)
			{
				if (s.MofuItems[id] <= 0) { continue; }
				Map m = new Map();
				m["item_id"] = id;
				m["count"] = s.MofuItems[id];
				m["new_flg"] = s.MofuNewItems.Contains(id) ? 1 : 0;
				l.Add(m);
			}
			s.MofuNewItems.Clear();
			c.Out["item_list"] = l;
			c.Out["user_mofu_status"] = MofuStatus(st, s);
		}

		/// <summary>{item_id}: one care item is used; the mofu is cared for (MOFU_EVENT_CARE_RISE_PT points) and gives that many coins.</summary>
		static void MofuItemUse(ServerState st, Call c)
		{
			HallState s = Of(st, c.User);
			int id = Wire.Int(c.Action, "item_id");
			int have;
			Dictionary<string, string> m = Row(st, "m_event_mofu_item", "item_id", id);
			if (m == null || Databases.IntOf(m, "item_type") != MOFU_CARE_ITEM || !s.MofuItems.TryGetValue(id, out have) || have <= 0) { Fail(c, "item " + id + " is not held", "8301"); return; }
			s.MofuItems[id] = have - 1;
			int pt = Math.Max(1, st.Dbs.ConfigInt("MOFU_EVENT_CARE_RISE_PT", 10));
			s.MofuPt += pt;
			s.MofuCoin += pt;
			s.LastCare = st.Now;
			Reward(c, Databases.IntOf(m, "mofu_chara_id"), CoinItemId(st), pt, null);
			c.Out["user_mofu_status"] = MofuStatus(st, s);
		}

		/// <summary>MofuGameTreasureListPanelController: treasures found (get_item_list) and the ones not yet seen (new_item_list, then seen).</summary>
		static void MofuTreasureList(ServerState st, Call c)
		{
			HallState s = Of(st, c.User);
			List<object> seen = new List<object>();
			List<object> fresh = new List<object>();
			foreach (int id in s.Treasures) { if (s.NewTreasures.Contains(id)) { fresh.Add(id); } else { seen.Add(id); } }
			s.NewTreasures.Clear();
			c.Out["get_item_list"] = seen;
			c.Out["new_item_list"] = fresh;
		}

		/// <summary>
		/// MofuGameItemShopPanelController: coins, the exchanges made (user_exchange_data: exchange id -> count) and the
		/// mofu items held of each exchange (user_all_item: exchange id -> count as text, GetUserHaveItem).
		/// </summary>
		static void MofuExchangeList(ServerState st, Call c)
		{
			HallState s = Of(st, c.User);
			c.Out["user_coin"] = s.MofuCoin;
			c.Out["user_exchange_data"] = Counts(s.MofuExchanged);
			Map have = new Map();
			foreach (Dictionary<string, string> e in st.Dbs.MasterRows("m_event_mofu_exchange_item"))
			{
				int held;
				s.MofuItems.TryGetValue(Databases.IntOf(e, "get_item_id"), out held);
				have[Databases.IntOf(e, "exchange_id").ToString(CultureInfo.InvariantCulture)] = held.ToString(CultureInfo.InvariantCulture);
			}
			c.Out["user_all_item"] = have;
		}

		/// <summary>EventMofuExchangeDialogController {id, count}: coins for mofu items (get_item_id, MstEventMofuItem), within max_exchnage_count.</summary>
		static void MofuExchangeResult(ServerState st, Call c)
		{
			HallState s = Of(st, c.User);
			int id = Wire.Int(c.Action, "id");
			int count = Wire.Int(c.Action, "count");
			Dictionary<string, string> e = Row(st, "m_event_mofu_exchange_item", "exchange_id", id);
			if (e == null || count <= 0) { Fail(c, "no such exchange", AVATAR_SHOP_NOT_FOUND); return; }
			int done;
			s.MofuExchanged.TryGetValue(id, out done);
			int max = Databases.IntOf(e, "max_exchnage_count");
			if (max > 0 && done + count > max) { Fail(c, "exchange " + id + " is over its limit", AVATAR_SHOP_NOT_FOUND); return; }
			int cost = Databases.IntOf(e, "need_coin") * count;
			if (s.MofuCoin < cost) { Fail(c, "not enough coins", AVATAR_SHOP_SHORTAGE_GOLD); return; }
			int item = Databases.IntOf(e, "get_item_id");
			s.MofuCoin -= cost;
			s.MofuExchanged[id] = done + count;
			int have;
			s.MofuItems.TryGetValue(item, out have);
			s.MofuItems[item] = have + count;
			s.MofuNewItems.Add(item);
			c.Out["user_coin"] = s.MofuCoin;
			c.Out["user_exchange_data"] = Counts(s.MofuExchanged);
		}
	}
}
