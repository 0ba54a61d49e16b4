// Stand-in for the Unity engine (GameObject): written from the game's callers, not from Unity's source.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;

namespace UnityEngine
{
	/// <summary>A node of the scene: a transform, components, active state and layer/tag.</summary>
	public sealed class GameObject : Object
	{
		[ThreadStatic] internal static GameObject s_constructing;
		internal readonly List<Component> m_components = new List<Component>();
		internal Transform m_transform;
		internal bool m_activeSelf = true;
		internal bool m_dormant;
		internal bool m_keep;
		internal int m_layer;
		internal string m_tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, null) { }
		public GameObject(string name, params Type[] components)
		{
			base.NameSet(name);
			m_dormant = Player.s_dormantDepth > 0;
			Player.Register(this);
			m_transform = (Transform)AddComponentRaw(typeof(Transform));
			if (components != null) foreach (var t in components) AddComponent(t);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return m_transform; } }
		public bool activeSelf { get { return m_activeSelf; } }
		public bool activeInHierarchy
		{
			get
			{
				if (m_destroyed || !m_activeSelf) return false;
				var p = m_transform.m_parent;
				return p == null || p.gameObject.activeInHierarchy;
			}
		}
		[Obsolete] public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		public int layer { get { return m_layer; } set { m_layer = value; } }
		/// <summary>
		/// Any string is accepted in this stub, unlike Unity, which throws when the tag is not
		/// defined in the project's tag list.
		/// </summary>
		public string tag { get { return m_tag; } set { m_tag = value; } }
		public bool isStatic { get; set; }
		/// <summary>
		/// Always the active scene in this stub, unlike Unity, where it is the scene the object
		/// belongs to, which differs once several scenes are loaded or the object is kept on load.
		/// </summary>
		public Scene scene { get { return SceneManager.GetActiveScene(); } }
		public bool CompareTag(string tag) { return m_tag == tag; }

		internal bool IsLive { get { return !m_dormant && !m_destroyed; } }

		public void SetActive(bool value)
		{
			if (value == m_activeSelf) return;
			bool was = activeInHierarchy;
			m_activeSelf = value;
			bool now = activeInHierarchy;
			if (m_dormant) return;
			if (!was && now) Player.Activate(this);
			else if (was && !now) Player.Deactivate(this);
		}

		internal Component AddComponentRaw(Type type)
		{
			var prev = s_constructing;
			s_constructing = this;
			Component c;
			try { c = (Component)Activator.CreateInstance(type, true); }
			catch (System.Reflection.TargetInvocationException e) { throw e.InnerException; }
			finally { s_constructing = prev; }
			c.m_gameObject = this;
			m_components.Add(c);
			return c;
		}

		[ThreadStatic] static List<Type> s_adding;
		public Component AddComponent(Type componentType)
		{
			if (s_adding == null) s_adding = new List<Type>();
			s_adding.Add(componentType);
			try
			{
				foreach (RequireComponent rc in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				{
					foreach (var t in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
						if (t != null && t != typeof(Transform) && GetComponent(t) == null && !t.IsAbstract && !s_adding.Contains(t)) AddComponent(t);
				}
			}
			finally { s_adding.RemoveAt(s_adding.Count - 1); }
			var c = AddComponentRaw(componentType);
			if (IsLive && activeInHierarchy) Player.ActivateComponent(c);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (var c in m_components) if (type.IsInstanceOfType(c) && !c.m_destroyed) return c;
			return null;
		}
		public T GetComponent<T>()
		{
			foreach (var c in m_components) if (c is T && !c.m_destroyed) return (T)(object)c;
			return default(T);
		}
		public Component GetComponent(string type)
		{
			foreach (var c in m_components) if ((c.GetType().Name == type || c.GetType().FullName == type) && !c.m_destroyed) return c;
			return null;
		}
		public Component[] GetComponents(Type type)
		{
			var r = new List<Component>();
			foreach (var c in m_components) if (type.IsInstanceOfType(c) && !c.m_destroyed) r.Add(c);
			return r.ToArray();
		}
		public T[] GetComponents<T>()
		{
			var r = new List<T>();
			GetComponents(r);
			return r.ToArray();
		}
		public void GetComponents<T>(List<T> results)
		{
			results.Clear();
			foreach (var c in m_components) if (c is T && !c.m_destroyed) results.Add((T)(object)c);
		}

		internal void Collect<T>(List<T> r, bool includeInactive, bool children, bool first)
		{
			if (children) CollectDown(this, r, includeInactive, first);
			else
			{
				for (var t = m_transform; t != null; t = t.m_parent)
				{
					var g = t.gameObject;
					if (includeInactive || g.activeInHierarchy)
						foreach (var c in g.m_components)
							if (c is T && !c.m_destroyed) { r.Add((T)(object)c); if (first) return; }
				}
			}
		}
		static bool CollectDown<T>(GameObject g, List<T> r, bool includeInactive, bool first)
		{
			if (!includeInactive && !g.activeInHierarchy) return false;
			foreach (var c in g.m_components)
				if (c is T && !c.m_destroyed) { r.Add((T)(object)c); if (first) return true; }
			foreach (var ch in g.m_transform.m_children.ToArray())
				if (CollectDown(ch.gameObject, r, includeInactive, first) && first) return true;
			return false;
		}

		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive)
		{
			var r = new List<T>();
			// The object's own component is found even while the object is inactive (MenuDialogController
			// walks its grid's Transform while the dialog is still hidden); only children are skipped then.
			foreach (var c in m_components) if (c is T && !c.m_destroyed) return (T)(object)c;
			CollectDown(this, r, includeInactive, true);
			return r.Count > 0 ? r[0] : default(T);
		}
		public Component GetComponentInChildren(Type type) { return GetComponentInChildren(type, false); }
		public Component GetComponentInChildren(Type type, bool includeInactive)
		{
			foreach (var c in m_components) if (type.IsInstanceOfType(c) && !c.m_destroyed) return c;
			var all = GetComponentsInChildren(type, includeInactive);
			return all.Length > 0 ? all[0] : null;
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var r = new List<T>();
			CollectDown(this, r, includeInactive, false);
			return r.ToArray();
		}
		public void GetComponentsInChildren<T>(bool includeInactive, List<T> result)
		{
			result.Clear();
			CollectDown(this, result, includeInactive, false);
		}
		public void GetComponentsInChildren<T>(List<T> result) { GetComponentsInChildren(false, result); }
		public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			var all = GetComponentsInChildren<Component>(includeInactive);
			var r = new List<Component>();
			foreach (var c in all) if (type.IsInstanceOfType(c)) r.Add(c);
			return r.ToArray();
		}
		public T GetComponentInParent<T>()
		{
			var r = new List<T>();
			Collect(r, false, false, true);
			return r.Count > 0 ? r[0] : default(T);
		}
		public Component GetComponentInParent(Type type)
		{
			for (var t = m_transform; t != null; t = t.m_parent)
			{
				if (!t.gameObject.activeInHierarchy) continue;
				var c = t.gameObject.GetComponent(type);
				if (c != null) return c;
			}
			return null;
		}
		public T[] GetComponentsInParent<T>() { return GetComponentsInParent<T>(false); }
		public T[] GetComponentsInParent<T>(bool includeInactive)
		{
			var r = new List<T>();
			Collect(r, includeInactive, false, false);
			return r.ToArray();
		}

		public void SendMessage(string methodName) { Messages.Send(this, methodName, null, false, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { Messages.Send(this, methodName, value, true, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { Messages.Send(this, methodName, null, false, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { Messages.Send(this, methodName, value, true, options); }
		public void BroadcastMessage(string methodName) { Messages.Broadcast(this, methodName, null, false, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, object parameter) { Messages.Broadcast(this, methodName, parameter, true, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { Messages.Broadcast(this, methodName, null, false, options); }
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { Messages.Broadcast(this, methodName, parameter, true, options); }
		public void SendMessageUpwards(string methodName) { Messages.Upwards(this, methodName, null, false, SendMessageOptions.RequireReceiver); }
		public void SendMessageUpwards(string methodName, object value) { Messages.Upwards(this, methodName, value, true, SendMessageOptions.RequireReceiver); }
		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options) { Messages.Upwards(this, methodName, value, true, options); }

		public static GameObject Find(string name) { return Player.FindByPath(name); }
		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (var g in Player.LiveObjects()) if (g.activeInHierarchy && g.m_tag == tag) return g;
			return null;
		}
	}

	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
}
