// The stand-in game server (stubs/GameServer): the debug tools' test APIs (test/...), which a debug build's debug
// page calls (DebugPanelController, DebugUserPanelController, DebugDataOperatePanelController,
// DebugEventDataPanelController, their modals, the trust panel's rows). Each changes the calling account (or the
// server's clock) as its name and its caller say, and answers the keys its caller reads.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;

namespace GameServer
{
	public static class Api_Debug
	{
		/// <summary>The server's clock as it stood before the first time travel (the "present" an empty entry returns to).</summary>
		static TimeSpan? present;

		/// <summary>What the debug page gives an account beyond the other areas' state: stages released for good (Api_Live's unlocks), trust by chara style (Api_Chara's user_chara_style).</summary>
		public class Given
		{
			public HashSet<int> Stages = new HashSet<int>();
			public Dictionary<int, int> Trusts = new Dictionary<int, int>();
		}

		static readonly ConditionalWeakTable<User, Given> given = new ConditionalWeakTable<User, Given>();

		public static Given Of(User u) { return given.GetValue(u, _ => new Given()); }

		/// <summary>The trust of a chara style (0 until the debug page gives some).</summary>
		public static int Trust(User u, int styleId)
		{
			int n;
			Of(u).Trusts.TryGetValue(styleId, out n);
			return n;
		}

		public static void Register(Dictionary<string, Handler> h)
		{
			h["test/time/index"] = Time;
			h["test/tutorial/index"] = Tutorial;
			h["user/gpgs/remove/index"] = GpgsRemove;
			h["test/user/index"] = UserIndex;
			h["test/user/rankup"] = RankUp;
			h["test/friend/index"] = AddFriend;
			h["test/story/index"] = ReleaseStory;
			h["test/gift/purin"] = GiftPudding;
			h["test/delete/index"] = DeleteCards;
			h["test/cache/delete_event"] = DeleteEventCache;
			h["test/stage/index"] = ReleaseStage;
			h["test/testuser/index"] = TestUser;
			h["test/pins/index"] = GiftPins;
			h["test/user/mission_reset"] = ResetMissions;
			h["test/event/index"] = GiftEventItems;
			h["test/event/get_point"] = GiftEventPoints;
			h["test/trust/index"] = GiftTrust;
			h["test/trust/reset_trust"] = ResetTrust;
			h["test/event/add_area_clear_mission"] = ClearAreaMissions;
		}

		/// <summary>DebugPanelController.OnTimeChange: {time} as typed, a number of days into the future; empty (or 0) is the present.</summary>
		static void Time(ServerState st, Call c)
		{
			if (present == null) { present = st.Clock; }
			string text = (Wire.Str(c.Action, "time") ?? "").Trim();
			int days = 0;
			if (text.Length > 0 && !int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out days))
			{
				Fail(c, "Enter a number of days.");
				return;
			}
			st.Clock = present.Value + TimeSpan.FromDays(days);
		}

		/// <summary>TutorialStepChangeModalController: {step_id}, the step before the one picked (0 for the first): the account stands on the step after it.</summary>
		static void Tutorial(ServerState st, Call c)
		{
			int done = Wire.Int(c.Action, "step_id", 0);
			int step = 1;
			foreach (Dictionary<string, string> r in st.Dbs.MasterRows("m_tutorial"))
			{
				if (Databases.IntOf(r, "step_id") == done) { step = Databases.IntOf(r, "next_step_id", done); }
			}
			c.User.TutorialStep = step;
		}

		/// <summary>
		/// GooglePlayGameService.GooglePlaySingOut (the debug page's Google Play panel): unlinks the account's Google Play
		/// link. None is kept: the sign-in stand-in never signs in, so the other user/gpgs calls, which follow a sign-in, never come.
		/// </summary>
		static void GpgsRemove(ServerState st, Call c)
		{
		}

		/// <summary>DebugUserPanelController.OnCheckUserId: the account's user id is told to the developers (here: the server's log).</summary>
		static void UserIndex(ServerState st, Call c)
		{
			Console.WriteLine("[GameServer] test/user/index: user_id " + Api_UserData.UserId(c.User));
		}

		/// <summary>DebugUserPanelController.OnClickUserRankUpButton: {after_rank} as typed, above the present rank; rank_up_data {before_rank, after_rank}.</summary>
		static void RankUp(ServerState st, Call c)
		{
			int after;
			if (!int.TryParse(Wire.Str(c.Action, "after_rank") ?? "", NumberStyles.Integer, CultureInfo.InvariantCulture, out after) || after <= c.User.Rank)
			{
				Fail(c, "Enter a rank above the present one.");
				return;
			}
			Map data = new Map();
			data["before_rank"] = c.User.Rank;
			data["after_rank"] = after;
			c.User.Rank = after;
			c.User.Exp = 0;
			c.Out["rank_up_data"] = data;
		}

		/// <summary>DebugUserPanelController.OnClickAddFriendButton: the first other account that is not yet a friend becomes one.</summary>
		static void AddFriend(ServerState st, Call c)
		{
			StoryProgress mine = Api_Story.Of(c.User);
			foreach (User o in st.AllUsers())
			{
				if (o == c.User || mine.Friends.ContainsKey(o.Id)) { continue; }
				mine.Friends[o.Id] = st.Now;
				Api_Story.Of(o).Friends[c.User.Id] = st.Now;
				return;
			}
			Fail(c, "No other account is left to befriend.");
		}

		/// <summary>DebugStoryReleaseModalController: {story_id} (the id picked from the story list) is opened for good.</summary>
		static void ReleaseStory(ServerState st, Call c)
		{
			int storyId = Wire.Int(c.Action, "story_id", 0);
			if (!st.Dbs.MasterRows("m_scenario_story").Exists(r => Databases.IntOf(r, "story_id") == storyId))
			{
				Fail(c, "unknown story_id " + storyId);
				return;
			}
			Api_Story.Of(c.User).OpenedByItem.Add(storyId);
		}

		/// <summary>DebugDataOperatePanelController.OnGiftPurin: a mail holding ten of every pudding (m_pudding_item, DROP_TYPE.PUDDING_ITEM).</summary>
		static void GiftPudding(ServerState st, Call c)
		{
			List<Map> items = new List<Map>();
			foreach (Dictionary<string, string> r in st.Dbs.MasterRows("m_pudding_item"))
			{
				Map m = new Map();
				m["item_type"] = 23;
				m["item_id"] = Databases.IntOf(r, "item_id");
				m["item_quantity"] = 10;
				items.Add(m);
			}
			Api_Shop.SendMail(st, c.User, "Puddings", "Debug gift", items);
		}

		/// <summary>DebugDataOperatePanelController.OnDeleteCard: the cards that are in no deck are deleted.</summary>
		static void DeleteCards(ServerState st, Call c)
		{
			HashSet<string> inDecks = new HashSet<string>(StringComparer.Ordinal);
			foreach (string[] deck in c.User.Decks.Values) { inDecks.UnionWith(deck); }
			c.User.Charas.RemoveAll(ch => !inDecks.Contains(ch.UniqueId));
		}

		/// <summary>DebugEventDataPanelController.OnResetServerCache: {event_id}; the stand-in keeps no event cache, so nothing is left to delete.</summary>
		static void DeleteEventCache(ServerState st, Call c)
		{
		}

		/// <summary>DebugStageReleaseModalController: {stage_id} (the id picked from the stage list) is open for good, whatever its unlock.</summary>
		static void ReleaseStage(ServerState st, Call c)
		{
			int stageId = Wire.Int(c.Action, "stage_id", 0);
			if (!st.Dbs.MasterRows("m_stage").Exists(r => Databases.IntOf(r, "stage_id") == stageId))
			{
				Fail(c, "unknown stage_id " + stageId);
				return;
			}
			Of(c.User).Stages.Add(stageId);
		}

		/// <summary>DebugTestUserSetModalController: {type}, the test user shown: the account is registered as a test user of that type (here: the server's log).</summary>
		static void TestUser(ServerState st, Call c)
		{
			Console.WriteLine("[GameServer] test/testuser/index: user_id " + Api_UserData.UserId(c.User) + " is a test user of type \"" + Wire.Str(c.Action, "type", "") + "\"");
		}

		/// <summary>DebugDataOperatePanelController.OnGiftPins: every pin of m_pins is the account's; the ones it had not are new (the pins screen shows them got).</summary>
		static void GiftPins(ServerState st, Call c)
		{
			Api_Menu.MenuState s = Api_Menu.PinsOf(st, c.User);
			foreach (Dictionary<string, string> r in st.Dbs.MasterRows("m_pins"))
			{
				int id = Databases.IntOf(r, "pins_id");
				if (!s.Pins.Contains(id)) { s.Pins.Add(id); s.NewPins.Add(id); }
			}
		}

		/// <summary>DebugDataOperatePanelController.OnClickMissionResetButton: the daily missions start the day over (today's counts and the ranks reached).</summary>
		static void ResetMissions(ServerState st, Call c)
		{
			Api_Event.RestartMissionDay(st, c.User);
		}

		/// <summary>DebugGiftEventItemModalController: {event_id, item_count}: item_count more of each event item of the event (m_event_item).</summary>
		static void GiftEventItems(ServerState st, Call c)
		{
			int eventId = Wire.Int(c.Action, "event_id");
			List<Dictionary<string, string>> items = st.Dbs.MasterRows("m_event_item").FindAll(r => Databases.IntOf(r, "event_id") == eventId);
			if (items.Count == 0)
			{
				Fail(c, "The event has no event items.");
				return;
			}
			foreach (Dictionary<string, string> r in items) { Api_Event.Give(st, c.User, 1002, Databases.IntOf(r, "item_id"), Wire.Int(c.Action, "item_count")); }
		}

		/// <summary>DebugGiftEventPointModalController: {event_id, point}: the account's points of the event rise by point.</summary>
		static void GiftEventPoints(ServerState st, Call c)
		{
			Dictionary<int, int> points = Api_Event.Points(st, c.User);
			int eventId = Wire.Int(c.Action, "event_id");
			int n;
			points.TryGetValue(eventId, out n);
			points[eventId] = n + Wire.Int(c.Action, "point");
		}

		/// <summary>
		/// DebugGiftTrastCharaDataView.OnGiftTrast: {chara_id, up_trust}: the trust of the card's style rises by up_trust (to 100
		/// at most). The answer's user_data is the account's before the gift: the row adds up_trust to the trust it holds.
		/// </summary>
		static void GiftTrust(ServerState st, Call c)
		{
			c.OutCommon["user_data"] = Api_UserData.Build(st, c.User);
			int styleId = Databases.IntOf(st.Dbs.Chara(Wire.Int(c.Action, "chara_id")), "chara_style_id");
			Of(c.User).Trusts[styleId] = Math.Min(100, Trust(c.User, styleId) + Wire.Int(c.Action, "up_trust"));
		}

		/// <summary>DebugGiftTrastCharaDataView.OnTapTvReset: {chara_style_id}: the style's trust is back to 0 (no rabiTV release is kept).</summary>
		static void ResetTrust(ServerState st, Call c)
		{
			Of(c.User).Trusts.Remove(Wire.Int(c.Action, "chara_style_id"));
		}

		/// <summary>DebugDataOperatePanelController.ClearMap1..6: {event_id, area_id}: the missions of the event's maps in that area are cleared, their rewards given.</summary>
		static void ClearAreaMissions(ServerState st, Call c)
		{
			if (!Api_Event.ClearArea(st, c.User, Wire.Int(c.Action, "event_id"), Wire.Int(c.Action, "area_id")))
			{
				Fail(c, "Event " + Wire.Int(c.Action, "event_id") + " has no missions in area " + Wire.Int(c.Action, "area_id") + ".");
			}
		}

		/// <summary>A refused input: the client shows the message and stays on the screen.</summary>
		static void Fail(Call c, string message)
		{
			c.Status = 500;
			c.Message = message;
			c.Code = "49000";
		}
	}
}
