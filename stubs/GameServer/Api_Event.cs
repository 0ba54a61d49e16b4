// The stand-in game server (stubs/GameServer): the Events area. The daily lesson event (event/daily/loto, commit,
// start, result: the day's lesson drawn from m_daily_event_stage_group, its stages from m_daily_event_stage), the
// daily missions (user/mission/mission/index, countup: ranks of m_daily_mission_rank reached by the day's plays),
// and the events of m_event (event/{id}/...): top, song list, event lives with event points and drops, ranking,
// point rewards, ranking gifts, past events, exchange, box gacha, event stamina, and by event type the loop set
// list, tour missions, appeal maps and missions, map / area missions, bingo cards and their gacha, medley set lists.
// Everything is computed from the request, the master rows (master_data_event.sql) and the account's state.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace GameServer
{
	public static class Api_Event
	{
		/// <summary>What the events keep per account (User is not partial, so it lives here).</summary>
		class EventState
		{
			// daily lesson: the day drawn, the lesson drawn for each weekday (1-6), the week committed
			public DateTime LotoDay = DateTime.MinValue;
			public Dictionary<int, int> LotoGroup = new Dictionary<int, int>();
			public int CommitWeek;
			public int PlayingDailyStage;
			public Dictionary<int, int> DailyHighScores = new Dictionary<int, int>();
			public Dictionary<int, int> DailyClearCounts = new Dictionary<int, int>();
			// daily missions: plays counted today by category, the rank the player has seen by mission category
			public DateTime CountDay = DateTime.MinValue;
			public Dictionary<int, int> DayCounts = new Dictionary<int, int>();
			public Dictionary<int, int> SeenRank = new Dictionary<int, int>();
			public Dictionary<int, bool> SeenComplete = new Dictionary<int, bool>();
			public Dictionary<int, int> CompleteCount = new Dictionary<int, int>();
			public string LastLiveToken;
			// events: points and stage records by event, exchanges done
			public Dictionary<int, int> Points = new Dictionary<int, int>();
			public Dictionary<int, int> PlayingEventStage = new Dictionary<int, int>();
			public Dictionary<int, int> EventStageHighScores = new Dictionary<int, int>();
			public Dictionary<int, int> EventStageClears = new Dictionary<int, int>();
			public Dictionary<int, int> EventStageGrades = new Dictionary<int, int>();   // best grade (Api_Live.GradeNames index)
			public Dictionary<int, int> Exchanged = new Dictionary<int, int>();        // exchange id -> times
			public Dictionary<int, int> EventItems = new Dictionary<int, int>();       // event item id -> count (DROP_TYPE.EVENT_ITEM)
			public Dictionary<int, bool> RankingGiftTaken = new Dictionary<int, bool>();
			// event stamina (m_event max_stamina / recover_second): the value and when it last changed, by event
			public Dictionary<int, int> Stamina = new Dictionary<int, int>();
			public Dictionary<int, DateTime> StaminaDate = new Dictionary<int, DateTime>();
			// box gacha: the step each box is on and the prizes drawn from it (prize id -> count)
			public Dictionary<int, int> BoxStep = new Dictionary<int, int>();
			public Dictionary<int, Dictionary<int, int>> BoxDrawn = new Dictionary<int, Dictionary<int, int>>();
			// loop events: the round, the next stage number of the set list, a round reward not yet shown
			public Dictionary<int, int> LoopRound = new Dictionary<int, int>();
			public Dictionary<int, int> LoopNext = new Dictionary<int, int>();
			public Dictionary<int, bool> LoopRewardNew = new Dictionary<int, bool>();
			// tour events: the account's missions by tour_mission_id, and what the next top shows once
			public Dictionary<int, TourMission> TourMissions = new Dictionary<int, TourMission>();
			public Dictionary<int, List<int>> TourClearedNew = new Dictionary<int, List<int>>();
			public Dictionary<int, int> TourOpenAreaNew = new Dictionary<int, int>();
			public Dictionary<int, bool> TourAllAreaNew = new Dictionary<int, bool>();
			public Dictionary<int, bool> TourCompleteNew = new Dictionary<int, bool>();
			public int TourSeq;
			// appeal events: the maps opened, the maps opened since the last look, all missions cleared (shown once)
			public Dictionary<int, List<int>> OpenMaps = new Dictionary<int, List<int>>();
			public Dictionary<int, List<int>> OpenMapsNew = new Dictionary<int, List<int>>();
			// bingo events: the account's cards, and the maps / events whose completion reward was given
			public List<BingoCard> BingoCards = new List<BingoCard>();
			public List<int> BingoMapsRewarded = new List<int>();
			public List<int> BingoAllRewarded = new List<int>();
			public bool BingoMapNew, BingoAllNew;
			public int BingoSeq;
			// medley events: the running totals of the set list being played, mission statuses, best totals by list
			public Dictionary<int, int[]> MedleyRun = new Dictionary<int, int[]>();          // list id -> {score, combo, miss}
			public Dictionary<int, int[]> MedleyMission = new Dictionary<int, int[]>();      // medley mission id -> {combo, miss, score} status
			public Dictionary<int, int> MedleyBest = new Dictionary<int, int>();             // list id -> best total score
			// mission events: the character chosen, and the areas / maps reached since the last look
			public Dictionary<int, int> CharaSelect = new Dictionary<int, int>();
			public Dictionary<int, List<int>> AreasSeen = new Dictionary<int, List<int>>();
			public Dictionary<int, List<int>> MapsCleared = new Dictionary<int, List<int>>();
			public Dictionary<int, List<int>> AreasCleared = new Dictionary<int, List<int>>();
			public Dictionary<int, List<int>> OpenAreaNew = new Dictionary<int, List<int>>();
			public Dictionary<int, List<int>> ClearMapNew = new Dictionary<int, List<int>>();
			public Dictionary<int, List<int>> ClearAreaNew = new Dictionary<int, List<int>>();
		}

		/// <summary>
		/// A bingo card of the account: grids cleared, grids that may be cleared (ticket grids), lines made (the nth line made is
		/// bingo_no n of m_event_bingo_list, its grids the line's pattern), and what a live cleared that the card has not shown yet.
		/// </summary>
		class BingoCard
		{
			public int EventId;
			public int CardId;
			public string UniqueId;
			public List<int> Cleared = new List<int>();
			public List<int> Possible = new List<int>();
			public List<int> Lines = new List<int>();
			public List<string> Patterns = new List<string>();
			public List<int> ClearNow = new List<int>();
			public Map LinesNow = new Map();
			public int ClearCount;
			public DateTime Updated;
		}

		/// <summary>A tour mission taken by the account: status (MISSION_STATUS 1 active, 2 clear, 3 interrupted) and progress by content id.</summary>
		class TourMission
		{
			public int EventId;
			public int MissionId;
			public string UniqueId;
			public int Status;
			public Dictionary<int, int> Progress = new Dictionary<int, int>();
			public Dictionary<int, bool> ContentClear = new Dictionary<int, bool>();
		}

		static readonly Dictionary<User, EventState> states = new Dictionary<User, EventState>();
		static readonly Random rng = new Random();

		/// <summary>Mission categories counted by the server (m_daily_mission_rank.category_id).</summary>
		const int CATEGORY_LIVE = 1;
		const int CATEGORY_DAILY_LESSON = 2;
		const int CATEGORY_EVENT_LIVE = 3;
		/// <summary>APP_DEFINE.EVENT.EVENT_TYPE.LOOP</summary>
		const int EVENT_TYPE_LOOP = 7;
		/// <summary>APP_DEFINE.EVENT.EVENT_TYPE.TOUR</summary>
		const int EVENT_TYPE_TOUR = 6;
		/// <summary>APP_DEFINE.EVENT.EVENT_TYPE.APPEAL</summary>
		const int EVENT_TYPE_APPEAL = 12;
		/// <summary>APP_DEFINE.EVENT.EVENT_TYPE.MEDLEY</summary>
		const int EVENT_TYPE_MEDLEY = 14;
		/// <summary>APP_DEFINE.EVENT.EVENT_TYPE.MISSION (map missions)</summary>
		const int EVENT_TYPE_MISSION = 5;
		/// <summary>APP_DEFINE.EVENT.EVENT_TYPE.AREA_MISSION</summary>
		const int EVENT_TYPE_AREA_MISSION = 13;

		/// <summary>Mission and area-mission events share the m_event_mission_* tables.</summary>
		static bool IsMapMission(Dictionary<string, string> ev)
		{
			int type = Databases.IntOf(ev, "event_type");
			return type == EVENT_TYPE_MISSION || type == EVENT_TYPE_AREA_MISSION;
		}

		public static void Register(Dictionary<string, Handler> h)
		{
			h["event/daily/loto/index"] = DailyLoto;
			h["event/daily/commit/index"] = DailyCommit;
			h["event/daily/start/index"] = DailyStart;
			h["event/daily/result/index"] = DailyResult;
			h["user/mission/mission/index"] = MissionTop;
			h["user/mission/countup/index"] = MissionCountUp;
			h["event/top/index"] = EventTop;              // EventPanelController {event_id}
			h["event/list/index"] = EventStageList;       // EventMusicSelectPanelController {event_id}
			h["event/ranking/index"] = EventRanking;
			h["event/reward/index"] = EventRankingReward;
			h["event/exchange/list/index"] = ExchangeList;
			h["event/exchange/result/index"] = ExchangeResult;
			h["event/reward/list"] = PastEventList;
			h["event/status/life"] = EventLife;
			h["event/cure/life"] = EventCureLife;
			h["event/gacha/box/list"] = BoxList;
			h["event/gacha/box/result"] = BoxResult;
			h["event/gacha/box/reset"] = BoxReset;
			// the paths of one event carry its id (event/{event_id}/...): every id an m_event row may use
			for (int id = 1; id <= 999; id++)
			{
				string e = "event/" + S(id) + "/";
				h[e + "mission/addmission/index"] = MissionAdd;
				h[e + "mission/change/index"] = MissionChange;
				h[e + "map/open/index"] = AppealMapOpen;
				h[e + "mission/index"] = MedleyMissions;
				h[e + "mission/top/index"] = AreaMissionTop;
				h[e + "mission/release/index"] = MissionRelease;
				h[e + "mission/consume/index"] = MissionConsume;
				h[e + "chara/select/index"] = MissionCharaSelect;
				h[e + "bingo/top"] = BingoTop;
				h[e + "bingo/card"] = BingoTop;
				h[e + "bingo/change"] = BingoChange;
				h[e + "bingo/addstory"] = BingoAddStory;
				h[e + "bingo/check/index"] = BingoCheck;
				h[e + "gacha/result"] = BingoGacha;
				h[e + "scenario/result/index"] = EventScenarioResult;
				h[e + "top/unset_user_mission"] = AppealUnset;
				h[e + "top/index"] = EventTop;
				h[e + "stage/list"] = EventStageList;
				h[e + "stage/start/index"] = EventStageStart;
				h[e + "stage/result/index"] = EventStageResult;
			}
			// an event's cure item (m_cure_item event_id) refills that event's stamina: the Live area's cure is wrapped
			Handler cureItem;
			if (h.TryGetValue("user/cure/item/index", out cureItem))
			{
				h["user/cure/item/index"] = (st, c) =>
				{
					Dictionary<string, string> item = st.Dbs.MasterRows("m_cure_item").Find(r => Databases.IntOf(r, "item_id") == Wire.Int(c.Action, "item_id"));
					if (Databases.IntOf(item, "event_id") > 0) { EventCureItem(st, c, item); } else { cureItem(st, c); }
				};
			}
			// a normal live counts for the daily missions: the Live area's result is wrapped
			Handler liveResult;
			if (h.TryGetValue("stage/result/index", out liveResult))
			{
				h["stage/result/index"] = (st, c) =>
				{
					liveResult(st, c);
					if (c.Status != 200 || c.User == null) { return; }
					// a resend of the same result (same save_response_token) is not a new play
					EventState s = State(st, c.User);
					string token = Wire.Str(c.Common, "save_response_token");
					if (!string.IsNullOrEmpty(token) && token == s.LastLiveToken) { return; }
					s.LastLiveToken = token;
					Count(st, c.User, CATEGORY_LIVE);
				};
			}
		}

		static void Fail(Call c, int status, string message, string code)
		{
			c.Status = status;
			c.Message = message;
			c.Code = code;
		}

		static EventState State(ServerState st, User u)
		{
			EventState s;
			if (!states.TryGetValue(u, out s)) { s = new EventState(); states[u] = s; SeedState(st, u, s); }
			return s;
		}

		/// <summary>
		/// An account of seed.json starts with its event_points {event id: points} and event_high_scores {stage id: score},
		/// a new account with new_user's; every account with new_user's event_items {event item id: count}.
		/// </summary>
		static void SeedState(ServerState st, User u, EventState s)
		{
			Map items = st.Seed.NewUser.ContainsKey("event_items") ? st.Seed.NewUser["event_items"] as Map : null;
			foreach (string k in items != null ? (IEnumerable<string>)items.Keys : new string[0]) { s.EventItems[int.Parse(k, CultureInfo.InvariantCulture)] = Wire.Int(items, k); }
			Map m = st.Seed.Users.Find(o => o is Map && Wire.Str((Map)o, "uuid") == u.Uuid) as Map ?? st.Seed.NewUser;
			Map points = m.ContainsKey("event_points") ? m["event_points"] as Map : null;
			Map scores = m.ContainsKey("event_high_scores") ? m["event_high_scores"] as Map : null;
			foreach (string k in points != null ? (IEnumerable<string>)points.Keys : new string[0]) { s.Points[int.Parse(k, CultureInfo.InvariantCulture)] = Wire.Int(points, k); }
			foreach (string k in scores != null ? (IEnumerable<string>)scores.Keys : new string[0]) { s.EventStageHighScores[int.Parse(k, CultureInfo.InvariantCulture)] = Wire.Int(scores, k); }
		}

		static string S(int v) { return v.ToString(CultureInfo.InvariantCulture); }

		// ---- daily lesson event ----

		/// <summary>Weekday of the lesson (DayOfWeek: Monday 1 ... Saturday 6); Sunday (0) is the special day.</summary>
		static int WeekId(ServerState st) { return (int)st.Now.DayOfWeek; }

		/// <summary>The lesson groups of a weekday: m_daily_event_stage_group rows with daily_id = week, by sort_no.</summary>
		static List<Dictionary<string, string>> DayGroups(ServerState st, int week)
		{
			List<Dictionary<string, string>> rows = st.Dbs.MasterRows("m_daily_event_stage_group").FindAll(r => Databases.IntOf(r, "daily_id") == week);
			rows.Sort((a, b) => Databases.IntOf(a, "sort_no").CompareTo(Databases.IntOf(b, "sort_no")));
			return rows;
		}

		/// <summary>A new day forgets yesterday's draw and commit; each weekday's lesson is drawn once a day.</summary>
		static void DrawDay(ServerState st, EventState s)
		{
			if (s.LotoDay.Date == st.Now.Date) { return; }
			s.LotoDay = st.Now;
			s.LotoGroup.Clear();
			s.CommitWeek = 0;
			for (int week = 1; week <= 6; week++)
			{
				List<Dictionary<string, string>> groups = DayGroups(st, week);
				if (groups.Count > 0) { s.LotoGroup[week] = Databases.IntOf(groups[rng.Next(groups.Count)], "stage_group_id"); }
			}
		}

		static Map GroupIdMap(ServerState st, int week)
		{
			Map m = new Map();
			foreach (Dictionary<string, string> r in DayGroups(st, week))
			{
				int id = Databases.IntOf(r, "stage_group_id");
				m[S(id)] = id;
			}
			return m;
		}

		/// <summary>
		/// DailyEventTopPanelController: stage_group_id_list (the day's lessons), sp_event_flg (Sunday: any weekday may
		/// be picked), commit_flg, stage_group_id (the lesson drawn; on the special day one per weekday),
		/// daily_stage_all_data (lessons per weekday) and select_week once committed.
		/// </summary>
		static void DailyLoto(ServerState st, Call c)
		{
			EventState s = State(st, c.User);
			DrawDay(st, s);
			int week = WeekId(st);
			bool sp = week == 0;
			c.Out["sp_event_flg"] = sp ? 1 : 0;
			c.Out["commit_flg"] = s.CommitWeek > 0 ? 1 : 0;
			if (sp)
			{
				Map all = new Map();
				Map drawn = new Map();
				for (int w = 1; w <= 6; w++)
				{
					all[S(w)] = GroupIdMap(st, w);
					int g;
					drawn[S(w)] = s.LotoGroup.TryGetValue(w, out g) ? g : 0;
				}
				c.Out["stage_group_id_list"] = new Map();
				c.Out["daily_stage_all_data"] = all;
				c.Out["stage_group_id"] = drawn;
				c.Out["select_week"] = s.CommitWeek > 0 ? s.CommitWeek : 1;
			}
			else
			{
				int g;
				if (!s.LotoGroup.TryGetValue(week, out g)) { Fail(c, 500, "no daily lesson today", "40101"); return; }
				c.Out["stage_group_id_list"] = GroupIdMap(st, week);
				c.Out["stage_group_id"] = g;
			}
		}

		/// <summary>{select_week}: the roulette is spun; on the special day the picked weekday's lesson becomes the day's.</summary>
		static void DailyCommit(ServerState st, Call c)
		{
			EventState s = State(st, c.User);
			DrawDay(st, s);
			int today = WeekId(st);
			int week = today == 0 ? Wire.Int(c.Action, "select_week") : today;
			if (!s.LotoGroup.ContainsKey(week)) { Fail(c, 500, "no lesson on week " + week, "40102"); return; }
			if (s.CommitWeek == 0) { s.CommitWeek = week; }
			c.Out["select_week"] = s.CommitWeek;
			c.Out["stage_group_id"] = s.LotoGroup[s.CommitWeek];
		}

		static Dictionary<string, string> DailyStage(ServerState st, int stageId)
		{
			return st.Dbs.MasterRows("m_daily_event_stage").Find(r => Databases.IntOf(r, "stage_id") == stageId);
		}

		/// <summary>LiveDeckSelectPanelController {stage_id, assist_item_ids?}: a stage of the lesson committed today; spends lost_hp.</summary>
		static void DailyStart(ServerState st, Call c)
		{
			User u = c.User;
			EventState s = State(st, u);
			DrawDay(st, s);
			int stageId = Wire.Int(c.Action, "stage_id");
			Dictionary<string, string> stage = DailyStage(st, stageId);
			if (stage == null) { Fail(c, 500, "unknown daily stage " + stageId, "40103"); return; }
			int group;
			if (s.CommitWeek == 0 || !s.LotoGroup.TryGetValue(s.CommitWeek, out group) || group != Databases.IntOf(stage, "stage_group_id"))
			{
				Fail(c, 500, "this lesson is not today's", "40104");
				return;
			}
			st.Recover(u);
			int lostHp = Databases.IntOf(stage, "lost_hp");
			if (u.Hp < lostHp) { Fail(c, 500, "not enough stamina", "40105"); return; }
			int coins;
			if (!AssistCoins(st, c, true, out coins)) { return; }
			if (u.Hp >= u.HpMax && u.Hp - lostHp < u.HpMax) { u.HpDate = st.Now; }
			u.Hp -= lostHp;
			u.GameCoin -= coins;
			s.PlayingDailyStage = stageId;
			c.Out["stage_id"] = stageId;
			c.Out["life"] = u.Hp;
			c.Out["life_update_date"] = Wire.Date(u.HpDate);
		}

		/// <summary>
		/// The coins of the assist items sent (assist_item_ids: m_assist_item lost_coin, lost_coin_discount inside its
		/// discount dates), as the Live area's start charges them; false (and the call failed) when an item is unknown,
		/// not allowed, or the coins are short.
		/// </summary>
		static bool AssistCoins(ServerState st, Call c, bool allowed, out int coins)
		{
			coins = 0;
			foreach (object o in Wire.List(c.Action, "assist_item_ids"))
			{
				int id;
				if (!int.TryParse(Convert.ToString(o, CultureInfo.InvariantCulture), NumberStyles.Integer, CultureInfo.InvariantCulture, out id)) { continue; }
				Dictionary<string, string> r = st.Dbs.MasterRows("m_assist_item").Find(x => Databases.IntOf(x, "item_id") == id);
				if (r == null || !allowed) { Fail(c, 500, "assist item " + id + " cannot be used here", "40107"); return false; }
				DateTime now = st.Now;
				bool discount = now >= DateOf(r, "discount_open_date", DateTime.MaxValue) && now <= DateOf(r, "discount_close_date", DateTime.MinValue);
				coins += discount ? Databases.IntOf(r, "lost_coin_discount") : Databases.IntOf(r, "lost_coin");
			}
			if (c.User.GameCoin < coins) { Fail(c, 500, "not enough coins for the assist items", "40108"); return false; }
			return true;
		}

		/// <summary>LiveResultPanelController (daily kind): the lesson's result as PlayResultApiData; counts for the daily missions.</summary>
		static void DailyResult(ServerState st, Call c)
		{
			User u = c.User;
			EventState s = State(st, u);
			int stageId = Wire.Int(c.Action, "stage_id");
			Dictionary<string, string> stage = DailyStage(st, stageId);
			if (stage == null) { Fail(c, 500, "unknown daily stage " + stageId, "40103"); return; }
			if (s.PlayingDailyStage != stageId) { Fail(c, 500, "no lesson of this stage was started", "40106"); return; }
			s.PlayingDailyStage = 0;
			StageResult(st, c, stage, s.DailyHighScores, s.DailyClearCounts, 0);
			Count(st, u, CATEGORY_LIVE);
			Count(st, u, CATEGORY_DAILY_LESSON);
		}

		/// <summary>The result keys PlayResultApiData reads, from a stage row: exp, coins, card exp, grade drops, records.</summary>
		static void StageResult(ServerState st, Call c, Dictionary<string, string> stage, Dictionary<int, int> highScores, Dictionary<int, int> clears, int eventPoint)
		{
			int stageId = Databases.IntOf(stage, "stage_id");
			int score = Math.Max(0, Wire.Int(c.Action, "score"));
			bool master = Api_Live.Flag(c.Action, "master_flg") == 1;
			int grade = Api_Live.GradeOf(stage, score);
			int before, count;
			highScores.TryGetValue(stageId, out before);
			clears.TryGetValue(stageId, out count);
			count++;
			clears[stageId] = count;
			highScores[stageId] = Math.Max(before, score);
			Api_Live.ResultRewards(st, c, stage, score, before, count, grade, master);
			c.Out["clear_data"] = new List<object>();
			c.Out["before_challenge_clear_counts"] = new Map();
			c.Out["after_challenge_clear_counts"] = new Map();
		}

		// ---- daily missions ----

		/// <summary>One more play of a mission category today.</summary>
		static void Count(ServerState st, User u, int category)
		{
			EventState s = State(st, u);
			NewMissionDay(st, s);
			int n;
			s.DayCounts.TryGetValue(category, out n);
			s.DayCounts[category] = n + 1;
		}

		/// <summary>The missions are daily: a new day starts the counts and the ranks over.</summary>
		static void NewMissionDay(ServerState st, EventState s)
		{
			if (s.CountDay.Date == st.Now.Date) { return; }
			s.CountDay = st.Now;
			s.DayCounts.Clear();
			s.SeenRank.Clear();
			s.SeenComplete.Clear();
			s.CompleteCount.Clear();
		}

		/// <summary>The ranks of one category of a mission type, by rank.</summary>
		static List<Dictionary<string, string>> Ranks(ServerState st, int missionType, int category)
		{
			List<Dictionary<string, string>> rows = st.Dbs.MasterRows("m_daily_mission_rank").FindAll(r => Databases.IntOf(r, "mission_type") == missionType && Databases.IntOf(r, "category_id") == category);
			rows.Sort((a, b) => Databases.IntOf(a, "rank").CompareTo(Databases.IntOf(b, "rank")));
			return rows;
		}

		static List<int> Categories(ServerState st, int missionType)
		{
			List<int> cats = new List<int>();
			foreach (Dictionary<string, string> r in st.Dbs.MasterRows("m_daily_mission_rank"))
			{
				int cat = Databases.IntOf(r, "category_id");
				if (Databases.IntOf(r, "mission_type") == missionType && !cats.Contains(cat)) { cats.Add(cat); }
			}
			cats.Sort();
			return cats;
		}

		/// <summary>
		/// Where the day's count stands in a category: the rank being worked on (server_rank, the last rank when all are
		/// done), what is left of its norma (last_count) and whether every rank is done.
		/// </summary>
		static void Progress(List<Dictionary<string, string>> ranks, int count, out int serverRank, out int lastCount, out bool done)
		{
			int left = count;
			serverRank = Databases.IntOf(ranks[ranks.Count - 1], "rank");
			lastCount = 0;
			done = true;
			foreach (Dictionary<string, string> r in ranks)
			{
				int norma = Math.Max(1, Databases.IntOf(r, "norma"));
				if (left < norma)
				{
					serverRank = Databases.IntOf(r, "rank");
					lastCount = norma - left;
					done = false;
					return;
				}
				left -= norma;
			}
		}

		/// <summary>UserDailyMissionData of one category.</summary>
		static Map MissionState(ServerState st, EventState s, int missionType, int category)
		{
			List<Dictionary<string, string>> ranks = Ranks(st, missionType, category);
			int count;
			s.DayCounts.TryGetValue(category, out count);
			int serverRank, lastCount;
			bool done;
			Progress(ranks, count, out serverRank, out lastCount, out done);
			int seen;
			if (!s.SeenRank.TryGetValue(category, out seen)) { seen = Databases.IntOf(ranks[0], "rank"); }
			bool seenDone;
			s.SeenComplete.TryGetValue(category, out seenDone);
			Dictionary<string, string> current = ranks.Find(r => Databases.IntOf(r, "rank") == serverRank);
			Map m = new Map();
			m["mission_rank_id"] = Databases.IntOf(current, "mission_rank_id");
			m["server_rank"] = serverRank;
			m["user_rank"] = Math.Min(seen, serverRank);
			m["max_rank"] = Databases.IntOf(ranks[ranks.Count - 1], "rank");
			m["last_count"] = lastCount;
			m["is_complete"] = done && seenDone ? 1 : 0;
			m["norma"] = Math.Max(1, Databases.IntOf(current, "norma"));
			List<object> index = new List<object>();
			foreach (Dictionary<string, string> r in ranks) { index.Add(0); }   // the first reward of each rank's item_data
			m["item_index_list"] = index;
			return m;
		}

		static List<Dictionary<string, string>> OpenMissions(ServerState st, int missionType)
		{
			List<Dictionary<string, string>> rows = st.Dbs.MasterRows("m_daily_mission").FindAll(r => Api.Within(r, st.Now) && (missionType == 0 || Databases.IntOf(r, "mission_type") == missionType));
			rows.Sort((a, b) => Databases.IntOf(a, "mission_id").CompareTo(Databases.IntOf(b, "mission_id")));
			return rows;
		}

		static Map MissionEntry(ServerState st, EventState s, Dictionary<string, string> mission)
		{
			int id = Databases.IntOf(mission, "mission_id");
			int type = Databases.IntOf(mission, "mission_type");
			Map states = new Map();
			int i = 0;
			foreach (int cat in Categories(st, type)) { states[S(i++)] = MissionState(st, s, type, cat); }
			int done;
			s.CompleteCount.TryGetValue(id, out done);
			Map m = new Map();
			m["mission_id"] = id;
			m["complete_count"] = done;
			m["mission_state"] = states;
			return m;
		}

		/// <summary>DailyMissionBaseController {mission_type}: mission_list of the open missions of that type, with their states.</summary>
		static void MissionTop(ServerState st, Call c)
		{
			EventState s = State(st, c.User);
			NewMissionDay(st, s);
			int type = Wire.Int(c.Action, "mission_type");
			Map list = new Map();
			foreach (Dictionary<string, string> m in OpenMissions(st, type)) { list[S(Databases.IntOf(m, "mission_id"))] = MissionEntry(st, s, m); }
			if (list.Count == 0) { Fail(c, 500, "no daily mission is open", "40201"); return; }
			c.Out["mission_list"] = list;
		}

		/// <summary>
		/// The stickies' clear animation {mission_type} or {mission_id}: the ranks reached since the last look are taken
		/// (their rewards given) and seen; complete_count is the number of ranks cleared today.
		/// </summary>
		static void MissionCountUp(ServerState st, Call c)
		{
			User u = c.User;
			EventState s = State(st, u);
			NewMissionDay(st, s);
			int missionId = Wire.Int(c.Action, "mission_id");
			List<Dictionary<string, string>> missions = OpenMissions(st, 0);
			if (missionId > 0) { missions = missions.FindAll(r => Databases.IntOf(r, "mission_id") == missionId); }
			if (missions.Count == 0) { Fail(c, 500, "no daily mission is open", "40201"); return; }
			int total = 0;
			List<object> got = new List<object>();
			foreach (Dictionary<string, string> mission in missions)
			{
				int type = Databases.IntOf(mission, "mission_type");
				int cleared = 0;
				foreach (int cat in Categories(st, type))
				{
					List<Dictionary<string, string>> ranks = Ranks(st, type, cat);
					int count;
					s.DayCounts.TryGetValue(cat, out count);
					int serverRank, lastCount;
					bool done;
					Progress(ranks, count, out serverRank, out lastCount, out done);
					int seen;
					if (!s.SeenRank.TryGetValue(cat, out seen)) { seen = Databases.IntOf(ranks[0], "rank"); }
					bool seenDone;
					s.SeenComplete.TryGetValue(cat, out seenDone);
					// ranks below the one worked on are cleared; the last one too when everything is done
					foreach (Dictionary<string, string> r in ranks)
					{
						int rank = Databases.IntOf(r, "rank");
						bool clearedNow = rank < serverRank || (done && rank == serverRank);
						if (!clearedNow) { continue; }
						cleared++;
						bool alreadyTaken = rank < seen || (rank == seen && seenDone);
						if (!alreadyTaken) { GiveRankReward(st, u, r, got); }
					}
					s.SeenRank[cat] = serverRank;
					s.SeenComplete[cat] = done;
				}
				s.CompleteCount[Databases.IntOf(mission, "mission_id")] = cleared;
				total += cleared;
			}
			c.Out["complete_count"] = total;
			c.Out["get_item_data"] = got;
		}

		/// <summary>The first reward of a rank's item_data (the index item_index_list names).</summary>
		static void GiveRankReward(ServerState st, User u, Dictionary<string, string> rank, List<object> got)
		{
			Map item = FirstItem(rank, "item_data");
			if (item == null) { return; }
			int type = Wire.Int(item, "item_type"), id = Wire.Int(item, "item_id"), qty = Wire.Int(item, "item_quantity", Wire.Int(item, "item_count"));
			st.Give(u, type, id, qty);
			Map m = new Map();
			m["item_type"] = type;
			m["item_id"] = id;
			m["item_quantity"] = qty;
			got.Add(m);
		}

		/// <summary>The first item of a JSON cell holding an item or a list of items.</summary>
		static Map FirstItem(Dictionary<string, string> row, string column)
		{
			string text;
			if (row == null || !row.TryGetValue(column, out text) || string.IsNullOrEmpty(text)) { return null; }
			object parsed;
			try { parsed = Wire.ParseJson(text); } catch (Exception) { return null; }
			List<object> list = parsed as List<object>;
			if (list != null) { return list.Count > 0 ? list[0] as Map : null; }
			return parsed as Map;
		}
		// ---- events (m_event): top, songs, lives, points, ranking, rewards ----

		/// <summary>The event id of a path event/{id}/... or of the request's event_id.</summary>
		static Dictionary<string, string> EventOf(ServerState st, Call c)
		{
			int id = Wire.Int(c.Action, "event_id");
			string[] parts = c.Path.Split('/');
			int fromPath;
			if (parts.Length > 2 && int.TryParse(parts[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out fromPath)) { id = fromPath; }
			Dictionary<string, string> ev = st.Dbs.MasterRows("m_event").Find(r => Databases.IntOf(r, "event_id") == id);
			if (ev == null) { Fail(c, 500, "unknown event " + id, "40301"); }
			return ev;
		}

		static DateTime DateOf(Dictionary<string, string> row, string column, DateTime def)
		{
			string v;
			DateTime d;
			if (row != null && row.TryGetValue(column, out v) && DateTime.TryParse(v, CultureInfo.InvariantCulture, DateTimeStyles.None, out d)) { return d; }
			return def;
		}

		static bool EventOpen(ServerState st, Dictionary<string, string> ev)
		{
			DateTime now = st.Now;
			return now >= DateOf(ev, "open_date", DateTime.MinValue) && now <= DateOf(ev, "close_date", DateTime.MaxValue);
		}

		/// <summary>
		/// The event's day (date_count of m_event_collect): days since open_date, 1-based, going round the days the
		/// master has (1 when the event has no collect rows).
		/// </summary>
		static int DateCount(ServerState st, int eventId)
		{
			Dictionary<string, string> ev = st.Dbs.MasterRows("m_event").Find(r => Databases.IntOf(r, "event_id") == eventId);
			int max = 0;
			foreach (Dictionary<string, string> r in st.Dbs.MasterRows("m_event_collect"))
			{
				if (Databases.IntOf(r, "event_id") == eventId) { max = Math.Max(max, Databases.IntOf(r, "date_count")); }
			}
			if (max <= 0) { return 1; }
			int days = (int)Math.Floor((st.Now.Date - DateOf(ev, "open_date", st.Now).Date).TotalDays);
			if (days < 0) { days = 0; }
			return days % max + 1;
		}

		static Dictionary<string, string> CollectRow(ServerState st, int eventId, int dateCount, int groupId)
		{
			return st.Dbs.MasterRows("m_event_collect").Find(r => Databases.IntOf(r, "event_id") == eventId && Databases.IntOf(r, "date_count") == dateCount && Databases.IntOf(r, "stage_group_id") == groupId);
		}

		static Dictionary<string, string> EventStage(ServerState st, int eventId, int stageId)
		{
			return st.Dbs.MasterRows("m_event_stage").Find(r => Databases.IntOf(r, "stage_id") == stageId && Databases.IntOf(r, "event_id") == eventId);
		}

		/// <summary>Stages open now: the event's stages whose group is inside its start/end dates.</summary>
		static List<int> OpenEventStages(ServerState st, int eventId)
		{
			DateTime now = st.Now;
			List<int> groups = new List<int>();
			foreach (Dictionary<string, string> g in st.Dbs.MasterRows("m_event_stage_group"))
			{
				if (Databases.IntOf(g, "event_id") != eventId) { continue; }
				if (now < DateOf(g, "start_date", DateTime.MinValue) || now > DateOf(g, "end_date", DateTime.MaxValue)) { continue; }
				groups.Add(Databases.IntOf(g, "stage_group_id"));
			}
			List<int> ids = new List<int>();
			foreach (Dictionary<string, string> r in st.Dbs.MasterRows("m_event_stage"))
			{
				if (Databases.IntOf(r, "event_id") == eventId && groups.Contains(Databases.IntOf(r, "stage_group_id"))) { ids.Add(Databases.IntOf(r, "stage_id")); }
			}
			ids.Sort();
			return ids;
		}

		static int PointsOf(EventState s, int eventId)
		{
			int p;
			s.Points.TryGetValue(eventId, out p);
			return p;
		}

		/// <summary>The accounts with points in an event, best first (ties by account id): rank of each.</summary>
		static List<KeyValuePair<User, int>> Standings(ServerState st, int eventId, bool byScore)
		{
			List<KeyValuePair<User, int>> list = new List<KeyValuePair<User, int>>();
			foreach (User u in st.AllUsers())
			{
				EventState s = State(st, u);
				int v;
				if (byScore) { v = TotalScore(st, s, eventId); } else { s.Points.TryGetValue(eventId, out v); }
				if (v > 0) { list.Add(new KeyValuePair<User, int>(u, v)); }
			}
			list.Sort((a, b) => b.Value != a.Value ? b.Value.CompareTo(a.Value) : a.Key.Id.CompareTo(b.Key.Id));
			return list;
		}

		/// <summary>The event's total live score: the sum of the account's best scores of the event's stages.</summary>
		static int TotalScore(ServerState st, EventState s, int eventId)
		{
			int total = 0;
			foreach (KeyValuePair<int, int> kv in s.EventStageHighScores)
			{
				if (EventStage(st, eventId, kv.Key) != null) { total += kv.Value; }
			}
			return total;
		}

		static int RankOf(List<KeyValuePair<User, int>> standings, User u)
		{
			int i = standings.FindIndex(p => p.Key == u);
			if (i < 0) { return 0; }
			return standings.FindIndex(p => p.Value == standings[i].Value) + 1;
		}

		/// <summary>UserEventItemData entries of an event: {item_id, event_id, count, item_count, get_flg}.</summary>
		static Map EventItemData(ServerState st, EventState s, int eventId)
		{
			Map m = new Map();
			foreach (Dictionary<string, string> r in st.Dbs.MasterRows("m_event_item"))
			{
				if (Databases.IntOf(r, "event_id") != eventId) { continue; }
				int id = Databases.IntOf(r, "item_id");
				int n;
				s.EventItems.TryGetValue(id, out n);
				Map it = new Map();
				it["item_id"] = id;
				it["event_id"] = eventId;
				it["count"] = n;
				it["item_count"] = n;
				it["get_flg"] = n > 0 ? 1 : 0;
				m[S(id)] = it;
			}
			return m;
		}

		/// <summary>The point rewards (m_event_exchange) of an event by need_point.</summary>
		static List<Dictionary<string, string>> PointRewards(ServerState st, int eventId)
		{
			List<Dictionary<string, string>> rows = st.Dbs.MasterRows("m_event_exchange").FindAll(r => Databases.IntOf(r, "event_id") == eventId);
			rows.Sort((a, b) => Databases.IntOf(a, "need_point").CompareTo(Databases.IntOf(b, "need_point")));
			return rows;
		}

		/// <summary>Gives a reward; event items (DROP_TYPE.EVENT_ITEM 1002) go to the account's event items.</summary>
		internal static void Give(ServerState st, User u, int type, int id, int qty)
		{
			if (type == 1002)
			{
				EventState s = State(st, u);
				int n;
				s.EventItems.TryGetValue(id, out n);
				s.EventItems[id] = Math.Max(0, n + qty);
				return;
			}
			st.Give(u, type, id, qty);
		}

		/// <summary>For the debug page (Api_Debug): the account's points by event; the daily missions' day started over.</summary>
		internal static Dictionary<int, int> Points(ServerState st, User u) { return State(st, u).Points; }
		internal static void RestartMissionDay(ServerState st, User u) { State(st, u).CountDay = DateTime.MinValue; }

		/// <summary>
		/// CollectEventTopPanelController / EventPanelController {event_id}: the account's point and rank, high-score
		/// rank, total live score, event items, the next point reward (next_event_item_id, next_event_need_pt), the
		/// event's day (date_count) and, once the event is over, whether its ranking gift was taken.
		/// </summary>
		static void EventTop(ServerState st, Call c)
		{
			Dictionary<string, string> ev = EventOf(st, c);
			if (ev == null) { return; }
			int eventId = Databases.IntOf(ev, "event_id");
			EventState s = State(st, c.User);
			int points = PointsOf(s, eventId);
			c.Out["user_event_point"] = points;
			c.Out["user_ranking"] = RankOf(Standings(st, eventId, false), c.User);
			c.Out["user_high_score_ranking"] = RankOf(Standings(st, eventId, true), c.User);
			c.Out["event_total_live_score"] = TotalScore(st, s, eventId);
			c.Out["event_item_data"] = EventItemData(st, s, eventId);
			c.Out["date_count"] = DateCount(st, eventId);
			List<Dictionary<string, string>> rewards = PointRewards(st, eventId);
			Dictionary<string, string> next = rewards.Find(r => Databases.IntOf(r, "need_point") > points);
			if (next == null && rewards.Count > 0) { next = rewards[rewards.Count - 1]; }
			if (next != null)
			{
				c.Out["next_event_item_id"] = Databases.IntOf(next, "exchange_id");
				c.Out["next_event_need_pt"] = Math.Max(0, Databases.IntOf(next, "need_point") - points);
			}
			if (Databases.IntOf(ev, "event_type") == EVENT_TYPE_LOOP) { LoopTop(st, c, s, ev); }
			if (Databases.IntOf(ev, "event_type") == EVENT_TYPE_TOUR) { TourTop(st, c, s, eventId); }
			if (Databases.IntOf(ev, "event_type") == EVENT_TYPE_APPEAL) { AppealTop(st, c, s, eventId); }
			if (Databases.IntOf(ev, "event_type") == EVENT_TYPE_MEDLEY) { MedleyTop(st, c, s, ev); }
			if (Databases.IntOf(ev, "event_type") == EVENT_TYPE_MISSION) { MapMissionTop(st, c, s, eventId, true); }
			if (!EventOpen(st, ev) && st.Now > DateOf(ev, "close_date", DateTime.MaxValue))
			{
				bool taken;
				s.RankingGiftTaken.TryGetValue(eventId, out taken);
				c.Out["ranking_gift_accept_flg"] = taken ? 1 : 0;
			}
		}

		static Map EventStageRecord(User u, EventState s, int stageId)
		{
			int high, clears, grade;
			s.EventStageHighScores.TryGetValue(stageId, out high);
			s.EventStageClears.TryGetValue(stageId, out clears);
			s.EventStageGrades.TryGetValue(stageId, out grade);
			Map m = new Map();
			m["user_id"] = Api_UserData.UserId(u);
			m["stage_unique_id"] = stageId;
			m["stage_id"] = stageId;
			m["status"] = clears > 0 ? 3 : 2;
			m["grade"] = Api_Live.GradeNames[grade];
			m["max_score"] = high;
			m["max_combo"] = 0;
			m["clear_count"] = clears;
			m["full_combo_flg"] = 0;
			m["master_flg"] = 0;
			m["del_flg"] = 0;
			m["create_date"] = Wire.Date(u.Created);
			m["update_date"] = Wire.Date(u.Updated);
			m["system_update_date"] = Wire.Date(u.Updated);
			return m;
		}

		/// <summary>CollectEventMusicSelectPanelController {event_id}: unlocked_stage_ids, date_count, user_data {user_stage, challenge_clear_counts}, event_item_data.</summary>
		static void EventStageList(ServerState st, Call c)
		{
			Dictionary<string, string> ev = EventOf(st, c);
			if (ev == null) { return; }
			int eventId = Databases.IntOf(ev, "event_id");
			EventState s = State(st, c.User);
			List<object> ids = new List<object>();
			foreach (int id in OpenEventStages(st, eventId)) { ids.Add(id); }
			Map stages = new Map();
			Map challenges = new Map();
			foreach (KeyValuePair<int, int> kv in s.EventStageClears)
			{
				if (EventStage(st, eventId, kv.Key) == null) { continue; }
				stages[S(kv.Key)] = EventStageRecord(c.User, s, kv.Key);
				Map ch = new Map();
				ch["grade"] = 0;
				ch["combo_count"] = 0;
				ch["clear_count"] = kv.Value;
				challenges[S(kv.Key)] = ch;
			}
			Map userData = new Map();
			userData["user_stage"] = stages;
			userData["challenge_clear_counts"] = challenges;
			c.Out["unlocked_stage_ids"] = ids;
			c.Out["date_count"] = DateCount(st, eventId);
			c.Out["user_data"] = userData;
			c.Out["event_item_data"] = EventItemData(st, s, eventId);
		}

		/// <summary>
		/// LiveDeckSelectPanelController (event kind) {stage_id, event_id}: a stage open now; an item stage
		/// (lost_item_count) spends the day's collect item of its group, another spends lost_hp.
		/// </summary>
		static void EventStageStart(ServerState st, Call c)
		{
			Dictionary<string, string> ev = EventOf(st, c);
			if (ev == null) { return; }
			int eventId = Databases.IntOf(ev, "event_id");
			User u = c.User;
			EventState s = State(st, u);
			int stageId = Wire.Int(c.Action, "stage_id");
			Dictionary<string, string> stage = EventStage(st, eventId, stageId);
			if (stage == null) { Fail(c, 500, "unknown event stage " + stageId, "40302"); return; }
			if (!EventOpen(st, ev) || !OpenEventStages(st, eventId).Contains(stageId)) { Fail(c, 500, "the event stage is not open", "40303"); return; }
			if (Databases.IntOf(ev, "event_type") == EVENT_TYPE_LOOP && Databases.IntOf(stage, "stage_group_id") != LoopGroup(st, s, eventId))
			{
				Fail(c, 500, "this stage is not the next of the set list", "40701");
				return;
			}
			if (IsBingo(ev) && s.BingoCards.Find(b => b.EventId == eventId && b.UniqueId == Wire.Str(c.Action, "bingo_card_unique_id")) == null)
			{
				Fail(c, 500, "the bingo card is not the account's", "41001");
				return;
			}
			if (Databases.IntOf(ev, "event_type") == EVENT_TYPE_TOUR && !TourStageAllowed(st, s, eventId, stageId)
				|| Databases.IntOf(ev, "event_type") == EVENT_TYPE_APPEAL && AppealMissionsOf(st, s, eventId, stageId).Count == 0
					&& ActiveMission(s, eventId) != null   // with no mission taken: the top's normal live (LIVE_TYPE.NORMAL)
				|| IsMapMission(ev) && MapMissionsOf(st, s, eventId, stageId).Count == 0)
			{
				Fail(c, 500, "this stage is not the stage of the mission taken", "40801");
				return;
			}
			int coins;
			if (!AssistCoins(st, c, Databases.IntOf(ev, "assist_flg") == 1, out coins)) { return; }
			int lostItems = Databases.IntOf(stage, "lost_item_count");
			if (lostItems > 0)
			{
				Dictionary<string, string> collect = CollectRow(st, eventId, DateCount(st, eventId), Databases.IntOf(stage, "stage_group_id"));
				int itemId = Databases.IntOf(collect, "lost_item_id");
				int have;
				s.EventItems.TryGetValue(itemId, out have);
				if (collect == null || have < lostItems) { Fail(c, 500, "not enough event items", "40304"); return; }
				s.EventItems[itemId] = have - lostItems;
			}
			else if (Databases.IntOf(ev, "max_stamina") > 0)
			{
				// an event with its own stamina spends it instead of the account's
				int life = EventStamina(st, s, ev);
				int lost = Databases.IntOf(stage, "lost_hp");
				if (life < lost) { Fail(c, 500, "not enough event stamina", "40305"); return; }
				if (life >= Databases.IntOf(ev, "max_stamina")) { s.StaminaDate[eventId] = st.Now; }
				s.Stamina[eventId] = life - lost;
			}
			else
			{
				st.Recover(u);
				int lostHp = Databases.IntOf(stage, "lost_hp");
				if (u.Hp < lostHp) { Fail(c, 500, "not enough stamina", "40305"); return; }
				if (u.Hp >= u.HpMax && u.Hp - lostHp < u.HpMax) { u.HpDate = st.Now; }
				u.Hp -= lostHp;
			}
			u.GameCoin -= coins;
			s.PlayingEventStage[eventId] = stageId;
			bool ownStamina = lostItems <= 0 && Databases.IntOf(ev, "max_stamina") > 0;
			c.Out["stage_id"] = stageId;
			c.Out["life"] = ownStamina ? s.Stamina[eventId] : u.Hp;
			c.Out["life_update_date"] = Wire.Date(ownStamina ? s.StaminaDate[eventId] : u.HpDate);
			c.Out["event_item_data"] = EventItemData(st, s, eventId);
		}

		/// <summary>
		/// LiveResultPanelController (event kind): the live's result plus the event's: get_event_pt (event_point of the
		/// stage, more for a better grade), event_pt before, drops of m_event_stage_ratio (get_drop_event_item), point
		/// rewards passed (get_event_reward with the item given), rankin_flg, the high score (event_score_update_flg,
		/// event_total_live_score).
		/// </summary>
		static void EventStageResult(ServerState st, Call c)
		{
			Dictionary<string, string> ev = EventOf(st, c);
			if (ev == null) { return; }
			int eventId = Databases.IntOf(ev, "event_id");
			User u = c.User;
			EventState s = State(st, u);
			int stageId = Wire.Int(c.Action, "stage_id");
			Dictionary<string, string> stage = EventStage(st, eventId, stageId);
			if (stage == null) { Fail(c, 500, "unknown event stage " + stageId, "40302"); return; }
			int playing;
			if (!s.PlayingEventStage.TryGetValue(eventId, out playing) || playing != stageId) { Fail(c, 500, "no live of this stage was started", "40306"); return; }
			s.PlayingEventStage.Remove(eventId);
			int score = Math.Max(0, Wire.Int(c.Action, "score"));
			int before = PointsOf(s, eventId);
			int stageHigh;
			s.EventStageHighScores.TryGetValue(stageId, out stageHigh);
			int rankBefore = RankOf(Standings(st, eventId, false), u);
			StageResult(st, c, stage, s.EventStageHighScores, s.EventStageClears, 0);
			int grade = Api_Live.GradeOf(stage, score);
			int best;
			s.EventStageGrades.TryGetValue(stageId, out best);
			s.EventStageGrades[stageId] = Math.Max(best, grade);
			int got = Databases.IntOf(stage, "event_point") * (10 + 2 * grade) / 10;
			if (Databases.IntOf(ev, "event_type") == EVENT_TYPE_APPEAL)
			{
				// an appeal live earns appeal points: the stage's, and a combo bonus (combo x combo_magnification / 100)
				Dictionary<string, string> appeal = st.Dbs.MasterRows("m_event_appeal").Find(r => Databases.IntOf(r, "event_id") == eventId);
				int bonus = Math.Max(0, Wire.Int(c.Action, "combo_count")) * Databases.IntOf(appeal, "combo_magnification") / 100;
				c.Out["get_appeal_pt"] = got;
				c.Out["get_skill_appeal_pt"] = 0;
				c.Out["get_combo_bonus_appeal_pt"] = bonus;
				c.Out["appeal_pt"] = before + got + bonus;
				c.Out["open_map_ids"] = new List<object>();
				got += bonus;
			}
			s.Points[eventId] = before + got;
			bool newHigh = score > stageHigh;

			// drops: each item of the stage's ratio row with its chance in percent
			Map drops = new Map();
			Dictionary<string, string> ratio = st.Dbs.MasterRows("m_event_stage_ratio").Find(r => Databases.IntOf(r, "event_id") == eventId && Databases.IntOf(r, "stage_id") == stageId);
			for (int k = 1; ratio != null && k <= 4; k++)
			{
				int itemId = Databases.IntOf(ratio, "drop_item_id_" + S(k));
				int chance = Databases.IntOf(ratio, "drop_item_ratio_" + S(k));
				if (itemId <= 0 || rng.Next(100) >= chance) { continue; }
				int qty = 1 + grade / 2;
				Give(st, u, 1002, itemId, qty);
				drops[S(itemId)] = qty;
			}

			// point rewards passed by this live
			List<object> rewards = new List<object>();
			foreach (Dictionary<string, string> r in PointRewards(st, eventId))
			{
				int need = Databases.IntOf(r, "need_point");
				if (need <= before || need > before + got) { continue; }
				Give(st, u, Databases.IntOf(r, "item_type"), Databases.IntOf(r, "item_id"), Databases.IntOf(r, "item_quantity"));
				Map m = new Map();
				m["get_event_reward"] = Databases.IntOf(r, "exchange_id");
				m["event_id"] = eventId;
				m["title"] = ev["title"] ?? "";
				m["text"] = r["display_text"] ?? "";
				m["display_text"] = r["display_text"] ?? "";
				m["need_point"] = need;
				m["item_type"] = Databases.IntOf(r, "item_type");
				m["item_id"] = Databases.IntOf(r, "item_id");
				m["item_quantity"] = Databases.IntOf(r, "item_quantity");
				rewards.Add(m);
			}
			if (Databases.IntOf(ev, "event_type") == EVENT_TYPE_LOOP) { LoopAdvance(st, u, s, eventId, grade); }
			if (Databases.IntOf(ev, "event_type") == EVENT_TYPE_TOUR) { TourProgress(st, c, s, eventId, stageId, score, grade); }
			if (Databases.IntOf(ev, "event_type") == EVENT_TYPE_APPEAL) { AppealProgress(st, c, s, eventId, stageId, score, grade); }
			if (IsBingo(ev)) { BingoProgress(st, c, s, eventId, stage, score, grade); }
			if (Databases.IntOf(ev, "event_type") == EVENT_TYPE_MEDLEY) { MedleyProgress(st, c, s, eventId, stageId, score, grade); }
			if (IsMapMission(ev))
			{
				List<Dictionary<string, string>> rows = MapMissionRows(st, eventId);
				foreach (TourMission m in MapMissionsOf(st, s, eventId, stageId))
				{
					Dictionary<string, string> row = rows.Find(r => Databases.IntOf(r, "mission_id") == m.MissionId);
					if (UpdateContents(c, m, row, score, grade)) { MapMissionCleared(st, u, s, eventId, m, row); }
				}
			}
			int rankAfter = RankOf(Standings(st, eventId, false), u);
			c.Out["get_event_pt"] = got;
			c.Out["event_pt"] = before;
			c.Out["get_stage_challenge_event_pt"] = 0;
			c.Out["rankin_flg"] = rankAfter > 0 && (rankBefore == 0 || rankAfter < rankBefore) ? 1 : 0;
			c.Out["get_drop_event_item"] = drops;
			c.Out["get_event_reward"] = rewards;
			c.Out["event_score_update_flg"] = newHigh ? 1 : 0;
			c.Out["event_total_live_score"] = TotalScore(st, s, eventId);
			c.Out["event_item_data"] = EventItemData(st, s, eventId);
			Count(st, u, CATEGORY_LIVE);
			Count(st, u, CATEGORY_EVENT_LIVE);
		}

		/// <summary>EventRankingPanelController {event_id}: my_rank, my_score (points), rankig_data (top 100), my_around_rankig_data.</summary>
		static void EventRanking(ServerState st, Call c)
		{
			Dictionary<string, string> ev = EventOf(st, c);
			if (ev == null) { return; }
			int eventId = Databases.IntOf(ev, "event_id");
			bool byScore = Databases.IntOf(ev, "event_type") == 3;   // COLLECT_HIGHSCORE ranks the high score
			Api_Live.RankingAnswer(st, c, Standings(st, eventId, byScore));
		}

		/// <summary>
		/// CollectEventTopSubViewer / PastEventBannerDataView {event_id}: after the event, the ranking gift of the
		/// account's final rank (m_event_ranking from_rank..to_rank) is mailed once; get_item_data.
		/// </summary>
		static void EventRankingReward(ServerState st, Call c)
		{
			Dictionary<string, string> ev = EventOf(st, c);
			if (ev == null) { return; }
			int eventId = Databases.IntOf(ev, "event_id");
			EventState s = State(st, c.User);
			if (st.Now <= DateOf(ev, "close_date", DateTime.MaxValue)) { Fail(c, 500, "the event is not over", "40307"); return; }
			bool taken;
			s.RankingGiftTaken.TryGetValue(eventId, out taken);
			if (taken) { Fail(c, 500, "the ranking gift was already taken", "40308"); return; }
			int rank = RankOf(Standings(st, eventId, Databases.IntOf(ev, "event_type") == 3), c.User);
			List<Map> items = new List<Map>();
			foreach (Dictionary<string, string> r in st.Dbs.MasterRows("m_event_ranking"))
			{
				if (Databases.IntOf(r, "event_id") != eventId || rank <= 0 || rank < Databases.IntOf(r, "from_rank") || rank > Databases.IntOf(r, "to_rank")) { continue; }
				Map m = new Map();
				m["item_type"] = Databases.IntOf(r, "item_type");
				m["item_id"] = Databases.IntOf(r, "item_id");
				m["item_quantity"] = Databases.IntOf(r, "item_quantity");
				items.Add(m);
			}
			// the client tells the player the gift went to the gift box (MESSAGE_DEFINE.EVENT.EVENT_GET_REWARD)
			Api_Shop.SendMail(st, c.User, ev["title"], "Ranking gift: No." + S(rank), items);
			s.RankingGiftTaken[eventId] = true;
			c.Out["get_item_data"] = items.ConvertAll(m => (object)m);
			c.Out["ranking"] = rank;
		}

		// ---- exchange (m_event_exchange_item) ----

		static List<Map> NeedItems(Dictionary<string, string> row)
		{
			List<Map> list = new List<Map>();
			string text;
			if (!row.TryGetValue("need_item_data", out text) || string.IsNullOrEmpty(text)) { return list; }
			object parsed;
			try { parsed = Wire.ParseJson(text); } catch (Exception) { return list; }
			IEnumerable<object> all = parsed as List<object> ?? (parsed is Map ? (IEnumerable<object>)((Map)parsed).Values : new List<object>());
			foreach (object o in all) { if (o is Map) { list.Add((Map)o); } }
			return list;
		}

		static int Have(ServerState st, User u, int type, int id)
		{
			int n;
			switch (type)
			{
				case 2: return u.FreePaidCoin;
				case 3: return u.GameCoin;
				case 4: return u.GachaPt;
				case 14: return u.Sp;
				case 1002: State(st, u).EventItems.TryGetValue(id, out n); return n;
				case 5: return u.Charas.FindAll(ch => ch.CharaId == id).Count;
				default: u.Items.TryGetValue(id, out n); return n;
			}
		}

		/// <summary>
		/// EventExchangePanelController {event_id}: user_event_item, user_item (the use items), user_event_point,
		/// user_exchange_data {id: times}, user_all_item {id: "held count of its reward"}.
		/// </summary>
		static void ExchangeList(ServerState st, Call c)
		{
			Dictionary<string, string> ev = EventOf(st, c);
			if (ev == null) { return; }
			int eventId = Databases.IntOf(ev, "event_id");
			User u = c.User;
			EventState s = State(st, u);
			Map useItems = new Map();
			foreach (KeyValuePair<int, int> it in u.Items)
			{
				Map m = new Map();
				m["item_id"] = it.Key;
				m["count"] = it.Value;
				m["item_count"] = it.Value;
				m["get_flg"] = 1;
				useItems[S(it.Key)] = m;
			}
			Map done = new Map();
			Map held = new Map();
			foreach (Dictionary<string, string> r in st.Dbs.MasterRows("m_event_exchange_item"))
			{
				if (Databases.IntOf(r, "event_id") != eventId) { continue; }
				int id = Databases.IntOf(r, "id");
				int n;
				s.Exchanged.TryGetValue(id, out n);
				done[S(id)] = n;
				held[S(id)] = S(Have(st, u, Databases.IntOf(r, "get_item_type"), Databases.IntOf(r, "get_item_id")));
			}
			c.Out["user_event_item"] = EventItemData(st, s, eventId);
			c.Out["user_item"] = useItems;
			c.Out["user_event_point"] = PointsOf(s, eventId);
			c.Out["user_exchange_data"] = done;
			c.Out["user_all_item"] = held;
		}

		/// <summary>
		/// EventExchangeCheckDialogController {event_id, id, count}: the need items (count times; DROP_TYPE.HALL_COIN the event points) are spent and the row's
		/// reward given, up to max_exchange_count (0 = no limit), before exchange_close_date; get_item_data. The reward of a row with direct_flg 0
		/// is mailed to the gift box, as the dialog says (MESSAGE_DEFINE.EVENT.EVENT_EXCHANGE); a direct row's is given at once.
		/// </summary>
		static void ExchangeResult(ServerState st, Call c)
		{
			Dictionary<string, string> ev = EventOf(st, c);
			if (ev == null) { return; }
			int eventId = Databases.IntOf(ev, "event_id");
			User u = c.User;
			EventState s = State(st, u);
			int id = Wire.Int(c.Action, "id");
			int count = Math.Max(1, Wire.Int(c.Action, "count", 1));
			Dictionary<string, string> row = st.Dbs.MasterRows("m_event_exchange_item").Find(r => Databases.IntOf(r, "id") == id && Databases.IntOf(r, "event_id") == eventId);
			if (row == null) { Fail(c, 500, "unknown exchange " + id, "40401"); return; }
			if (st.Now > DateOf(ev, "exchange_close_date", DateTime.MaxValue) || st.Now < DateOf(row, "open_date", DateTime.MinValue)) { Fail(c, 500, "the exchange is closed", "40402"); return; }
			int doneBefore;
			s.Exchanged.TryGetValue(id, out doneBefore);
			int max = Databases.IntOf(row, "max_exchange_count");
			if (max > 0 && doneBefore + count > max) { Fail(c, 500, "the exchange limit is reached", "40403"); return; }
			List<Map> needs = NeedItems(row);
			foreach (Map n in needs)
			{
				int qty = Wire.Int(n, "item_quantity", Wire.Int(n, "item_count")) * count;
				int type = Wire.Int(n, "item_type");
				if ((type == 1011 ? PointsOf(s, eventId) : Have(st, u, type, Wire.Int(n, "item_id"))) < qty) { Fail(c, 500, "not enough items to exchange", "40404"); return; }
			}
			foreach (Map n in needs)
			{
				int type = Wire.Int(n, "item_type"), itemId = Wire.Int(n, "item_id"), qty = Wire.Int(n, "item_quantity", Wire.Int(n, "item_count")) * count;
				switch (type)
				{
					case 2: u.FreePaidCoin -= qty; break;
					case 3: u.GameCoin -= qty; break;
					case 4: u.GachaPt -= qty; break;
					case 14: u.Sp -= qty; break;
					case 1002: s.EventItems[itemId] -= qty; break;
					case 1011: s.Points[eventId] -= qty; break;   // DROP_TYPE.HALL_COIN: the event points (the client keeps user_event_point as its hall coin stock)
					default: u.Items[itemId] -= qty; break;
				}
			}
			int getType = Databases.IntOf(row, "get_item_type"), getId = Databases.IntOf(row, "get_item_id"), getQty = Databases.IntOf(row, "get_item_count") * count;
			if (Databases.IntOf(row, "direct_flg") != 0) { Give(st, u, getType, getId, getQty); }
			else { Api_Shop.SendMail(st, u, ev["title"], "Exchange: " + row.GetValueOrDefault("item_name") + " x" + S(count), new List<Map> { Api_Shop.Item(getType, getId, getQty) }); }
			s.Exchanged[id] = doneBefore + count;
			Map item = new Map();
			item["item_type"] = getType;
			item["item_id"] = getId;
			item["item_quantity"] = getQty;
			c.Out["get_item_data"] = new List<object> { item };
			c.Out["user_event_item"] = EventItemData(st, s, eventId);
			c.Out["exchange_count"] = s.Exchanged[id];
		}
		// ---- past events, event stamina ----

		/// <summary>PastEventListPanelController: not_received_ranking, the ended events whose ranking gift the account (ranked) has not taken.</summary>
		static void PastEventList(ServerState st, Call c)
		{
			EventState s = State(st, c.User);
			List<object> ids = new List<object>();
			foreach (Dictionary<string, string> ev in st.Dbs.MasterRows("m_event"))
			{
				int id = Databases.IntOf(ev, "event_id");
				if (st.Now <= DateOf(ev, "close_date", DateTime.MaxValue)) { continue; }
				bool taken;
				s.RankingGiftTaken.TryGetValue(id, out taken);
				if (taken || RankOf(Standings(st, id, Databases.IntOf(ev, "event_type") == 3), c.User) <= 0) { continue; }
				ids.Add(id);
			}
			c.Out["not_received_ranking"] = ids;
		}

		/// <summary>The event stamina now: one point each recover_second since it last changed, up to max_stamina (full at first).</summary>
		static int EventStamina(ServerState st, EventState s, Dictionary<string, string> ev)
		{
			int id = Databases.IntOf(ev, "event_id");
			int max = Databases.IntOf(ev, "max_stamina");
			int step = Math.Max(1, Databases.IntOf(ev, "recover_second", 1));
			int v;
			if (!s.Stamina.TryGetValue(id, out v)) { s.Stamina[id] = max; s.StaminaDate[id] = st.Now; return max; }
			if (v >= max) { s.StaminaDate[id] = st.Now; return v; }
			DateTime since = s.StaminaDate[id];
			int gained = (int)((st.Now - since).TotalSeconds / step);
			if (gained > 0)
			{
				v = Math.Min(max, v + gained);
				s.Stamina[id] = v;
				s.StaminaDate[id] = v >= max ? st.Now : since.AddSeconds((double)gained * step);
			}
			return v;
		}

		/// <summary>CureItemModel {event_id}: life (the event stamina now) and life_update_date.</summary>
		static void EventLife(ServerState st, Call c)
		{
			Dictionary<string, string> ev = EventOf(st, c);
			if (ev == null) { return; }
			EventState s = State(st, c.User);
			c.Out["life"] = EventStamina(st, s, ev);
			c.Out["life_update_date"] = Wire.Date(s.StaminaDate[Databases.IntOf(ev, "event_id")]);
		}

		/// <summary>
		/// EventStaminaCureItemDialogController {event_id}: the event stamina is refilled to max_stamina for the
		/// stamina cure's price (m_config CURE_HP_PAID_COIN, free coins first); life, life_update_date.
		/// </summary>
		static void EventCureLife(ServerState st, Call c)
		{
			Dictionary<string, string> ev = EventOf(st, c);
			if (ev == null) { return; }
			int id = Databases.IntOf(ev, "event_id");
			User u = c.User;
			EventState s = State(st, u);
			int life = EventStamina(st, s, ev);
			int max = Databases.IntOf(ev, "max_stamina");
			if (life >= max) { Fail(c, 500, "the event stamina is full", "40501"); return; }
			int price = st.Dbs.ConfigInt("CURE_HP_PAID_COIN", 0);
			if (u.FreePaidCoin + u.PaidCoin < price) { Fail(c, 500, "not enough coins", "40502"); return; }
			int free = Math.Min(u.FreePaidCoin, price);
			u.FreePaidCoin -= free;
			u.PaidCoin -= price - free;
			s.Stamina[id] = max;
			s.StaminaDate[id] = st.Now;
			c.Out["life"] = max;
			c.Out["life_update_date"] = Wire.Date(st.Now);
			c.Out["paid_coin"] = u.PaidCoin;
			c.Out["free_paid_coin"] = u.FreePaidCoin;
		}

		/// <summary>
		/// EventStaminaCureItemDialogController (user/cure/item/index) {item_id, item_count, event_id}: an event's cure item
		/// refills the event stamina toward max_stamina as Api_Live.Cured counts it; life, life_update_date, effect_value, item_list.
		/// </summary>
		static void EventCureItem(ServerState st, Call c, Dictionary<string, string> item)
		{
			int itemId = Databases.IntOf(item, "item_id");
			int count = Math.Max(1, Wire.Int(c.Action, "item_count", 1));
			Dictionary<string, string> ev = st.Dbs.MasterRows("m_event").Find(r => Databases.IntOf(r, "event_id") == Databases.IntOf(item, "event_id"));
			if (ev == null || Wire.Int(c.Action, "event_id") != Databases.IntOf(ev, "event_id") || Databases.IntOf(ev, "max_stamina") <= 0) { Fail(c, 500, "the item is not this event's", "40503"); return; }
			Map held = Api_Live.CureItems(st, c.User);
			if (!held.ContainsKey(S(itemId)) || Wire.Int((Map)held[S(itemId)], "item_count") < count) { Fail(c, 500, "not enough of this item left", "40504"); return; }
			EventState s = State(st, c.User);
			int id = Databases.IntOf(ev, "event_id"), max = Databases.IntOf(ev, "max_stamina");
			int before = EventStamina(st, s, ev), life = Api_Live.Cured(item, count, before, max);
			Api_Live.GiveCureItem(st, c.User, itemId, -count);
			s.Stamina[id] = life;
			if (life >= max) { s.StaminaDate[id] = st.Now; }
			c.Out["life"] = life;
			c.Out["life_update_date"] = Wire.Date(s.StaminaDate[id]);
			c.Out["effect_value"] = life - before;
			c.Out["item_list"] = Api_Live.CureItems(st, c.User);
		}

		// ---- box gacha (m_event_box_gacha, _step, _item) ----

		static Dictionary<string, string> BoxStepRow(ServerState st, int boxId, int stepId)
		{
			return st.Dbs.MasterRows("m_event_box_gacha_step").Find(r => Databases.IntOf(r, "event_box_gacha_id") == boxId && Databases.IntOf(r, "id") == stepId);
		}

		/// <summary>The step a box is on: the one kept, else its first (lowest step_no).</summary>
		static Dictionary<string, string> CurrentStep(ServerState st, EventState s, int boxId)
		{
			int step;
			if (s.BoxStep.TryGetValue(boxId, out step)) { return BoxStepRow(st, boxId, step); }
			List<Dictionary<string, string>> steps = st.Dbs.MasterRows("m_event_box_gacha_step").FindAll(r => Databases.IntOf(r, "event_box_gacha_id") == boxId);
			steps.Sort((a, b) => Databases.IntOf(a, "step_no").CompareTo(Databases.IntOf(b, "step_no")));
			return steps.Count > 0 ? steps[0] : null;
		}

		static List<Dictionary<string, string>> Prizes(ServerState st, int dataId)
		{
			List<Dictionary<string, string>> rows = st.Dbs.MasterRows("m_event_box_gacha_item").FindAll(r => Databases.IntOf(r, "event_box_gacha_data_id") == dataId);
			rows.Sort((a, b) => Databases.IntOf(a, "order_no").CompareTo(Databases.IntOf(b, "order_no")));
			return rows;
		}

		static Dictionary<int, int> Drawn(EventState s, int boxId)
		{
			Dictionary<int, int> d;
			if (!s.BoxDrawn.TryGetValue(boxId, out d)) { d = new Dictionary<int, int>(); s.BoxDrawn[boxId] = d; }
			return d;
		}

		static Map BoxStatus(int boxId, Dictionary<string, string> step, Dictionary<int, int> drawn)
		{
			int total = 0;
			foreach (int n in drawn.Values) { total += n; }
			Map m = new Map();
			m["event_box_gacha_id"] = boxId;
			m["event_box_gacha_step_id"] = Databases.IntOf(step, "id");
			m["current_play_count"] = total;
			return m;
		}

		static Map DrawnMap(Dictionary<int, int> drawn)
		{
			Map m = new Map();
			foreach (KeyValuePair<int, int> kv in drawn) { m[S(kv.Key)] = kv.Value; }
			return m;
		}

		/// <summary>EventBoxGachaPanelController {event_id, event_box_gacha_id?}: user_event_item, user_gacha_status [step of each box], user_gacha_data {step id: {prize id: drawn}}.</summary>
		static void BoxList(ServerState st, Call c)
		{
			Dictionary<string, string> ev = EventOf(st, c);
			if (ev == null) { return; }
			int eventId = Databases.IntOf(ev, "event_id");
			EventState s = State(st, c.User);
			List<object> status = new List<object>();
			Map data = new Map();
			foreach (Dictionary<string, string> box in st.Dbs.MasterRows("m_event_box_gacha"))
			{
				if (Databases.IntOf(box, "event_id") != eventId) { continue; }
				int boxId = Databases.IntOf(box, "id");
				Dictionary<string, string> step = CurrentStep(st, s, boxId);
				if (step == null) { continue; }
				Dictionary<int, int> drawn = Drawn(s, boxId);
				status.Add(BoxStatus(boxId, step, drawn));
				data[S(Databases.IntOf(step, "id"))] = DrawnMap(drawn);
			}
			c.Out["user_event_item"] = EventItemData(st, s, eventId);
			c.Out["user_gacha_status"] = status;
			c.Out["user_gacha_data"] = data;
		}

		/// <summary>
		/// {event_id, event_box_gacha_id, count}: count draws from what is left in the box (each prize as likely as its
		/// stock left), each costing the step's item_quantity of its item; the prizes are given. result [prize ids as
		/// text], user_gacha_data, user_event_item, get_item_data.
		/// </summary>
		static void BoxResult(ServerState st, Call c)
		{
			Dictionary<string, string> ev = EventOf(st, c);
			if (ev == null) { return; }
			int eventId = Databases.IntOf(ev, "event_id");
			User u = c.User;
			EventState s = State(st, u);
			int boxId = Wire.Int(c.Action, "event_box_gacha_id");
			int count = Math.Max(1, Wire.Int(c.Action, "count", 1));
			Dictionary<string, string> box = st.Dbs.MasterRows("m_event_box_gacha").Find(r => Databases.IntOf(r, "id") == boxId && Databases.IntOf(r, "event_id") == eventId);
			Dictionary<string, string> step = box != null ? CurrentStep(st, s, boxId) : null;
			if (step == null) { Fail(c, 500, "unknown box gacha " + boxId, "40601"); return; }
			if (st.Now < DateOf(box, "open_date", DateTime.MinValue) || st.Now > DateOf(box, "close_date", DateTime.MaxValue)) { Fail(c, 500, "the box gacha is closed", "40602"); return; }
			Dictionary<int, int> drawn = Drawn(s, boxId);
			List<Dictionary<string, string>> prizes = Prizes(st, Databases.IntOf(step, "event_box_gacha_data_id"));
			int left = 0;
			foreach (Dictionary<string, string> p in prizes)
			{
				int n;
				drawn.TryGetValue(Databases.IntOf(p, "id"), out n);
				left += Math.Max(0, Databases.IntOf(p, "stock_count") - n);
			}
			if (left < count) { Fail(c, 500, "the box has fewer prizes left", "40603"); return; }
			int costType = Databases.IntOf(step, "item_type"), costId = Databases.IntOf(step, "item_id"), cost = Databases.IntOf(step, "item_quantity") * count;
			if (Have(st, u, costType, costId) < cost) { Fail(c, 500, "not enough items to draw", "40604"); return; }
			Give(st, u, costType, costId, -cost);
			List<object> result = new List<object>();
			List<object> got = new List<object>();
			for (int i = 0; i < count; i++)
			{
				int pick = rng.Next(left);
				foreach (Dictionary<string, string> p in prizes)
				{
					int id = Databases.IntOf(p, "id");
					int n;
					drawn.TryGetValue(id, out n);
					int rest = Math.Max(0, Databases.IntOf(p, "stock_count") - n);
					if (pick >= rest) { pick -= rest; continue; }
					drawn[id] = n + 1;
					left--;
					int type = Databases.IntOf(p, "item_type"), itemId = Databases.IntOf(p, "item_id"), qty = Databases.IntOf(p, "item_quantity");
					Give(st, u, type, itemId, qty);
					result.Add(S(id));
					Map m = new Map();
					m["item_type"] = type;
					m["item_id"] = itemId;
					m["item_quantity"] = qty;
					got.Add(m);
					break;
				}
			}
			Map data = new Map();
			data[S(Databases.IntOf(step, "id"))] = DrawnMap(drawn);
			c.Out["result"] = result;
			c.Out["user_gacha_data"] = data;
			c.Out["user_event_item"] = EventItemData(st, s, eventId);
			c.Out["get_item_data"] = got;
		}

		/// <summary>
		/// {event_id, event_box_gacha_id}: a box emptied (or whose reset prize, allow_reset_flg, is all drawn) starts over at
		/// its next step (next_step_id; the same step when loop_flg); user_gacha_status.
		/// </summary>
		static void BoxReset(ServerState st, Call c)
		{
			Dictionary<string, string> ev = EventOf(st, c);
			if (ev == null) { return; }
			int eventId = Databases.IntOf(ev, "event_id");
			EventState s = State(st, c.User);
			int boxId = Wire.Int(c.Action, "event_box_gacha_id");
			bool known = st.Dbs.MasterRows("m_event_box_gacha").Exists(r => Databases.IntOf(r, "id") == boxId && Databases.IntOf(r, "event_id") == eventId);
			Dictionary<string, string> step = known ? CurrentStep(st, s, boxId) : null;
			if (step == null) { Fail(c, 500, "unknown box gacha " + boxId, "40601"); return; }
			Dictionary<int, int> drawn = Drawn(s, boxId);
			bool empty = true, resetPrizeOut = false;
			foreach (Dictionary<string, string> p in Prizes(st, Databases.IntOf(step, "event_box_gacha_data_id")))
			{
				int n;
				drawn.TryGetValue(Databases.IntOf(p, "id"), out n);
				bool out_ = n >= Databases.IntOf(p, "stock_count");
				if (!out_) { empty = false; }
				if (out_ && Databases.IntOf(p, "allow_reset_flg") == 1) { resetPrizeOut = true; }
			}
			if (!empty && !resetPrizeOut) { Fail(c, 500, "the box cannot be reset yet", "40605"); return; }
			int next = Databases.IntOf(step, "next_step_id");
			Dictionary<string, string> nextStep = next > 0 ? BoxStepRow(st, boxId, next) : null;
			if (nextStep == null) { nextStep = step; }   // loop_flg or the last step: the same box again
			s.BoxStep[boxId] = Databases.IntOf(nextStep, "id");
			drawn.Clear();
			c.Out["user_gacha_status"] = new List<object> { BoxStatus(boxId, nextStep, drawn) };
		}
		// ---- loop events (m_event_loop_list, _reward) ----

		static int LoopValue(Dictionary<int, int> d, int eventId)
		{
			int v;
			return d.TryGetValue(eventId, out v) ? v : 1;
		}

		/// <summary>The stage group of the set list's next stage number.</summary>
		static int LoopGroup(ServerState st, EventState s, int eventId)
		{
			int next = LoopValue(s.LoopNext, eventId);
			Dictionary<string, string> row = st.Dbs.MasterRows("m_event_loop_list").Find(r => Databases.IntOf(r, "event_id") == eventId && Databases.IntOf(r, "stage_number") == next);
			return Databases.IntOf(row, "event_stage_group_id");
		}

		/// <summary>
		/// A live of the set list at the clear border (m_config LOOP_EVENT_CLEAR_BORDER, grade letter) or better moves to
		/// the next stage number; after the last one the round goes up and the round's reward (m_event_loop_reward, the
		/// last repeating one when the round has none) is given.
		/// </summary>
		static void LoopAdvance(ServerState st, User u, EventState s, int eventId, int grade)
		{
			Dictionary<string, string> row = st.Dbs.ConfigRow("LOOP_EVENT_CLEAR_BORDER");
			string border = (row != null ? row["config_value"] : null) ?? "c";
			if (grade < Array.IndexOf(Api_Live.GradeNames, border.ToLowerInvariant())) { return; }
			int last = 0;
			foreach (Dictionary<string, string> r in st.Dbs.MasterRows("m_event_loop_list"))
			{
				if (Databases.IntOf(r, "event_id") == eventId) { last = Math.Max(last, Databases.IntOf(r, "stage_number")); }
			}
			int next = LoopValue(s.LoopNext, eventId) + 1;
			if (next <= last) { s.LoopNext[eventId] = next; return; }
			int round = LoopValue(s.LoopRound, eventId);
			List<Dictionary<string, string>> rewards = st.Dbs.MasterRows("m_event_loop_reward").FindAll(r => Databases.IntOf(r, "event_id") == eventId);
			Dictionary<string, string> reward = rewards.Find(r => Databases.IntOf(r, "round") == round);
			if (reward == null)
			{
				rewards = rewards.FindAll(r => Databases.IntOf(r, "repeat_flg") == 1 && Databases.IntOf(r, "round") <= round);
				rewards.Sort((a, b) => Databases.IntOf(a, "round").CompareTo(Databases.IntOf(b, "round")));
				reward = rewards.Count > 0 ? rewards[rewards.Count - 1] : null;
			}
			string text;
			if (reward != null && reward.TryGetValue("reward", out text) && !string.IsNullOrEmpty(text))
			{
				object parsed = null;
				try { parsed = Wire.ParseJson(text); } catch (Exception) { }
				IEnumerable<object> items = parsed as List<object> ?? (parsed is Map ? (IEnumerable<object>)((Map)parsed).Values : new List<object>());
				foreach (object o in items)
				{
					Map m = o as Map;
					if (m != null) { Give(st, u, Wire.Int(m, "item_type"), Wire.Int(m, "item_id"), Wire.Int(m, "item_quantity", Wire.Int(m, "item_count"))); }
				}
			}
			s.LoopRound[eventId] = round + 1;
			s.LoopNext[eventId] = 1;
			s.LoopRewardNew[eventId] = true;
		}

		/// <summary>LoopEventTopPanelController: event_id, round, next_stage_number, life / life_update_date (event stamina), round_reward_flg (once), user_event_item, user_data.user_stage.</summary>
		static void LoopTop(ServerState st, Call c, EventState s, Dictionary<string, string> ev)
		{
			int eventId = Databases.IntOf(ev, "event_id");
			bool fresh;
			s.LoopRewardNew.TryGetValue(eventId, out fresh);
			s.LoopRewardNew[eventId] = false;
			c.Out["event_id"] = eventId;
			c.Out["round"] = LoopValue(s.LoopRound, eventId);
			c.Out["next_stage_number"] = LoopValue(s.LoopNext, eventId);
			c.Out["life"] = EventStamina(st, s, ev);
			c.Out["life_update_date"] = Wire.Date(s.StaminaDate[eventId]);
			c.Out["round_reward_flg"] = fresh;
			c.Out["user_event_item"] = EventItemData(st, s, eventId);
			Map stages = new Map();
			foreach (KeyValuePair<int, int> kv in s.EventStageClears)
			{
				if (EventStage(st, eventId, kv.Key) != null) { stages[S(kv.Key)] = EventStageRecord(c.User, s, kv.Key); }
			}
			Map userData = new Map();
			userData["user_stage"] = stages;
			c.Out["user_data"] = userData;
		}
		// ---- tour events (m_event_tour, _area, _mission) ----

		static List<Dictionary<string, string>> TourMissionRows(ServerState st, int eventId)
		{
			return st.Dbs.MasterRows("m_event_tour_mission").FindAll(r => Databases.IntOf(r, "event_id") == eventId);
		}

		static List<Map> JsonItems(Dictionary<string, string> row, string column)
		{
			List<Map> list = new List<Map>();
			string text;
			if (row == null || !row.TryGetValue(column, out text) || string.IsNullOrEmpty(text)) { return list; }
			object parsed = null;
			try { parsed = Wire.ParseJson(text); } catch (Exception) { }
			IEnumerable<object> all = parsed as List<object> ?? (parsed is Map ? (IEnumerable<object>)((Map)parsed).Values : new List<object>());
			foreach (object o in all) { if (o is Map) { list.Add((Map)o); } }
			return list;
		}

		static void GiveItems(ServerState st, User u, List<Map> items)
		{
			foreach (Map m in items) { Give(st, u, Wire.Int(m, "item_type"), Wire.Int(m, "item_id"), Wire.Int(m, "item_quantity", Wire.Int(m, "item_count"))); }
		}

		/// <summary>UserEventTourMissionData of one mission: mission_unique_id, tour_mission_id, status, clear_flg, mission_data (JSON [{id, score, clear_flg}]).</summary>
		static Map TourMissionMap(TourMission m)
		{
			List<string> parts = new List<string>();
			foreach (KeyValuePair<int, int> kv in m.Progress)
			{
				bool clear;
				m.ContentClear.TryGetValue(kv.Key, out clear);
				parts.Add("{\"id\":" + S(kv.Key) + ",\"score\":" + S(kv.Value) + ",\"clear_flg\":" + (clear ? "1" : "0") + "}");
			}
			Map o = new Map();
			o["mission_unique_id"] = m.UniqueId;
			o["tour_mission_id"] = m.MissionId;
			o["status"] = m.Status;
			o["clear_flg"] = m.Status == 2 ? 1 : 0;
			o["mission_data"] = "[" + string.Join(",", parts.ToArray()) + "]";
			return o;
		}

		static Map TourMissionsOut(EventState s, int eventId)
		{
			Map all = new Map();
			foreach (TourMission m in s.TourMissions.Values)
			{
				if (m.EventId == eventId) { all[S(m.MissionId)] = TourMissionMap(m); }
			}
			return all;
		}

		/// <summary>
		/// TourEventTopPanelController: user_event_mission; what happened since the last look, shown once:
		/// clear_mission_ids, open_area_id, all_area_clear_flg, all_mission_clear_flg.
		/// </summary>
		static void TourTop(ServerState st, Call c, EventState s, int eventId)
		{
			List<int> cleared;
			if (!s.TourClearedNew.TryGetValue(eventId, out cleared)) { cleared = new List<int>(); }
			int openArea;
			s.TourOpenAreaNew.TryGetValue(eventId, out openArea);
			bool allArea, complete;
			s.TourAllAreaNew.TryGetValue(eventId, out allArea);
			s.TourCompleteNew.TryGetValue(eventId, out complete);
			c.Out["user_event_mission"] = TourMissionsOut(s, eventId);
			c.Out["clear_mission_ids"] = cleared.ConvertAll(x => (object)x);
			c.Out["open_area_id"] = openArea;
			c.Out["all_area_clear_flg"] = allArea ? 1 : 0;
			c.Out["all_mission_clear_flg"] = complete ? 1 : 0;
			s.TourClearedNew[eventId] = new List<int>();
			s.TourOpenAreaNew[eventId] = 0;
			s.TourAllAreaNew[eventId] = false;
			s.TourCompleteNew[eventId] = false;
		}

		/// <summary>Areas the account can play: open by date (TourEventTopApiData lists the areas whose open_date has passed).</summary>
		static bool TourAreaOpen(ServerState st, EventState s, int eventId, int areaId)
		{
			Dictionary<string, string> area = st.Dbs.MasterRows("m_event_tour_area").Find(r => Databases.IntOf(r, "event_id") == eventId && Databases.IntOf(r, "tour_area_id") == areaId);
			return area != null && st.Now >= DateOf(area, "open_date", DateTime.MinValue);
		}

		static bool AreaCleared(ServerState st, EventState s, int eventId, int areaId)
		{
			foreach (Dictionary<string, string> r in TourMissionRows(st, eventId))
			{
				if (Databases.IntOf(r, "tour_area_id") != areaId) { continue; }
				TourMission m;
				if (!s.TourMissions.TryGetValue(Databases.IntOf(r, "tour_mission_id"), out m) || m.Status != 2) { return false; }
			}
			return true;
		}

		static TourMission ActiveMission(EventState s, int eventId)
		{
			foreach (TourMission m in s.TourMissions.Values)
			{
				if (m.EventId == eventId && m.Status == 1) { return m; }
			}
			return null;
		}

		/// <summary>Makes a mission the one being played: the one before is interrupted.</summary>
		static void Activate(EventState s, TourMission m)
		{
			TourMission active = ActiveMission(s, m.EventId);
			if (active != null && active != m) { active.Status = 3; }
			m.Status = 1;
		}

		/// <summary>TourEventTopSubViewer {event_id, mission_id}: a mission not taken yet is taken (its contents from mission_content); user_event_mission.</summary>
		static void TourAddMission(ServerState st, Call c)
		{
			Dictionary<string, string> ev = EventOf(st, c);
			if (ev == null) { return; }
			int eventId = Databases.IntOf(ev, "event_id");
			EventState s = State(st, c.User);
			int missionId = Wire.Int(c.Action, "mission_id");
			Dictionary<string, string> row = TourMissionRows(st, eventId).Find(r => Databases.IntOf(r, "tour_mission_id") == missionId);
			if (row == null) { Fail(c, 500, "unknown mission " + missionId, "40802"); return; }
			if (s.TourMissions.ContainsKey(missionId)) { Fail(c, 500, "the mission was already taken", "40803"); return; }
			if (!TourAreaOpen(st, s, eventId, Databases.IntOf(row, "tour_area_id"))) { Fail(c, 500, "the area is not open", "40804"); return; }
			TourMission m = new TourMission { EventId = eventId, MissionId = missionId };
			m.UniqueId = Api_UserData.UserId(c.User) + "-" + S(++s.TourSeq);
			foreach (Map content in JsonItems(row, "mission_content"))
			{
				int id = Wire.Int(content, "id", Wire.Int(content, "mission_id"));
				int type = Wire.Int(content, "mission_type");
				m.Progress[id] = type == 2 || type == 3 ? -1 : 0;   // MISS and GRADE start unset
				m.ContentClear[id] = false;
			}
			s.TourMissions[missionId] = m;
			Activate(s, m);
			c.Out["user_event_mission"] = TourMissionsOut(s, eventId);
		}

		/// <summary>{event_id, change_mission_id {unique id: mission id}}: an interrupted mission is taken up again; user_event_mission.</summary>
		static void TourChangeMission(ServerState st, Call c)
		{
			Dictionary<string, string> ev = EventOf(st, c);
			if (ev == null) { return; }
			int eventId = Databases.IntOf(ev, "event_id");
			EventState s = State(st, c.User);
			Map change = c.Action.ContainsKey("change_mission_id") ? c.Action["change_mission_id"] as Map : null;
			if (change == null || change.Count == 0) { Fail(c, 500, "change_mission_id is required", "40805"); return; }
			foreach (KeyValuePair<string, object> kv in change)
			{
				int missionId = Wire.Int(change, kv.Key);
				TourMission m;
				if (!s.TourMissions.TryGetValue(missionId, out m) || m.EventId != eventId || m.UniqueId != kv.Key) { Fail(c, 500, "unknown mission " + kv.Key, "40806"); return; }
				if (m.Status == 2) { Fail(c, 500, "the mission is already cleared", "40807"); return; }
				Activate(s, m);
			}
			c.Out["user_event_mission"] = TourMissionsOut(s, eventId);
		}

		static bool TourStageAllowed(ServerState st, EventState s, int eventId, int stageId)
		{
			TourMission m = ActiveMission(s, eventId);
			if (m == null) { return false; }
			Dictionary<string, string> row = TourMissionRows(st, eventId).Find(r => Databases.IntOf(r, "tour_mission_id") == m.MissionId);
			string ids;
			if (row == null || !row.TryGetValue("stage_id", out ids) || string.IsNullOrEmpty(ids)) { return false; }
			return Array.IndexOf(ids.Split(','), S(stageId)) >= 0;
		}

		/// <summary>
		/// Moves a mission's contents (mission_content: MISSION_TYPE 1 clear (a finished live), 10 play, 6 score and 4 combo and 5
		/// perfects summed, 12 / 11 best of one live, 3 best grade (1 SS ... 5 C), 2 fewest misses) toward clear_score
		/// with one live; true when every content is reached.
		/// </summary>
		static bool UpdateContents(Call c, TourMission m, Dictionary<string, string> row, int score, int grade)
		{
			int combo = Math.Max(0, Wire.Int(c.Action, "combo_count"));
			int perfect = Math.Max(0, Wire.Int(c.Action, "perfect_count"));
			int miss = Math.Max(0, Wire.Int(c.Action, "miss_count"));
			bool cleared = true;   // a finished live counts as a clear, as a stage's clear_count counts it (the client sends no clear flag)
			int gradeRank = grade >= 1 ? 6 - grade : 0;   // 1 SS, 2 S, 3 A, 4 B, 5 C (EventUnlockApiData.GetRankText)
			bool all = true;
			foreach (Map content in JsonItems(row, "mission_content"))
			{
				int id = Wire.Int(content, "id", Wire.Int(content, "mission_id"));
				int type = Wire.Int(content, "mission_type");
				int goal = Wire.Int(content, "clear_score");
				int v;
				m.Progress.TryGetValue(id, out v);
				bool done;
				switch (type)
				{
					case 1: if (cleared) { v++; } done = v >= goal; break;
					case 10: v++; done = v >= goal; break;
					case 6: v += score; done = v >= goal; break;
					case 4: v += combo; done = v >= goal; break;
					case 5: v += perfect; done = v >= goal; break;
					case 12: v = Math.Max(v, score); done = v >= goal; break;
					case 11: v = Math.Max(v, combo); done = v >= goal; break;
					case 3: if (gradeRank > 0 && (v <= 0 || gradeRank < v)) { v = gradeRank; } done = v > 0 && v <= goal; break;
					case 2: if (cleared && (v < 0 || miss < v)) { v = miss; } done = v >= 0 && v <= goal; break;
					default: done = m.ContentClear.ContainsKey(id) && m.ContentClear[id]; break;   // story / movie: by reading it
				}
				m.Progress[id] = v;
				bool before;
				m.ContentClear.TryGetValue(id, out before);
				m.ContentClear[id] = before || done;
				if (!m.ContentClear[id]) { all = false; }
			}
			return all;
		}

		/// <summary>
		/// A live of the active mission moves its contents (MISSION_TYPE: 1 clear, 10 play, 6 score and 4 combo summed,
		/// 12 / 11 best of one live, 5 perfects summed, 3 best grade (1 SS ... 5 C), 2 fewest misses) toward clear_score;
		/// when all are reached the mission is cleared and rewarded, then its area, then the whole tour.
		/// </summary>
		static void TourProgress(ServerState st, Call c, EventState s, int eventId, int stageId, int score, int grade)
		{
			TourMission m = ActiveMission(s, eventId);
			if (m == null) { return; }
			User u = c.User;
			Dictionary<string, string> row = TourMissionRows(st, eventId).Find(r => Databases.IntOf(r, "tour_mission_id") == m.MissionId);
			bool all = UpdateContents(c, m, row, score, grade);
			if (!all) { return; }
			m.Status = 2;
			GiveItems(st, u, JsonItems(row, "reward"));
			List<int> news;
			if (!s.TourClearedNew.TryGetValue(eventId, out news)) { news = new List<int>(); s.TourClearedNew[eventId] = news; }
			news.Add(m.MissionId);
			int areaId = Databases.IntOf(row, "tour_area_id");
			if (!AreaCleared(st, s, eventId, areaId)) { return; }
			List<Dictionary<string, string>> areas = st.Dbs.MasterRows("m_event_tour_area").FindAll(r => Databases.IntOf(r, "event_id") == eventId);
			Dictionary<string, string> area = areas.Find(r => Databases.IntOf(r, "tour_area_id") == areaId);
			GiveItems(st, u, JsonItems(area, "reward"));
			Dictionary<string, string> next = areas.Find(r => Databases.IntOf(r, "area_no") == Databases.IntOf(area, "area_no") + 1);
			if (next != null) { s.TourOpenAreaNew[eventId] = Databases.IntOf(next, "tour_area_id"); return; }
			Dictionary<string, string> tour = st.Dbs.MasterRows("m_event_tour").Find(r => Databases.IntOf(r, "event_id") == eventId);
			s.TourAllAreaNew[eventId] = true;
			GiveItems(st, u, JsonItems(tour, "all_area_clear_reward"));
			bool every = TourMissionRows(st, eventId).TrueForAll(r => s.TourMissions.ContainsKey(Databases.IntOf(r, "tour_mission_id")) && s.TourMissions[Databases.IntOf(r, "tour_mission_id")].Status == 2);
			if (every)
			{
				s.TourCompleteNew[eventId] = true;
				GiveItems(st, u, JsonItems(tour, "all_mission_clear_reward"));
			}
		}
		// ---- mission paths shared by the tour and appeal events ----

		/// <summary>event/{id}/mission/addmission/index: the tour's or the appeal event's mission is taken.</summary>
		static void MissionAdd(ServerState st, Call c)
		{
			Dictionary<string, string> ev = EventOf(st, c);
			if (ev == null) { return; }
			int type = Databases.IntOf(ev, "event_type");
			if (type == EVENT_TYPE_TOUR) { TourAddMission(st, c); }
			else if (type == EVENT_TYPE_APPEAL) { AppealAddMission(st, c, ev); }
			else if (IsMapMission(ev)) { MapMissionAdd(st, c, ev); }
			else { Fail(c, 500, "the event has no missions of this kind", "40809"); }
		}

		/// <summary>event/{id}/mission/change/index: an interrupted mission of the tour or the appeal event is taken up again.</summary>
		static void MissionChange(ServerState st, Call c)
		{
			Dictionary<string, string> ev = EventOf(st, c);
			if (ev == null) { return; }
			int type = Databases.IntOf(ev, "event_type");
			if (type == EVENT_TYPE_TOUR) { TourChangeMission(st, c); }
			else if (type == EVENT_TYPE_APPEAL) { AppealChangeMission(st, c, ev); }
			else if (IsMapMission(ev)) { MapMissionChange(st, c, ev); }
			else { Fail(c, 500, "the event has no missions of this kind", "40809"); }
		}

		// ---- appeal events (m_event_appeal, _map, _content) ----

		static List<Dictionary<string, string>> AppealMissionRows(ServerState st, int eventId)
		{
			return st.Dbs.MasterRows("m_event_appeal_content").FindAll(r => Databases.IntOf(r, "event_id") == eventId);
		}

		/// <summary>
		/// The maps open to the account: those opened with items (map/open), and once their date has come those needing no
		/// items whose appeal points the account has reached (a map opened by points is shown once, open_map_ids).
		/// </summary>
		static List<int> OpenMapsOf(ServerState st, EventState s, int eventId)
		{
			List<int> open, news;
			if (!s.OpenMaps.TryGetValue(eventId, out open)) { open = new List<int>(); s.OpenMaps[eventId] = open; }
			if (!s.OpenMapsNew.TryGetValue(eventId, out news)) { news = new List<int>(); s.OpenMapsNew[eventId] = news; }
			foreach (Dictionary<string, string> map in st.Dbs.MasterRows("m_event_appeal_map"))
			{
				if (Databases.IntOf(map, "event_id") != eventId) { continue; }
				int id = Databases.IntOf(map, "map_id");
				if (open.Contains(id) || st.Now < DateOf(map, "open_date", DateTime.MinValue)) { continue; }
				int need = Databases.IntOf(map, "need_appeal_pt");
				if (need > PointsOf(s, eventId) || JsonItems(map, "need_item_data").Count > 0) { continue; }
				open.Add(id);
				if (need > 0) { news.Add(id); }
			}
			return open;
		}

		/// <summary>UserEventAppealContentData of a taken mission: appeal_mission_id, mission_unique_id, status, clear_flg, mission_data.</summary>
		static Map AppealMissionMap(TourMission m)
		{
			Map o = TourMissionMap(m);
			o.Remove("tour_mission_id");
			o["appeal_mission_id"] = m.MissionId;
			return o;
		}

		static List<object> AppealMissionsOut(EventState s, int eventId)
		{
			List<object> list = new List<object>();
			foreach (TourMission m in s.TourMissions.Values)
			{
				if (m.EventId == eventId) { list.Add(AppealMissionMap(m)); }
			}
			return list;
		}

		/// <summary>
		/// AppealEventTopPanelController: appeal_pt, user_open_map_ids, user_event_appeal_mission, user_event_item; shown
		/// once: clear_mission_ids, open_map_ids, all_mission_clear_flg.
		/// </summary>
		static void AppealTop(ServerState st, Call c, EventState s, int eventId)
		{
			List<int> cleared;
			if (!s.TourClearedNew.TryGetValue(eventId, out cleared)) { cleared = new List<int>(); }
			c.Out["user_open_map_ids"] = OpenMapsOf(st, s, eventId).ConvertAll(x => (object)x);
			List<int> opened = s.OpenMapsNew[eventId];
			bool complete;
			s.TourCompleteNew.TryGetValue(eventId, out complete);
			c.Out["appeal_pt"] = PointsOf(s, eventId);
			c.Out["user_event_appeal_mission"] = AppealMissionsOut(s, eventId);
			c.Out["clear_mission_ids"] = cleared.ConvertAll(x => (object)x);
			c.Out["open_map_ids"] = opened.ConvertAll(x => (object)x);
			c.Out["all_mission_clear_flg"] = complete ? 1 : 0;
			c.Out["user_event_item"] = EventItemData(st, s, eventId);
			s.TourClearedNew[eventId] = new List<int>();
			s.OpenMapsNew[eventId] = new List<int>();
			s.TourCompleteNew[eventId] = false;
		}

		/// <summary>Makes an appeal mission the one played on its map: another active mission of that map is interrupted.</summary>
		static void AppealActivate(ServerState st, EventState s, TourMission m)
		{
			List<Dictionary<string, string>> rows = AppealMissionRows(st, m.EventId);
			Dictionary<string, string> mine = rows.Find(r => Databases.IntOf(r, "mission_id") == m.MissionId);
			int mapId = Databases.IntOf(mine, "map_id");
			foreach (TourMission other in s.TourMissions.Values)
			{
				if (other == m || other.EventId != m.EventId || other.Status != 1) { continue; }
				Dictionary<string, string> row = rows.Find(r => Databases.IntOf(r, "mission_id") == other.MissionId);
				if (Databases.IntOf(row, "map_id") == mapId) { other.Status = 3; }
			}
			m.Status = 1;
		}

		/// <summary>AppealEventTopPanelController.AddMission {event_id, mission_id}: a mission of an open map is taken; add_mission_unique_ids {mission id: unique id}.</summary>
		static void AppealAddMission(ServerState st, Call c, Dictionary<string, string> ev)
		{
			int eventId = Databases.IntOf(ev, "event_id");
			EventState s = State(st, c.User);
			int missionId = Wire.Int(c.Action, "mission_id");
			Dictionary<string, string> row = AppealMissionRows(st, eventId).Find(r => Databases.IntOf(r, "mission_id") == missionId);
			if (row == null) { Fail(c, 500, "unknown mission " + missionId, "40802"); return; }
			if (s.TourMissions.ContainsKey(missionId)) { Fail(c, 500, "the mission was already taken", "40803"); return; }
			if (!OpenMapsOf(st, s, eventId).Contains(Databases.IntOf(row, "map_id"))) { Fail(c, 500, "the map is not open", "40804"); return; }
			TourMission m = new TourMission { EventId = eventId, MissionId = missionId };
			m.UniqueId = Api_UserData.UserId(c.User) + "-" + S(++s.TourSeq);
			foreach (Map content in JsonItems(row, "mission_content"))
			{
				int id = Wire.Int(content, "id", Wire.Int(content, "mission_id"));
				int type = Wire.Int(content, "mission_type");
				m.Progress[id] = type == 2 || type == 3 ? -1 : 0;
				m.ContentClear[id] = false;
			}
			s.TourMissions[missionId] = m;
			AppealActivate(st, s, m);
			Map added = new Map();
			added[S(missionId)] = m.UniqueId;
			c.Out["add_mission_unique_ids"] = added;
			c.Out["user_event_appeal_mission"] = AppealMissionsOut(s, eventId);
		}

		/// <summary>{event_id, change_mission_ids {unique id: mission id}}: an interrupted mission is taken up again; change_mission_ids [mission id].</summary>
		static void AppealChangeMission(ServerState st, Call c, Dictionary<string, string> ev)
		{
			int eventId = Databases.IntOf(ev, "event_id");
			EventState s = State(st, c.User);
			Map change = c.Action.ContainsKey("change_mission_ids") ? c.Action["change_mission_ids"] as Map : null;
			if (change == null || change.Count == 0) { Fail(c, 500, "change_mission_ids is required", "40805"); return; }
			List<object> ids = new List<object>();
			foreach (KeyValuePair<string, object> kv in change)
			{
				int missionId = Wire.Int(change, kv.Key);
				TourMission m;
				if (!s.TourMissions.TryGetValue(missionId, out m) || m.EventId != eventId || m.UniqueId != kv.Key) { Fail(c, 500, "unknown mission " + kv.Key, "40806"); return; }
				if (m.Status == 2) { Fail(c, 500, "the mission is already cleared", "40807"); return; }
				AppealActivate(st, s, m);
				ids.Add(missionId);
			}
			c.Out["change_mission_ids"] = ids;
			c.Out["user_event_appeal_mission"] = AppealMissionsOut(s, eventId);
		}

		/// <summary>AppealEventFriendSelectPanel (back before the live) {event_id}: the missions being played are set aside (interrupted).</summary>
		static void AppealUnset(ServerState st, Call c)
		{
			Dictionary<string, string> ev = EventOf(st, c);
			if (ev == null) { return; }
			int eventId = Databases.IntOf(ev, "event_id");
			EventState s = State(st, c.User);
			foreach (TourMission m in s.TourMissions.Values)
			{
				if (m.EventId == eventId && m.Status == 1) { m.Status = 3; }
			}
			c.Out["user_event_appeal_mission"] = AppealMissionsOut(s, eventId);
		}

		/// <summary>
		/// {event_id, map_id}: a map is opened when its date has come, the appeal points reach need_appeal_pt and its
		/// need_item_data items are there (they are spent); user_open_map_ids, open_map_ids, user_event_item.
		/// </summary>
		static void AppealMapOpen(ServerState st, Call c)
		{
			Dictionary<string, string> ev = EventOf(st, c);
			if (ev == null) { return; }
			int eventId = Databases.IntOf(ev, "event_id");
			User u = c.User;
			EventState s = State(st, u);
			int mapId = Wire.Int(c.Action, "map_id");
			Dictionary<string, string> map = st.Dbs.MasterRows("m_event_appeal_map").Find(r => Databases.IntOf(r, "map_id") == mapId && Databases.IntOf(r, "event_id") == eventId);
			if (map == null) { Fail(c, 500, "unknown map " + mapId, "40901"); return; }
			List<int> open = OpenMapsOf(st, s, eventId);
			if (open.Contains(mapId)) { Fail(c, 500, "the map is already open", "40902"); return; }
			if (st.Now < DateOf(map, "open_date", DateTime.MinValue)) { Fail(c, 500, "the map opens later", "40903"); return; }
			if (PointsOf(s, eventId) < Databases.IntOf(map, "need_appeal_pt")) { Fail(c, 500, "not enough appeal points", "40904"); return; }
			List<Map> needs = JsonItems(map, "need_item_data");
			foreach (Map n in needs)
			{
				if (Have(st, u, Wire.Int(n, "item_type"), Wire.Int(n, "item_id")) < Wire.Int(n, "item_quantity", Wire.Int(n, "item_count"))) { Fail(c, 500, "not enough items to open the map", "40905"); return; }
			}
			foreach (Map n in needs) { Give(st, u, Wire.Int(n, "item_type"), Wire.Int(n, "item_id"), -Wire.Int(n, "item_quantity", Wire.Int(n, "item_count"))); }
			open.Add(mapId);
			c.Out["user_open_map_ids"] = open.ConvertAll(x => (object)x);
			c.Out["open_map_ids"] = new List<object> { mapId };
			c.Out["user_event_item"] = EventItemData(st, s, eventId);
		}

		/// <summary>The missions of an event being played that a stage counts for: their row's stage_id list holds it, or is empty (any stage).</summary>
		static List<TourMission> MissionsPlaying(EventState s, int eventId, int stageId, List<Dictionary<string, string>> rows)
		{
			List<TourMission> list = new List<TourMission>();
			foreach (TourMission m in s.TourMissions.Values)
			{
				if (m.EventId != eventId || m.Status != 1) { continue; }
				Dictionary<string, string> row = rows.Find(r => Databases.IntOf(r, "mission_id") == m.MissionId);
				string ids;
				if (row == null) { continue; }
				row.TryGetValue("stage_id", out ids);
				if (string.IsNullOrEmpty(ids) || Array.IndexOf(ids.Split(','), S(stageId)) >= 0) { list.Add(m); }
			}
			return list;
		}

		/// <summary>The appeal missions being played that a stage counts for: their stage_id list holds it, or is empty (any stage).</summary>
		static List<TourMission> AppealMissionsOf(ServerState st, EventState s, int eventId, int stageId)
		{
			return MissionsPlaying(s, eventId, stageId, AppealMissionRows(st, eventId));
		}

		/// <summary>An appeal mission reached: its reward, and when every mission is done the event's all_clear_reward.</summary>
		static void AppealMissionCleared(ServerState st, User u, EventState s, int eventId, TourMission m, Dictionary<string, string> row)
		{
			m.Status = 2;
			GiveItems(st, u, JsonItems(row, "reward"));
			List<int> news;
			if (!s.TourClearedNew.TryGetValue(eventId, out news)) { news = new List<int>(); s.TourClearedNew[eventId] = news; }
			news.Add(m.MissionId);
			bool every = AppealMissionRows(st, eventId).TrueForAll(r => s.TourMissions.ContainsKey(Databases.IntOf(r, "mission_id")) && s.TourMissions[Databases.IntOf(r, "mission_id")].Status == 2);
			if (!every) { return; }
			s.TourCompleteNew[eventId] = true;
			GiveItems(st, u, JsonItems(st.Dbs.MasterRows("m_event_appeal").Find(r => Databases.IntOf(r, "event_id") == eventId), "all_clear_reward"));
		}

		static void AppealProgress(ServerState st, Call c, EventState s, int eventId, int stageId, int score, int grade)
		{
			List<Dictionary<string, string>> rows = AppealMissionRows(st, eventId);
			foreach (TourMission m in AppealMissionsOf(st, s, eventId, stageId))
			{
				Dictionary<string, string> row = rows.Find(r => Databases.IntOf(r, "mission_id") == m.MissionId);
				if (UpdateContents(c, m, row, score, grade)) { AppealMissionCleared(st, c.User, s, eventId, m, row); }
			}
		}

		/// <summary>
		/// event/{id}/scenario/result/index {event_id} (the story of a story / movie mission was read): the story contents
		/// (MISSION_TYPE 7, 8) of the event's missions being played are reached, and a mission with all contents reached is cleared.
		/// </summary>
		static void EventScenarioResult(ServerState st, Call c)
		{
			Dictionary<string, string> ev = EventOf(st, c);
			if (ev == null) { return; }
			int eventId = Databases.IntOf(ev, "event_id");
			EventState s = State(st, c.User);
			bool map = IsMapMission(ev);
			List<Dictionary<string, string>> rows = map ? MapMissionRows(st, eventId) : AppealMissionRows(st, eventId);
			List<object> cleared = new List<object>();
			foreach (TourMission m in new List<TourMission>(s.TourMissions.Values))
			{
				if (m.EventId != eventId || m.Status != 1) { continue; }
				Dictionary<string, string> row = rows.Find(r => Databases.IntOf(r, "mission_id") == m.MissionId);
				bool story = false, all = true;
				foreach (Map content in JsonItems(row, "mission_content"))
				{
					int id = Wire.Int(content, "id", Wire.Int(content, "mission_id"));
					int type = Wire.Int(content, "mission_type");
					if (type == 7 || type == 8) { story = true; m.ContentClear[id] = true; m.Progress[id] = Wire.Int(content, "clear_score"); }
					bool done;
					m.ContentClear.TryGetValue(id, out done);
					if (!done) { all = false; }
				}
				if (!story) { continue; }
				if (!all) { continue; }
				if (map) { MapMissionCleared(st, c.User, s, eventId, m, row); } else { AppealMissionCleared(st, c.User, s, eventId, m, row); }
				cleared.Add(m.MissionId);
			}
			c.Out["clear_mission_ids"] = cleared;
			if (map) { c.Out["user_event_mission"] = MapMissionsOut(s, eventId); }
			else { c.Out["user_event_appeal_mission"] = AppealMissionsOut(s, eventId); }
		}
		// ---- bingo and bingo-story events (m_event_bingo, _card, _grid, _list, _gacha) ----

		/// <summary>EVENT_TYPE.BINGO 1 and BINGO_STORY 4.</summary>
		static bool IsBingo(Dictionary<string, string> ev)
		{
			int type = Databases.IntOf(ev, "event_type");
			return type == 1 || type == 4;
		}

		static List<Dictionary<string, string>> BingoGrids(ServerState st, int cardId)
		{
			return st.Dbs.MasterRows("m_event_bingo_grid").FindAll(r => Databases.IntOf(r, "card_id") == cardId);
		}

		static Dictionary<string, string> BingoCardRow(ServerState st, int eventId, int cardId)
		{
			return st.Dbs.MasterRows("m_event_bingo_card").Find(r => Databases.IntOf(r, "event_id") == eventId && Databases.IntOf(r, "card_id") == cardId);
		}

		static BingoCard NewBingoCard(ServerState st, User u, EventState s, int eventId, int cardId)
		{
			BingoCard b = new BingoCard { EventId = eventId, CardId = cardId, Updated = st.Now };
			b.UniqueId = Api_UserData.UserId(u) + "-b" + S(++s.BingoSeq);
			foreach (Dictionary<string, string> g in BingoGrids(st, cardId))
			{
				if (Databases.IntOf(g, "achievement_type") == 99) { b.Cleared.Add(Databases.IntOf(g, "grid_no")); }   // the free centre
			}
			s.BingoCards.Add(b);
			return b;
		}

		/// <summary>A plain bingo event hands the account every card of the event at first; a bingo story adds them by invitation (addstory).</summary>
		static void BingoStart(ServerState st, User u, EventState s, Dictionary<string, string> ev)
		{
			int eventId = Databases.IntOf(ev, "event_id");
			if (Databases.IntOf(ev, "event_type") != 1 || s.BingoCards.Exists(b => b.EventId == eventId)) { return; }
			List<Dictionary<string, string>> cards = st.Dbs.MasterRows("m_event_bingo_card").FindAll(r => Databases.IntOf(r, "event_id") == eventId);
			cards.Sort((a, b) => Databases.IntOf(b, "sort_num").CompareTo(Databases.IntOf(a, "sort_num")));
			foreach (Dictionary<string, string> card in cards) { NewBingoCard(st, u, s, eventId, Databases.IntOf(card, "card_id")); }
		}

		/// <summary>Collect-item grids may be cleared while the account holds their items.</summary>
		static void RefreshItemGrids(ServerState st, User u, BingoCard b)
		{
			foreach (Dictionary<string, string> g in BingoGrids(st, b.CardId))
			{
				if (Databases.IntOf(g, "achievement_type") != 1) { continue; }
				int no = Databases.IntOf(g, "grid_no");
				if (b.Cleared.Contains(no)) { continue; }
				bool enough = Have(st, u, 1002, Databases.IntOf(g, "achievement_id")) >= Databases.IntOf(g, "achievement_quantity");
				if (enough && !b.Possible.Contains(no)) { b.Possible.Add(no); }
				if (!enough) { b.Possible.Remove(no); }
			}
		}

		static string Joined(List<int> list)
		{
			List<int> sorted = new List<int>(list);
			sorted.Sort();
			return string.Join(",", sorted.ConvertAll(x => S(x)).ToArray());
		}

		static bool CardCleared(ServerState st, BingoCard b)
		{
			return BingoGrids(st, b.CardId).TrueForAll(g => b.Cleared.Contains(Databases.IntOf(g, "grid_no")));
		}

		static List<object> BingoCardList(ServerState st, User u, EventState s, int eventId)
		{
			List<object> list = new List<object>();
			foreach (BingoCard b in s.BingoCards)
			{
				if (b.EventId != eventId) { continue; }
				RefreshItemGrids(st, u, b);
				Map m = new Map();
				m["card_id"] = b.CardId;
				m["card_unique_id"] = b.UniqueId;
				m["update_date"] = Wire.Date(b.Updated);
				m["clear_flg"] = CardCleared(st, b) ? 1 : 0;
				m["clear_count"] = b.ClearCount;
				m["clear_grid_nos"] = Joined(b.Cleared);
				m["clear_possible_grid_nos"] = Joined(b.Possible);
				m["clear_bingo_nos"] = Joined(b.Lines);
				// what a live cleared is shown once, by the next answer that lists the card
				m["clear_now_grid_nos"] = Joined(b.ClearNow);
				m["user_bingo_result"] = b.LinesNow;
				b.ClearNow = new List<int>();
				b.LinesNow = new Map();
				list.Add(m);
			}
			return list;
		}

		/// <summary>Whether every card of a map (or of the whole event when mapId is 0) is cleared.</summary>
		static bool BingoComplete(ServerState st, EventState s, int eventId, int mapId)
		{
			List<Dictionary<string, string>> cards = st.Dbs.MasterRows("m_event_bingo_card").FindAll(r => Databases.IntOf(r, "event_id") == eventId && (mapId == 0 || Databases.IntOf(r, "map_id") == mapId));
			if (cards.Count == 0) { return false; }
			return cards.TrueForAll(r => s.BingoCards.Exists(b => b.EventId == eventId && b.CardId == Databases.IntOf(r, "card_id") && CardCleared(st, b)));
		}

		static BingoCard ActiveBingo(EventState s, int eventId)
		{
			BingoCard last = null;
			foreach (BingoCard b in s.BingoCards)
			{
				if (b.EventId == eventId && (last == null || b.Updated >= last.Updated)) { last = b; }
			}
			return last;
		}

		/// <summary>
		/// The keys BingoEventData.SetBingoMustData reads: chara_select_id, map_complete_flg and all_complete_flg (a map or the
		/// event completed since the last answer: the card shows its reward once), user_card_list, user_event_item.
		/// </summary>
		static void BingoState(ServerState st, Call c, EventState s, int eventId)
		{
			c.Out["chara_select_id"] = 0;
			c.Out["map_complete_flg"] = s.BingoMapNew ? 1 : 0;
			c.Out["all_complete_flg"] = s.BingoAllNew ? 1 : 0;
			s.BingoMapNew = s.BingoAllNew = false;
			c.Out["user_card_list"] = BingoCardList(st, c.User, s, eventId);
			c.Out["user_event_item"] = EventItemData(st, s, eventId);
		}

		/// <summary>BingoEventTopPanelController (bingo/top) and BingoEventCardPanelController (bingo/card): the account's cards and items.</summary>
		static void BingoTop(ServerState st, Call c)
		{
			Dictionary<string, string> ev = EventOf(st, c);
			if (ev == null) { return; }
			if (!IsBingo(ev)) { Fail(c, 500, "not a bingo event", "41002"); return; }
			EventState s = State(st, c.User);
			BingoStart(st, c.User, s, ev);
			BingoState(st, c, s, Databases.IntOf(ev, "event_id"));
		}

		/// <summary>EventBingoCardSelect* {event_id, bingo_card_unique_id}: that card becomes the one played (the last updated).</summary>
		static void BingoChange(ServerState st, Call c)
		{
			Dictionary<string, string> ev = EventOf(st, c);
			if (ev == null) { return; }
			int eventId = Databases.IntOf(ev, "event_id");
			EventState s = State(st, c.User);
			string unique = Wire.Str(c.Action, "bingo_card_unique_id", "");
			BingoCard b = s.BingoCards.Find(x => x.EventId == eventId && x.UniqueId == unique);
			if (b == null) { Fail(c, 500, "unknown bingo card", "41003"); return; }
			b.Updated = st.Now;
			BingoState(st, c, s, eventId);
		}

		/// <summary>
		/// EventBingoCardAddDialogController {event_id, card_type, bingo_card_id, map_id}: a bingo-story card is added for
		/// use_quantity of the event's first item (the invitations), unless the account has it and duplicates are not allowed.
		/// </summary>
		static void BingoAddStory(ServerState st, Call c)
		{
			Dictionary<string, string> ev = EventOf(st, c);
			if (ev == null) { return; }
			int eventId = Databases.IntOf(ev, "event_id");
			User u = c.User;
			EventState s = State(st, u);
			int cardId = Wire.Int(c.Action, "bingo_card_id");
			Dictionary<string, string> card = BingoCardRow(st, eventId, cardId);
			if (card == null) { Fail(c, 500, "unknown bingo card " + cardId, "41004"); return; }
			Dictionary<string, string> bingo = st.Dbs.MasterRows("m_event_bingo").Find(r => Databases.IntOf(r, "event_id") == eventId);
			if (Databases.IntOf(bingo, "duplicate_flg") == 0 && s.BingoCards.Exists(b => b.EventId == eventId && b.CardId == cardId)) { Fail(c, 500, "the card is already held", "41005"); return; }
			Dictionary<string, string> map = st.Dbs.MasterRows("m_event_bingo_story_map").Find(r => Databases.IntOf(r, "map_id") == Databases.IntOf(card, "map_id"));
			if (map != null && st.Now < DateOf(map, "open_date", DateTime.MinValue)) { Fail(c, 500, "the map opens later", "41006"); return; }
			int cost = Databases.IntOf(card, "use_quantity");
			if (cost > 0)
			{
				List<Dictionary<string, string>> items = st.Dbs.MasterRows("m_event_item").FindAll(r => Databases.IntOf(r, "event_id") == eventId);
				items.Sort((a, b) => Databases.IntOf(a, "item_id").CompareTo(Databases.IntOf(b, "item_id")));
				int itemId = items.Count > 0 ? Databases.IntOf(items[0], "item_id") : 0;
				if (Have(st, u, 1002, itemId) < cost) { Fail(c, 500, "not enough invitations", "41007"); return; }
				Give(st, u, 1002, itemId, -cost);
			}
			NewBingoCard(st, u, s, eventId, cardId);
			BingoState(st, c, s, eventId);
		}

		/// <summary>
		/// A live on a bingo card: each grid of the card not yet cleared whose stage (event_stage_id, or any stage of
		/// stage_difficulty_id; over_stage_difficulty_flg: that difficulty or higher) was played and whose achievement
		/// (2 score, 3 combo, 4 full combo, 5 perfects, 6 misses at most, 7 grade (1 SS ... 5 C) at least) was met is
		/// cleared; the card shows those grids and the lines they made when it is next listed.
		/// </summary>
		static void BingoProgress(ServerState st, Call c, EventState s, int eventId, Dictionary<string, string> stage, int score, int grade)
		{
			string unique = Wire.Str(c.Action, "bingo_card_unique_id", "");
			BingoCard b = s.BingoCards.Find(x => x.EventId == eventId && x.UniqueId == unique);
			if (b == null) { return; }
			int stageId = Databases.IntOf(stage, "stage_id");
			int difficulty = Databases.IntOf(stage, "difficulty_label");
			int combo = Math.Max(0, Wire.Int(c.Action, "combo_count"));
			int perfect = Math.Max(0, Wire.Int(c.Action, "perfect_count"));
			int miss = Math.Max(0, Wire.Int(c.Action, "miss_count"));
			bool fullCombo = Api_Live.Flag(c.Action, "full_combo_flg") == 1;
			int gradeRank = grade >= 1 ? 6 - grade : 99;
			foreach (Dictionary<string, string> g in BingoGrids(st, b.CardId))
			{
				int no = Databases.IntOf(g, "grid_no");
				if (b.Cleared.Contains(no)) { continue; }
				int gStage = Databases.IntOf(g, "event_stage_id"), gDiff = Databases.IntOf(g, "stage_difficulty_id");
				bool stageOk = gStage > 0 ? gStage == stageId : gDiff == 0 || (Databases.IntOf(g, "over_stage_difficulty_flg") == 1 ? difficulty >= gDiff : difficulty == gDiff);
				if (!stageOk) { continue; }
				int q = Databases.IntOf(g, "achievement_quantity");
				bool met;
				switch (Databases.IntOf(g, "achievement_type"))
				{
					case 2: met = score >= q; break;
					case 3: met = combo >= q; break;
					case 4: met = fullCombo; break;
					case 5: met = perfect >= q; break;
					case 6: met = grade >= 1 && miss <= q; break;
					case 7: met = gradeRank <= q; break;
					default: met = false; break;
				}
				if (met) { b.Cleared.Add(no); b.ClearNow.Add(no); }
			}
			b.Updated = st.Now;
			foreach (KeyValuePair<string, object> line in BingoLines(st, c.User, s, eventId, b)) { b.LinesNow[S(b.LinesNow.Count)] = line.Value; }
		}

		/// <summary>
		/// The lines the card's cleared grids make that were not made before: the nth line made gives the reward of bingo_no n
		/// ({n: {bingo_no, bingo_pattern}}, as UserBingoCardStatusData.UpdateBingoListResult reads it); a card cleared whole may
		/// complete its map or the event, whose reward is given once.
		/// </summary>
		static Map BingoLines(ServerState st, User u, EventState s, int eventId, BingoCard b)
		{
			List<Dictionary<string, string>> rows = st.Dbs.MasterRows("m_event_bingo_list").FindAll(r => Databases.IntOf(r, "card_id") == b.CardId);
			Map lines = new Map();
			foreach (Dictionary<string, string> line in rows)
			{
				string pattern = line["bingo_grid_no"] ?? "";
				if (b.Patterns.Contains(pattern) || pattern.Length == 0) { continue; }
				if (!Array.TrueForAll(pattern.Split(','), p => b.Cleared.Contains(int.Parse(p, CultureInfo.InvariantCulture)))) { continue; }
				b.Patterns.Add(pattern);
				int bingoNo = b.Patterns.Count;
				b.Lines.Add(bingoNo);
				Dictionary<string, string> reward = rows.Find(r => Databases.IntOf(r, "bingo_no") == bingoNo);
				Give(st, u, Databases.IntOf(reward, "reword_type"), Databases.IntOf(reward, "reword_id"), Databases.IntOf(reward, "reword_quantity"));
				Map madeLine = new Map();
				madeLine["bingo_no"] = bingoNo;
				madeLine["bingo_pattern"] = pattern;
				lines[S(lines.Count)] = madeLine;
			}
			if (lines.Count > 0 && CardCleared(st, b))
			{
				Dictionary<string, string> bingo = st.Dbs.MasterRows("m_event_bingo").Find(r => Databases.IntOf(r, "event_id") == eventId);
				b.ClearCount++;
				int mapId = Databases.IntOf(BingoCardRow(st, eventId, b.CardId), "map_id");
				if (BingoComplete(st, s, eventId, mapId) && !s.BingoMapsRewarded.Contains(eventId * 10000 + mapId))
				{
					s.BingoMapsRewarded.Add(eventId * 10000 + mapId);
					s.BingoMapNew = true;
					GiveItems(st, u, SelectReward(s, eventId, JsonItems(bingo, "map_complete_reward")));
				}
				if (BingoComplete(st, s, eventId, 0) && !s.BingoAllRewarded.Contains(eventId))
				{
					s.BingoAllRewarded.Add(eventId);
					s.BingoAllNew = true;
					GiveItems(st, u, SelectReward(s, eventId, JsonItems(bingo, "all_complete_reward")));
				}
			}
			return lines;
		}

		/// <summary>
		/// EventBingoBoardDataView {event_id, bingo_card_id, bingo_card_unique_id, grid_no}: a ticket grid that may be cleared is
		/// cleared for its tickets; the lines it made give their reward (user_bingo_result).
		/// </summary>
		static void BingoCheck(ServerState st, Call c)
		{
			Dictionary<string, string> ev = EventOf(st, c);
			if (ev == null) { return; }
			int eventId = Databases.IntOf(ev, "event_id");
			User u = c.User;
			EventState s = State(st, u);
			string unique = Wire.Str(c.Action, "bingo_card_unique_id", "");
			BingoCard b = s.BingoCards.Find(x => x.EventId == eventId && x.UniqueId == unique);
			if (b == null) { Fail(c, 500, "unknown bingo card", "41003"); return; }
			int no = Wire.Int(c.Action, "grid_no");
			Dictionary<string, string> grid = BingoGrids(st, b.CardId).Find(g => Databases.IntOf(g, "grid_no") == no);
			RefreshItemGrids(st, u, b);
			if (grid == null || b.Cleared.Contains(no) || !b.Possible.Contains(no)) { Fail(c, 500, "the grid cannot be cleared", "41008"); return; }
			Give(st, u, 1002, Databases.IntOf(grid, "achievement_id"), -Databases.IntOf(grid, "achievement_quantity"));
			b.Possible.Remove(no);
			b.Cleared.Add(no);
			b.Updated = st.Now;
			Map lines = BingoLines(st, u, s, eventId, b);
			BingoState(st, c, s, eventId);
			c.Out["user_bingo_result"] = lines;
		}

		/// <summary>A bingo completion reward ([{select_id, reward [items]}], MstEventBingoData): the items of the account's chosen character (0: none chosen).</summary>
		static List<Map> SelectReward(EventState s, int eventId, List<Map> bySelect)
		{
			int select;
			s.CharaSelect.TryGetValue(eventId, out select);
			List<Map> items = new List<Map>();
			foreach (Map r in bySelect)
			{
				if (Wire.Int(r, "select_id") != select) { continue; }
				foreach (object o in Wire.List(r, "reward")) { if (o is Map) { items.Add((Map)o); } }
			}
			return items;
		}

		/// <summary>
		/// EventItemGachaManager {event_id, event_bingo_gacha_id, count}: count draws (each costing the gacha's item) from its
		/// items by ratio; result {gacha_item_list (user_event_item), gacha_data_unique_id [ids as text]}.
		/// </summary>
		static void BingoGacha(ServerState st, Call c)
		{
			Dictionary<string, string> ev = EventOf(st, c);
			if (ev == null) { return; }
			int eventId = Databases.IntOf(ev, "event_id");
			User u = c.User;
			EventState s = State(st, u);
			int gachaId = Wire.Int(c.Action, "event_bingo_gacha_id");
			int count = Math.Max(1, Wire.Int(c.Action, "count", 1));
			Dictionary<string, string> gacha = st.Dbs.MasterRows("m_event_bingo_gacha").Find(r => Databases.IntOf(r, "event_bingo_gacha_id") == gachaId && Databases.IntOf(r, "event_id") == eventId);
			if (gacha == null) { Fail(c, 500, "unknown gacha " + gachaId, "41009"); return; }
			if (st.Now < DateOf(gacha, "start_date", DateTime.MinValue) || st.Now > DateOf(gacha, "end_date", DateTime.MaxValue)) { Fail(c, 500, "the gacha is closed", "41010"); return; }
			int costType = Databases.IntOf(gacha, "item_type"), costId = Databases.IntOf(gacha, "item_id"), cost = Databases.IntOf(gacha, "item_quantity") * count;
			if (Have(st, u, costType, costId) < cost) { Fail(c, 500, "not enough items to draw", "41011"); return; }
			List<Dictionary<string, string>> items = st.Dbs.MasterRows("m_event_bingo_gacha_item").FindAll(r => Databases.IntOf(r, "event_bingo_gacha_data_id") == Databases.IntOf(gacha, "event_bingo_gacha_data_id"));
			int total = 0;
			foreach (Dictionary<string, string> it in items) { total += Math.Max(0, Databases.IntOf(it, "ratio")); }
			if (total <= 0) { Fail(c, 500, "the gacha has no items", "41012"); return; }
			Give(st, u, costType, costId, -cost);
			List<object> ids = new List<object>();
			for (int i = 0; i < count; i++)
			{
				int pick = rng.Next(total);
				foreach (Dictionary<string, string> it in items)
				{
					int w = Math.Max(0, Databases.IntOf(it, "ratio"));
					if (pick >= w) { pick -= w; continue; }
					Give(st, u, Databases.IntOf(it, "item_type"), Databases.IntOf(it, "item_id"), Databases.IntOf(it, "item_quantity"));
					ids.Add(S(Databases.IntOf(it, "gacha_data_unique_id")));
					break;
				}
			}
			Map result = new Map();
			result["gacha_item_list"] = EventItemData(st, s, eventId);
			result["gacha_data_unique_id"] = ids;
			c.Out["result"] = result;
		}
		// ---- medley events (m_event_medley_group, _list, _mission) ----

		static List<Dictionary<string, string>> MedleyLists(ServerState st, int eventId)
		{
			List<int> groups = new List<int>();
			foreach (Dictionary<string, string> g in st.Dbs.MasterRows("m_event_medley_group"))
			{
				if (Databases.IntOf(g, "event_id") == eventId) { groups.Add(Databases.IntOf(g, "medley_group_id")); }
			}
			return st.Dbs.MasterRows("m_event_medley_list").FindAll(r => groups.Contains(Databases.IntOf(r, "medley_group_id")));
		}

		static List<string> Ids(Dictionary<string, string> row, string column)
		{
			string v;
			List<string> list = new List<string>();
			if (row == null || !row.TryGetValue(column, out v) || string.IsNullOrEmpty(v)) { return list; }
			foreach (string p in v.Split(',')) { if (p.Trim().Length > 0) { list.Add(p.Trim()); } }
			return list;
		}

		/// <summary>MedleyEventTopPanelController: user_ranking, user_highscore_ranking, user_event_point, highscore, event_item_data, life / life_update_date, rankin_list_ids.</summary>
		static void MedleyTop(ServerState st, Call c, EventState s, Dictionary<string, string> ev)
		{
			int eventId = Databases.IntOf(ev, "event_id");
			int best = 0;
			List<object> lists = new List<object>();
			foreach (Dictionary<string, string> l in MedleyLists(st, eventId))
			{
				int v;
				if (s.MedleyBest.TryGetValue(Databases.IntOf(l, "medley_list_id"), out v) && v > 0) { lists.Add(Databases.IntOf(l, "medley_list_id")); best = Math.Max(best, v); }
			}
			c.Out["user_highscore_ranking"] = RankOf(Standings(st, eventId, true), c.User);
			c.Out["highscore"] = best;
			c.Out["life"] = Databases.IntOf(ev, "max_stamina") > 0 ? EventStamina(st, s, ev) : c.User.Hp;
			c.Out["life_update_date"] = Wire.Date(Databases.IntOf(ev, "max_stamina") > 0 ? s.StaminaDate[eventId] : c.User.HpDate);
			c.Out["rankin_list_ids"] = lists;
		}

		static Map MedleyMissionMap(int[] status, int[] before)
		{
			string[] names = { "combo", "miss", "score" };
			Map m = new Map();
			for (int i = 0; i < 3; i++)
			{
				Map one = new Map();
				one["status"] = status[i];
				one["is_new"] = before != null && status[i] == 1 && before[i] == 0 ? 1 : 0;
				m[names[i]] = one;
			}
			return m;
		}

		/// <summary>MedleyEventGroupDifficultyDataView {event_id, mission_ids}: mission_list {id: {combo, miss, score: {status}}}.</summary>
		static void MedleyMissions(ServerState st, Call c)
		{
			Dictionary<string, string> ev = EventOf(st, c);
			if (ev == null) { return; }
			EventState s = State(st, c.User);
			Map list = new Map();
			foreach (object o in Wire.List(c.Action, "mission_ids"))
			{
				int id;
				if (!int.TryParse(Convert.ToString(o, CultureInfo.InvariantCulture), NumberStyles.Integer, CultureInfo.InvariantCulture, out id)) { continue; }
				int[] status;
				if (!s.MedleyMission.TryGetValue(id, out status)) { status = new int[3]; }
				list[S(id)] = MedleyMissionMap(status, null);
			}
			c.Out["mission_list"] = list;
		}

		/// <summary>
		/// A song of a set list (the list whose stage_ids or encore_stage_ids hold the stage): the list's totals go on (a
		/// first song starts them over); its mission (combo_norma, miss_norma at most, score_norma on the totals; the
		/// misses once the list is done) is checked: medley_mission {combo, miss, score: {status, is_new}}; the last
		/// song records the list's best total; an encore song cleared gives is_encore_clear.
		/// </summary>
		static void MedleyProgress(ServerState st, Call c, EventState s, int eventId, int stageId, int score, int grade)
		{
			string sid = S(stageId);
			Dictionary<string, string> list = MedleyLists(st, eventId).Find(l => Ids(l, "stage_ids").Contains(sid) || Ids(l, "encore_stage_ids").Contains(sid));
			int[] none = new int[3];
			if (list == null) { c.Out["medley_mission"] = MedleyMissionMap(none, none); return; }
			int listId = Databases.IntOf(list, "medley_list_id");
			List<string> stages = Ids(list, "stage_ids");
			bool encore = Ids(list, "encore_stage_ids").Contains(sid);
			int[] run;
			if (!s.MedleyRun.TryGetValue(listId, out run) || (stages.Count > 0 && stages[0] == sid)) { run = new int[3]; s.MedleyRun[listId] = run; }
			run[0] += score;
			run[1] += Math.Max(0, Wire.Int(c.Action, "combo_count"));
			run[2] += Math.Max(0, Wire.Int(c.Action, "miss_count"));
			bool last = stages.Count > 0 && stages[stages.Count - 1] == sid;
			int missionId = Databases.IntOf(list, "medley_mission_id");
			Dictionary<string, string> mission = st.Dbs.MasterRows("m_event_medley_mission").Find(r => Databases.IntOf(r, "medley_mittion_id") == missionId);
			int[] status;
			if (!s.MedleyMission.TryGetValue(missionId, out status)) { status = new int[3]; s.MedleyMission[missionId] = status; }
			int[] before = (int[])status.Clone();
			if (mission != null)
			{
				if (run[1] >= Databases.IntOf(mission, "combo_norma")) { status[0] = 1; }
				if (last && grade >= 1 && run[2] <= Databases.IntOf(mission, "miss_norma")) { status[1] = 1; }
				if (run[0] >= Databases.IntOf(mission, "score_norma")) { status[2] = 1; }
			}
			if (last)
			{
				int best;
				s.MedleyBest.TryGetValue(listId, out best);
				s.MedleyBest[listId] = Math.Max(best, run[0]);
			}
			c.Out["medley_mission"] = MedleyMissionMap(status, before);
			if (encore) { c.Out["is_encore_clear"] = grade >= 1 ? 1 : 0; }
		}
		// ---- mission events (m_event_mission, _area, _map, _content) ----

		static List<Dictionary<string, string>> MapMissionRows(ServerState st, int eventId)
		{
			return st.Dbs.MasterRows("m_event_mission_content").FindAll(r => Databases.IntOf(r, "event_id") == eventId);
		}

		static List<int> ListOf(Dictionary<int, List<int>> d, int eventId)
		{
			List<int> l;
			if (!d.TryGetValue(eventId, out l)) { l = new List<int>(); d[eventId] = l; }
			return l;
		}

		static bool MissionDone(EventState s, int missionId)
		{
			TourMission m;
			return s.TourMissions.TryGetValue(missionId, out m) && m.Status == 2;
		}

		/// <summary>Missions cleared that count (clear_exclude_flg 0).</summary>
		static int ClearedCount(ServerState st, EventState s, int eventId)
		{
			return MapMissionRows(st, eventId).FindAll(r => Databases.IntOf(r, "clear_exclude_flg") == 0 && MissionDone(s, Databases.IntOf(r, "mission_id"))).Count;
		}

		/// <summary>A mission event's map is cleared by one of its missions (UserEventMissionMapData: missionClearCount > 0), an area-mission map by all (UserAreaMissionMapData).</summary>
		static bool MapDone(ServerState st, EventState s, int eventId, int mapId)
		{
			List<Dictionary<string, string>> rows = MapMissionRows(st, eventId).FindAll(r => Databases.IntOf(r, "map_id") == mapId);
			Predicate<Dictionary<string, string>> done = r => MissionDone(s, Databases.IntOf(r, "mission_id"));
			bool mission = Databases.IntOf(st.Dbs.MasterRows("m_event").Find(r => Databases.IntOf(r, "event_id") == eventId), "event_type") == EVENT_TYPE_MISSION;
			return rows.Count > 0 && (mission ? rows.Exists(done) : rows.TrueForAll(done));
		}

		/// <summary>
		/// The areas open: open_date passed and either force_open_flg or the missions cleared (clear_mission_count) and maps
		/// cleared (clear_map_count) reached; an area newly open is remembered to be shown once (open_area_ids).
		/// </summary>
		static List<int> OpenAreas(ServerState st, EventState s, int eventId)
		{
			int missions = ClearedCount(st, s, eventId);
			List<Dictionary<string, string>> maps = st.Dbs.MasterRows("m_event_mission_map").FindAll(r => Databases.IntOf(r, "event_id") == eventId);
			int mapsDone = maps.FindAll(m => MapDone(st, s, eventId, Databases.IntOf(m, "map_id"))).Count;
			List<int> open = new List<int>();
			List<int> seen = ListOf(s.AreasSeen, eventId);
			List<Dictionary<string, string>> areas = st.Dbs.MasterRows("m_event_mission_area").FindAll(r => Databases.IntOf(r, "event_id") == eventId);
			areas.Sort((a, b) => Databases.IntOf(a, "area_no").CompareTo(Databases.IntOf(b, "area_no")));
			foreach (Dictionary<string, string> a in areas)
			{
				if (st.Now < DateOf(a, "open_date", DateTime.MinValue)) { continue; }
				bool ok = Databases.IntOf(a, "force_open_flg") == 1 || (missions >= Databases.IntOf(a, "clear_mission_count") && mapsDone >= Databases.IntOf(a, "clear_map_count"));
				if (!ok) { continue; }
				int id = Databases.IntOf(a, "area_id");
				open.Add(id);
				if (!seen.Contains(id))
				{
					seen.Add(id);
					if (Databases.IntOf(a, "area_no") > 1) { ListOf(s.OpenAreaNew, eventId).Add(id); }
				}
			}
			return open;
		}

		static Map MapMissionMap(TourMission m)
		{
			Map o = TourMissionMap(m);
			o.Remove("tour_mission_id");
			o["mission_id"] = m.MissionId;
			return o;
		}

		static Map MapMissionsOut(EventState s, int eventId)
		{
			Map all = new Map();
			foreach (TourMission m in s.TourMissions.Values)
			{
				if (m.EventId == eventId) { all[S(m.MissionId)] = MapMissionMap(m); }
			}
			return all;
		}

		static List<object> Shown(Dictionary<int, List<int>> d, int eventId)
		{
			List<int> l = ListOf(d, eventId);
			List<object> r = l.ConvertAll(x => (object)x);
			l.Clear();
			return r;
		}

		/// <summary>
		/// MissionEventTopPanelColtroller / MissionEventMapPanelColtroller: user_event_mission, opened_area_data,
		/// challenge_mission_ids, select_id, map_id (the map being played), all_mission_clear_count, get_mission_select_flg,
		/// all_map_clear_flg, map_mission_clear_count, user_event_item; shown once: open_area_ids, open_map_ids,
		/// clear_area_ids, clear_map_ids, clear_mission_ids, all_mission_clear_flg. The area ones go to the event top alone (top), which
		/// shows them (MissionEventTopSubViewer); the map page, where a live's result and the items' consume return first, shows none.
		/// </summary>
		static void MapMissionTop(ServerState st, Call c, EventState s, int eventId, bool top = false)
		{
			List<int> areas = OpenAreas(st, s, eventId);
			Map opened = new Map();
			foreach (int a in areas)
			{
				Map one = new Map();
				one["area_id"] = a;
				opened[S(a)] = one;
			}
			List<object> challenge = new List<object>();
			int activeMap = 0;
			List<Dictionary<string, string>> rows = MapMissionRows(st, eventId);
			foreach (TourMission m in s.TourMissions.Values)
			{
				if (m.EventId != eventId || m.Status != 1) { continue; }
				challenge.Add(m.MissionId);
				activeMap = Databases.IntOf(rows.Find(r => Databases.IntOf(r, "mission_id") == m.MissionId), "map_id");
			}
			List<Dictionary<string, string>> maps = st.Dbs.MasterRows("m_event_mission_map").FindAll(r => Databases.IntOf(r, "event_id") == eventId);
			maps.Sort((a, b) => Databases.IntOf(a, "map_no").CompareTo(Databases.IntOf(b, "map_no")));
			if (activeMap == 0 && maps.Count > 0) { activeMap = Databases.IntOf(maps[0], "map_id"); }
			Map perMap = new Map();
			foreach (Dictionary<string, string> map in maps)
			{
				int id = Databases.IntOf(map, "map_id");
				perMap[S(id)] = rows.FindAll(r => Databases.IntOf(r, "map_id") == id && MissionDone(s, Databases.IntOf(r, "mission_id"))).Count;
			}
			bool complete;
			s.TourCompleteNew.TryGetValue(eventId, out complete);
			int select;
			s.CharaSelect.TryGetValue(eventId, out select);
			c.Out["user_event_mission"] = MapMissionsOut(s, eventId);
			c.Out["opened_area_data"] = opened;
			c.Out["challenge_mission_ids"] = challenge;
			if (select > 0) { c.Out["select_id"] = select; }   // MissionEventTopApiBase looks it up in m_event_chara_select
			c.Out["map_id"] = activeMap;
			c.Out["all_mission_clear_count"] = ClearedCount(st, s, eventId);
			c.Out["get_mission_select_flg"] = challenge.Count > 0 ? 1 : 0;
			c.Out["all_map_clear_flg"] = maps.Count > 0 && maps.TrueForAll(m => MapDone(st, s, eventId, Databases.IntOf(m, "map_id"))) ? 1 : 0;
			c.Out["map_mission_clear_count"] = perMap;
			c.Out["user_event_item"] = EventItemData(st, s, eventId);
			c.Out["open_area_ids"] = top ? Shown(s.OpenAreaNew, eventId) : new List<object>();
			c.Out["open_map_ids"] = new List<object>();
			c.Out["clear_area_ids"] = top ? Shown(s.ClearAreaNew, eventId) : new List<object>();
			c.Out["clear_map_ids"] = Shown(s.ClearMapNew, eventId);
			List<int> cleared;
			if (!s.TourClearedNew.TryGetValue(eventId, out cleared)) { cleared = new List<int>(); }
			c.Out["clear_mission_ids"] = cleared.ConvertAll(x => (object)x);
			c.Out["all_mission_clear_flg"] = complete ? 1 : 0;
			s.TourClearedNew[eventId] = new List<int>();
			s.TourCompleteNew[eventId] = false;
		}

		static TourMission TakeMission(ServerState st, User u, EventState s, int eventId, Dictionary<string, string> row)
		{
			int missionId = Databases.IntOf(row, "mission_id");
			TourMission m;
			if (s.TourMissions.TryGetValue(missionId, out m)) { return m; }
			m = new TourMission { EventId = eventId, MissionId = missionId };
			m.UniqueId = Api_UserData.UserId(u) + "-" + S(++s.TourSeq);
			foreach (Map content in JsonItems(row, "mission_content"))
			{
				int id = Wire.Int(content, "id", Wire.Int(content, "mission_id"));
				int type = Wire.Int(content, "mission_type");
				m.Progress[id] = type == 2 || type == 3 ? -1 : 0;
				m.ContentClear[id] = false;
			}
			s.TourMissions[missionId] = m;
			return m;
		}

		/// <summary>The missions being played are set aside (interrupted) before others are taken.</summary>
		static void InterruptAll(EventState s, int eventId)
		{
			foreach (TourMission m in s.TourMissions.Values)
			{
				if (m.EventId == eventId && m.Status == 1) { m.Status = 3; }
			}
		}

		/// <summary>
		/// MissionEventAreaChipListView {event_id, mission_id}: the mission, with the missions of its mission_group on the same
		/// map, is taken (the others played before are interrupted); add_mission_unique_ids {mission id: unique id}.
		/// </summary>
		static void MapMissionAdd(ServerState st, Call c, Dictionary<string, string> ev)
		{
			int eventId = Databases.IntOf(ev, "event_id");
			EventState s = State(st, c.User);
			int missionId = Wire.Int(c.Action, "mission_id");
			List<Dictionary<string, string>> rows = MapMissionRows(st, eventId);
			Dictionary<string, string> row = rows.Find(r => Databases.IntOf(r, "mission_id") == missionId);
			if (row == null) { Fail(c, 500, "unknown mission " + missionId, "40802"); return; }
			if (MissionDone(s, missionId)) { Fail(c, 500, "the mission is already cleared", "40807"); return; }
			Dictionary<string, string> map = st.Dbs.MasterRows("m_event_mission_map").Find(r => Databases.IntOf(r, "map_id") == Databases.IntOf(row, "map_id"));
			if (map == null || !OpenAreas(st, s, eventId).Contains(Databases.IntOf(map, "area_id")) || st.Now < DateOf(map, "open_date", DateTime.MinValue)
				|| ClearedCount(st, s, eventId) < Databases.IntOf(map, "clear_mission_count"))
			{
				Fail(c, 500, "the map is not open", "40804");
				return;
			}
			InterruptAll(s, eventId);
			int group = Databases.IntOf(row, "mission_group");
			Map added = new Map();
			foreach (Dictionary<string, string> r in rows)
			{
				bool same = Databases.IntOf(r, "mission_id") == missionId
					|| (group > 0 && Databases.IntOf(r, "mission_group") == group && Databases.IntOf(r, "map_id") == Databases.IntOf(row, "map_id"));
				if (!same || MissionDone(s, Databases.IntOf(r, "mission_id"))) { continue; }
				TourMission m = TakeMission(st, c.User, s, eventId, r);
				m.Status = 1;
				added[S(m.MissionId)] = m.UniqueId;
			}
			c.Out["add_mission_unique_ids"] = added;
			c.Out["user_event_mission"] = MapMissionsOut(s, eventId);
		}

		static List<TourMission> ByUniqueIds(EventState s, int eventId, Map ids)
		{
			List<TourMission> list = new List<TourMission>();
			if (ids == null) { return list; }
			foreach (KeyValuePair<string, object> kv in ids)
			{
				int missionId = Wire.Int(ids, kv.Key);
				TourMission m;
				if (s.TourMissions.TryGetValue(missionId, out m) && m.EventId == eventId && m.UniqueId == kv.Key) { list.Add(m); }
			}
			return list;
		}

		/// <summary>{event_id, change_mission_ids {unique id: mission id}}: interrupted missions are taken up again; change_mission_unique_ids.</summary>
		static void MapMissionChange(ServerState st, Call c, Dictionary<string, string> ev)
		{
			int eventId = Databases.IntOf(ev, "event_id");
			EventState s = State(st, c.User);
			Map ids = c.Action.ContainsKey("change_mission_ids") ? c.Action["change_mission_ids"] as Map : null;
			List<TourMission> list = ByUniqueIds(s, eventId, ids);
			if (list.Count == 0 || list.Exists(m => m.Status == 2)) { Fail(c, 500, "unknown or cleared mission", "40806"); return; }
			InterruptAll(s, eventId);
			Map changed = new Map();
			foreach (TourMission m in list)
			{
				m.Status = 1;
				changed[S(m.MissionId)] = m.UniqueId;
			}
			c.Out["change_mission_unique_ids"] = changed;
			c.Out["user_event_mission"] = MapMissionsOut(s, eventId);
		}

		/// <summary>{event_id, release_mission_ids {unique id: mission id}}: the missions are given up for now (interrupted).</summary>
		static void MissionRelease(ServerState st, Call c)
		{
			Dictionary<string, string> ev = EventOf(st, c);
			if (ev == null) { return; }
			int eventId = Databases.IntOf(ev, "event_id");
			EventState s = State(st, c.User);
			Map ids = c.Action.ContainsKey("release_mission_ids") ? c.Action["release_mission_ids"] as Map : null;
			List<TourMission> list = ByUniqueIds(s, eventId, ids);
			if (list.Count == 0) { Fail(c, 500, "unknown mission", "40806"); return; }
			foreach (TourMission m in list) { if (m.Status == 1) { m.Status = 3; } }
			c.Out["user_event_mission"] = MapMissionsOut(s, eventId);
		}

		/// <summary>
		/// {event_id, area_id, mission_id}: an event-item mission (MISSION_TYPE 9: clear_score of event_item_id) is cleared
		/// by spending the items; the answer is the mission top's (MapMissionTop), which the map page (MissionEvnentStagePanelColtroller) builds its top from.
		/// </summary>
		static void MissionConsume(ServerState st, Call c)
		{
			Dictionary<string, string> ev = EventOf(st, c);
			if (ev == null) { return; }
			int eventId = Databases.IntOf(ev, "event_id");
			User u = c.User;
			EventState s = State(st, u);
			int missionId = Wire.Int(c.Action, "mission_id");
			Dictionary<string, string> row = MapMissionRows(st, eventId).Find(r => Databases.IntOf(r, "mission_id") == missionId);
			if (row == null) { Fail(c, 500, "unknown mission " + missionId, "40802"); return; }
			if (MissionDone(s, missionId)) { Fail(c, 500, "the mission is already cleared", "40807"); return; }
			List<Map> items = JsonItems(row, "mission_content").FindAll(m => Wire.Int(m, "mission_type") == 9);
			if (items.Count == 0) { Fail(c, 500, "the mission is not cleared with items", "40808"); return; }
			foreach (Map n in items)
			{
				if (Have(st, u, 1002, Wire.Int(n, "event_item_id")) < Wire.Int(n, "clear_score")) { Fail(c, 500, "not enough event items", "40304"); return; }
			}
			TourMission t = TakeMission(st, u, s, eventId, row);
			foreach (Map n in items)
			{
				Give(st, u, 1002, Wire.Int(n, "event_item_id"), -Wire.Int(n, "clear_score"));
				int id = Wire.Int(n, "id", Wire.Int(n, "mission_id"));
				t.Progress[id] = Wire.Int(n, "clear_score");
				t.ContentClear[id] = true;
			}
			bool all = true;
			foreach (bool done in t.ContentClear.Values) { if (!done) { all = false; } }
			if (all) { MapMissionCleared(st, u, s, eventId, t, row); }
			MapMissionTop(st, c, s, eventId);
		}

		/// <summary>MissionEventAreaChipListView {event_id, select_id}: the character of m_event_chara_select chosen for the event.</summary>
		static void MissionCharaSelect(ServerState st, Call c)
		{
			Dictionary<string, string> ev = EventOf(st, c);
			if (ev == null) { return; }
			int eventId = Databases.IntOf(ev, "event_id");
			EventState s = State(st, c.User);
			s.CharaSelect[eventId] = Wire.Int(c.Action, "select_id");
			c.Out["select_id"] = s.CharaSelect[eventId];
		}

		/// <summary>The map missions being played that a stage counts for (their stage_id list holds it, or is empty).</summary>
		static List<TourMission> MapMissionsOf(ServerState st, EventState s, int eventId, int stageId)
		{
			return MissionsPlaying(s, eventId, stageId, MapMissionRows(st, eventId));
		}

		/// <summary>A map mission reached: its reward; then its map's and area's clear_reward when they are done, and the event's all_clear_reward.</summary>
		static void MapMissionCleared(ServerState st, User u, EventState s, int eventId, TourMission m, Dictionary<string, string> row)
		{
			m.Status = 2;
			GiveItems(st, u, JsonItems(row, "reward"));
			List<int> news;
			if (!s.TourClearedNew.TryGetValue(eventId, out news)) { news = new List<int>(); s.TourClearedNew[eventId] = news; }
			news.Add(m.MissionId);
			int mapId = Databases.IntOf(row, "map_id");
			Dictionary<string, string> map = st.Dbs.MasterRows("m_event_mission_map").Find(r => Databases.IntOf(r, "map_id") == mapId);
			List<int> mapsDone = ListOf(s.MapsCleared, eventId);
			if (MapDone(st, s, eventId, mapId) && !mapsDone.Contains(mapId))
			{
				mapsDone.Add(mapId);
				ListOf(s.ClearMapNew, eventId).Add(mapId);
				GiveItems(st, u, JsonItems(map, "clear_reward"));
				int areaId = Databases.IntOf(map, "area_id");
				List<Dictionary<string, string>> areaMaps = st.Dbs.MasterRows("m_event_mission_map").FindAll(r => Databases.IntOf(r, "area_id") == areaId);
				List<int> areasDone = ListOf(s.AreasCleared, eventId);
				if (areaMaps.TrueForAll(r => MapDone(st, s, eventId, Databases.IntOf(r, "map_id"))) && !areasDone.Contains(areaId))
				{
					areasDone.Add(areaId);
					ListOf(s.ClearAreaNew, eventId).Add(areaId);
					GiveItems(st, u, JsonItems(st.Dbs.MasterRows("m_event_mission_area").Find(r => Databases.IntOf(r, "area_id") == areaId), "clear_reward"));
				}
			}
			if (MapMissionRows(st, eventId).TrueForAll(r => MissionDone(s, Databases.IntOf(r, "mission_id"))))
			{
				s.TourCompleteNew[eventId] = true;
				GiveItems(st, u, JsonItems(st.Dbs.MasterRows("m_event_mission").Find(r => Databases.IntOf(r, "event_id") == eventId), "all_clear_reward"));
			}
		}

		/// <summary>The debug page's area clear (Api_Debug): every mission of the area's maps not yet cleared is, as its lives would clear it; false when the area has no mission.</summary>
		internal static bool ClearArea(ServerState st, User u, int eventId, int areaId)
		{
			EventState s = State(st, u);
			List<Dictionary<string, string>> maps = st.Dbs.MasterRows("m_event_mission_map").FindAll(r => Databases.IntOf(r, "event_id") == eventId && Databases.IntOf(r, "area_id") == areaId);
			List<Dictionary<string, string>> rows = MapMissionRows(st, eventId).FindAll(r => maps.Exists(m => Databases.IntOf(m, "map_id") == Databases.IntOf(r, "map_id")));
			foreach (Dictionary<string, string> r in rows.FindAll(x => !MissionDone(s, Databases.IntOf(x, "mission_id"))))
			{
				TourMission m = TakeMission(st, u, s, eventId, r);
				foreach (int id in new List<int>(m.Progress.Keys)) { m.ContentClear[id] = true; }
				MapMissionCleared(st, u, s, eventId, m, r);
			}
			return rows.Count > 0;
		}

		// ---- area-mission events (the m_event_mission_* tables, maps read as stories) ----

		/// <summary>
		/// AreaMissionEventMapPanelColtroller (event/{id}/mission/top/index): user_event_mission
		/// {id: {mission_id, score (the first content's progress), mission_unique_id, clear_flg, status, mission_data}}, cleared_area_ids, all_map_clear_flg,
		/// user_event_item; shown once: clear_mission_ids, clear_area_ids, map_clear_flg. A mission event's map (MissionEvnentStagePanelColtroller)
		/// reads the mission top's form (MapMissionTop).
		/// </summary>
		static void AreaMissionTop(ServerState st, Call c)
		{
			Dictionary<string, string> ev = EventOf(st, c);
			if (ev == null) { return; }
			if (!IsMapMission(ev)) { Fail(c, 500, "not a mission event", "41101"); return; }
			int eventId = Databases.IntOf(ev, "event_id");
			EventState s = State(st, c.User);
			if (Databases.IntOf(ev, "event_type") == EVENT_TYPE_MISSION) { MapMissionTop(st, c, s, eventId); return; }
			OpenAreas(st, s, eventId);
			Map missions = new Map();
			foreach (TourMission m in s.TourMissions.Values)
			{
				if (m.EventId != eventId) { continue; }
				int first = 0;
				foreach (int v in m.Progress.Values) { first = v; break; }
				Map o = MapMissionMap(m);
				o["score"] = Math.Max(0, first);
				missions[S(m.MissionId)] = o;
			}
			List<Dictionary<string, string>> maps = st.Dbs.MasterRows("m_event_mission_map").FindAll(r => Databases.IntOf(r, "event_id") == eventId);
			List<int> clearedMaps = ListOf(s.ClearMapNew, eventId);
			List<int> cleared;
			if (!s.TourClearedNew.TryGetValue(eventId, out cleared)) { cleared = new List<int>(); }
			c.Out["user_event_mission"] = missions;
			c.Out["cleared_area_ids"] = ListOf(s.AreasCleared, eventId).ConvertAll(x => (object)x);
			c.Out["all_map_clear_flg"] = maps.Count > 0 && maps.TrueForAll(m => MapDone(st, s, eventId, Databases.IntOf(m, "map_id"))) ? 1 : 0;
			c.Out["map_clear_flg"] = clearedMaps.Count > 0 ? 1 : 0;
			c.Out["clear_mission_ids"] = cleared.ConvertAll(x => (object)x);
			c.Out["clear_area_ids"] = Shown(s.ClearAreaNew, eventId);
			c.Out["user_event_item"] = EventItemData(st, s, eventId);
			clearedMaps.Clear();
			s.TourClearedNew[eventId] = new List<int>();
			s.TourCompleteNew[eventId] = false;
		}
	}
}
