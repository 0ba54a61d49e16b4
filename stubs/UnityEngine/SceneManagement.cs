// Stand-in for the Unity engine (UnityEngine.SceneManagement): written from the game's callers, not from Unity's source.
using System;
using UnityEngine.StandIn;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single = 0, Additive = 1 }

	public struct Scene
	{
		readonly string m_name;
		readonly int m_handle, m_index;
		internal Scene(string name, int handle, int index) { m_name = name; m_handle = handle; m_index = index; }
		public string name { get { return m_name; } }
		public int buildIndex { get { return m_index; } }
		public int handle { get { return m_handle; } }
		public bool IsValid() { return m_handle != 0; }
		public static bool operator ==(Scene a, Scene b) { return a.m_handle == b.m_handle; }
		public static bool operator !=(Scene a, Scene b) { return a.m_handle != b.m_handle; }
		public override bool Equals(object o) { return o is Scene && ((Scene)o).m_handle == m_handle; }
		public override int GetHashCode() { return m_handle; }
	}

	/// <summary>Scene switching: the switch happens at the end of the frame; the host builds the scene's roots.</summary>
	public static class SceneManager
	{
		public static event Action<Scene, LoadSceneMode> sceneLoaded;
		internal static void RaiseLoaded(Scene s) { var h = sceneLoaded; if (h != null) h(s, LoadSceneMode.Single); }

		public static Scene GetActiveScene() { return Player.s_activeScene; }
		public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
		/// <summary>
		/// The mode is ignored, so an additive load replaces the whole scene here, unlike Unity,
		/// which keeps the current scene loaded.
		/// </summary>
		public static void LoadScene(string sceneName, LoadSceneMode mode) { Player.s_pendingScene = sceneName; Player.s_pendingSceneOp = null; }
		public static void LoadScene(int sceneBuildIndex) { LoadScene(NameOf(sceneBuildIndex)); }
		public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
		{
			var op = new AsyncOperation();
			Player.s_pendingScene = sceneName; Player.s_pendingSceneOp = op;
			return op;
		}
		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return LoadSceneAsync(NameOf(sceneBuildIndex)); }
		static string NameOf(int index) { return index >= 0 && index < Player.SceneNames.Count ? Player.SceneNames[index] : index.ToString(); }
	}
}
