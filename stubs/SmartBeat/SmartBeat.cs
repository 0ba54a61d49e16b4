// Stand-in for the SmartBeat crash reporter (SmartBeat.SmartBeat): written from the game's callers and its
// SmartBeatBehaviour, not from SmartBeat's source. Reports nothing: keeps the settings the calls make.
using System.Collections.Generic;

namespace SmartBeat
{
	public static class SmartBeat
	{
		public static string AppKey { get; private set; }
		public static bool Enabled { get; private set; }
		public static string UserId { get; private set; }
		public static bool Paused { get; private set; }
		public static readonly Dictionary<string, string> ExtraData = new Dictionary<string, string>();

		public static void init(string appKey, bool enabled)
		{
			AppKey = appKey;
			Enabled = enabled;
		}

		public static void enable()
		{
			Enabled = true;
		}

		public static void disable()
		{
			Enabled = false;
		}

		public static void enableScreenshot()
		{
		}

		public static void enableLog()
		{
		}

		public static void enableLogRedirect(string prefix)
		{
		}

		public static void onPause(bool pause)
		{
			Paused = pause;
		}

		public static void addExtraData(string key, string value)
		{
			ExtraData[key] = value;
		}

		public static void setUserId(string userId)
		{
			UserId = userId;
		}
	}
}
