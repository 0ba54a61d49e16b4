// Stand-in for the Unity engine (UnityEngine.Events): written from the game's callers, not from Unity's source.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	/// <summary>A list of listeners invoked in order, after the persistent calls a prefab sets.</summary>
	[Serializable]
	public abstract class UnityEventBase
	{
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		[NonSerialized] readonly List<UnityAction> m_calls = new List<UnityAction>();
		/// <summary>Calls set in the inspector (the prefab map sets them): a script and the name of its method.</summary>
		[NonSerialized] internal readonly List<KeyValuePair<Object, string>> m_persistent = new List<KeyValuePair<Object, string>>();
		public void AddListener(UnityAction call) { m_calls.Add(call); }
		public void RemoveListener(UnityAction call) { m_calls.Remove(call); }
		public void RemoveAllListeners() { m_calls.Clear(); }
		public void Invoke()
		{
			foreach (var p in m_persistent.ToArray())
				if (p.Key) p.Key.GetType().GetMethod(p.Value, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, Type.EmptyTypes, null).Invoke(p.Key, null);
			foreach (var c in m_calls.ToArray()) c();
		}
		public int GetPersistentEventCount() { return m_persistent.Count; }
	}

	[Serializable]
	public abstract class UnityEvent<T0> : UnityEventBase
	{
		[NonSerialized] readonly List<UnityAction<T0>> m_calls = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) { m_calls.Add(call); }
		public void RemoveListener(UnityAction<T0> call) { m_calls.Remove(call); }
		public void RemoveAllListeners() { m_calls.Clear(); }
		public void Invoke(T0 arg0) { foreach (var c in m_calls.ToArray()) c(arg0); }
	}
}
