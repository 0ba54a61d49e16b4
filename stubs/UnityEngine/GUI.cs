// Stand-in for the Unity engine (immediate-mode GUI used by debug screens): written from the game's callers, not from Unity's source. OnGUI is never called: nothing is drawn and no control is pressed.
namespace UnityEngine
{
	/// <summary>
	/// Holds the style, skin and layout types that debug screens pass to GUI and GUILayout, whose
	/// calls keep no state.
	/// </summary>
	public class RectOffset
	{
		public RectOffset() { }
		public RectOffset(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; }
		public int left { get; set; }
		public int right { get; set; }
		public int top { get; set; }
		public int bottom { get; set; }
	}

	public class GUIStyleState
	{
		public Color textColor { get; set; }
		public Texture2D background { get; set; }
	}

	public class GUIStyle
	{
		public GUIStyle() { normal = new GUIStyleState(); border = new RectOffset(); }
		/// <summary>
		/// Only fontSize is copied in this stub, unlike Unity, which copies every setting of the
		/// other style.
		/// </summary>
		public GUIStyle(GUIStyle other) : this() { fontSize = other.fontSize; }
		public GUIStyleState normal { get; set; }
		public int fontSize { get; set; }
		public RectOffset border { get; set; }
		public Vector2 contentOffset { get; set; }
	}


	public sealed class GUISkin
	{
		public GUIStyle label { get; } = new GUIStyle();
		public GUIStyle button { get; } = new GUIStyle();
		public GUIStyle toggle { get; } = new GUIStyle();
		public GUIStyle box { get; } = new GUIStyle();
	}

	public sealed class GUILayoutOption { }

	public static class GUI
	{
		public static GUISkin skin { get; set; } = new GUISkin();
		public static Color color { get; set; }
		public static void Label(Rect position, string text) { }
		public static void Label(Rect position, string text, GUIStyle style) { }
		public static bool Button(Rect position, string text) { return false; }
		public static string TextArea(Rect position, string text) { return text; }
	}

	public static class GUILayout
	{
		public static void BeginArea(Rect screenRect) { }
		public static void EndArea() { }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void BeginVertical(params GUILayoutOption[] options) { }
		public static void EndVertical() { }
		public static void FlexibleSpace() { }
		public static void Space(float pixels) { }
		public static void Label(string text, params GUILayoutOption[] options) { }
		public static bool Toggle(bool value, string text, params GUILayoutOption[] options) { return value; }
		public static bool Button(string text, params GUILayoutOption[] options) { return false; }
		public static int SelectionGrid(int selected, string[] texts, int xCount, params GUILayoutOption[] options) { return selected; }
	}
}
