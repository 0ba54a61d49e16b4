// Stand-in for the Unity engine (coroutines and Invoke): written from the game's callers, not from Unity's source.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.StandIn
{
	/// <summary>Runs coroutines and Invoke timers on simulated time.</summary>
	internal static class Scheduler
	{
		internal sealed class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator root;
			public string methodName;
			public readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
			public bool done;
			public int kind; // 0 next frame, 1 seconds, 2 end of frame, 3 coroutine, 4 async op
			public double until;
			public int frame;
			public bool endPhase;
			public Coroutine waitCo;
			public AsyncOperation waitOp;
			public Coroutine handle;
		}

		sealed class InvokeEntry
		{
			public MonoBehaviour owner;
			public string name;
			public double at;
			public float repeat;
			public bool cancelled;
		}

		static readonly List<Routine> s_routines = new List<Routine>();
		static readonly List<InvokeEntry> s_invokes = new List<InvokeEntry>();

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null) return null;
			if (owner.m_destroyed || owner.m_gameObject == null || !owner.m_gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var r = new Routine { owner = owner, root = routine, methodName = methodName };
			r.handle = new Coroutine(r);
			r.stack.Push(routine);
			s_routines.Add(r);
			Step(r);
			return r.handle;
		}

		static void Finish(Routine r)
		{
			r.done = true;
			s_routines.Remove(r);
		}

		static void Step(Routine r)
		{
			while (!r.done)
			{
				if (r.owner.m_destroyed) { Finish(r); return; }
				var top = r.stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); Finish(r); return; }
				if (r.done) return;
				if (!moved)
				{
					r.stack.Pop();
					if (r.stack.Count == 0) { Finish(r); return; }
					continue;
				}
				var cur = top.Current;
				r.frame = Time.frameCount;
				r.endPhase = Player.s_inEndOfFrame;
				if (cur == null) { r.kind = 0; return; }
				var ws = cur as WaitForSeconds;
				if (ws != null) { r.kind = 1; r.until = Time.s_scaled + ws.m_Seconds; return; }
				if (cur is WaitForEndOfFrame) { r.kind = 2; return; }
				var co = cur as Coroutine;
				if (co != null)
				{
					if (co.m_routine == null || co.m_routine.done) continue;
					r.kind = 3; r.waitCo = co; return;
				}
				var op = cur as AsyncOperation;
				if (op != null)
				{
					if (op.isDone) continue;
					r.kind = 4; r.waitOp = op; return;
				}
				var e2 = cur as IEnumerator;
				if (e2 != null) { r.stack.Push(e2); continue; }
				// Any other yielded object waits one frame in this stub, while Unity gives
				// instructions such as WaitForFixedUpdate their own timing.
				r.kind = 0;
				return;
			}
		}

		/// <summary>Resumes the coroutines whose wait is over: after Update (<paramref name="endOfFrame"/> false) or at the end of the frame.</summary>
		internal static void Resume(bool endOfFrame)
		{
			foreach (var r in s_routines.ToArray())
			{
				if (r.done) continue;
				if (r.owner.m_destroyed) { Finish(r); continue; }
				bool go;
				if (endOfFrame)
					go = r.kind == 2 && !(r.endPhase && r.frame == Time.frameCount);
				else
				{
					switch (r.kind)
					{
						case 0: go = r.frame < Time.frameCount; break;
						case 1: go = Time.s_scaled >= r.until - 1e-6 && r.frame < Time.frameCount; break;
						case 3: go = r.waitCo.m_routine == null || r.waitCo.m_routine.done; break;
						case 4: go = r.waitOp.isDone; break;
						default: go = false; break;
					}
				}
				if (go) Step(r);
			}
		}

		internal static void Stop(MonoBehaviour owner, IEnumerator routine)
		{
			foreach (var r in s_routines.ToArray()) if (r.owner == owner && r.root == routine) Finish(r);
		}
		internal static void Stop(MonoBehaviour owner, Coroutine co)
		{
			if (co != null && co.m_routine != null && !co.m_routine.done) Finish(co.m_routine);
		}
		internal static void Stop(MonoBehaviour owner, string methodName)
		{
			foreach (var r in s_routines.ToArray()) if (ReferenceEquals(r.owner, owner) && r.methodName == methodName) Finish(r);
		}
		internal static void StopAll(MonoBehaviour owner)
		{
			foreach (var r in s_routines.ToArray()) if (ReferenceEquals(r.owner, owner)) Finish(r);
		}

		internal static void AddInvoke(MonoBehaviour owner, string name, float time, float repeat)
		{
			s_invokes.Add(new InvokeEntry { owner = owner, name = name, at = Time.s_scaled + time, repeat = repeat });
		}
		internal static void CancelInvoke(MonoBehaviour owner, string name)
		{
			foreach (var e in s_invokes) if (ReferenceEquals(e.owner, owner) && (name == null || e.name == name)) e.cancelled = true;
			s_invokes.RemoveAll(e => e.cancelled);
		}
		internal static bool IsInvoking(MonoBehaviour owner, string name)
		{
			foreach (var e in s_invokes) if (!e.cancelled && ReferenceEquals(e.owner, owner) && (name == null || e.name == name)) return true;
			return false;
		}
		internal static void RunInvokes()
		{
			foreach (var e in s_invokes.ToArray())
			{
				if (e.cancelled) continue;
				if (e.owner.m_destroyed) { e.cancelled = true; continue; }
				if (Time.s_scaled < e.at - 1e-6) continue;
				if (e.repeat > 0f) e.at += e.repeat; else e.cancelled = true;
				Messages.Call(e.owner, e.name, null, false);
			}
			s_invokes.RemoveAll(e => e.cancelled);
		}
	}
}
