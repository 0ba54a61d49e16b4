// Stand-in for the Unity engine (ScriptableObject, TextAsset, Resources, AssetBundle and their requests): written from the game's callers, not from Unity's source. Assets are placeholders built by StandIn.Prefabs.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine.StandIn;

namespace UnityEngine
{
	/// <summary>A data asset made by CreateInstance (its Awake/OnEnable run at creation).</summary>
	public class ScriptableObject : Object
	{
		public static ScriptableObject CreateInstance(string className)
		{
			var t = Prefabs.FindType(className);
			return t == null ? null : CreateInstance(t);
		}
		public static ScriptableObject CreateInstance(Type type)
		{
			var so = (ScriptableObject)Activator.CreateInstance(type, true);
			so.name = "";
			Messages.CallObject(so, "Awake");
			Messages.CallObject(so, "OnEnable");
			return so;
		}
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
	}

	/// <summary>Text or bytes given at creation.</summary>
	public class TextAsset : Object
	{
		readonly byte[] m_bytes;
		public TextAsset() : this("") { }
		public TextAsset(string text) { m_bytes = Encoding.UTF8.GetBytes(text ?? ""); }
		internal TextAsset(byte[] bytes) { m_bytes = bytes ?? new byte[0]; }
		public string text { get { return Encoding.UTF8.GetString(m_bytes); } }
		public byte[] bytes { get { return m_bytes; } }
		public override string ToString() { return text; }
	}

	public class ResourceRequest : AsyncOperation
	{
		internal Object m_asset;
		public Object asset { get { return m_asset; } }
	}

	/// <summary>Loads placeholders: prefabs from the prefab map, blank textures, sprites, clips and text.</summary>
	public static class Resources
	{
		public static Object Load(string path) { return Prefabs.LoadAsset(path, typeof(Object)); }
		public static Object Load(string path, Type systemTypeInstance) { return Prefabs.LoadAsset(path, systemTypeInstance); }
		public static T Load<T>(string path) where T : Object { return Prefabs.LoadAsset(path, typeof(T)) as T; }
		public static ResourceRequest LoadAsync(string path) { return LoadAsync(path, typeof(Object)); }
		public static ResourceRequest LoadAsync<T>(string path) where T : Object { return LoadAsync(path, typeof(T)); }
		public static ResourceRequest LoadAsync(string path, Type type)
		{
			var r = new ResourceRequest { m_asset = Prefabs.LoadAsset(path, type) };
			r.Finish();
			return r;
		}
		public static AsyncOperation UnloadUnusedAssets() { var op = new AsyncOperation(); op.Finish(); return op; }
	}

	public class AssetBundleCreateRequest : AsyncOperation
	{
		internal AssetBundle m_bundle;
		public AssetBundle assetBundle { get { return m_bundle; } }
	}

	public class AssetBundleRequest : AsyncOperation
	{
		internal Object m_asset;
		public Object asset { get { return m_asset; } }
	}

	/// <summary>
	/// A bundle of placeholders: any asset name loads as Resources.Load would load it. A bundle whose content is its own
	/// name (the stand-in server serves the event bundles so) looks an asset up first as "bundle name/asset name".
	/// </summary>
	public sealed class AssetBundle : Object
	{
		byte[] m_bytes;
		public static AssetBundle LoadFromMemory(byte[] binary)
		{
			string own = binary != null && binary.Length > 0 && binary.Length < 256 && Array.IndexOf(binary, (byte)0) < 0 ? System.Text.Encoding.UTF8.GetString(binary) : null;
			return new AssetBundle { m_bytes = binary, name = own ?? "bundle", m_own = own };
		}
		string m_own;
		string Key(string asset) { return m_own != null && Prefabs.Has(m_own + "/" + asset) ? m_own + "/" + asset : asset; }
		public static AssetBundle LoadFromMemory(byte[] binary, uint crc) { return LoadFromMemory(binary); }
		public static AssetBundleCreateRequest LoadFromMemoryAsync(byte[] binary)
		{
			var r = new AssetBundleCreateRequest { m_bundle = LoadFromMemory(binary) };
			r.Finish();
			return r;
		}
		public static AssetBundleCreateRequest LoadFromMemoryAsync(byte[] binary, uint crc) { return LoadFromMemoryAsync(binary); }
		public static AssetBundle LoadFromFile(string path) { return System.IO.File.Exists(path) ? new AssetBundle { m_bytes = System.IO.File.ReadAllBytes(path), name = System.IO.Path.GetFileName(path) } : null; }
		public bool Contains(string name) { return true; }
		public Object LoadAsset(string name) { return Prefabs.LoadAsset(Key(name), typeof(Object)); }
		public Object LoadAsset(string name, Type type) { return Prefabs.LoadAsset(Key(name), type); }
		public T LoadAsset<T>(string name) where T : Object { return Prefabs.LoadAsset(Key(name), typeof(T)) as T; }
		public void Unload(bool unloadAllLoadedObjects) { m_bytes = null; }
	}
}
