// Stand-in for the Unity engine (Time): written from the game's callers, not from Unity's source.
namespace UnityEngine
{
	/// <summary>Simulated time: advances by a fixed step each frame the host runs.</summary>
	public static class Time
	{
		static float s_time, s_unscaled, s_delta, s_unscaledDelta, s_levelLoad;
		static int s_frame;
		/// <summary>The unscaled and the scaled time kept in double (the audio clock, a double in Unity, and the timers read them), so they do not drift with float sums and a wait lasts as many frames wherever it starts.</summary>
		internal static double s_realtime, s_scaled;
		static float s_scale = 1f;

		public static float time { get { return s_time; } }
		public static float realtimeSinceStartup { get { return s_unscaled; } }
		public static float deltaTime { get { return s_delta; } }
		public static float unscaledDeltaTime { get { return s_unscaledDelta; } }
		public static float fixedDeltaTime { get; set; }
		public static int frameCount { get { return s_frame; } }
		public static float timeScale { get { return s_scale; } set { s_scale = value; } }

		static Time() { fixedDeltaTime = 0.02f; }

		internal static void Advance(float step)
		{
			s_frame++;
			s_unscaledDelta = step;
			s_realtime += step;
			s_unscaled = (float)s_realtime;
			s_delta = step * s_scale;
			s_scaled += s_delta;
			s_time = (float)s_scaled;
		}
		/// <summary>A step in the background (the app paused): only the real-time clock moves.</summary>
		internal static void Background(float step) { s_unscaled += step; }
		internal static void LevelLoaded() { s_levelLoad = s_time; }
	}
}
