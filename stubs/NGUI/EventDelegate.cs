// Stand-in for NGUI (EventDelegate): written from the game's callers, not from NGUI's source.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// A callback kept in the event lists of the widgets (onClick, onFinished, onChange ...): either a
/// delegate, or a target component and method name as a prefab would set them.
/// </summary>
[Serializable]
public class EventDelegate
{
	public delegate void Callback();

	[SerializeField] MonoBehaviour mTarget;
	[SerializeField] string mMethodName;

	/// <summary>A one-shot delegate is removed from its list after it runs.</summary>
	public bool oneShot = false;

	Callback mCachedCallback;

	public EventDelegate() { }

	public EventDelegate(Callback call)
	{
		Set(call);
	}

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		Set(target, methodName);
	}

	/// <summary>The arguments a prefab sets for a method that takes parameters (an object bound to a text parameter gives its name).</summary>
	[SerializeField] UnityEngine.Object[] mArguments;

	public EventDelegate(MonoBehaviour target, string methodName, UnityEngine.Object[] arguments)
	{
		Set(target, methodName);
		mArguments = arguments;
	}

	public MonoBehaviour target
	{
		get { return mTarget; }
		set { mTarget = value; mCachedCallback = null; }
	}

	public string methodName
	{
		get { return mMethodName; }
		set { mMethodName = value; mCachedCallback = null; }
	}

	public bool isValid
	{
		get { return mCachedCallback != null || (mTarget != null && !string.IsNullOrEmpty(mMethodName)); }
	}

	public bool isEnabled
	{
		get
		{
			if (mCachedCallback != null) return true;
			return mTarget != null && mTarget.enabled;
		}
	}

	void Set(Callback call)
	{
		mCachedCallback = call;
		mTarget = null;
		mMethodName = null;
		if (call != null)
		{
			mTarget = call.Target as MonoBehaviour;
			mMethodName = call.Method.Name;
		}
	}

	public void Set(MonoBehaviour target, string methodName)
	{
		mCachedCallback = null;
		mTarget = target;
		mMethodName = methodName;
	}

	/// <summary>Runs the callback; false when there is nothing to run.</summary>
	public bool Execute()
	{
		if (mCachedCallback != null)
		{
			mCachedCallback();
			return true;
		}
		if (mTarget == null || string.IsNullOrEmpty(mMethodName)) return false;
		MethodInfo mi = mTarget.GetType().GetMethod(mMethodName,
			BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
		// parameters the prefab leaves unset pass null (a value type's default), as NGUI's empty parameters do
		if (mi == null)
			foreach (var m in mTarget.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				if (m.Name == mMethodName && (mArguments == null || m.GetParameters().Length == mArguments.Length)) { mi = m; break; }
		if (mi == null) return false;
		if (mi.GetParameters().Length == 0) { mi.Invoke(mTarget, null); return true; }
		if (mArguments == null) { mi.Invoke(mTarget, new object[mi.GetParameters().Length]); return true; }
		// A float parameter bound to a progress bar or slider (its object) takes the bar's value, as NGUI's parameter does.
		object[] args = new object[mArguments.Length];
		for (int i = 0; i < args.Length; i++)
		{
			UnityEngine.GameObject go = mArguments[i] as UnityEngine.GameObject;
			UIProgressBar bar = go != null ? go.GetComponent<UIProgressBar>() : null;
			args[i] = mi.GetParameters()[i].ParameterType == typeof(float) && bar != null ? (object)bar.value : mArguments[i];
			// a text parameter bound to an object takes the object's name (an input field's: its value, as a parameter bound to UIInput.value)
			UIInput input = go != null ? go.GetComponent<UIInput>() : null;
			if (mi.GetParameters()[i].ParameterType == typeof(string) && args[i] is UnityEngine.Object) args[i] = input != null ? input.value : ((UnityEngine.Object)args[i]).name;
		}
		mi.Invoke(mTarget, args);
		return true;
	}

	public void Clear()
	{
		mTarget = null;
		mMethodName = null;
		mCachedCallback = null;
	}

	public override bool Equals(object obj)
	{
		if (obj == null) return !isValid;
		Callback cb = obj as Callback;
		if (cb != null)
		{
			if (mCachedCallback != null) return mCachedCallback.Equals(cb);
			return mTarget == (cb.Target as MonoBehaviour) && mMethodName == cb.Method.Name;
		}
		EventDelegate del = obj as EventDelegate;
		if (del != null)
		{
			if (mCachedCallback != null || del.mCachedCallback != null)
				return mCachedCallback != null && mCachedCallback.Equals(del.mCachedCallback);
			return mTarget == del.mTarget && mMethodName == del.mMethodName;
		}
		return false;
	}

	public override int GetHashCode()
	{
		return mMethodName != null ? mMethodName.GetHashCode() : 0;
	}

	public override string ToString()
	{
		if (mTarget != null) return mTarget.GetType().Name + "/" + mMethodName;
		return mMethodName;
	}

	/// <summary>Runs every delegate of the list; one-shot ones are removed as they run.</summary>
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		for (int i = 0; i < list.Count; )
		{
			EventDelegate del = list[i];
			if (del == null)
			{
				list.RemoveAt(i);
				continue;
			}
			del.Execute();
			if (i >= list.Count) break;
			if (list[i] != del) continue;
			if (del.oneShot)
			{
				list.RemoveAt(i);
				continue;
			}
			++i;
		}
	}

	public static bool IsValid(List<EventDelegate> list)
	{
		if (list == null) return false;
		for (int i = 0; i < list.Count; ++i)
		{
			if (list[i] != null && list[i].isValid) return true;
		}
		return false;
	}

	/// <summary>Replaces the list's content with the callback.</summary>
	public static EventDelegate Set(List<EventDelegate> list, Callback callback)
	{
		if (list == null) return null;
		EventDelegate del = new EventDelegate(callback);
		list.Clear();
		list.Add(del);
		return del;
	}

	public static void Set(List<EventDelegate> list, EventDelegate del)
	{
		if (list == null) return;
		list.Clear();
		list.Add(del);
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		return Add(list, callback, false);
	}

	/// <summary>Adds the callback unless it is in the list already.</summary>
	public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
	{
		if (list == null) return null;
		for (int i = 0; i < list.Count; ++i)
		{
			EventDelegate d = list[i];
			if (d != null && d.Equals(callback)) return d;
		}
		EventDelegate del = new EventDelegate(callback);
		del.oneShot = oneShot;
		list.Add(del);
		return del;
	}

	public static void Add(List<EventDelegate> list, EventDelegate ev)
	{
		Add(list, ev, ev != null && ev.oneShot);
	}

	public static void Add(List<EventDelegate> list, EventDelegate ev, bool oneShot)
	{
		if (list == null || ev == null) return;
		for (int i = 0; i < list.Count; ++i)
		{
			EventDelegate d = list[i];
			if (d != null && d.Equals(ev)) return;
		}
		EventDelegate copy = new EventDelegate();
		copy.mCachedCallback = ev.mCachedCallback;
		copy.mTarget = ev.mTarget;
		copy.mMethodName = ev.mMethodName;
		copy.oneShot = oneShot;
		list.Add(copy);
	}

	public static bool Remove(List<EventDelegate> list, Callback callback)
	{
		if (list == null) return false;
		for (int i = 0; i < list.Count; ++i)
		{
			EventDelegate d = list[i];
			if (d != null && d.Equals(callback))
			{
				list.RemoveAt(i);
				return true;
			}
		}
		return false;
	}

	public static bool Remove(List<EventDelegate> list, EventDelegate ev)
	{
		if (list == null) return false;
		for (int i = 0; i < list.Count; ++i)
		{
			EventDelegate d = list[i];
			if (d != null && d.Equals(ev))
			{
				list.RemoveAt(i);
				return true;
			}
		}
		return false;
	}
}
