// The stand-in game server (stubs/GameServer): the Live area. Song select (stage/list/index, unlocks by m_unlock,
// stage/check/index), stage ranking (stage/ranking/index), live preparation (stage/friend/index supporters, stamina
// cures user/item/list/cure, user/cure/item/index, user/cure/hp/index), the play (stage/start/index spends stamina
// and the assist items, held ones or their coins) and its result (stage/result/index: score record, grade, exp, coins, card exp, drops,
// unlocks, rank up); a story live's (scenario/stage/start/index, scenario/stage/result/index: a stage of
// m_scenario_stage, its clear conditions in clear_data). Everything is computed from the request, the master rows and the account's state.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace GameServer
{
	public static class Api_Live
	{
		/// <summary>One stage record of an account (UserStageData).</summary>
		internal class StageRecord
		{
			public int StageId;
			public int MaxScore;
			public int MaxCombo;
			public int ClearCount;
			public bool FullCombo;
			public bool Master;
			public int GradeRank;          // 0 D (below C), 1 C ... 5 SS
			public DateTime Created, Updated;
		}

		/// <summary>The account's live state kept beside User (User is not partial).</summary>
		class LiveState
		{
			public Dictionary<int, StageRecord> Stages = new Dictionary<int, StageRecord>();
			public Dictionary<int, int> CureItems = new Dictionary<int, int>();
			public int PlayingStageId;
			public List<int> PlayingAssists = new List<int>();
			public string LastResultToken;
			public Map LastResult;
		}

		static readonly Dictionary<User, LiveState> states = new Dictionary<User, LiveState>();
		internal static readonly string[] GradeNames = { "d", "c", "b", "a", "s", "ss" };   // PlayResultApiData.grade_strings (gradeIdx)

		public static void Register(Dictionary<string, Handler> h)
		{
			h["stage/list/index"] = StageList;
			h["stage/check/index"] = StageCheck;
			h["stage/friend/index"] = StageFriend;
			h["stage/start/index"] = StageStart;
			h["stage/result/index"] = StageResult;
			h["scenario/stage/start/index"] = StageStart;
			h["scenario/stage/result/index"] = StageResult;
			h["stage/ranking/index"] = StageRanking;
			h["user/item/list/cure"] = CureItemList;
			h["user/item/list/assist"] = AssistItemList;
			h["user/cure/item/index"] = CureItem;
			h["user/cure/hp/index"] = CureHp;
		}

		static void Fail(Call c, int status, string message, string code)
		{
			c.Status = status;
			c.Message = message;
			c.Code = code;
		}

		static LiveState State(ServerState st, User u)
		{
			lock (states)
			{
				LiveState s;
				if (!states.TryGetValue(u, out s))
				{
					s = new LiveState();
					// optional seed new_user.cure_items {item_id: count}
					Map seedCure = st.Seed.NewUser != null && st.Seed.NewUser.ContainsKey("cure_items") ? st.Seed.NewUser["cure_items"] as Map : null;
					if (seedCure != null)
					{
						foreach (KeyValuePair<string, object> kv in seedCure) { s.CureItems[int.Parse(kv.Key, CultureInfo.InvariantCulture)] = Wire.Int(seedCure, kv.Key); }
					}
					// optional seed users[].stages {stage_id: high score}: a seeded player's cleared stages (stage ranking)
					foreach (object o in st.Seed.Users)
					{
						if (!(o is Map seedUser) || Wire.Str(seedUser, "uuid") != u.Uuid || !(seedUser.ContainsKey("stages") && seedUser["stages"] is Map stages)) { continue; }
						foreach (KeyValuePair<string, object> kv in stages)
						{
							int id = int.Parse(kv.Key, CultureInfo.InvariantCulture);
							s.Stages[id] = new StageRecord { StageId = id, MaxScore = Wire.Int(stages, kv.Key), ClearCount = 1, Created = st.Now, Updated = st.Now };
						}
					}
					states[u] = s;
				}
				return s;
			}
		}

		/// <summary>The account's lives' record of a stage (clears, best score), or an empty one; for its profile and story unlocks.</summary>
		internal static StageRecord Record(ServerState st, User u, int stageId)
		{
			StageRecord rec;
			return State(st, u).Stages.TryGetValue(stageId, out rec) ? rec : new StageRecord { StageId = stageId };
		}

		static Dictionary<string, string> Stage(ServerState st, int stageId)
		{
			// a story live's stage (m_scenario_stage) too: scenario/stage/start and result take it as stage/start and result take a song's
			foreach (Dictionary<string, string> r in st.Dbs.MasterRows("m_stage").Concat(st.Dbs.MasterRows("m_scenario_stage")))
			{
				if (Databases.IntOf(r, "stage_id") == stageId) { return r; }
			}
			return null;
		}

		// ---- unlocks ----

		/// <summary>A stage is open when its self_unlock_id is 0 or every condition of that m_unlock row holds.</summary>
		static bool IsUnlocked(ServerState st, User u, Dictionary<string, string> stage)
		{
			int unlockId = Databases.IntOf(stage, "self_unlock_id");
			if (unlockId == 0 || Api_Debug.Of(u).Stages.Contains(Databases.IntOf(stage, "stage_id"))) { return true; }
			foreach (Dictionary<string, string> r in st.Dbs.MasterRows("m_unlock"))
			{
				if (Databases.IntOf(r, "unlock_id") != unlockId) { continue; }
				string text;
				r.TryGetValue("unlock_condition", out text);
				if (string.IsNullOrEmpty(text)) { return true; }
				object parsed;
				try { parsed = Wire.ParseJson(text); } catch (Exception) { return false; }
				List<object> list = parsed as List<object> ?? new List<object> { parsed };
				foreach (object o in list)
				{
					if (!Holds(st, u, o as Map)) { return false; }
				}
				return true;
			}
			return false;
		}

		/// <summary>One condition (UnlockConditionApiData: type = CONDITIONS_TYPE name and its parameters).</summary>
		static bool Holds(ServerState st, User u, Map cond)
		{
			if (cond == null) { return false; }
			LiveState s = State(st, u);
			StageRecord rec;
			s.Stages.TryGetValue(Wire.Int(cond, "stage_id"), out rec);
			switch (Wire.Str(cond, "type", ""))
			{
				case "RANK": return u.Rank >= Wire.Int(cond, "rank");
				case "LIVE_CLEAR": return rec != null && rec.ClearCount > 0;
				case "LIVE_CLEAR_COUNT": return rec != null && rec.ClearCount >= Wire.Int(cond, "count");
				case "LIVE_FULL_COMBO": return rec != null && rec.FullCombo;
				case "LIVE_PERFECT_COMBO": return rec != null && rec.Master;
				case "LIVE_GRADE": return rec != null && rec.GradeRank >= Array.IndexOf(GradeNames, (Wire.Str(cond, "grade", "") ?? "").ToLowerInvariant());
				default: return false;
			}
		}

		static List<int> UnlockedIds(ServerState st, User u)
		{
			List<int> ids = new List<int>();
			foreach (Dictionary<string, string> r in st.Dbs.MasterRows("m_stage"))
			{
				if (IsUnlocked(st, u, r)) { ids.Add(Databases.IntOf(r, "stage_id")); }
			}
			ids.Sort();
			return ids;
		}

		// ---- song select ----

		static Map StageRecordMap(User u, StageRecord rec)
		{
			Map m = new Map();
			m["user_id"] = Api_UserData.UserId(u);
			m["stage_unique_id"] = rec.StageId;
			m["stage_id"] = rec.StageId;
			m["status"] = rec.ClearCount > 0 ? 3 : 2;       // STAGE_STATUS CLEARED / UNCLEARED
			m["grade"] = GradeNames[rec.GradeRank];
			m["max_score"] = rec.MaxScore;
			m["max_combo"] = rec.MaxCombo;
			m["clear_count"] = rec.ClearCount;
			m["full_combo_flg"] = rec.FullCombo ? 1 : 0;
			m["master_flg"] = rec.Master ? 1 : 0;
			m["del_flg"] = 0;
			m["create_date"] = Wire.Date(rec.Created);
			m["update_date"] = Wire.Date(rec.Updated);
			m["system_update_date"] = Wire.Date(rec.Updated);
			return m;
		}

		/// <summary>ChallengeClearApiData of a stage record: grade, combo_count, clear_count.</summary>
		static Map ChallengeMap(StageRecord rec)
		{
			Map m = new Map();
			m["grade"] = rec != null ? rec.GradeRank : 0;
			m["combo_count"] = rec != null ? rec.MaxCombo : 0;
			m["clear_count"] = rec != null ? rec.ClearCount : 0;
			return m;
		}

		/// <summary>LiveSelectPanelController: unlocked_stage_ids, user_data {user_stage, challenge_clear_counts}.</summary>
		static void StageList(ServerState st, Call c)
		{
			LiveState s = State(st, c.User);
			List<object> ids = new List<object>();
			foreach (int id in UnlockedIds(st, c.User)) { ids.Add(id); }
			Map stages = new Map();
			Map challenges = new Map();
			foreach (StageRecord rec in s.Stages.Values)
			{
				string key = rec.StageId.ToString(CultureInfo.InvariantCulture);
				stages[key] = StageRecordMap(c.User, rec);
				challenges[key] = ChallengeMap(rec);
			}
			Map userData = new Map();
			userData["user_stage"] = stages;
			userData["challenge_clear_counts"] = challenges;
			c.Out["unlocked_stage_ids"] = ids;
			c.Out["user_data"] = userData;
		}

		/// <summary>UnlockCheckDialogController: {stage_id} -> open_flg (1 when the stage can be played now).</summary>
		static void StageCheck(ServerState st, Call c)
		{
			Dictionary<string, string> stage = Stage(st, Wire.Int(c.Action, "stage_id"));
			c.Out["open_flg"] = stage != null && IsUnlocked(st, c.User, stage) ? 1 : 0;
		}

		/// <summary>LiveStageRankingPanelController: {stage_id} -> my_rank, my_score, rankig_data, my_around_rankig_data.</summary>
		static void StageRanking(ServerState st, Call c)
		{
			int stageId = Wire.Int(c.Action, "stage_id");
			if (Stage(st, stageId) == null) { Fail(c, 500, "unknown stage " + stageId, "20101"); return; }
			List<KeyValuePair<User, int>> scores = new List<KeyValuePair<User, int>>();
			foreach (User u in st.AllUsers())
			{
				StageRecord rec;
				if (State(st, u).Stages.TryGetValue(stageId, out rec) && rec.MaxScore > 0) { scores.Add(new KeyValuePair<User, int>(u, rec.MaxScore)); }
			}
			scores.Sort((a, b) => b.Value != a.Value ? b.Value.CompareTo(a.Value) : a.Key.Id.CompareTo(b.Key.Id));
			RankingAnswer(st, c, scores);
		}

		/// <summary>The ranking answer of a list sorted best first: my_rank, my_score, rankig_data (top 100),
		/// my_around_rankig_data (two places each side); equal values share a rank.</summary>
		internal static void RankingAnswer(ServerState st, Call c, List<KeyValuePair<User, int>> scores)
		{
			Map all = new Map();
			Map around = new Map();
			int myIndex = scores.FindIndex(p => p.Key == c.User);
			int rank = 0, lastScore = -1;
			for (int i = 0; i < scores.Count; i++)
			{
				if (scores[i].Value != lastScore) { rank = i + 1; lastScore = scores[i].Value; }
				Map row = RankingRow(st, scores[i].Key, rank, scores[i].Value);
				if (i < 100) { all[(i + 1).ToString(CultureInfo.InvariantCulture)] = row; }
				if (myIndex >= 0 && Math.Abs(i - myIndex) <= 2) { around[(i + 1).ToString(CultureInfo.InvariantCulture)] = row; }
			}
			int myRank = 0;
			if (myIndex >= 0)
			{
				myRank = scores.FindIndex(p => p.Value == scores[myIndex].Value) + 1;
			}
			c.Out["my_rank"] = myRank;
			c.Out["my_score"] = myIndex >= 0 ? scores[myIndex].Value : 0;
			c.Out["rankig_data"] = all;
			c.Out["my_around_rankig_data"] = around;
			c.Out["ranking_user_brooch"] = new Map();
		}

		static Map RankingRow(ServerState st, User u, int rank, int score)
		{
			Map p = Api_UserData.Param(st, u);
			Map m = new Map();
			m["rank"] = rank;
			m["user_id"] = Api_UserData.UserId(u);
			m["user_rank"] = u.Rank;
			m["nickname"] = u.Nickname;
			m["pins_id"] = u.PinsId;
			m["main_center_chara_id"] = p["main_center_chara_id"];
			m["main_center_chara_lv"] = p["main_center_chara_lv"];
			m["main_center_chara_secret_flg"] = 0;
			m["main_center_chara_set_brooch_unique_ids"] = "";
			m["score"] = score;
			return m;
		}

		// ---- live preparation ----

		/// <summary>
		/// LiveFriendSelectPanelController: friend_list [FriendParamData = UserParamData + friend_flg (1 for this account's
		/// friends, friend_status 2 as the friend list gives it)...] of the other accounts that have a main-deck center,
		/// most recently logged in first; friend_brooch {}.
		/// </summary>
		static void StageFriend(ServerState st, Call c)
		{
			List<User> others = new List<User>();
			foreach (User u in st.AllUsers())
			{
				if (u == c.User || u.Status != 0 && u.Status != 200) { continue; }
				string[] deck;
				if (u.Decks.TryGetValue(u.MainDeckNo, out deck) && Api_UserData.Find(u, deck[2]) != null) { others.Add(u); }
			}
			others.Sort((a, b) => b.LastLogin.CompareTo(a.LastLogin));
			List<object> list = new List<object>();
			for (int i = 0; i < others.Count && i < 20; i++)
			{
				Map p = Api_UserData.Param(st, others[i]);
				bool friend = Api_Story.Of(c.User).Friends.ContainsKey(others[i].Id);
				p["friend_flg"] = friend ? 1 : 0;
				p["friend_status"] = friend ? 2 : 0;
				p["last_login_date"] = Wire.Date(others[i].LastLogin);
				p["friend_update_date"] = Wire.Date(others[i].LastLogin);
				list.Add(p);
			}
			c.Out["friend_list"] = list;
			c.Out["friend_brooch"] = new Map();
		}

		/// <summary>The coin an assist item costs now (m_assist_item lost_coin, lost_coin_discount inside the discount dates).</summary>
		static int AssistCost(ServerState st, int itemId, out bool known)
		{
			known = false;
			foreach (Dictionary<string, string> r in st.Dbs.MasterRows("m_assist_item"))
			{
				if (Databases.IntOf(r, "item_id") != itemId) { continue; }
				known = true;
				string o, cl;
				DateTime open, close;
				r.TryGetValue("discount_open_date", out o);
				r.TryGetValue("discount_close_date", out cl);
				DateTime now = st.Now;
				bool discount = !string.IsNullOrEmpty(o) && !string.IsNullOrEmpty(cl)
					&& DateTime.TryParse(o, CultureInfo.InvariantCulture, DateTimeStyles.None, out open)
					&& DateTime.TryParse(cl, CultureInfo.InvariantCulture, DateTimeStyles.None, out close)
					&& now >= open && now <= close;
				return discount ? Databases.IntOf(r, "lost_coin_discount") : Databases.IntOf(r, "lost_coin");
			}
			return 0;
		}

		/// <summary>LiveDeckSelectPanelController.ExecApiAndStartGame: {stage_id, assist_item_ids?}; spends lost_hp and each assist item, one
		/// held or else its coins (as LiveAssistItemDialogController counts them).</summary>
		static void StageStart(ServerState st, Call c)
		{
			User u = c.User;
			int stageId = Wire.Int(c.Action, "stage_id");
			Dictionary<string, string> stage = Stage(st, stageId);
			if (stage == null) { Fail(c, 500, "unknown stage " + stageId, "20101"); return; }
			if (!IsUnlocked(st, u, stage)) { Fail(c, 500, "the stage is locked", "20102"); return; }
			int lostHp = Databases.IntOf(stage, "lost_hp");
			if (u.Hp < lostHp) { Fail(c, 500, "not enough stamina", "20103"); return; }
			List<int> assists = new List<int>();
			int coins = 0;
			foreach (object o in Wire.List(c.Action, "assist_item_ids"))
			{
				int id;
				if (!int.TryParse(Convert.ToString(o, CultureInfo.InvariantCulture), NumberStyles.Integer, CultureInfo.InvariantCulture, out id)) { continue; }
				bool known;
				int cost = AssistCost(st, id, out known);
				if (!known) { Fail(c, 500, "unknown assist item " + id, "20104"); return; }
				int held;
				if (!u.Items.TryGetValue(id, out held) || held <= 0) { coins += cost; }
				assists.Add(id);
			}
			if (u.GameCoin < coins) { Fail(c, 500, "not enough coins for the assist items", "20105"); return; }
			if (u.Hp >= u.HpMax && u.Hp - lostHp < u.HpMax) { u.HpDate = st.Now; }   // the recovery timer starts when stamina drops below the maximum
			u.Hp -= lostHp;
			u.GameCoin -= coins;
			foreach (int id in assists)
			{
				int held;
				if (u.Items.TryGetValue(id, out held) && held > 0) { u.Items[id] = held - 1; }
			}
			LiveState s = State(st, u);
			s.PlayingStageId = stageId;
			s.PlayingAssists = assists;
			c.Out["stage_id"] = stageId;
			c.Out["life"] = u.Hp;
			c.Out["life_update_date"] = Wire.Date(u.HpDate);
		}

		// ---- result ----

		internal static int GradeOf(Dictionary<string, string> stage, int score)
		{
			for (int g = 5; g >= 1; g--)
			{
				if (score >= Databases.IntOf(stage, "grade_" + GradeNames[g], int.MaxValue)) { return g; }
			}
			return 0;
		}

		internal static int Flag(Map m, string key)
		{
			string v = Wire.Str(m, key, "0");
			return v == "1" || v.Equals("true", StringComparison.OrdinalIgnoreCase) ? 1 : 0;
		}

		/// <summary>
		/// LiveResultPanelController.SendResultApi (score, stage_id, support_*, chara_unique_ids, combo_count, counts,
		/// full_combo_flg, master_flg, check1-8) -> PlayResultApiData. A resend with the same save_response_token gets
		/// the first answer again (the interrupted-song recovery resends it).
		/// </summary>
		static void StageResult(ServerState st, Call c)
		{
			User u = c.User;
			LiveState s = State(st, u);
			string token = Wire.Str(c.Common, "save_response_token");
			if (!string.IsNullOrEmpty(token) && token == s.LastResultToken && s.LastResult != null)
			{
				foreach (KeyValuePair<string, object> kv in s.LastResult) { c.Out[kv.Key] = kv.Value; }
				return;
			}
			int stageId = Wire.Int(c.Action, "stage_id");
			Dictionary<string, string> stage = Stage(st, stageId);
			if (stage == null) { Fail(c, 500, "unknown stage " + stageId, "20101"); return; }
			if (s.PlayingStageId != stageId) { Fail(c, 500, "no live of this stage was started", "20106"); return; }
			int score = Math.Max(0, Wire.Int(c.Action, "score"));
			int combo = Math.Max(0, Wire.Int(c.Action, "combo_count"));
			bool fullCombo = Flag(c.Action, "full_combo_flg") == 1;
			bool master = Flag(c.Action, "master_flg") == 1;
			int grade = GradeOf(stage, score);
			List<int> unlockedBefore = UnlockedIds(st, u);

			StageRecord rec;
			if (!s.Stages.TryGetValue(stageId, out rec))
			{
				rec = new StageRecord { StageId = stageId, Created = st.Now };
				s.Stages[stageId] = rec;
			}
			Map beforeChallenge = ChallengeMap(rec);
			int before = rec.MaxScore;
			bool cleared;
			List<object> clearData = ClearData(stage, c.Action, grade, rec, out cleared);
			if (clearData == null || cleared) { rec.ClearCount++; }
			rec.MaxScore = Math.Max(rec.MaxScore, score);
			rec.MaxCombo = Math.Max(rec.MaxCombo, combo);
			rec.FullCombo |= fullCombo;
			rec.Master |= master;
			rec.GradeRank = Math.Max(rec.GradeRank, grade);
			rec.Updated = st.Now;
			s.PlayingStageId = 0;

			ResultRewards(st, c, stage, score, before, rec.ClearCount, grade, master);

			List<object> newlyOpened = new List<object>();
			foreach (int id in UnlockedIds(st, u))
			{
				if (!unlockedBefore.Contains(id))
				{
					Map open = new Map();
					open["stage_id"] = id;
					newlyOpened.Add(open);
				}
			}

			Map afterChallenge = ChallengeMap(rec);
			Map answer = c.Out;
			answer["clear_data"] = clearData ?? newlyOpened;
			answer["before_challenge_clear_counts"] = beforeChallenge;
			answer["after_challenge_clear_counts"] = afterChallenge;
			Map ud = new Map();
			Map udCounts = new Map();
			udCounts[stageId.ToString(CultureInfo.InvariantCulture)] = afterChallenge;
			ud["after_challenge_clear_counts"] = udCounts;
			answer["user_data"] = ud;
			s.LastResultToken = token;
			s.LastResult = new Map();
			foreach (KeyValuePair<string, object> kv in answer) { s.LastResult[kv.Key] = kv.Value; }
		}

		/// <summary>
		/// A story live's clear_data (ScenarioLiveViewer), null for a song's stage: one entry {type, clear_flg, status, is_new} a
		/// condition of its clear_condition (CONDITIONS_TYPE 11 LIVE_GRADE, 12 LIVE_MISS_COUNT at most, 13 LIVE_COMBO, 14
		/// LIVE_PERFECT_COUNT, 16 LIVE_SCORE) met by this play; cleared when clear_condition_count of them are.
		/// </summary>
		static List<object> ClearData(Dictionary<string, string> stage, Map action, int grade, StageRecord rec, out bool cleared)
		{
			cleared = false;
			string text;
			if (!stage.TryGetValue("clear_condition", out text)) { return null; }
			List<object> data = new List<object>();
			int met = 0;
			foreach (object o in Wire.ParseJson(text) as List<object> ?? new List<object>())
			{
				Map cond = o as Map;
				int type = Wire.Int(cond, "type"), count = Wire.Int(cond, "count");
				bool ok = type == 11 ? grade >= Array.IndexOf(GradeNames, Wire.Str(cond, "grade", "").ToLowerInvariant())
					: type == 12 ? Wire.Int(action, "miss_count") <= count
					: type == 13 ? Wire.Int(action, "combo_count") >= count
					: type == 14 ? Wire.Int(action, "perfect_count") >= count
					: type == 16 && Wire.Int(action, "score") >= Wire.Int(cond, "score");
				if (ok) { met++; }
				Map m = new Map();
				m["type"] = type;
				m["clear_flg"] = ok ? 1 : 0;
				m["status"] = ok ? 1 : 0;
				m["is_new"] = ok && rec.ClearCount == 0 ? 1 : 0;
				data.Add(m);
			}
			cleared = met >= Databases.IntOf(stage, "clear_condition_count");
			return data;
		}

		/// <summary>
		/// What every live result gives and answers (PlayResultApiData): user exp and coins (with the rank-up), the
		/// supporter's gacha points, card exp, the grade's and the perfect combo's drops, the score record. clear_data
		/// and the challenge counts are the caller's.
		/// </summary>
		internal static void ResultRewards(ServerState st, Call c, Dictionary<string, string> stage, int score, int before, int count, int grade, bool master)
		{
			User u = c.User;
			int combo = Math.Max(0, Wire.Int(c.Action, "combo_count"));
			int beforeRank = u.Rank;
			int exp = Databases.IntOf(stage, "base_user_exp");
			int coin = Databases.IntOf(stage, "base_game_coin");
			u.GameCoin += coin;
			bool up = st.AddExp(u, exp);
			// the supporter's gacha points: friend_gacha_pt for a friend, guest_gacha_pt for a guest
			int friendPoint = 0;
			if (c.Action.ContainsKey("support_user_id"))
			{
				friendPoint = Flag(c.Action, "support_is_friend") == 1 ? Databases.IntOf(stage, "friend_gacha_pt") : Databases.IntOf(stage, "guest_gacha_pt");
				u.GachaPt += friendPoint;
			}
			Map charaExp = CharaExp(st, u, c, Databases.IntOf(stage, "base_chara_exp"));
			// drops: the item of the grade reached and of a perfect (master) combo (DROP_TYPE.ITEM)
			List<object> items = new List<object>();
			if (grade > 0) { Drop(st, u, items, Databases.IntOf(stage, "drop_grade_" + GradeNames[grade] + "_item_id")); }
			if (master) { Drop(st, u, items, Databases.IntOf(stage, "drop_perfect_item_id")); }
			Map answer = c.Out;
			// PlayResultApiData: now_exp the exp before the gain (after_exp = now_exp + get_exp)
			answer["now_exp"] = u.Exp - exp;
			answer["get_exp"] = exp;
			answer["clear_count"] = count;
			answer["finish_count"] = count;
			answer["get_coin"] = coin;
			answer["high_score"] = Math.Max(before, score);
			answer["before_high_score"] = before;
			answer["last_hi_score"] = before;
			answer["update_high_score_flg"] = score > before;
			answer["max_combo"] = combo;
			answer["get_friend_point"] = friendPoint;
			answer["stage_type"] = Databases.IntOf(stage, "difficulty_id");
			answer["pins_effect_flg"] = 0;
			answer["grade"] = GradeNames[grade];
			answer["before_trusts"] = new Map();
			answer["after_trusts"] = new Map();
			answer["chara_exp"] = charaExp;
			answer["get_item_data"] = items;
			answer["notice_trust"] = new List<object>();
			answer["rank_up_flg"] = up ? 1 : 0;
			if (up)
			{
				Map rankUp = new Map();
				rankUp["before_rank"] = beforeRank;
				rankUp["after_rank"] = u.Rank;
				rankUp["modals"] = new List<object>();
				answer["rank_up_data"] = rankUp;
			}
		}

		/// <summary>The stage's card exp given to the played cards (chara_unique_ids), their level moved as the power-up moves it, answered as ExpApiData as DisplayResultCardExp reads it: now_exp the exp before, get_exp the exp after.</summary>
		internal static Map CharaExp(ServerState st, User u, Call c, int gain)
		{
			Map charaExp = new Map();
			foreach (object o in Wire.List(c.Action, "chara_unique_ids"))
			{
				UserChara ch = Api_UserData.Find(u, Convert.ToString(o, CultureInfo.InvariantCulture));
				if (ch == null || charaExp.ContainsKey(ch.UniqueId)) { continue; }
				Map e = new Map();
				e["now_exp"] = ch.Exp;
				Api_Chara.AddCharaExp(st.Dbs.Chara(ch.CharaId), ch, gain);
				e["get_exp"] = ch.Exp;
				charaExp[ch.UniqueId] = e;
			}
			return charaExp;
		}

		static void Drop(ServerState st, User u, List<object> items, int itemId)
		{
			if (itemId <= 0) { return; }
			st.Give(u, 6, itemId, 1);
			Map m = new Map();
			m["item_type"] = 6;
			m["item_id"] = itemId;
			m["item_quantity"] = 1;
			items.Add(m);
		}

		// ---- stamina cures ----

		static Map CureList(LiveState s)
		{
			Map m = new Map();
			foreach (KeyValuePair<int, int> kv in s.CureItems)
			{
				Map it = new Map();
				it["item_id"] = kv.Key;
				it["item_count"] = kv.Value;
				m[kv.Key.ToString(CultureInfo.InvariantCulture)] = it;
			}
			return m;
		}

		/// <summary>Gives cure items (DROP_TYPE.CURE_ITEM = 17), for ServerState.Give.</summary>
		public static void GiveCureItem(ServerState st, User u, int itemId, int quantity)
		{
			LiveState s = State(st, u);
			int have;
			s.CureItems.TryGetValue(itemId, out have);
			s.CureItems[itemId] = have + quantity;
		}

		/// <summary>The account's cure items as UserDataPack.SetUseCureItemData reads them (common.user_data.user_cure_item).</summary>
		public static Map CureItems(ServerState st, User u)
		{
			return CureList(State(st, u));
		}

		/// <summary>SelectCureTypeModalController.ApiGetHaveItem -> item_list {item_id, item_count} (UserCureItemData).</summary>
		static void CureItemList(ServerState st, Call c)
		{
			c.Out["item_list"] = CureList(State(st, c.User));
		}

		/// <summary>LiveDeckSelectPanelController.UseAssistItem -> item_list: the account's assist items (m_assist_item ids it holds), item id -> count.</summary>
		static void AssistItemList(ServerState st, Call c)
		{
			Map list = new Map();
			foreach (Dictionary<string, string> r in st.Dbs.MasterRows("m_assist_item"))
			{
				int id = Databases.IntOf(r, "item_id"), n;
				if (c.User.Items.TryGetValue(id, out n) && n > 0) { list[id.ToString(CultureInfo.InvariantCulture)] = n; }
			}
			c.Out["item_list"] = list;
		}

		static void AnswerLife(ServerState st, Call c)
		{
			c.Out["life"] = c.User.Hp;
			c.Out["life_update_date"] = Wire.Date(c.User.HpDate);
			c.Out["item_list"] = CureList(State(st, c.User));
		}

		/// <summary>
		/// {item_id, item_count?, event_id?}: cure items (m_cure_item cure_type 1 to the maximum, 2 a fixed amount, 3 a
		/// percentage of the maximum) -> life, life_update_date, effect_value (the stamina restored).
		/// </summary>
		static void CureItem(ServerState st, Call c)
		{
			User u = c.User;
			LiveState s = State(st, u);
			int itemId = Wire.Int(c.Action, "item_id");
			int count = Math.Max(1, Wire.Int(c.Action, "item_count", 1));
			Dictionary<string, string> row = st.Dbs.MasterRows("m_cure_item").Find(r => Databases.IntOf(r, "item_id") == itemId);
			if (row == null) { Fail(c, 500, "unknown cure item " + itemId, "20201"); return; }
			int have;
			s.CureItems.TryGetValue(itemId, out have);
			if (have < count) { Fail(c, 500, "not enough of this item left", "20202"); return; }
			int type = Databases.IntOf(row, "cure_type");
			if (type < 1 || type > 3) { Fail(c, 500, "unknown cure type", "20203"); return; }
			int before = u.Hp;
			u.Hp = Cured(row, count, u.Hp, u.HpMax);
			s.CureItems[itemId] = have - count;
			if (u.Hp >= u.HpMax) { u.HpDate = st.Now; }
			AnswerLife(st, c);
			c.Out["effect_value"] = u.Hp - before;
		}

		/// <summary>The stamina after count cure items of the row (cure_type 1 to the maximum, 2 a fixed amount, 3 a percentage of the maximum); it may pass the maximum.</summary>
		internal static int Cured(Dictionary<string, string> row, int count, int life, int max)
		{
			int value = Databases.IntOf(row, "cure_value");
			for (int i = 0; i < count; i++)
			{
				switch (Databases.IntOf(row, "cure_type"))
				{
					case 1: life = Math.Max(life, max); break;
					case 2: life += value; break;
					default: life += max * value / 100; break;
				}
			}
			return life;
		}

		/// <summary>{}: a full stamina for CURE_HP_PAID_COIN stones (free ones; paid ones are never bought here).</summary>
		static void CureHp(ServerState st, Call c)
		{
			User u = c.User;
			int price = st.Dbs.ConfigInt("CURE_HP_PAID_COIN", 0);
			if (u.FreePaidCoin + u.PaidCoin < price) { Fail(c, 500, "not enough stones", "20204"); return; }
			int fromFree = Math.Min(price, u.FreePaidCoin);
			u.FreePaidCoin -= fromFree;
			u.PaidCoin -= price - fromFree;
			u.Hp += u.HpMax;
			u.HpDate = st.Now;
			AnswerLife(st, c);
			c.Out["effect_value"] = u.HpMax;
		}
	}
}
