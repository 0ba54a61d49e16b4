// Stand-in for UniRx (the main-thread dispatcher behind frame- and time-based operators and the coroutine
// factories): written from the game's callers, not from UniRx's source. No served package targets net35
// with these types.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace UniRx
{
	/// <summary>
	/// A hidden, kept-on-load object whose Update, FixedUpdate and end-of-frame coroutine run the registered
	/// per-frame actions, and which hosts the coroutines of FromCoroutine/FromMicroCoroutine. Everything runs on
	/// the engine's loop; time is the engine's Time.deltaTime.
	/// </summary>
	internal sealed class RxDispatcher : MonoBehaviour
	{
		static RxDispatcher instance;

		readonly List<Func<bool>> update = new List<Func<bool>>();
		readonly List<Func<bool>> fixedUpdate = new List<Func<bool>>();
		readonly List<Func<bool>> endOfFrame = new List<Func<bool>>();
		bool endOfFrameLoopStarted;

		internal static RxDispatcher Instance
		{
			get
			{
				if (instance == null)
				{
					var go = new GameObject("UniRx.MainThreadDispatcher");
					go.hideFlags = HideFlags.HideAndDontSave;
					DontDestroyOnLoad(go);
					instance = go.AddComponent<RxDispatcher>();
				}
				return instance;
			}
		}

		/// <summary>Calls <paramref name="tick"/> once per frame at the given point, from the next one on, until it
		/// returns false or the returned handle is disposed.</summary>
		internal static IDisposable Register(FrameCountType type, Func<bool> tick)
		{
			var d = Instance;
			var cancel = new BooleanDisposable();
			Func<bool> entry = () => !cancel.IsDisposed && tick() && !cancel.IsDisposed;
			switch (type)
			{
				case FrameCountType.FixedUpdate: d.fixedUpdate.Add(entry); break;
				case FrameCountType.EndOfFrame: d.EnsureEndOfFrameLoop(); d.endOfFrame.Add(entry); break;
				default: d.update.Add(entry); break;
			}
			return cancel;
		}

		/// <summary>Calls <paramref name="action"/> once, at the given point of a later frame than this one.</summary>
		internal static IDisposable NextFrame(FrameCountType type, Action action)
		{
			var start = Time.frameCount;
			return Register(type, () =>
			{
				if (Time.frameCount <= start) return true;
				action();
				return false;
			});
		}

		/// <summary>Calls <paramref name="action"/> once after <paramref name="seconds"/> of game time, counted from
		/// the next frame's Update.</summary>
		internal static IDisposable After(double seconds, Action action)
		{
			var start = Time.frameCount;
			var elapsed = 0d;
			return Register(FrameCountType.Update, () =>
			{
				if (Time.frameCount <= start) return true;
				elapsed += Time.deltaTime;
				if (elapsed + 1e-6 < seconds) return true;
				action();
				return false;
			});
		}

		/// <summary>Runs a coroutine on the dispatcher; it stops at the next step after the token is set.</summary>
		internal static void StartRoutine(IEnumerator routine, ICancelable cancel, bool endOfFrame, Action<Exception> onError)
		{
			Instance.StartCoroutine(new CancellableRoutine(routine, cancel, endOfFrame, onError));
		}

		void EnsureEndOfFrameLoop()
		{
			if (endOfFrameLoopStarted) return;
			endOfFrameLoopStarted = true;
			StartCoroutine(EndOfFrameLoop());
		}

		IEnumerator EndOfFrameLoop()
		{
			var wait = new WaitForEndOfFrame();
			while (true)
			{
				yield return wait;
				Run(endOfFrame);
			}
		}

		void Update()
		{
			Run(update);
		}

		void FixedUpdate()
		{
			Run(fixedUpdate);
		}

		static void Run(List<Func<bool>> list)
		{
			// Entries added while running wait for the next frame.
			var count = list.Count;
			var keep = 0;
			for (var i = 0; i < count; i++)
			{
				var entry = list[i];
				bool again;
				try
				{
					again = entry();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					again = false;
				}
				if (again) list[keep++] = entry;
			}
			list.RemoveRange(keep, count - keep);
		}

		/// <summary>Walks nested enumerators (and yield instructions that are enumerators) itself so that
		/// cancellation is seen at every step; other yielded values (WaitForSeconds, Coroutine...) are waited for
		/// by the engine.</summary>
		sealed class CancellableRoutine : IEnumerator
		{
			readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
			readonly ICancelable cancel;
			readonly bool endOfFrame;
			readonly Action<Exception> onError;
			object current;

			public CancellableRoutine(IEnumerator routine, ICancelable cancel, bool endOfFrame, Action<Exception> onError)
			{
				stack.Push(routine);
				this.cancel = cancel;
				this.endOfFrame = endOfFrame;
				this.onError = onError;
			}

			public object Current { get { return current; } }

			public bool MoveNext()
			{
				while (stack.Count > 0)
				{
					if (cancel != null && cancel.IsDisposed) return false;
					var top = stack.Peek();
					bool moved;
					try
					{
						moved = top.MoveNext();
					}
					catch (Exception e)
					{
						// A throwing coroutine ends; its error goes to the subscriber.
						stack.Clear();
						if (onError == null) throw;
						onError(e);
						return false;
					}
					if (!moved)
					{
						stack.Pop();
						continue;
					}
					var y = top.Current;
					var nested = y as IEnumerator;
					if (nested != null)
					{
						stack.Push(nested);
						continue;
					}
					current = y == null && endOfFrame ? new WaitForEndOfFrame() : y;
					return true;
				}
				return false;
			}

			public void Reset()
			{
				throw new NotSupportedException();
			}
		}
	}
}
