// Stand-in for UniRx (Observable's factories: Create, Return, Timer, Interval, frame timers, coroutines,
// events): written from the game's callers, not from UniRx's source. No served package targets net35 with
// these types.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace UniRx
{
	public static partial class Observable
	{
		/// <summary>An observable that runs <paramref name="subscribe"/> for each subscriber. The subscriber is
		/// detached at its first error or completion, and the returned disposable is disposed then.</summary>
		public static IObservable<T> Create<T>(Func<IObserver<T>, IDisposable> subscribe)
		{
			if (subscribe == null) throw new ArgumentNullException("subscribe");
			return new AnonymousObservable<T>(subscribe);
		}

		public static IObservable<T> Return<T>(T value)
		{
			return Create<T>(o =>
			{
				o.OnNext(value);
				o.OnCompleted();
				return Disposable.Empty;
			});
		}

		public static IObservable<Unit> ReturnUnit()
		{
			return Return(Unit.Default);
		}

		internal static IObservable<T> Empty<T>()
		{
			return Create<T>(o =>
			{
				o.OnCompleted();
				return Disposable.Empty;
			});
		}

		// ---------- time ----------

		/// <summary>Sends 0 after <paramref name="dueTime"/> of game time, then completes.</summary>
		public static IObservable<long> Timer(TimeSpan dueTime)
		{
			return Create<long>(o => RxDispatcher.After(dueTime.TotalSeconds, () =>
			{
				o.OnNext(0L);
				o.OnCompleted();
			}));
		}

		/// <summary>Sends 0 after <paramref name="dueTime"/>, then 1, 2, ... every <paramref name="period"/>.</summary>
		public static IObservable<long> Timer(TimeSpan dueTime, TimeSpan period)
		{
			return Create<long>(o =>
			{
				var start = Time.frameCount;
				var elapsed = 0d;
				var next = Math.Max(0d, dueTime.TotalSeconds);
				var step = Math.Max(0d, period.TotalSeconds);
				var count = 0L;
				return RxDispatcher.Register(FrameCountType.Update, () =>
				{
					if (Time.frameCount <= start) return true;
					elapsed += Time.deltaTime;
					// At most one value a frame, as a frame-driven timer can give.
					if (elapsed + 1e-6 >= next)
					{
						o.OnNext(count++);
						next = step > 0 ? next + step : elapsed;
						if (next <= elapsed) next = elapsed;
					}
					return true;
				});
			});
		}

		/// <summary>Sends 0, 1, 2, ... every <paramref name="period"/> of game time.</summary>
		public static IObservable<long> Interval(TimeSpan period)
		{
			return Timer(period, period);
		}

		// ---------- frames ----------

		/// <summary>Sends Unit at the given point of the next frame, then completes.</summary>
		public static IObservable<Unit> NextFrame(FrameCountType frameCountType = FrameCountType.Update)
		{
			return Create<Unit>(o => RxDispatcher.NextFrame(frameCountType, () =>
			{
				o.OnNext(Unit.Default);
				o.OnCompleted();
			}));
		}

		/// <summary>Sends 0 after <paramref name="dueTimeFrameCount"/> frames, then completes.</summary>
		public static IObservable<long> TimerFrame(int dueTimeFrameCount, FrameCountType frameCountType = FrameCountType.Update)
		{
			return Create<long>(o =>
			{
				var frames = 0;
				var start = Time.frameCount;
				return RxDispatcher.Register(frameCountType, () =>
				{
					if (Time.frameCount <= start) return true;
					frames++;
					if (frames < dueTimeFrameCount) return true;
					o.OnNext(0L);
					o.OnCompleted();
					return false;
				});
			});
		}

		/// <summary>Sends 0, 1, 2, ... at every frame's Update from the next one on.</summary>
		public static IObservable<long> EveryUpdate()
		{
			return Create<long>(o =>
			{
				var start = Time.frameCount;
				var count = 0L;
				return RxDispatcher.Register(FrameCountType.Update, () =>
				{
					if (Time.frameCount <= start) return true;
					o.OnNext(count++);
					return true;
				});
			});
		}

		// ---------- coroutines ----------

		/// <summary>Runs the coroutine on the engine's loop; sends Unit and completes when it ends. Disposing the
		/// subscription stops it.</summary>
		public static IObservable<Unit> FromCoroutine(Func<IEnumerator> coroutine)
		{
			return RunUnitCoroutine(_ => coroutine(), false);
		}

		/// <summary>Runs the coroutine, which sends its own values and completion to the observer.</summary>
		public static IObservable<T> FromCoroutine<T>(Func<IObserver<T>, IEnumerator> coroutine)
		{
			return FromCoroutine<T>((o, _) => coroutine(o));
		}

		public static IObservable<T> FromCoroutine<T>(Func<IObserver<T>, CancellationToken, IEnumerator> coroutine)
		{
			return RunObserverCoroutine(coroutine, false);
		}

		/// <summary>As FromCoroutine; steps after null yields resume at the given point of the frame.</summary>
		public static IObservable<Unit> FromMicroCoroutine(Func<CancellationToken, IEnumerator> coroutine, FrameCountType frameCountType = FrameCountType.Update)
		{
			return RunUnitCoroutine(coroutine, frameCountType == FrameCountType.EndOfFrame);
		}

		public static IObservable<T> FromMicroCoroutine<T>(Func<IObserver<T>, IEnumerator> coroutine, FrameCountType frameCountType = FrameCountType.Update)
		{
			return FromMicroCoroutine<T>((o, _) => coroutine(o), frameCountType);
		}

		public static IObservable<T> FromMicroCoroutine<T>(Func<IObserver<T>, CancellationToken, IEnumerator> coroutine, FrameCountType frameCountType = FrameCountType.Update)
		{
			return RunObserverCoroutine(coroutine, frameCountType == FrameCountType.EndOfFrame);
		}

		static IObservable<Unit> RunUnitCoroutine(Func<CancellationToken, IEnumerator> coroutine, bool endOfFrame)
		{
			return Create<Unit>(o =>
			{
				var cancel = new BooleanDisposable();
				RxDispatcher.StartRoutine(UnitRoutine(coroutine(new CancellationToken(cancel)), o, cancel), cancel, endOfFrame, o.OnError);
				return cancel;
			});
		}

		static IEnumerator UnitRoutine(IEnumerator inner, IObserver<Unit> observer, ICancelable cancel)
		{
			// The inner routine is yielded as a nested enumerator, so each of its steps is one step here.
			if (inner != null) yield return inner;
			if (cancel.IsDisposed) yield break;
			observer.OnNext(Unit.Default);
			observer.OnCompleted();
		}

		static IObservable<T> RunObserverCoroutine<T>(Func<IObserver<T>, CancellationToken, IEnumerator> coroutine, bool endOfFrame)
		{
			return Create<T>(o =>
			{
				var cancel = new BooleanDisposable();
				var routine = coroutine(o, new CancellationToken(cancel));
				if (routine != null) RxDispatcher.StartRoutine(routine, cancel, endOfFrame, o.OnError);
				return cancel;
			});
		}

		// ---------- events ----------

		/// <summary>Sends Unit each time the event fires; disposing the subscription removes the handler.</summary>
		public static IObservable<Unit> FromEvent(Action<Action> addHandler, Action<Action> removeHandler)
		{
			return Create<Unit>(o =>
			{
				Action handler = () => o.OnNext(Unit.Default);
				addHandler(handler);
				return Disposable.Create(() => removeHandler(handler));
			});
		}

		/// <summary>An event of a delegate type without arguments; <paramref name="conversion"/> makes the
		/// handler from an action.</summary>
		public static IObservable<Unit> FromEvent<TDelegate>(Func<Action, TDelegate> conversion, Action<TDelegate> addHandler, Action<TDelegate> removeHandler)
		{
			return Create<Unit>(o =>
			{
				var handler = conversion(() => o.OnNext(Unit.Default));
				addHandler(handler);
				return Disposable.Create(() => removeHandler(handler));
			});
		}

		/// <summary>An event of any delegate type; <paramref name="conversion"/> makes the handler from an action
		/// taking the value to send.</summary>
		public static IObservable<TEventArgs> FromEvent<TDelegate, TEventArgs>(Func<Action<TEventArgs>, TDelegate> conversion, Action<TDelegate> addHandler, Action<TDelegate> removeHandler)
		{
			return Create<TEventArgs>(o =>
			{
				var handler = conversion(o.OnNext);
				addHandler(handler);
				return Disposable.Create(() => removeHandler(handler));
			});
		}
	}
}
