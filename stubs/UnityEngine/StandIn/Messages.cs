// Stand-in for the Unity engine (Unity messages found by name through reflection): written from the game's callers, not from Unity's source.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.StandIn
{
	/// <summary>Finds and calls a script's Unity messages by name, public or private, on the class or its bases.</summary>
	internal static class Messages
	{
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<string, Dictionary<Type, MethodInfo>>[] s_cache = { new Dictionary<string, Dictionary<Type, MethodInfo>>(), new Dictionary<string, Dictionary<Type, MethodInfo>>() };

		/// <summary>The method a message of that name reaches: one taking no argument, or one taking one argument when <paramref name="oneArg"/>.</summary>
		internal static MethodInfo Find(Type type, string name, bool oneArg)
		{
			Dictionary<Type, MethodInfo> byType;
			var cache = s_cache[oneArg ? 1 : 0];
			if (!cache.TryGetValue(name, out byType)) cache[name] = byType = new Dictionary<Type, MethodInfo>();
			MethodInfo m;
			if (byType.TryGetValue(type, out m)) return m;
			m = null;
			for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject) && m == null; t = t.BaseType)
			{
				MethodInfo zero = null, one = null;
				foreach (var mi in t.GetMethods(Flags))
				{
					if (mi.Name != name || mi.IsGenericMethodDefinition) continue;
					int n = mi.GetParameters().Length;
					if (n == 0 && zero == null) zero = mi;
					else if (n == 1 && one == null) one = mi;
				}
				m = oneArg ? (one ?? zero) : (zero ?? one);
			}
			byType[type] = m;
			return m;
		}

		static object Invoke(MethodInfo m, object target, object arg)
		{
			try
			{
				var ps = m.GetParameters();
				return m.Invoke(target, ps.Length == 0 ? null : new[] { arg != null || !ps[0].ParameterType.IsValueType ? arg : Activator.CreateInstance(ps[0].ParameterType) });
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			catch (ArgumentException e) { Debug.LogException(e); }
			return null;
		}

		/// <summary>Calls Awake/OnEnable/Start/...; a message returning IEnumerator runs as a coroutine.</summary>
		internal static void Lifecycle(MonoBehaviour b, string name)
		{
			var m = Find(b.GetType(), name, false);
			if (m == null || m.GetParameters().Length != 0) return;
			// Any message that returns an IEnumerator runs as a coroutine in this stub, whatever
			// its name, while Unity documents that Awake cannot act as a coroutine.
			var r = Invoke(m, b, null) as IEnumerator;
			if (r != null && !b.m_destroyed && b.m_gameObject.activeInHierarchy) Scheduler.Start(b, r, null);
		}

		/// <summary>Calls a message of a non-component object (ScriptableObject Awake/OnEnable).</summary>
		internal static void CallObject(object o, string name)
		{
			var m = Find(o.GetType(), name, false);
			if (m != null && m.GetParameters().Length == 0) Invoke(m, o, null);
		}

		/// <summary>Calls Update/LateUpdate/FixedUpdate when the script has it.</summary>
		internal static void CallLoop(MonoBehaviour b, string name)
		{
			var m = Find(b.GetType(), name, false);
			if (m == null || m.GetParameters().Length != 0) return;
			Invoke(m, b, null);
		}

		internal static bool CallIfExists(MonoBehaviour b, string name, object arg, bool hasArg)
		{
			var m = Find(b.GetType(), name, hasArg);
			if (m == null) return false;
			var r = Invoke(m, b, arg) as IEnumerator;
			if (r != null && !b.m_destroyed && b.m_gameObject.activeInHierarchy) Scheduler.Start(b, r, null);
			return true;
		}

		/// <summary>Calls a method by name and hands back its result (StartCoroutine(string), Invoke).</summary>
		internal static object Call(MonoBehaviour b, string name, object arg, bool hasArg)
		{
			var m = Find(b.GetType(), name, hasArg);
			if (m == null) { Debug.LogError("Method '" + name + "' not found on " + b.GetType().Name); return null; }
			return Invoke(m, b, arg);
		}

		internal static bool SendTo(GameObject go, string name, object arg, bool hasArg)
		{
			bool any = false;
			foreach (var c in go.m_components.ToArray())
			{
				var mb = c as MonoBehaviour;
				if (mb == null || mb.m_destroyed) continue;
				if (CallIfExists(mb, name, arg, hasArg)) any = true;
			}
			return any;
		}

		static void Require(bool any, string name, SendMessageOptions options, GameObject go)
		{
			if (!any && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver! (" + go.name + ")");
		}

		internal static void Send(GameObject go, string name, object arg, bool hasArg, SendMessageOptions options)
		{
			if (ReferenceEquals(go, null) || go.m_destroyed) return;
			Require(SendTo(go, name, arg, hasArg), name, options, go);
		}

		internal static void Broadcast(GameObject go, string name, object arg, bool hasArg, SendMessageOptions options)
		{
			if (ReferenceEquals(go, null) || go.m_destroyed) return;
			Require(BroadcastDown(go, name, arg, hasArg, true), name, options, go);
		}
		static bool BroadcastDown(GameObject go, string name, object arg, bool hasArg, bool first)
		{
			if (!first && !go.activeInHierarchy) return false;
			bool any = SendTo(go, name, arg, hasArg);
			foreach (var ch in go.m_transform.m_children.ToArray())
				if (BroadcastDown(ch.gameObject, name, arg, hasArg, false)) any = true;
			return any;
		}

		internal static void Upwards(GameObject go, string name, object arg, bool hasArg, SendMessageOptions options)
		{
			if (ReferenceEquals(go, null) || go.m_destroyed) return;
			bool any = false;
			for (var t = go.m_transform; t != null; t = t.m_parent) if (SendTo(t.gameObject, name, arg, hasArg)) any = true;
			Require(any, name, options, go);
		}
	}
}
