// The stand-in game server (stubs/GameServer): the story area. Main story (parts, chapters, stories, their unlocks,
// story start and result) from m_scenario_part / m_scenario_chapter / m_scenario_story / m_unlock and each account's
// reading progress; character episodes and character stories (m_chara_episode / m_chara_story); friends, friend
// requests, invite-code search and profiles. Each answer holds the keys its reader reads (StoryPartSelect /
// StoryChapterSelect / StorySelect / StoryResult panel controllers, StoryDataView, StoryAdventurePanelController,
// UnlockCheckDialogController, BaseDetailPanelController, CharaEpisodePnaelController, CharaStoryAdvPanelController,
// FriendTopPanelController, ProfilePanelController), computed from the request and the accounts' state.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;

namespace GameServer
{
	/// <summary>An account's story progress (kept beside the User, which this file does not own).</summary>
	public class StoryProgress
	{
		/// <summary>story_id -> STATUS_READ (started) or STATUS_FIN (cleared).</summary>
		public Dictionary<int, int> Stories = new Dictionary<int, int>();
		/// <summary>Stories opened with unlock items (scenario/list/change_status).</summary>
		public HashSet<int> OpenedByItem = new HashSet<int>();
		/// <summary>Parts whose reading was begun (scenario/list/change_part_status or a story start).</summary>
		public HashSet<int> StartedParts = new HashSet<int>();
		/// <summary>Character episodes (episode_id) and character stories (chara_story_id) read.</summary>
		public HashSet<int> ReadEpisodes = new HashSet<int>();
		public HashSet<int> ReadCharaStories = new HashSet<int>();
		/// <summary>Friends (user id -> since) and friend requests this account sent (user id -> when).</summary>
		public Dictionary<int, DateTime> Friends = new Dictionary<int, DateTime>();
		public Dictionary<int, DateTime> SentRequests = new Dictionary<int, DateTime>();
	}

	public static class Api_Story
	{
		// story status as StoryDataView reads it (APP_DEFINE.STORY.BADGE_TYPE): 0 locked, 1 new, 2 read, 3 finished
		const int STATUS_LOCK = 0, STATUS_NEW = 1, STATUS_READ = 2, STATUS_FIN = 3;
		// APP_DEFINE.STORY.PART_BADGE_TYPE
		const int BADGE_NON = 0, BADGE_NEW = 1, BADGE_LOCK = 2, BADGE_CONTINUED = 3;

		static readonly ConditionalWeakTable<User, StoryProgress> progress = new ConditionalWeakTable<User, StoryProgress>();

		public static StoryProgress Of(User u) { return progress.GetValue(u, _ => new StoryProgress()); }

		public static void Register(Dictionary<string, Handler> h)
		{
			h["scenario/list"] = List;            // "scenario/list/" (the router trims the slashes)
			h["scenario/list/story_list_by_chapter"] = StoryListByChapter;
			h["scenario/list/change_part_status"] = ChangePartStatus;
			h["scenario/list/change_status"] = ChangeStatus;
			h["scenario/check/index"] = Check;
			h["scenario/check/scenario_stage/index"] = CheckScenarioStage;
			h["scenario/start"] = Start;
			h["scenario/result"] = Result;
			h["scenario/episode/list/index"] = EpisodeList;
			h["scenario/episode/result/index"] = EpisodeResult;
			h["scenario/story/list/index"] = CharaStoryList;
			h["scenario/story/result/index"] = CharaStoryResult;
			h["user/friend/list/index"] = FriendList;
			h["user/friend/list/pending"] = FriendPending;
			h["user/friend/list/request"] = FriendRequests;
			h["user/friend/request/index"] = FriendRequest;
			h["user/friend/reject/index"] = FriendReject;
			h["user/friend/cancel/index"] = FriendCancel;
			h["user/friend/accept/index"] = FriendAccept;
			h["user/friend/release/index"] = FriendRelease;
			h["user/friend/list/invite_code"] = FriendSearch;
			h["user/friend/profile/index"] = FriendProfile;
			h["user/comment/index"] = Comment;
		}

		static void Fail(Call c, string message, string code)
		{
			c.Status = 500;
			c.Message = message;
			c.Code = code;
		}

		static string Key(int i) { return i.ToString(CultureInfo.InvariantCulture); }

		// ---- master ----

		static List<Dictionary<string, string>> Parts(ServerState st)
		{
			List<Dictionary<string, string>> parts = st.Dbs.MasterRows("m_scenario_part");
			parts.Sort((a, b) => Databases.IntOf(a, "part_id").CompareTo(Databases.IntOf(b, "part_id")));
			return parts;
		}

		static List<Dictionary<string, string>> Chapters(ServerState st, int partId)
		{
			List<Dictionary<string, string>> rows = st.Dbs.MasterRows("m_scenario_chapter").FindAll(r => Databases.IntOf(r, "part_id") == partId);
			rows.Sort((a, b) => Databases.IntOf(a, "chapter_id").CompareTo(Databases.IntOf(b, "chapter_id")));
			return rows;
		}

		/// <summary>Stories of a chapter already past their open_date, in story_no order.</summary>
		static List<Dictionary<string, string>> Stories(ServerState st, int chapterId)
		{
			DateTime now = st.Now;
			List<Dictionary<string, string>> rows = st.Dbs.MasterRows("m_scenario_story").FindAll(r => Databases.IntOf(r, "chapter_id") == chapterId && Opened(r, now));
			rows.Sort((a, b) => Databases.IntOf(a, "story_no").CompareTo(Databases.IntOf(b, "story_no")));
			return rows;
		}

		static bool Opened(Dictionary<string, string> story, DateTime now)
		{
			string o;
			DateTime open;
			story.TryGetValue("open_date", out o);
			return string.IsNullOrEmpty(o) || !DateTime.TryParse(o, CultureInfo.InvariantCulture, DateTimeStyles.None, out open) || open <= now;
		}

		static Dictionary<string, string> Story(ServerState st, int storyId)
		{
			return st.Dbs.MasterRows("m_scenario_story").Find(r => Databases.IntOf(r, "story_id") == storyId);
		}

		static Dictionary<string, string> Chapter(ServerState st, int chapterId)
		{
			return st.Dbs.MasterRows("m_scenario_chapter").Find(r => Databases.IntOf(r, "chapter_id") == chapterId);
		}

		static Dictionary<string, string> Unlock(ServerState st, int unlockId)
		{
			return st.Dbs.MasterRows("m_unlock").Find(r => Databases.IntOf(r, "unlock_id") == unlockId);
		}

		// ---- progress ----

		/// <summary>
		/// Whether a story may be read: it is past its open_date, the story before it is cleared (Previous), and
		/// every condition of its self unlock's unlock_condition the server can judge is met; or it was opened with
		/// items, or already read.
		/// </summary>
		static bool IsOpen(ServerState st, User u, Dictionary<string, string> story)
		{
			StoryProgress p = Of(u);
			int storyId = Databases.IntOf(story, "story_id");
			if (p.OpenedByItem.Contains(storyId) || p.Stories.ContainsKey(storyId)) { return true; }
			if (!Opened(story, st.Now)) { return false; }
			Dictionary<string, string> before = Previous(st, story);
			if (before != null && !Cleared(u, Databases.IntOf(before, "story_id"))) { return false; }
			return ConditionFlags(st, u, Unlock(st, Databases.IntOf(story, "self_unlock_id"))).TrueForAll(f => f == 1);
		}

		/// <summary>
		/// The story to clear before this one: the one before it in its chapter (story_no order); for a chapter's
		/// first story, the last story of the part's previous main chapter (a main chapter) or the first story of
		/// the main chapter of the same number (a side chapter); none for the first story of a part.
		/// </summary>
		static Dictionary<string, string> Previous(ServerState st, Dictionary<string, string> story)
		{
			int chapterId = Databases.IntOf(story, "chapter_id");
			int no = Databases.IntOf(story, "story_no");
			Dictionary<string, string> before = null;
			foreach (Dictionary<string, string> s in Stories(st, chapterId))
			{
				if (Databases.IntOf(s, "story_no") < no) { before = s; }
			}
			if (before != null) { return before; }
			Dictionary<string, string> chapter = Chapter(st, chapterId);
			if (chapter == null) { return null; }
			int partId = Databases.IntOf(chapter, "part_id"), chapterNo = Databases.IntOf(chapter, "chapter_no");
			List<Dictionary<string, string>> mains = Chapters(st, partId).FindAll(r => Databases.IntOf(r, "chapter_type") != 2);
			if (Databases.IntOf(chapter, "chapter_type") == 2)
			{
				Dictionary<string, string> main = mains.Find(r => Databases.IntOf(r, "chapter_no") == chapterNo);
				List<Dictionary<string, string>> first = main == null ? null : Stories(st, Databases.IntOf(main, "chapter_id"));
				return first != null && first.Count > 0 ? first[0] : null;
			}
			Dictionary<string, string> prevChapter = null;
			foreach (Dictionary<string, string> r in mains)
			{
				int n = Databases.IntOf(r, "chapter_no");
				if (n < chapterNo && (prevChapter == null || n > Databases.IntOf(prevChapter, "chapter_no"))) { prevChapter = r; }
			}
			if (prevChapter == null) { return null; }
			List<Dictionary<string, string>> prev = Stories(st, Databases.IntOf(prevChapter, "chapter_id"));
			return prev.Count > 0 ? prev[prev.Count - 1] : null;
		}

		static bool Cleared(User u, int storyId)
		{
			int s;
			return storyId <= 0 || (Of(u).Stories.TryGetValue(storyId, out s) && s == STATUS_FIN);
		}

		static bool StageCleared(ServerState st, User u, int stageId)
		{
			return stageId <= 0 || Api_Live.Record(st, u, stageId).ClearCount > 0;
		}

		/// <summary>APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE in order: a condition's type is its name or its number (StoryUnlockCheckDialogController reads a number).</summary>
		static readonly string[] ConditionTypes = { "NONE", "API", "RANK", "STORY_CLEAR", "SCENARIO_LIVE", "EVENT_ITEM", "ITEM_SUM", "LIVE_CLEAR", "LIVE_CLEAR_COUNT",
			"LIVE_FULL_COMBO", "LIVE_PERFECT_COMBO", "LIVE_GRADE", "LIVE_MISS_COUNT", "LIVE_COMBO", "LIVE_PERFECT_COUNT", "LIVE_PLAY_COUNT", "LIVE_SCORE",
			"LIVE_CHARA_INCLUDE", "LIVE_CHARA_EXCLUDE", "LIVE_TEAM_INCLUDE", "LIVE_TEAM_EXCLUDE", "LIVE_DECK_LEVEL", "LIVE_DECK_TRUST", "LIVE_CHARACTER",
			"LIVE_TEAM", "TEAM_CHARA_COUNT", "NO_USE_ASSIST_ITEM", "STYLE_LV", "STYLE_AROUSAL", "STYLE_OVER_LIMIT", "STYLE_TRUST" };

		/// <summary>A condition's type by its name, given as its name or its number.</summary>
		static string TypeName(Map m)
		{
			string type = Wire.Str(m, "type", "");
			int number;
			return int.TryParse(type, out number) && number >= 0 && number < ConditionTypes.Length ? ConditionTypes[number] : type;
		}

		/// <summary>unlocked_flg: one flag (1 met, 0 not) per unlock_condition entry, in order (StoryDataView.SetReleaseConditions).</summary>
		static List<int> ConditionFlags(ServerState st, User u, Dictionary<string, string> unlock)
		{
			List<int> flags = new List<int>();
			string text;
			if (unlock == null || !unlock.TryGetValue("unlock_condition", out text) || string.IsNullOrEmpty(text)) { return flags; }
			List<object> conds;
			try { conds = Wire.ParseJson(text) as List<object>; } catch (Exception) { conds = null; }
			if (conds == null) { return flags; }
			foreach (object o in conds)
			{
				Map m = o as Map;
				bool met;
				switch (TypeName(m))
				{
					case "RANK": met = u.Rank >= Wire.Int(m, "rank"); break;
					case "STORY_CLEAR": met = Cleared(u, Wire.Int(m, "story_id")); break;
					case "SCENARIO_LIVE":
					case "LIVE_CLEAR": met = StageCleared(st, u, Wire.Int(m, "stage_id")); break;
					case "LIVE_CLEAR_COUNT": met = Api_Live.Record(st, u, Wire.Int(m, "stage_id")).ClearCount >= Wire.Int(m, "count"); break;
					case "LIVE_SCORE": met = Api_Live.Record(st, u, Wire.Int(m, "stage_id")).MaxScore >= Wire.Int(m, "score"); break;
					case "STYLE_LV": met = StyleLv(st, u, Wire.Int(m, "chara_style_id")) >= Wire.Int(m, "lv"); break;
					// API (item) conditions are met only through scenario/list/change_status
					default: met = false; break;
				}
				flags.Add(met ? 1 : 0);
			}
			return flags;
		}

		static int Status(ServerState st, User u, Dictionary<string, string> story)
		{
			int s;
			if (Of(u).Stories.TryGetValue(Databases.IntOf(story, "story_id"), out s)) { return s; }
			return IsOpen(st, u, story) ? STATUS_NEW : STATUS_LOCK;
		}

		/// <summary>One story as StoryDataView.Init reads it: status, clear_data (JSON text), unlocked_flg.</summary>
		static Map StoryView(ServerState st, User u, Dictionary<string, string> story)
		{
			Map m = new Map();
			m["status"] = Status(st, u, story);
			List<int> flags = ConditionFlags(st, u, Unlock(st, Databases.IntOf(story, "self_unlock_id")));
			m["unlocked_flg"] = flags.ConvertAll(f => (object)f);
			m["clear_data"] = "";
			return m;
		}

		static List<Dictionary<string, string>> PartStories(ServerState st, int partId)
		{
			List<Dictionary<string, string>> all = new List<Dictionary<string, string>>();
			foreach (Dictionary<string, string> ch in Chapters(st, partId)) { all.AddRange(Stories(st, Databases.IntOf(ch, "chapter_id"))); }
			return all;
		}

		/// <summary>part_list entry: badge_type (PART_BADGE_TYPE), item_count (the part's unlock items held), is_new.</summary>
		static Map PartEntry(ServerState st, User u, Dictionary<string, string> part)
		{
			int partId = Databases.IntOf(part, "part_id");
			int open = 0, unread = 0, fin = 0, total = 0;
			foreach (Dictionary<string, string> s in PartStories(st, partId))
			{
				int status = Status(st, u, s);
				total++;
				if (status != STATUS_LOCK) { open++; }
				if (status == STATUS_NEW) { unread++; }
				if (status == STATUS_FIN) { fin++; }
			}
			bool started = Of(u).StartedParts.Contains(partId);
			int badge = open == 0 ? BADGE_LOCK : (!started ? BADGE_NEW : (unread > 0 ? BADGE_NEW : (fin < total ? BADGE_CONTINUED : BADGE_NON)));
			Map m = new Map();
			m["badge_type"] = badge;
			m["item_count"] = PartItemCount(u, part);
			m["is_new"] = open > 0 && !started ? 1 : 0;
			return m;
		}

		/// <summary>The part's story unlock item (use item id = part id) the account holds, for parts with part_item_flg.</summary>
		static int PartItemCount(User u, Dictionary<string, string> part)
		{
			if (Databases.IntOf(part, "part_item_flg") == 0) { return 0; }
			int n;
			u.Items.TryGetValue(Databases.IntOf(part, "part_id"), out n);
			return n;
		}

		static Map PartList(ServerState st, User u)
		{
			Map parts = new Map();
			foreach (Dictionary<string, string> part in Parts(st)) { parts[Key(Databases.IntOf(part, "part_id"))] = PartEntry(st, u, part); }
			return parts;
		}

		// ---- handlers ----

		/// <summary>
		/// StoryPartSelectPanelController / StoryChapterSelectPanelController {part_id?}: part_list, and view_list
		/// {part_id: {chapter_no: {new_flg, side_flg}}} of the chapters holding a readable story.
		/// </summary>
		static void List(ServerState st, Call c)
		{
			User u = c.User;
			Map view = new Map();
			foreach (Dictionary<string, string> part in Parts(st))
			{
				int partId = Databases.IntOf(part, "part_id");
				Map chapters = new Map();
				foreach (Dictionary<string, string> ch in Chapters(st, partId))
				{
					int no = Databases.IntOf(ch, "chapter_no");
					if (chapters.ContainsKey(Key(no))) { continue; }
					int newCount = 0, openCount = 0, sideOpen = 0;
					// the main and side chapters of one number make one entry
					foreach (Dictionary<string, string> same in Chapters(st, partId).FindAll(r => Databases.IntOf(r, "chapter_no") == no))
					{
						bool side = Databases.IntOf(same, "chapter_type") == 2;
						foreach (Dictionary<string, string> s in Stories(st, Databases.IntOf(same, "chapter_id")))
						{
							int status = Status(st, u, s);
							if (status == STATUS_LOCK) { continue; }
							openCount++;
							if (side) { sideOpen++; }
							if (status == STATUS_NEW) { newCount++; }
						}
					}
					// a chapter with nothing readable yet is not listed
					if (openCount == 0) { continue; }
					Map entry = new Map();
					entry["new_flg"] = newCount > 0 ? 1 : 0;
					entry["side_flg"] = sideOpen > 0 ? 1 : 0;
					chapters[Key(no)] = entry;
				}
				view[Key(partId)] = chapters;
			}
			c.Out["view_list"] = view;
			c.Out["part_list"] = PartList(st, u);
		}

		/// <summary>
		/// StorySelectPanelController {part_id}: view_list {chapter_no: {main: {story_id: story}, side: {story_id:
		/// story}}} of every chapter of the part, and part_list.
		/// </summary>
		static void StoryListByChapter(ServerState st, Call c)
		{
			User u = c.User;
			int partId = Wire.Int(c.Action, "part_id");
			Dictionary<string, string> partRow = Parts(st).Find(r => Databases.IntOf(r, "part_id") == partId);
			if (partRow == null) { Fail(c, "unknown part_id " + partId, "40101"); return; }
			Map view = new Map();
			foreach (Dictionary<string, string> ch in Chapters(st, partId))
			{
				string no = Key(Databases.IntOf(ch, "chapter_no"));
				Map entry = view.ContainsKey(no) ? (Map)view[no] : null;
				if (entry == null)
				{
					entry = new Map();
					entry["main"] = new Map();
					view[no] = entry;
				}
				bool side = Databases.IntOf(ch, "chapter_type") == 2;
				Map target;
				if (side)
				{
					if (!entry.ContainsKey("side")) { entry["side"] = new Map(); }
					target = (Map)entry["side"];
				}
				else { target = (Map)entry["main"]; }
				foreach (Dictionary<string, string> s in Stories(st, Databases.IntOf(ch, "chapter_id")))
				{
					// side stories are listed once readable; main stories also while locked (shown shaded)
					if (side && Status(st, u, s) == STATUS_LOCK) { continue; }
					target[Key(Databases.IntOf(s, "story_id"))] = StoryView(st, u, s);
				}
			}
			c.Out["view_list"] = view;
			c.Out["part_list"] = PartList(st, u);
		}

		/// <summary>StoryPartSelectPanelController.OnReadStart {part_id}: the part's reading begins (its 1-1 story is read next).</summary>
		static void ChangePartStatus(ServerState st, Call c)
		{
			int partId = Wire.Int(c.Action, "part_id");
			if (!Parts(st).Exists(r => Databases.IntOf(r, "part_id") == partId)) { Fail(c, "unknown part_id " + partId, "40101"); return; }
			Of(c.User).StartedParts.Add(partId);
			c.Out["part_id"] = partId;
			c.Out["part_list"] = PartList(st, c.User);
		}

		/// <summary>
		/// StoryDataView.ApiScenarioListChangeStatus {story_id}: opens a story by its API (item) condition
		/// {unlock_condition: [{item_id, count}]}, using up the items.
		/// </summary>
		static void ChangeStatus(ServerState st, Call c)
		{
			User u = c.User;
			int storyId = Wire.Int(c.Action, "story_id");
			Dictionary<string, string> story = Story(st, storyId);
			if (story == null) { Fail(c, "unknown story_id " + storyId, "40102"); return; }
			if (IsOpen(st, u, story)) { c.Out["story_id"] = storyId; c.Out["status"] = Status(st, u, story); return; }
			Map api = ApiCondition(Unlock(st, Databases.IntOf(story, "self_unlock_id")));
			if (api == null) { Fail(c, "the story has no item unlock", "40103"); return; }
			Dictionary<string, string> chapter = Chapter(st, Databases.IntOf(story, "chapter_id"));
			int itemId = Wire.Int(api, "item_id", Databases.IntOf(chapter, "part_id"));
			int need = Wire.Int(api, "count", 1);
			int have;
			u.Items.TryGetValue(itemId, out have);
			if (have < need) { Fail(c, "not enough unlock items", "40104"); return; }
			u.Items[itemId] = have - need;
			Of(u).OpenedByItem.Add(storyId);
			c.Out["story_id"] = storyId;
			c.Out["status"] = Status(st, u, story);
		}

		/// <summary>The nested parameters of an API condition: {type: "API", unlock_condition: [ {...} ] or {k: {...}}}.</summary>
		static Map ApiCondition(Dictionary<string, string> unlock)
		{
			string text;
			if (unlock == null || !unlock.TryGetValue("unlock_condition", out text) || string.IsNullOrEmpty(text)) { return null; }
			List<object> conds;
			try { conds = Wire.ParseJson(text) as List<object>; } catch (Exception) { return null; }
			if (conds == null) { return null; }
			foreach (object o in conds)
			{
				Map m = o as Map;
				if (Wire.Str(m, "type", "") != "API") { continue; }
				object inner;
				if (!m.TryGetValue("unlock_condition", out inner)) { return new Map(); }
				List<object> l = inner as List<object>;
				if (l != null) { return l.Count > 0 ? l[0] as Map : new Map(); }
				Map im = inner as Map;
				if (im != null) { foreach (object v in im.Values) { return v as Map; } }
				return new Map();
			}
			return null;
		}

		/// <summary>UnlockCheckDialogController {story_id}: open_flg 1 when the story can be read now.</summary>
		static void Check(ServerState st, Call c)
		{
			int storyId = Wire.Int(c.Action, "story_id");
			Dictionary<string, string> story = Story(st, storyId);
			if (story == null) { Fail(c, "unknown story_id " + storyId, "40102"); return; }
			c.Out["open_flg"] = IsOpen(st, c.User, story) ? 1 : 0;
		}

		/// <summary>
		/// StoryChapterSelectPanelController {part_id}: user_scenario_stage_result {stage_id: story} of the part's
		/// stories still locked behind a scenario stage (a SCENARIO_LIVE condition) the account has not cleared.
		/// </summary>
		static void CheckScenarioStage(ServerState st, Call c)
		{
			User u = c.User;
			int partId = Wire.Int(c.Action, "part_id");
			Map result = new Map();
			foreach (Dictionary<string, string> s in PartStories(st, partId))
			{
				foreach (int stageId in ScenarioStages(Unlock(st, Databases.IntOf(s, "self_unlock_id"))))
				{
					if (!StageCleared(st, u, stageId)) { result[Key(stageId)] = StoryView(st, u, s); }
				}
			}
			c.Out["user_scenario_stage_result"] = result;
		}

		static List<int> ScenarioStages(Dictionary<string, string> unlock)
		{
			List<int> ids = new List<int>();
			string text;
			if (unlock == null || !unlock.TryGetValue("unlock_condition", out text) || string.IsNullOrEmpty(text)) { return ids; }
			List<object> conds;
			try { conds = Wire.ParseJson(text) as List<object>; } catch (Exception) { return ids; }
			if (conds == null) { return ids; }
			foreach (object o in conds)
			{
				Map m = o as Map;
				if (TypeName(m) == "SCENARIO_LIVE" && Wire.Int(m, "stage_id") > 0) { ids.Add(Wire.Int(m, "stage_id")); }
			}
			return ids;
		}

		/// <summary>StoryAdventurePanelController {story_id}: a readable story starts (status read at least).</summary>
		static void Start(ServerState st, Call c)
		{
			User u = c.User;
			int storyId = Wire.Int(c.Action, "story_id");
			Dictionary<string, string> story = Story(st, storyId);
			if (story == null) { Fail(c, "unknown story_id " + storyId, "40102"); return; }
			if (!IsOpen(st, u, story)) { Fail(c, "the story is not open", "40105"); return; }
			StoryProgress p = Of(u);
			int s;
			if (!p.Stories.TryGetValue(storyId, out s) || s < STATUS_READ) { p.Stories[storyId] = STATUS_READ; }
			Dictionary<string, string> chapter = Chapter(st, Databases.IntOf(story, "chapter_id"));
			if (chapter != null) { p.StartedParts.Add(Databases.IntOf(chapter, "part_id")); }
			c.Out["story_id"] = storyId;
			c.Out["status"] = p.Stories[storyId];
		}

		/// <summary>
		/// StoryResultPanelController / AdvUtil.EndingEndAdventureView {story_id}: the story is cleared. The first
		/// clear gives the user exp (reward_id) and first_clear_reward; get_user_exp, get_user_gold,
		/// transition_to_top_flg (1 when the chapter holds no story after this one), rank_up_data on a rank up.
		/// </summary>
		static void Result(ServerState st, Call c)
		{
			User u = c.User;
			int storyId = Wire.Int(c.Action, "story_id");
			Dictionary<string, string> story = Story(st, storyId);
			if (story == null) { Fail(c, "unknown story_id " + storyId, "40102"); return; }
			StoryProgress p = Of(u);
			int status;
			if (!p.Stories.TryGetValue(storyId, out status)) { Fail(c, "the story was not started", "40106"); return; }
			int exp = 0, gold = 0;
			int beforeRank = u.Rank;
			bool up = false;
			if (status != STATUS_FIN)
			{
				p.Stories[storyId] = STATUS_FIN;
				exp = Math.Max(0, Databases.IntOf(story, "reward_id"));
				if (exp > 0) { up = st.AddExp(u, exp); }
				foreach (Map r in Rewards(story, "first_clear_reward"))
				{
					int type = Wire.Int(r, "item_type"), qty = Wire.Int(r, "item_quantity");
					st.Give(u, type, Wire.Int(r, "item_id"), qty);
					if (type == 3) { gold += qty; }
				}
			}
			int chapterId = Databases.IntOf(story, "chapter_id");
			int no = Databases.IntOf(story, "story_no");
			bool last = !Stories(st, chapterId).Exists(s => Databases.IntOf(s, "story_no") > no);
			c.Out["story_id"] = storyId;
			c.Out["get_user_exp"] = exp;
			c.Out["get_user_gold"] = gold;
			c.Out["transition_to_top_flg"] = last ? 1 : 0;
			if (up)
			{
				Map rank = new Map();
				rank["before_rank"] = beforeRank;
				rank["after_rank"] = u.Rank;
				rank["modals"] = new List<object>();
				c.Out["rank_up_data"] = rank;
			}
		}

		// ---- character episodes (chat) and character stories (adventure) ----

		// EpisodeItemDataView.STATUS / CharaStoryItemDataView.STATUS
		const int EP_LOCK = 0, EP_DISPLAY = 1, EP_UNREAD = 2, EP_READ = 3;

		/// <summary>The highest level of the account's cards of a chara style (0 when it has none).</summary>
		static int StyleLv(ServerState st, User u, int styleId)
		{
			int best = 0;
			foreach (UserChara ch in u.Charas)
			{
				if (Databases.IntOf(st.Dbs.Chara(ch.CharaId), "chara_style_id") == styleId) { best = Math.Max(best, Math.Max(1, ch.Lv)); }
			}
			return best;
		}

		/// <summary>Status of an episode row: DISPLAY without a card of the style, LOCK while its unlock is unmet, else UNREAD / ALREADY_READ.</summary>
		static int EpisodeStatus(ServerState st, User u, Dictionary<string, string> row, bool read)
		{
			if (StyleLv(st, u, Databases.IntOf(row, "chara_style_id")) == 0) { return EP_DISPLAY; }
			if (read) { return EP_READ; }
			List<int> flags = ConditionFlags(st, u, Unlock(st, Databases.IntOf(row, "self_unlock_id")));
			return flags.TrueForAll(f => f == 1) ? EP_UNREAD : EP_LOCK;
		}

		/// <summary>episode_list {episode_no: {status, is_new_open}} of a style's rows of table (idColumn = the row id).</summary>
		static Map EpisodeMap(ServerState st, User u, string table, string idColumn, HashSet<int> read, int styleId)
		{
			Map list = new Map();
			foreach (Dictionary<string, string> r in st.Dbs.MasterRows(table))
			{
				if (Databases.IntOf(r, "chara_style_id") != styleId) { continue; }
				int status = EpisodeStatus(st, u, r, read.Contains(Databases.IntOf(r, idColumn)));
				Map e = new Map();
				e["status"] = status;
				e["is_new_open"] = status == EP_UNREAD ? 1 : 0;
				list[Key(Databases.IntOf(r, "episode_no"))] = e;
			}
			return list;
		}

		/// <summary>
		/// Chara styles of the account's cards with an open, unread episode: card/deck/top/index's
		/// unread_chara_style_ids (CardMaxDialogController and others read it; for the card area's handler).
		/// </summary>
		public static List<object> UnreadEpisodeStyles(ServerState st, User u)
		{
			return UnreadStyles(st, u, "m_chara_episode", "episode_id", Of(u).ReadEpisodes);
		}

		/// <summary>The same for character stories: card/deck/top/index's result_style_ids_for_story.</summary>
		public static List<object> UnreadCharaStoryStyles(ServerState st, User u)
		{
			return UnreadStyles(st, u, "m_chara_story", "chara_story_id", Of(u).ReadCharaStories);
		}

		static List<object> UnreadStyles(ServerState st, User u, string table, string idColumn, HashSet<int> read)
		{
			List<object> styles = new List<object>();
			foreach (Dictionary<string, string> r in st.Dbs.MasterRows(table))
			{
				int styleId = Databases.IntOf(r, "chara_style_id");
				if (!styles.Contains(styleId) && EpisodeStatus(st, u, r, read.Contains(Databases.IntOf(r, idColumn))) == EP_UNREAD) { styles.Add(styleId); }
			}
			return styles;
		}

		/// <summary>BaseDetailPanelController / MultiCatalogDetailView {chara_style_id}: the style's episodes.</summary>
		static void EpisodeList(ServerState st, Call c)
		{
			c.Out["episode_list"] = EpisodeMap(st, c.User, "m_chara_episode", "episode_id", Of(c.User).ReadEpisodes, Wire.Int(c.Action, "chara_style_id"));
		}

		/// <summary>BaseDetailPanelController / MultiCatalogDetailView {chara_style_id}: the style's character stories.</summary>
		static void CharaStoryList(ServerState st, Call c)
		{
			c.Out["episode_list"] = EpisodeMap(st, c.User, "m_chara_story", "chara_story_id", Of(c.User).ReadCharaStories, Wire.Int(c.Action, "chara_style_id"));
		}

		/// <summary>
		/// CharaEpisodePnaelController {episode_id}: the episode is read; its first read gives the row's first_read_reward
		/// (the header shows it through common.user_data); read_chara_style_id once none of the style is left unread.
		/// </summary>
		static void EpisodeResult(ServerState st, Call c)
		{
			ReadEpisode(st, c, "m_chara_episode", "episode_id", Of(c.User).ReadEpisodes);
		}

		/// <summary>CharaStoryAdvPanelController {chara_story_id}: the character story is read; first-read reward and read_chara_style_id as above.</summary>
		static void CharaStoryResult(ServerState st, Call c)
		{
			ReadEpisode(st, c, "m_chara_story", "chara_story_id", Of(c.User).ReadCharaStories);
		}

		static void ReadEpisode(ServerState st, Call c, string table, string idColumn, HashSet<int> read)
		{
			User u = c.User;
			int id = Wire.Int(c.Action, idColumn);
			Dictionary<string, string> row = st.Dbs.MasterRows(table).Find(r => Databases.IntOf(r, idColumn) == id);
			if (row == null) { Fail(c, "unknown " + idColumn + " " + id, "40201"); return; }
			int status = EpisodeStatus(st, u, row, read.Contains(id));
			if (status != EP_UNREAD && status != EP_READ) { Fail(c, "the episode is not open", "40202"); return; }
			if (read.Add(id))
			{
				foreach (Map r in Rewards(row, "first_read_reward")) { st.Give(u, Wire.Int(r, "item_type"), Wire.Int(r, "item_id"), Wire.Int(r, "item_quantity")); }
			}
			int styleId = Databases.IntOf(row, "chara_style_id");
			c.Out[idColumn] = id;
			c.Out["status"] = EP_READ;
			bool unreadLeft = false;
			foreach (Dictionary<string, string> r in st.Dbs.MasterRows(table))
			{
				if (Databases.IntOf(r, "chara_style_id") == styleId && EpisodeStatus(st, u, r, read.Contains(Databases.IntOf(r, idColumn))) == EP_UNREAD) { unreadLeft = true; }
			}
			if (!unreadLeft) { c.Out["read_chara_style_id"] = styleId; }
		}

		// ---- friends and profile ----

		// FriendListDataView: 1 a request to me (cancel / accept), 2 a friend (release), 3 my request (withdraw = reject)
		const int FS_RECEIVED = 1, FS_FRIEND = 2, FS_SENT = 3;

		static User UserById(ServerState st, int id)
		{
			foreach (User o in st.AllUsers()) { if (o.Id == id) { return o; } }
			return null;
		}

		/// <summary>The other account of a {user_id} request (not the caller), or null with the answer failed.</summary>
		static User Other(ServerState st, Call c)
		{
			int id = Wire.Int(c.Action, "user_id");
			User o = UserById(st, id);
			if (o == null || o == c.User) { Fail(c, "unknown user_id " + id, "40301"); return null; }
			return o;
		}

		static int FriendMax(ServerState st, User u)
		{
			Dictionary<string, string> r = st.Dbs.MasterRows("m_user_rank").Find(x => Databases.IntOf(x, "rank") == u.Rank);
			return Databases.IntOf(r, "friend_max", 0);
		}

		/// <summary>One user_list entry: the account's user_param (FriendParamData : UserParamData) with the friend keys.</summary>
		static Map FriendEntry(ServerState st, User o, int status, DateTime since)
		{
			Map m = Api_UserData.Param(st, o);
			m["friend_flg"] = status == FS_FRIEND ? 1 : 0;
			m["friend_status"] = status;
			m["last_login_date"] = Wire.Date(o.LastLogin == DateTime.MinValue ? o.Created : o.LastLogin);
			m["friend_update_date"] = Wire.Date(since);
			return m;
		}

		/// <summary>user_list {user_id: entry} and user_brooch (no brooches are kept) of one of the three lists.</summary>
		static void AnswerList(ServerState st, Call c, int status)
		{
			User u = c.User;
			Map list = new Map();
			if (status == FS_FRIEND || status == FS_SENT)
			{
				Dictionary<int, DateTime> src = status == FS_FRIEND ? Of(u).Friends : Of(u).SentRequests;
				foreach (KeyValuePair<int, DateTime> kv in src)
				{
					User o = UserById(st, kv.Key);
					if (o != null) { list[Api_UserData.UserId(o)] = FriendEntry(st, o, status, kv.Value); }
				}
			}
			else
			{
				foreach (User o in st.AllUsers())
				{
					DateTime when;
					if (o != u && Of(o).SentRequests.TryGetValue(u.Id, out when)) { list[Api_UserData.UserId(o)] = FriendEntry(st, o, status, when); }
				}
			}
			c.Out["user_list"] = list;
			c.Out["user_brooch"] = new Map();
		}

		/// <summary>FriendTopPanelController: the friends.</summary>
		static void FriendList(ServerState st, Call c) { AnswerList(st, c, FS_FRIEND); }

		/// <summary>FriendTopPanelController: the requests this account sent, waiting for an answer.</summary>
		static void FriendPending(ServerState st, Call c) { AnswerList(st, c, FS_SENT); }

		/// <summary>FriendTopPanelController: the requests sent to this account.</summary>
		static void FriendRequests(ServerState st, Call c) { AnswerList(st, c, FS_RECEIVED); }

		/// <summary>
		/// ProfilePanelController / LiveResultPanelController / FriendMenuRepository {user_id}: a friend request.
		/// A request to someone who already asked this account makes them friends.
		/// </summary>
		static void FriendRequest(ServerState st, Call c)
		{
			User u = c.User, o = Other(st, c);
			if (o == null) { return; }
			StoryProgress mine = Of(u), theirs = Of(o);
			if (mine.Friends.ContainsKey(o.Id)) { Fail(c, "already friends", "40302"); return; }
			if (theirs.SentRequests.ContainsKey(u.Id)) { Befriend(st, c, u, o); return; }
			if (!mine.SentRequests.ContainsKey(o.Id))
			{
				int max = st.Dbs.ConfigInt("FRIEND_PENDING_MAX", int.MaxValue);
				if (mine.SentRequests.Count >= max) { Fail(c, "too many friend requests", "40303"); return; }
				int received = 0;
				foreach (User x in st.AllUsers()) { if (Of(x).SentRequests.ContainsKey(o.Id)) { received++; } }
				if (received >= st.Dbs.ConfigInt("FRIEND_REQUEST_MAX", int.MaxValue)) { Fail(c, "that user has too many friend requests", "40303"); return; }
				mine.SentRequests[o.Id] = st.Now;
			}
			AnswerList(st, c, FS_SENT);
		}

		static void Befriend(ServerState st, Call c, User u, User o)
		{
			if (Of(u).Friends.Count >= FriendMax(st, u) || Of(o).Friends.Count >= FriendMax(st, o)) { Fail(c, "the friend list is full", "40304"); return; }
			DateTime now = st.Now;
			Of(u).Friends[o.Id] = now;
			Of(o).Friends[u.Id] = now;
			Of(u).SentRequests.Remove(o.Id);
			Of(o).SentRequests.Remove(u.Id);
			AnswerList(st, c, FS_RECEIVED);
		}

		/// <summary>{user_id}: this account withdraws its request to user_id; answers the sent requests.</summary>
		static void FriendReject(ServerState st, Call c)
		{
			User o = Other(st, c);
			if (o == null) { return; }
			Of(c.User).SentRequests.Remove(o.Id);
			AnswerList(st, c, FS_SENT);
		}

		/// <summary>{user_id}: this account declines the request of user_id; answers the requests received.</summary>
		static void FriendCancel(ServerState st, Call c)
		{
			User o = Other(st, c);
			if (o == null) { return; }
			Of(o).SentRequests.Remove(c.User.Id);
			AnswerList(st, c, FS_RECEIVED);
		}

		/// <summary>{user_id}: this account accepts the request of user_id; answers the requests received.</summary>
		static void FriendAccept(ServerState st, Call c)
		{
			User o = Other(st, c);
			if (o == null) { return; }
			if (!Of(o).SentRequests.ContainsKey(c.User.Id)) { Fail(c, "no request from that user", "40305"); return; }
			Befriend(st, c, c.User, o);
		}

		/// <summary>{user_id}: the friendship ends on both sides; answers the friends.</summary>
		static void FriendRelease(ServerState st, Call c)
		{
			User o = Other(st, c);
			if (o == null) { return; }
			Of(c.User).Friends.Remove(o.Id);
			Of(o).Friends.Remove(c.User.Id);
			AnswerList(st, c, FS_FRIEND);
		}

		/// <summary>FriendTopPanelController.ApiSendSearchUser {my_invite_code}: user_data {user_id} of the account with that invite code, none if no match.</summary>
		static void FriendSearch(ServerState st, Call c)
		{
			string code = (Wire.Str(c.Action, "my_invite_code") ?? "").Trim();
			foreach (User o in st.AllUsers())
			{
				if (string.Equals(o.InviteCode, code, StringComparison.OrdinalIgnoreCase))
				{
					Map d = new Map();
					d["user_id"] = o.Id;
					c.Out["user_data"] = d;
					return;
				}
			}
		}

		/// <summary>APP_DEFINE.FRIEND.REQUEST_STATUS name of user o as seen by u.</summary>
		static string RequestStatus(User u, User o)
		{
			if (Of(u).Friends.ContainsKey(o.Id)) { return "FRIEND"; }
			if (Of(u).SentRequests.ContainsKey(o.Id)) { return "DEMANDING"; }
			if (Of(o).SentRequests.ContainsKey(u.Id)) { return "NOT_FRIEND_REQUEST"; }
			return "NOT_FRIEND";
		}

		/// <summary>
		/// ProfilePanelController {from_user_id}: user_data (nickname, comment, rank as text, last_login_date,
		/// create_date), the main deck's cards (deck_data, main_center_chara_id), clears per difficulty
		/// (stage_count "1"-"4", from m_stage and the lives' records), the most played stage, friend_status, friend_brooch.
		/// </summary>
		static void FriendProfile(ServerState st, Call c)
		{
			User u = c.User;
			int id = Wire.Int(c.Action, "from_user_id");
			User o = UserById(st, id);
			if (o == null) { Fail(c, "unknown user " + id, "40301"); return; }
			Map d = new Map();
			d["user_id"] = Api_UserData.UserId(o);
			d["nickname"] = o.Nickname;
			d["comment"] = o.Comment;
			d["rank"] = Key(o.Rank);
			d["last_login_date"] = Wire.Date(o.LastLogin == DateTime.MinValue ? o.Created : o.LastLogin);
			d["create_date"] = Wire.Date(o.Created);
			d["pins_id"] = o.PinsId;
			c.Out["user_data"] = d;
			Map deck = new Map();
			string[] slots;
			string center = "";
			if (o.Decks.TryGetValue(o.MainDeckNo, out slots))
			{
				center = slots.Length > 2 ? slots[2] : "";
				foreach (string uid in slots)
				{
					UserChara ch = Api_UserData.Find(o, uid);
					if (ch == null || deck.ContainsKey(ch.UniqueId)) { continue; }
					Map m = Api_UserData.Chara(o, ch);
					m["set_brooch_unique_ids"] = "";
					deck[ch.UniqueId] = m;
				}
			}
			c.Out["deck_data"] = deck;
			c.Out["main_center_chara_id"] = center;
			Map counts = new Map();
			for (int i = 1; i <= 4; i++) { counts[Key(i)] = 0; }
			int mostStage = 0, mostCount = 0;
			foreach (Dictionary<string, string> stage in st.Dbs.MasterRows("m_stage"))
			{
				int stageId = Databases.IntOf(stage, "stage_id");
				int n = Api_Live.Record(st, o, stageId).ClearCount;
				if (n <= 0) { continue; }
				string diff = Key(Databases.IntOf(stage, "difficulty_id"));
				if (counts.ContainsKey(diff)) { counts[diff] = (int)counts[diff] + n; }
				if (n > mostCount) { mostCount = n; mostStage = stageId; }
			}
			c.Out["stage_count"] = counts;
			c.Out["user_most_play_stage_id"] = mostStage;
			c.Out["user_most_play_count"] = mostCount;
			c.Out["friend_status"] = o == u ? "NOT_FRIEND" : RequestStatus(u, o);
			c.Out["friend_brooch"] = new Map();
		}

		/// <summary>ProfilePanelController.ApiCommentChange {comment}: the profile comment (empty resets it).</summary>
		static void Comment(ServerState st, Call c)
		{
			string text = Wire.Str(c.Action, "comment") ?? "";
			c.User.Comment = text;
			c.Out["comment"] = text;
		}

		/// <summary>A row's JSON list (or one object) of rewards {item_type, item_id, item_quantity} in column.</summary>
		static List<Map> Rewards(Dictionary<string, string> row, string column)
		{
			List<Map> list = new List<Map>();
			string text;
			if (!row.TryGetValue(column, out text) || string.IsNullOrEmpty(text)) { return list; }
			object parsed;
			try { parsed = Wire.ParseJson(text); } catch (Exception) { return list; }
			List<object> l = parsed as List<object> ?? new List<object> { parsed };
			foreach (object o in l)
			{
				Map m = o as Map;
				if (m != null) { list.Add(m); }
			}
			return list;
		}
	}
}
