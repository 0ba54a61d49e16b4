// Stand-in for the Unity engine (Time): written from the game's callers, not from Unity's source.
namespace UnityEngine
{
	/// <summary>Simulated time: advances by a fixed step each frame the host runs.</summary>
	public static class Time
	{
		static float s_time, s_unscaled, s_delta, s_unscaledDelta, s_levelLoad;
		static int s_frame;
		/// <summary>The unscaled time kept in double (the audio clock, a double in Unity, reads it), so it does not drift with float sums.</summary>
		internal static double s_realtime;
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
			s_time += s_delta;
		}
		internal static void LevelLoaded() { s_levelLoad = s_time; }
	}
}
