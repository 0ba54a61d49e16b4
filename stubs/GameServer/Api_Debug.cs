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
		}

		/// <summary>DebugPanelController.OnTimeChange: {time} as typed, a number of days into the future; empty (or 0) is the present.</summary>
		static void Time(ServerState st, Call c)
		{
			if (present == null) { present = st.Clock; }
			string text = (Wire.Str(c.Action, "time") ?? "").Trim();
			int days = 0;
			if (text.Length > 0 && !int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out days))
			{
				Fail(c, "数値だけを入力してね");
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

		/// <summary>A refused input: the client shows the message and stays on the screen.</summary>
		static void Fail(Call c, string message)
		{
			c.Status = 500;
			c.Message = message;
			c.Code = "99999";
		}
	}
}
