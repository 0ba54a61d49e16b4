// Stand-in for the Unity engine (Input, Touch, TouchPhase, KeyCode, Screen, Random): written from the game's callers, not from Unity's source.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }
	public enum KeyCode { None = 0, Escape = 27, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Home = 278, F2 = 283, Mouse0 = 323, Menu = 319 }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	/// <summary>Device input: keys, the mouse button and one finger's touch are fed by the host (StandIn.HostInput).</summary>
	public static class Input
	{
		static readonly HashSet<KeyCode> s_held = new HashSet<KeyCode>(), s_down = new HashSet<KeyCode>(), s_up = new HashSet<KeyCode>();
		static readonly List<KeyValuePair<KeyCode, bool>> s_queue = new List<KeyValuePair<KeyCode, bool>>();
		static readonly List<Touch> s_touches = new List<Touch>();
		internal static Vector3 s_mouse;
		static Touch? s_finger;

		/// <summary>The host's finger for the next frame: down at a point, moved to a point, or lifted (null).</summary>
		internal static void Finger(TouchPhase phase, Vector2 position)
		{
			var t = s_touches.Count > 0 ? s_touches[0] : new Touch { fingerId = 0, tapCount = 1, position = position };
			t.deltaPosition = phase == TouchPhase.Moved ? position - t.position : Vector2.zero;
			t.position = position;
			t.phase = phase;
			s_finger = t;
		}

		internal static void Queue(KeyCode key, bool down) { s_queue.Add(new KeyValuePair<KeyCode, bool>(key, down)); }
		internal static void BeginFrame()
		{
			s_down.Clear(); s_up.Clear();
			var rest = new List<KeyValuePair<KeyCode, bool>>();
			foreach (var e in s_queue)
			{
				if (s_down.Contains(e.Key) || s_up.Contains(e.Key)) { rest.Add(e); continue; }
				if (e.Value) { s_down.Add(e.Key); s_held.Add(e.Key); }
				else { s_up.Add(e.Key); s_held.Remove(e.Key); }
			}
			s_queue.Clear(); s_queue.AddRange(rest);
			// A lifted finger is gone the frame after; a finger that the host left alone stays where it is.
			if (s_touches.Count > 0 && s_touches[0].phase == TouchPhase.Ended) s_touches.Clear();
			if (s_touches.Count > 0) { var t = s_touches[0]; t.phase = TouchPhase.Stationary; t.deltaPosition = Vector2.zero; t.deltaTime = Time.deltaTime; s_touches[0] = t; }
			if (s_finger != null) { s_touches.Clear(); s_touches.Add(s_finger.Value); s_finger = null; }
		}

		public static bool GetKeyDown(KeyCode key) { return s_down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return s_up.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return button == 0 && s_down.Contains(KeyCode.Mouse0); }
		public static bool GetMouseButtonUp(int button) { return button == 0 && s_up.Contains(KeyCode.Mouse0); }
		/// <summary>"Fire1" is the left mouse button.</summary>
		public static bool GetButtonDown(string buttonName) { return buttonName == "Fire1" && GetMouseButtonDown(0); }
		public static Vector3 mousePosition { get { return s_mouse; } }
		public static int touchCount { get { return s_touches.Count; } }
		public static Touch[] touches { get { return s_touches.ToArray(); } }
		public static Touch GetTouch(int index) { return s_touches[index]; }
		public static bool multiTouchEnabled { get; set; }
	}

	public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5 }

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public struct Resolution
	{
		public int width { get; set; }
		public int height { get; set; }
		public override string ToString() { return width + " x " + height; }
	}

	/// <summary>A fixed 1280x720 landscape screen.</summary>
	public static class Screen
	{
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
		public static ScreenOrientation orientation { get; set; }
		public static int sleepTimeout { get; set; }
		public static bool fullScreen { get; set; }
		public static Resolution currentResolution { get { return new Resolution { width = width, height = height }; } }
		public static Resolution[] resolutions { get { return new[] { currentResolution }; } }
	}

	/// <summary>Deterministic random numbers (seeded 0 unless the game seeds them).</summary>
	public static class Random
	{
		static System.Random s_rng = new System.Random(0);
		public static void InitState(int seed) { s_rng = new System.Random(seed); }
		public static int Range(int min, int max) { return max <= min ? min : s_rng.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)s_rng.NextDouble() * (max - min); }
		public static float value { get { return (float)s_rng.NextDouble(); } }
		public static Vector2 insideUnitCircle
		{
			get
			{
				double a = s_rng.NextDouble() * Math.PI * 2, r = Math.Sqrt(s_rng.NextDouble());
				return new Vector2((float)(Math.Cos(a) * r), (float)(Math.Sin(a) * r));
			}
		}
	}
}

namespace UnityEngine.StandIn
{
	/// <summary>Host feed for keys and the mouse button: each press is down one frame and up the next.</summary>
	public static class HostInput
	{
		public static void PressKey(KeyCode key) { Input.Queue(key, true); Input.Queue(key, false); }
		public static void KeyDown(KeyCode key) { Input.Queue(key, true); }
		public static void KeyUp(KeyCode key) { Input.Queue(key, false); }
		public static void Click(Vector2 screenPosition) { Input.s_mouse = screenPosition; PressKey(KeyCode.Mouse0); }
		/// <summary>The player's finger, as a phone's touch screen gives it (a touch, and mouse button 0 at its point): down, moved, up.</summary>
		public static void TouchDown(Vector2 screenPosition) { Input.Finger(TouchPhase.Began, screenPosition); Input.s_mouse = screenPosition; KeyDown(KeyCode.Mouse0); }
		public static void TouchMove(Vector2 screenPosition) { Input.Finger(TouchPhase.Moved, screenPosition); Input.s_mouse = screenPosition; }
		public static void TouchUp() { if (Input.touchCount > 0) Input.Finger(TouchPhase.Ended, Input.GetTouch(0).position); KeyUp(KeyCode.Mouse0); }
	}
}
