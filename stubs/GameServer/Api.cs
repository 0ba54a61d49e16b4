// The stand-in game server (stubs/GameServer): the API handlers of the start flow (login, reset, terms, tutorial,
// home, login bonuses, review, info version) and the billing paths (answered unpaid). Each reads the request the
// client's caller sends and answers the keys its reader reads, computed from the account's state.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace GameServer
{
	public static class Api
	{
		public static void Register(Dictionary<string, Handler> h)
		{
			h["auth/login/index"] = Login;
			h["user/reset/index"] = Reset;
			h["auth/policy/agree"] = PolicyAgree;
			h["tutorial/name/index"] = TutorialName;
			h["tutorial/update/index"] = TutorialUpdate;
			h["tutorial/scenario/result/index"] = TutorialScenarioResult;
			h["tutorial/stage/start/index"] = TutorialStageStart;
			h["tutorial/stage/result/index"] = TutorialStageResult;
			h["tutorial/view/index"] = TutorialView;
			h["tutorial/gift/index"] = TutorialGift;
			h["tutorial/complete/index"] = TutorialComplete;
			h["user/home/index"] = Home;
			h["user/bonus/get_login_bonus"] = LoginBonus;
			h["info/loginbonus/sub_login_bonus"] = SubLoginBonus;
			h["user/review/index"] = Review;
			h["info/version/index"] = InfoVersion;
			h["shop/transaction/prepare/index"] = ShopPrepare;
			h["shop/transaction/begin/index"] = ShopBegin;
			h["shop/transaction/commit"] = ShopCommit;
			h["shop/transaction/recovery"] = ShopCommit;
			h["shop/transaction/cancel"] = ShopCancel;
			Api_Live.Register(h);
			Api_Chara.Register(h);
			Api_Story.Register(h);
			Api_Menu.Register(h);
			Api_Shop.Register(h);
			Api_Event.Register(h);
			Api_Hall.Register(h);
			Api_Debug.Register(h);
		}

		static void Fail(Call c, int status, string message, string code)
		{
			c.Status = status;
			c.Message = message;
			c.Code = code;
		}

		// ---- login / account ----

		/// <summary>LoginManager.ApiLoginServer {singuped, uuid, new_uuid_flg} -> LoginAccess (auth_key), ApiSuccessLoginServer (new_flg), SetUserTerms.</summary>
		static void Login(ServerState st, Call c)
		{
			string uuid = Wire.Str(c.Action, "uuid");
			if (string.IsNullOrEmpty(uuid) || uuid == "-1")
			{
				// ACCESS.SERVER_STATUS 240: the UUID could not be made (the client asks again)
				Fail(c, 240, "uuid missing", "90240");
				return;
			}
			User known = st.FindByUuid(uuid);
			if (known != null && known.Status != 0 && known.Status != 200)
			{
				// a banned or limited account (230, 250, 260) gets no auth key: the Router answers its status (an account's, not a refused input's)
				c.User = known;
				return;
			}
			bool created;
			User u = st.Login(uuid, out created);
			c.User = u;
			c.Out["auth_key"] = u.AuthKey;
			c.Out["new_flg"] = created ? 1 : 0;
			c.Out["terms_version"] = u.TermsVersion;
			c.Out["policy_version"] = u.PolicyVersion;
			c.Out["user_id"] = Api_UserData.UserId(u);
		}

		/// <summary>LoginManager.ApiUserReset: the account is dropped; the next login makes a new one (new_flg 1).</summary>
		static void Reset(ServerState st, Call c)
		{
			st.Reset(c.User);
			c.User = null;
		}

		/// <summary>TitlePanelController: {terms_version, policy_version} accepted.</summary>
		static void PolicyAgree(ServerState st, Call c)
		{
			int terms = Wire.Int(c.Action, "terms_version", -1);
			int policy = Wire.Int(c.Action, "policy_version", -1);
			if (terms < 0 || policy < 0) { Fail(c, 500, "terms_version and policy_version are required", "10001"); return; }
			c.User.TermsVersion = Math.Max(c.User.TermsVersion, terms);
			c.User.PolicyVersion = Math.Max(c.User.PolicyVersion, policy);
			c.Out["terms_version"] = c.User.TermsVersion;
			c.Out["policy_version"] = c.User.PolicyVersion;
		}

		// ---- tutorial ----

		static Dictionary<string, string> TutorialRow(ServerState st, int step)
		{
			foreach (Dictionary<string, string> r in st.Dbs.MasterRows("m_tutorial"))
			{
				if (Databases.IntOf(r, "step_id") == step) { return r; }
			}
			return null;
		}

		/// <summary>Moves the account from the step it is on to the master's next_step_id; answers next_step_id.</summary>
		static void Advance(ServerState st, Call c)
		{
			int step = Wire.Int(c.Action, "step_id", c.User.TutorialStep);
			if (step != c.User.TutorialStep)
			{
				// a repeated request for a step already passed answers where the account stands
				c.Out["next_step_id"] = c.User.TutorialStep;
				return;
			}
			Dictionary<string, string> row = TutorialRow(st, step);
			if (row == null) { Fail(c, 500, "unknown tutorial step " + step, "10101"); return; }
			int next = Databases.IntOf(row, "next_step_id", step);
			if (next > 0) { c.User.TutorialStep = next; }
			c.Out["next_step_id"] = c.User.TutorialStep;
		}

		/// <summary>TutorialNameInputDialogController: {user_name, story_name}.</summary>
		static void TutorialName(ServerState st, Call c)
		{
			string name = (Wire.Str(c.Action, "user_name") ?? "").Trim();
			string story = (Wire.Str(c.Action, "story_name") ?? name).Trim();
			int max = Wire.Int(st.Seed.Tutorial, "name_max_length", 10);
			if (name.Length == 0) { Fail(c, 500, "name is empty", "10201"); return; }
			if (name.Length > max) { Fail(c, 500, "name is longer than " + max, "10202"); return; }
			c.User.Nickname = name;
			c.User.StoryName = story.Length > 0 ? story : name;
			c.Out["user_name"] = c.User.Nickname;
			c.Out["story_name"] = c.User.StoryName;
		}

		/// <summary>TutorialPanelControllerBase.AdvanceNextStep and others: {step_id} -> next_step_id.</summary>
		static void TutorialUpdate(ServerState st, Call c)
		{
			Advance(st, c);
		}

		/// <summary>Tutorial story end: {story_id, step_id}; the story's exp is given and the step moves on.</summary>
		static void TutorialScenarioResult(ServerState st, Call c)
		{
			int beforeExp = c.User.Exp;
			int beforeRank = c.User.Rank;
			int exp = Wire.Int(st.Seed.Tutorial, "story_exp", 0);
			bool up = exp > 0 && st.AddExp(c.User, exp);
			Advance(st, c);
			c.Out["story_id"] = Wire.Int(c.Action, "story_id");
			c.Out["get_exp"] = exp;
			c.Out["now_exp"] = c.User.Exp;
			c.Out["before_exp"] = beforeExp;
			c.Out["before_rank"] = beforeRank;
			c.Out["rank_up_flg"] = up ? 1 : 0;
		}

		static Dictionary<string, string> TutorialStage(ServerState st, int stageId)
		{
			foreach (Dictionary<string, string> r in st.Dbs.MasterRows("m_tutorial_stage"))
			{
				if (Databases.IntOf(r, "stage_id") == stageId) { return r; }
			}
			return null;
		}

		/// <summary>TutorialLivePreTalkingPanelController: {stage_id}; the tutorial live costs nothing.</summary>
		static void TutorialStageStart(ServerState st, Call c)
		{
			int stageId = Wire.Int(c.Action, "stage_id");
			if (TutorialStage(st, stageId) == null) { Fail(c, 500, "unknown tutorial stage " + stageId, "10301"); return; }
			c.User.TutorialStageCount++;
			c.Out["stage_id"] = stageId;
		}

		/// <summary>
		/// TutorialLiveResultPanelController (LiveResultPanelController's request: score, stage_id, combo_count,
		/// counts...) -> PlayResultApiData: exp and coins from the tutorial stage, high score, clear count; the
		/// tutorial moves on through the result.
		/// </summary>
		static void TutorialStageResult(ServerState st, Call c)
		{
			int stageId = Wire.Int(c.Action, "stage_id");
			Dictionary<string, string> stage = TutorialStage(st, stageId);
			if (stage == null) { Fail(c, 500, "unknown tutorial stage " + stageId, "10301"); return; }
			User u = c.User;
			int score = Math.Max(0, Wire.Int(c.Action, "score"));
			int combo = Math.Max(0, Wire.Int(c.Action, "combo_count"));
			int exp = Databases.IntOf(stage, "base_user_exp");
			int coin = Databases.IntOf(stage, "base_game_coin");
			int before;
			u.StageHighScores.TryGetValue(stageId, out before);
			int clears;
			u.StageClearCounts.TryGetValue(stageId, out clears);
			u.StageClearCounts[stageId] = clears + 1;
			if (score > before) { u.StageHighScores[stageId] = score; }
			u.GameCoin += coin;
			bool up = st.AddExp(u, exp);
			Map charaExp = Api_Live.CharaExp(st, u, c, Databases.IntOf(stage, "base_chara_exp"));
			// PlayResultApiData: now_exp the exp before the gain (after_exp = now_exp + get_exp)
			c.Out["now_exp"] = u.Exp - exp;
			c.Out["get_exp"] = exp;
			c.Out["clear_count"] = clears + 1;
			c.Out["finish_count"] = clears + 1;
			c.Out["get_coin"] = coin;
			c.Out["high_score"] = Math.Max(score, before);
			c.Out["before_high_score"] = before;
			c.Out["last_hi_score"] = before;
			c.Out["update_high_score_flg"] = score > before;
			c.Out["max_combo"] = combo;
			c.Out["get_friend_point"] = 0;
			c.Out["stage_type"] = Databases.IntOf(stage, "difficulty_id");
			c.Out["pins_effect_flg"] = 0;
			c.Out["grade"] = Grade(stage, score);
			c.Out["before_trusts"] = new Map();
			c.Out["after_trusts"] = new Map();
			c.Out["chara_exp"] = charaExp;
			c.Out["get_item_data"] = new List<object>();
			c.Out["notice_trust"] = new List<object>();
			c.Out["clear_data"] = new List<object>();
			c.Out["before_challenge_clear_counts"] = new Map();
			c.Out["after_challenge_clear_counts"] = new Map();
			c.Out["rank_up_flg"] = up ? 1 : 0;
			// the result moves the tutorial on (TutorialLiveResultPanelController compares the step before and after)
			Dictionary<string, string> row = TutorialRow(st, u.TutorialStep);
			if (row != null && Databases.IntOf(row, "next_step_id") > 0) { u.TutorialStep = Databases.IntOf(row, "next_step_id"); }
		}

		/// <summary>Grade from the stage's score borders (grade_ss ... grade_c), lowercase as PlayResultApiData.grade_strings.</summary>
		static string Grade(Dictionary<string, string> stage, int score)
		{
			string[] grades = { "ss", "s", "a", "b", "c" };
			foreach (string g in grades)
			{
				int border = Databases.IntOf(stage, "grade_" + g, int.MaxValue);
				if (score >= border) { return g; }
			}
			return "d";
		}

		/// <summary>TutorialCharactorSlectPanelController: view_chara_ids {gift_type: chara_id} (seed tutorial.view_chara_ids).</summary>
		static void TutorialView(ServerState st, Call c)
		{
			Map view = new Map();
			Map seedView = st.Seed.Tutorial.TryGetValue("view_chara_ids", out object v) ? v as Map : null;
			if (seedView != null)
			{
				foreach (KeyValuePair<string, object> kv in seedView) { view[kv.Key] = Wire.Int(seedView, kv.Key); }
			}
			c.Out["view_chara_ids"] = view;
		}

		/// <summary>{step_id, gift_type}: the chosen card is given and the step moves on; next_step_id.</summary>
		static void TutorialGift(ServerState st, Call c)
		{
			Map seedView = st.Seed.Tutorial.TryGetValue("view_chara_ids", out object v) ? v as Map : null;
			string giftType = Wire.Str(c.Action, "gift_type", "");
			if (seedView == null || !seedView.ContainsKey(giftType)) { Fail(c, 500, "unknown gift_type " + giftType, "10401"); return; }
			if (Wire.Int(c.Action, "step_id", c.User.TutorialStep) != c.User.TutorialStep)
			{
				c.Out["next_step_id"] = c.User.TutorialStep;   // already given
				return;
			}
			UserChara got = st.AddChara(c.User, Wire.Int(seedView, giftType));
			// the gift becomes the main deck's center
			string[] deck;
			if (c.User.Decks.TryGetValue(c.User.MainDeckNo, out deck))
			{
				int empty = Array.IndexOf(deck, "");
				if (empty >= 0) { deck[empty] = deck[2]; }
				deck[2] = got.UniqueId;
			}
			Advance(st, c);
			c.Out["chara_unique_id"] = got.UniqueId;
			c.Out["chara_id"] = got.CharaId;
		}

		/// <summary>TutorialFinishPanelController: {step_id} -> get_reward_list [ItemApiData] (seed tutorial.complete_reward); the tutorial ends.</summary>
		static void TutorialComplete(ServerState st, Call c)
		{
			List<object> rewards = new List<object>();
			bool first = c.User.TutorialStep < 100;
			foreach (object o in Wire.List(st.Seed.Tutorial, "complete_reward"))
			{
				Map r = o as Map;
				if (r == null) { continue; }
				int type = Wire.Int(r, "item_type"), id = Wire.Int(r, "item_id"), qty = Wire.Int(r, "item_quantity");
				if (first) { st.Give(c.User, type, id, qty); }
				Map item = new Map();
				item["item_type"] = type;
				item["item_id"] = id;
				item["item_quantity"] = qty;
				rewards.Add(item);
			}
			// APP_DEFINE.TUTORIAL.LAST_STEP_ID = 100: the account's tutorial is over
			Dictionary<string, string> row = TutorialRow(st, c.User.TutorialStep);
			int next = row != null ? Databases.IntOf(row, "next_step_id", 100) : 100;
			c.User.TutorialStep = Math.Max(100, next);
			c.Out["get_reward_list"] = first ? rewards : new List<object>();
			c.Out["next_step_id"] = c.User.TutorialStep;
		}

		// ---- home and login bonuses ----

		/// <summary>
		/// HomePanelController.ApiHome -> LoginBonusApiData (see LoginBonus), is_review, info_version, sub_login_bonus_data,
		/// sp_login_bonus_id, and the notice of arrived mails. The day's bonuses are mailed to the gift box here on the first home of the day.
		/// </summary>
		static void Home(ServerState st, Call c)
		{
			User u = c.User;
			LoginBonus(st, c);
			c.Out["is_review"] = (st.Seed.ReviewAfterLogins > 0 && u.ReviewState != 3 && u.ReviewState != 2 && u.LoginCount >= st.Seed.ReviewAfterLogins && u.ReviewAskedOn != st.Now.Date) ? 1 : 0;
			if ((int)c.Out["is_review"] == 1) { u.ReviewAskedOn = st.Now.Date; }
			c.Out["info_version"] = st.Seed.InfoVersion;
			Map sub = GrantSub(st, u);
			if (sub.Count > 0) { c.Out["sub_login_bonus_data"] = sub; }
			List<object> sp = GrantSpecial(st, u);
			if (sp.Count > 0) { c.Out["sp_login_bonus_id"] = sp; }
			// common.notice, which the home holds (isHoldNotice) and shows in its queue: the mails that arrived since the last home (the day's bonuses among them) and are still to be received (the unread tab, as the mail badge)
			int arrived = Api_Shop.Bag(u).Mails.FindAll(m => m.Created > u.MailsNoticed && Api_Shop.TabOf(st, m) == 1).Count;
			u.MailsNoticed = st.Now;
			if (arrived > 0)
			{
				Map notice = new Map();
				notice["message"] = arrived == 1 ? "A gift has arrived in your gift box." : arrived.ToString(CultureInfo.InvariantCulture) + " gifts have arrived in your gift box.";
				c.OutCommon["notice"] = new List<object> { notice };
			}
		}

		/// <summary>
		/// Home and LoginBonusModel.GetLoginBonusData {user_id} -> LoginBonusApiData: the month's bonus as yyyymm, is_received (0 tells the client to show it), login_bonus_count;
		/// in a month with a m_cycle_login_bonus row, cycle_login_bonus_data on the day it is given (no yyyymm: the client
		/// reads the cycle form) and with it career_bonus_data when the account has reached a day of the seed's career_bonus list (the client shows career bonuses only from the cycle dialog).
		/// </summary>
		static void LoginBonus(ServerState st, Call c)
		{
			User u = c.User;
			bool fresh = GrantDaily(st, u);
			Dictionary<string, string> cycle = CycleRow(st, u.BonusYyyymm);
			if (cycle == null)
			{
				c.Out["yyyymm"] = u.BonusYyyymm;
				c.Out["is_received"] = fresh ? 0 : 1;
				c.Out["login_bonus_count"] = u.BonusCount;
			}
			else if (fresh)
			{
				c.Out["cycle_login_bonus_data"] = new List<object> { CycleData(st, u, cycle) };
				// the client shows career bonuses only from the cycle dialog: a career day reached in another month waits for it
				List<object> career = GrantCareer(st, u);
				if (career.Count > 0) { c.Out["career_bonus_data"] = career; }
			}
		}

		static Dictionary<string, string> CycleRow(ServerState st, string yyyymm)
		{
			return st.Dbs.MasterRows("m_cycle_login_bonus").Find(r => { string y; r.TryGetValue("yyyymm", out y); return y == yyyymm; });
		}

		static List<Dictionary<string, string>> CycleItems(ServerState st, Dictionary<string, string> cycle)
		{
			List<Dictionary<string, string>> items = st.Dbs.MasterRows("m_cycle_login_bonus_item").FindAll(r => Databases.IntOf(r, "cycle_login_bonus_item_id") == Databases.IntOf(cycle, "cycle_login_bonus_item_id"));
			items.Sort((a, b) => Databases.IntOf(a, "no").CompareTo(Databases.IntOf(b, "no")));
			return items;
		}

		/// <summary>One cycle_login_bonus_data entry: id, count, received, the chara row (m_cycle_login_bonus_chara id) of its group, and its days (CycleLoginBonusApiData.ViewType: 0 got, 1 got now, 3 later, 4 next).</summary>
		static Map CycleData(ServerState st, User u, Dictionary<string, string> cycle)
		{
			Map m = new Map();
			m["id"] = Databases.IntOf(cycle, "cycle_login_bonus_id");
			m["count"] = u.BonusCount;
			m["received"] = 0;
			Dictionary<string, string> chara = st.Dbs.MasterRows("m_cycle_login_bonus_chara").Find(r => Databases.IntOf(r, "cycle_login_bonus_chara_id") == Databases.IntOf(cycle, "cycle_login_bonus_chara_id"));
			m["cycle_login_bonus_chara_unique_id"] = chara == null ? 0 : Databases.IntOf(chara, "id");
			List<object> days = new List<object>();
			foreach (Dictionary<string, string> it in CycleItems(st, cycle))
			{
				int no = Databases.IntOf(it, "no");
				Map d = new Map();
				d["day"] = no;
				d["view_type"] = no < u.BonusCount ? 0 : no == u.BonusCount ? 1 : no == u.BonusCount + 1 ? 4 : 3;
				string json;
				it.TryGetValue("item_data", out json);
				object parsed = string.IsNullOrEmpty(json) ? null : Wire.ParseJson(json);
				d["item_data"] = parsed as List<object> ?? new List<object> { parsed };
				days.Add(d);
			}
			m["items"] = days;
			return m;
		}

		/// <summary>The seed's career_bonus days the account has reached (whole days since it was made, as the client counts them) and not yet been given: mailed to the gift box now, answered as career_bonus_data.</summary>
		static List<object> GrantCareer(ServerState st, User u)
		{
			List<object> result = new List<object>();
			int career = (st.Now - u.Created).Days;
			foreach (object o in st.Seed.CareerBonus)
			{
				Map b = o as Map;
				int day = Wire.Int(b, "day");
				if (b == null || day > career || !u.CareerDays.Add(day)) { continue; }
				List<object> items = Wire.List(b, "items");
				Api_Shop.SendMail(st, u, "Manager career", "Day " + day.ToString(CultureInfo.InvariantCulture), items.ConvertAll(i => i as Map).FindAll(i => i != null));
				Map d = new Map();
				d["day"] = day;
				d["item_data"] = items;
				result.Add(d);
			}
			return result;
		}

		/// <summary>Special login bonuses open now (m_sp_login_bonus), once a day each: their reward mailed to the gift box (with their title and text), their ids answered (sp_login_bonus_id).</summary>
		static List<object> GrantSpecial(ServerState st, User u)
		{
			List<object> ids = new List<object>();
			DateTime now = st.Now;
			foreach (Dictionary<string, string> b in st.Dbs.MasterRows("m_sp_login_bonus"))
			{
				int id = Databases.IntOf(b, "sp_login_bonus_id");
				DateTime last;
				if (!Within(b, now) || (u.SpBonusDate.TryGetValue(id, out last) && last.Date == now.Date)) { continue; }
				u.SpBonusDate[id] = now;
				MailItemData(st, u, b.GetValueOrDefault("title"), b.GetValueOrDefault("text"), b.GetValueOrDefault("reward"));
				ids.Add(id);
			}
			return ids;
		}

		/// <summary>The day's monthly login bonus once a day: count within the month, rewards of m_login_bonus (yyyymm, no) mailed to the gift box; a month with no calendar (no m_login_bonus rows, no m_cycle_login_bonus row) gives none.</summary>
		static bool GrantDaily(ServerState st, User u)
		{
			DateTime now = st.Now;
			string yyyymm = now.ToString("yyyyMM", CultureInfo.InvariantCulture);
			if (u.BonusDate.Date == now.Date) { return false; }
			if (u.BonusYyyymm != yyyymm) { u.BonusYyyymm = yyyymm; u.BonusCount = 0; }
			Dictionary<string, string> cycle = CycleRow(st, yyyymm);
			if (cycle == null && !st.Dbs.MasterRows("m_login_bonus").Exists(r => r.GetValueOrDefault("yyyymm") == yyyymm)) { return false; }
			u.BonusCount++;
			u.BonusDate = now;
			string dayText = "Day " + u.BonusCount.ToString(CultureInfo.InvariantCulture);
			if (cycle != null)
			{
				// a cycle month gives its m_cycle_login_bonus_item of the day in the monthly bonus's place
				Dictionary<string, string> day = CycleItems(st, cycle).Find(r => Databases.IntOf(r, "no") == u.BonusCount);
				if (day != null) { MailItemData(st, u, "Login bonus", dayText, day.GetValueOrDefault("item_data")); }
				return true;
			}
			foreach (Dictionary<string, string> r in st.Dbs.MasterRows("m_login_bonus"))
			{
				string ry;
				r.TryGetValue("yyyymm", out ry);
				if (ry == yyyymm && Databases.IntOf(r, "no") == u.BonusCount)
				{
					// MstLoginBonusData: the item_data JSON is the reward list; without it the row itself is the reward
					string json;
					if (r.TryGetValue("item_data", out json) && !string.IsNullOrEmpty(json)) { MailItemData(st, u, "Login bonus", dayText, json); }
					else { Api_Shop.SendMail(st, u, "Login bonus", dayText, new List<Map> { Api_Shop.Item(Databases.IntOf(r, "item_type"), Databases.IntOf(r, "item_id"), Databases.IntOf(r, "item_quantity")) }); }
				}
			}
			return true;
		}

		/// <summary>Sub login bonuses open now (m_sub_login_bonus): one more number a day, its m_sub_login_bonus_item reward mailed to the gift box with the bonus's mail_title and mail_content.</summary>
		static Map GrantSub(ServerState st, User u)
		{
			Map result = new Map();
			DateTime now = st.Now;
			foreach (Dictionary<string, string> b in st.Dbs.MasterRows("m_sub_login_bonus"))
			{
				int id = Databases.IntOf(b, "sub_login_bonus_id");
				if (!Within(b, now)) { continue; }
				List<Dictionary<string, string>> items = SubItems(st, id);
				int count;
				u.SubBonusCount.TryGetValue(id, out count);
				DateTime last;
				u.SubBonusDate.TryGetValue(id, out last);
				if (last.Date == now.Date || count >= items.Count) { continue; }
				count++;
				u.SubBonusCount[id] = count;
				u.SubBonusDate[id] = now;
				foreach (Dictionary<string, string> it in items)
				{
					if (Databases.IntOf(it, "no") == count) { MailItemData(st, u, b.GetValueOrDefault("mail_title"), b.GetValueOrDefault("mail_content"), it.GetValueOrDefault("item_data")); }
				}
				result[id.ToString(CultureInfo.InvariantCulture)] = SubData(count, count - 1);
			}
			return result;
		}

		static List<Dictionary<string, string>> SubItems(ServerState st, int id)
		{
			return st.Dbs.MasterRows("m_sub_login_bonus_item").FindAll(r => Databases.IntOf(r, "sub_login_bonus_id") == id);
		}

		static Map SubData(int count, int beforeNo)
		{
			Map m = new Map();
			List<object> nos = new List<object>();
			for (int i = 1; i <= count; i++) { nos.Add(i); }
			m["no"] = nos;
			m["before_no"] = beforeNo;
			return m;
		}

		/// <summary>Mails a master item_data cell (a JSON item {item_type, item_id, item_quantity} or a list of them) to the gift box: the login bonuses are sent there, as their dialogs say (m_message LOGIN_BONUS_ATENTION).</summary>
		static void MailItemData(ServerState st, User u, string title, string content, string itemData)
		{
			Api_Shop.SendMail(st, u, title, content, Api_Shop.ItemsOf(itemData));
		}

		/// <summary>Whether a master row's open_date..close_date (either may be empty) holds now.</summary>
		internal static bool Within(Dictionary<string, string> row, DateTime now)
		{
			string o, cl;
			DateTime open, close;
			row.TryGetValue("open_date", out o);
			row.TryGetValue("close_date", out cl);
			if (!string.IsNullOrEmpty(o) && DateTime.TryParse(o, CultureInfo.InvariantCulture, DateTimeStyles.None, out open) && now < open) { return false; }
			if (!string.IsNullOrEmpty(cl) && DateTime.TryParse(cl, CultureInfo.InvariantCulture, DateTimeStyles.None, out close) && now > close) { return false; }
			return true;
		}

		/// <summary>SysInfoDataClass (info type 2): {sub_login_bonus_id} -> sub_login_bonus_data of that bonus, to show.</summary>
		static void SubLoginBonus(ServerState st, Call c)
		{
			int id = Wire.Int(c.Action, "sub_login_bonus_id");
			int count;
			c.User.SubBonusCount.TryGetValue(id, out count);
			if (count <= 0) { return; }
			Map data = new Map();
			data[id.ToString(CultureInfo.InvariantCulture)] = SubData(count, count);
			c.Out["sub_login_bonus_data"] = data;
		}

		/// <summary>ReviewDialogController: {status} (REVIEW_STATUS: 1 not now, 2 not this version, 3 reviewed; the first review gets its reward).</summary>
		static void Review(ServerState st, Call c)
		{
			int status = Wire.Int(c.Action, "status", -1);
			if (status < 0 || status > 3) { Fail(c, 500, "bad review status", "10501"); return; }
			// the first review (3) gets the reward the dialog names (m_config REVIEW_ITEM_DATA)
			Dictionary<string, string> reward = st.Dbs.ConfigRow("REVIEW_ITEM_DATA");
			if (status == 3 && c.User.ReviewState != 3 && reward != null) { Api_Shop.GiveAll(st, c.User, Api_Shop.ItemsOf(reward["config_value"])); }
			c.User.ReviewState = status;
			c.Out["status"] = status;
		}

		/// <summary>InfoTopPanelController: info_version (the sys_info file served has this version).</summary>
		static void InfoVersion(ServerState st, Call c)
		{
			c.Out["info_version"] = st.Seed.InfoVersion;
		}

		// ---- billing: the store never pays here, so nothing is ever committed ----

		/// <summary>{shop_id} -> transaction_id (a pending transaction of this account).</summary>
		static void ShopPrepare(ServerState st, Call c)
		{
			int shopId = Wire.Int(c.Action, "shop_id");
			bool known = st.Dbs.MasterRows("m_shop").Exists(r => Databases.IntOf(r, "shop_id") == shopId);
			if (!known) { Fail(c, 500, "unknown shop_id " + shopId, "30101"); return; }
			string id = Api_UserData.UserId(c.User) + "-" + (++c.User.TransactionSeq).ToString(CultureInfo.InvariantCulture);
			c.User.Transactions[id] = "prepared";
			c.Out["transaction_id"] = id;
		}

		static void ShopBegin(ServerState st, Call c)
		{
			string id = Wire.Str(c.Action, "transaction_id", "");
			if (!c.User.Transactions.ContainsKey(id)) { Fail(c, 500, "unknown transaction", "30102"); return; }
			c.User.Transactions[id] = "begun";
			c.Out["transaction_id"] = id;
		}

		/// <summary>commit / recovery: no payment is ever confirmed by the billing stand-in, so the answer is unpaid.</summary>
		static void ShopCommit(ServerState st, Call c)
		{
			string id = Wire.Str(c.Action, "transaction_id", "");
			if (c.User.Transactions.ContainsKey(id)) { c.User.Transactions[id] = "unpaid"; }
			Fail(c, 500, "The payment was not completed.", "30103");
		}

		static void ShopCancel(ServerState st, Call c)
		{
			string id = Wire.Str(c.Action, "transaction_id", "");
			if (c.User.Transactions.ContainsKey(id)) { c.User.Transactions[id] = "cancelled"; }
			c.Out["transaction_id"] = id;
		}
	}
}
