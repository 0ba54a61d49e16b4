// Stand-in for the Unity engine (AndroidJavaObject, AndroidJavaClass): written from the game's callers, not from Unity's source. There is no Java VM: calls answer as a device with the stand-in's storage would.
using System;
using System.IO;

namespace UnityEngine
{
	/// <summary>A Java object by class name. Known answers: Build$VERSION.SDK_INT and StatFs block counts of the run folder's disk; any other call returns the default, and one that returns nothing is recorded.</summary>
	public class AndroidJavaObject : IDisposable
	{
		protected readonly string m_class;
		readonly object[] m_args;
		public AndroidJavaObject(string className, params object[] args) { m_class = className; m_args = args; }

		static long FreeBytes(string path)
		{
			try
			{
				var full = Path.GetFullPath(string.IsNullOrEmpty(path) ? Application.temporaryCachePath : path);
				long best = -1; int bestLen = -1;
				foreach (var d in DriveInfo.GetDrives())
				{
					if (!d.IsReady) continue;
					var root = d.RootDirectory.FullName;
					if (full.StartsWith(root) && root.Length > bestLen) { bestLen = root.Length; best = d.AvailableFreeSpace; }
				}
				return best < 0 ? 0 : best;
			}
			catch (Exception) { return 0; }
		}

		object Answer(string name)
		{
			if (m_class == "android.os.Build$VERSION" && name == "SDK_INT") return 26;
			if (m_class == "android.os.StatFs")
			{
				string path = m_args != null && m_args.Length > 0 ? m_args[0] as string : null;
				switch (name)
				{
					case "getBlockSize": case "getBlockSizeLong": return 4096L;
					case "getAvailableBlocks": case "getAvailableBlocksLong": return FreeBytes(path) / 4096L;
				}
			}
			return null;
		}
		static T As<T>(object v)
		{
			if (v == null) return default(T);
			return (T)Convert.ChangeType(v, typeof(T));
		}

		/// <summary>A call that returns nothing is recorded in Player.JavaCalls (and logged): what the game hands the device.</summary>
		void Record(string methodName, object[] args)
		{
			string call = m_class + "." + methodName + "(" + string.Join(", ", Array.ConvertAll(args ?? new object[0], a => Convert.ToString(a, System.Globalization.CultureInfo.InvariantCulture))) + ")";
			StandIn.Player.JavaCalls.Add(call);
			Debug.Log("Java " + call);
		}

		public void Call(string methodName, params object[] args) { Record(methodName, args); }
		public T Call<T>(string methodName, params object[] args) { return As<T>(Answer(methodName)); }
		public void CallStatic(string methodName, params object[] args) { Record(methodName, args); }
		public T CallStatic<T>(string methodName, params object[] args) { return As<T>(Answer(methodName)); }
		public T Get<T>(string fieldName) { return As<T>(Answer(fieldName)); }
		public T GetStatic<T>(string fieldName) { return As<T>(Answer(fieldName)); }
		public void Set<T>(string fieldName, T val) { }
		public void SetStatic<T>(string fieldName, T val) { }
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
