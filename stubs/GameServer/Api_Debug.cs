// The stand-in game server (stubs/GameServer): the debug tools' test APIs (test/...), which a debug build's debug
// page calls (DebugPanelController, DebugUserPanelController, DebugDataOperatePanelController,
// DebugEventDataPanelController, their modals). Each changes the calling account (or the server's clock) as its
// name and its caller say, and answers the keys its caller reads.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace GameServer
{
	public static class Api_Debug
	{
		/// <summary>The server's clock as it stood before the first time travel (the "present" an empty entry returns to).</summary>
		static TimeSpan? present;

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

		/// <summary>A refused input: the client shows the message and stays on the screen.</summary>
		static void Fail(Call c, string message)
		{
			c.Status = 500;
			c.Message = message;
			c.Code = "49000";
		}
	}
}
