// Stand-in for the Unity engine (YieldInstruction, Coroutine, WaitForSeconds, WaitForEndOfFrame, CustomYieldInstruction, AsyncOperation): written from the game's callers, not from Unity's source.
using System;
using System.Collections;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public class YieldInstruction { }

	/// <summary>Handle of a running coroutine; yielding it waits for its end.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal readonly Scheduler.Routine m_routine;
		internal Coroutine(Scheduler.Routine r) { m_routine = r; }
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	/// <summary>A yield that waits while <see cref="keepWaiting"/> is true (polled once a frame).</summary>
	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}

	/// <summary>A background operation; done when the stand-in finishes it.</summary>
	public class AsyncOperation : YieldInstruction
	{
		bool m_done;
		bool m_allow = true;
		public bool isDone { get { return m_done; } }
		public float progress { get { return m_done ? 1f : 0.9f; } }
		public int priority { get; set; }
		public bool allowSceneActivation { get { return m_allow; } set { m_allow = value; } }
		public event Action<AsyncOperation> completed;
		internal void Finish()
		{
			if (m_done) return;
			m_done = true;
			if (completed != null) completed(this);
		}
	}
}
