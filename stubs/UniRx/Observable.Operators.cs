// Stand-in for UniRx (Observable's operators that the game chains): written from the game's callers, not
// from UniRx's source. No served package targets net35 with these types.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UniRx
{
	public static partial class Observable
	{
		/// <summary>Subscribes <paramref name="source"/> with actions; used by the operators below.</summary>
		static IDisposable Sub<T>(IObservable<T> source, Action<T> onNext, Action<Exception> onError, Action onCompleted)
		{
			return source.Subscribe(ObserverHelper.Create(onNext, onError, onCompleted));
		}

		// ---------- filtering and projection ----------

		public static IObservable<T> Where<T>(this IObservable<T> source, Func<T, bool> predicate)
		{
			return Create<T>(o => Sub(source, x =>
			{
				bool pass;
				try { pass = predicate(x); }
				catch (Exception e) { o.OnError(e); return; }
				if (pass) o.OnNext(x);
			}, o.OnError, o.OnCompleted));
		}

		public static IObservable<TR> Select<T, TR>(this IObservable<T> source, Func<T, TR> selector)
		{
			return Create<TR>(o => Sub(source, x =>
			{
				TR r;
				try { r = selector(x); }
				catch (Exception e) { o.OnError(e); return; }
				o.OnNext(r);
			}, o.OnError, o.OnCompleted));
		}

		public static IObservable<Unit> AsUnitObservable<T>(this IObservable<T> source)
		{
			return Create<Unit>(o => Sub(source, x => o.OnNext(Unit.Default), o.OnError, o.OnCompleted));
		}

		// ---------- SelectMany / Merge / Concat / CombineLatest ----------

		/// <summary>Subscribes the observable made from each value and passes on all their values; completes when
		/// the source and every inner observable have completed.</summary>
		public static IObservable<TR> SelectMany<T, TR>(this IObservable<T> source, Func<T, IObservable<TR>> selector)
		{
			return SelectMany<T, TR, TR>(source, selector, (x, y) => y);
		}

		public static IObservable<TR> SelectMany<T, TR>(this IObservable<T> source, IObservable<TR> other)
		{
			return SelectMany<T, TR, TR>(source, _ => other, (x, y) => y);
		}

		public static IObservable<TR> SelectMany<T, TC, TR>(this IObservable<T> source, Func<T, IObservable<TC>> collectionSelector, Func<T, TC, TR> resultSelector)
		{
			return Create<TR>(o =>
			{
				var group = new CompositeDisposable();
				var outer = new SingleAssignmentDisposable();
				var active = 1;
				var stopped = false;
				Action<Exception> fail = e =>
				{
					if (stopped) return;
					stopped = true;
					o.OnError(e);
				};
				Action done = () =>
				{
					if (stopped) return;
					if (--active == 0)
					{
						stopped = true;
						o.OnCompleted();
					}
				};
				group.Add(outer);
				outer.Disposable = Sub(source, x =>
				{
					if (stopped) return;
					IObservable<TC> inner;
					try { inner = collectionSelector(x); }
					catch (Exception e) { fail(e); return; }
					active++;
					var innerDisposable = new SingleAssignmentDisposable();
					group.Add(innerDisposable);
					innerDisposable.Disposable = Sub(inner, y =>
					{
						if (stopped) return;
						TR r;
						try { r = resultSelector(x, y); }
						catch (Exception e) { fail(e); return; }
						o.OnNext(r);
					}, fail, () =>
					{
						group.Remove(innerDisposable);
						done();
					});
				}, fail, done);
				return group;
			});
		}

		/// <summary>Passes on the values of every source; completes when all have completed.</summary>
		public static IObservable<T> Merge<T>(this IEnumerable<IObservable<T>> sources)
		{
			return Create<T>(o =>
			{
				var list = new List<IObservable<T>>(sources);
				var group = new CompositeDisposable();
				var active = list.Count + 1;
				var stopped = false;
				Action<Exception> fail = e =>
				{
					if (stopped) return;
					stopped = true;
					o.OnError(e);
				};
				Action done = () =>
				{
					if (stopped) return;
					if (--active == 0)
					{
						stopped = true;
						o.OnCompleted();
					}
				};
				foreach (var s in list)
				{
					if (stopped) break;
					var d = new SingleAssignmentDisposable();
					group.Add(d);
					d.Disposable = Sub(s, x => { if (!stopped) o.OnNext(x); }, fail, done);
				}
				done();
				return group;
			});
		}

		public static IObservable<T> Merge<T>(this IObservable<T> first, params IObservable<T>[] seconds)
		{
			var all = new List<IObservable<T>>();
			all.Add(first);
			all.AddRange(seconds);
			return Merge((IEnumerable<IObservable<T>>)all);
		}

		/// <summary>Passes on the values of each source in turn, subscribing the next one when the previous
		/// completes.</summary>
		public static IObservable<T> Concat<T>(this IObservable<T> first, params IObservable<T>[] seconds)
		{
			var all = new List<IObservable<T>>();
			all.Add(first);
			all.AddRange(seconds);
			return Concat((IEnumerable<IObservable<T>>)all);
		}

		static IObservable<T> Concat<T>(IEnumerable<IObservable<T>> sources)
		{
			return Create<T>(o =>
			{
				var list = new List<IObservable<T>>(sources);
				var serial = new SerialDisposable();
				var index = 0;
				Action next = null;
				next = () =>
				{
					if (serial.IsDisposed) return;
					if (index >= list.Count)
					{
						o.OnCompleted();
						return;
					}
					var s = list[index++];
					var d = new SingleAssignmentDisposable();
					serial.Disposable = d;
					d.Disposable = Sub(s, o.OnNext, o.OnError, () => next());
				};
				next();
				return serial;
			});
		}

		/// <summary>Once both sources have sent a value, sends the selector's result for the latest pair each time
		/// either sends. Completes when both have completed.</summary>
		public static IObservable<TR> CombineLatest<TL, TRight, TR>(this IObservable<TL> left, IObservable<TRight> right, Func<TL, TRight, TR> selector)
		{
			return Create<TR>(o =>
			{
				var leftValue = default(TL);
				var rightValue = default(TRight);
				var hasLeft = false;
				var hasRight = false;
				var leftDone = false;
				var rightDone = false;
				var stopped = false;
				Action publish = () =>
				{
					if (stopped || !hasLeft || !hasRight) return;
					TR r;
					try { r = selector(leftValue, rightValue); }
					catch (Exception e) { stopped = true; o.OnError(e); return; }
					o.OnNext(r);
				};
				Action<Exception> fail = e =>
				{
					if (stopped) return;
					stopped = true;
					o.OnError(e);
				};
				var group = new CompositeDisposable();
				var ld = new SingleAssignmentDisposable();
				var rd = new SingleAssignmentDisposable();
				group.Add(ld);
				group.Add(rd);
				ld.Disposable = Sub(left, x => { leftValue = x; hasLeft = true; publish(); }, fail, () =>
				{
					leftDone = true;
					if (!stopped && (rightDone || !hasLeft)) { stopped = true; o.OnCompleted(); }
				});
				rd.Disposable = Sub(right, x => { rightValue = x; hasRight = true; publish(); }, fail, () =>
				{
					rightDone = true;
					if (!stopped && (leftDone || !hasRight)) { stopped = true; o.OnCompleted(); }
				});
				return group;
			});
		}

		// ---------- side effects ----------

		public static IObservable<T> Do<T>(this IObservable<T> source, Action<T> onNext)
		{
			return Create<T>(o => Sub(source, x =>
			{
				try { onNext(x); }
				catch (Exception e) { o.OnError(e); return; }
				o.OnNext(x);
			}, o.OnError, o.OnCompleted));
		}

		public static IObservable<T> DoOnError<T>(this IObservable<T> source, Action<Exception> onError)
		{
			return Create<T>(o => Sub(source, o.OnNext, e =>
			{
				try { onError(e); }
				finally { o.OnError(e); }
			}, o.OnCompleted));
		}

		public static IObservable<T> DoOnCompleted<T>(this IObservable<T> source, Action onCompleted)
		{
			return Create<T>(o => Sub(source, o.OnNext, o.OnError, () =>
			{
				try { onCompleted(); }
				catch (Exception e) { o.OnError(e); return; }
				o.OnCompleted();
			}));
		}

		// ---------- taking and skipping ----------

		/// <summary>The first value, then completion; an error if the source completes without one.</summary>
		public static IObservable<T> First<T>(this IObservable<T> source)
		{
			return FirstCore(source, null);
		}

		public static IObservable<T> First<T>(this IObservable<T> source, Func<T, bool> predicate)
		{
			return FirstCore(source, predicate);
		}

		static IObservable<T> FirstCore<T>(IObservable<T> source, Func<T, bool> predicate)
		{
			return Create<T>(o =>
			{
				var done = false;
				return Sub(source, x =>
				{
					if (done) return;
					if (predicate != null)
					{
						bool pass;
						try { pass = predicate(x); }
						catch (Exception e) { done = true; o.OnError(e); return; }
						if (!pass) return;
					}
					done = true;
					o.OnNext(x);
					o.OnCompleted();
				}, e => { if (!done) { done = true; o.OnError(e); } }, () =>
				{
					if (done) return;
					done = true;
					o.OnError(new InvalidOperationException("sequence is empty"));
				});
			});
		}

		public static IObservable<T> Take<T>(this IObservable<T> source, int count)
		{
			// A negative count gives an empty sequence here, the same as zero. UniRx throws
			// ArgumentOutOfRangeException for a negative count.
			if (count <= 0) return Empty<T>();
			return Create<T>(o =>
			{
				var rest = count;
				return Sub(source, x =>
				{
					if (rest <= 0) return;
					rest--;
					o.OnNext(x);
					if (rest == 0) o.OnCompleted();
				}, o.OnError, o.OnCompleted);
			});
		}

		public static IObservable<T> Skip<T>(this IObservable<T> source, int count)
		{
			return Create<T>(o =>
			{
				// A negative count skips nothing here, so every value passes. UniRx throws
				// ArgumentOutOfRangeException for a negative count.
				var rest = count;
				return Sub(source, x =>
				{
					if (rest > 0)
					{
						rest--;
						return;
					}
					o.OnNext(x);
				}, o.OnError, o.OnCompleted);
			});
		}

		public static IObservable<T> SkipWhile<T>(this IObservable<T> source, Func<T, bool> predicate)
		{
			return Create<T>(o =>
			{
				var skipping = true;
				return Sub(source, x =>
				{
					if (skipping)
					{
						try { skipping = predicate(x); }
						catch (Exception e) { o.OnError(e); return; }
						if (skipping) return;
					}
					o.OnNext(x);
				}, o.OnError, o.OnCompleted);
			});
		}

		/// <summary>Passes values until <paramref name="other"/> sends a value, then completes.</summary>
		public static IObservable<T> TakeUntil<T, TOther>(this IObservable<T> source, IObservable<TOther> other)
		{
			return Create<T>(o =>
			{
				var group = new CompositeDisposable();
				var otherDisposable = new SingleAssignmentDisposable();
				var ended = false;
				group.Add(otherDisposable);
				otherDisposable.Disposable = Sub(other, _ =>
				{
					ended = true;
					o.OnCompleted();
				}, e =>
				{
					ended = true;
					o.OnError(e);
				}, () => { });
				if (!ended)
				{
					var sd = new SingleAssignmentDisposable();
					group.Add(sd);
					sd.Disposable = Sub(source, o.OnNext, o.OnError, o.OnCompleted);
				}
				return group;
			});
		}

		// ---------- errors ----------

		/// <summary>On an error of type <typeparamref name="TException"/> calls <paramref name="onError"/> and
		/// subscribes the source again; other errors pass on.</summary>
		public static IObservable<T> OnErrorRetry<T, TException>(this IObservable<T> source, Action<TException> onError)
			where TException : Exception
		{
			return Create<T>(o =>
			{
				var serial = new SerialDisposable();
				Action subscribe = null;
				subscribe = () =>
				{
					if (serial.IsDisposed) return;
					var d = new SingleAssignmentDisposable();
					serial.Disposable = d;
					d.Disposable = Sub(source, o.OnNext, e =>
					{
						var handled = e as TException;
						if (handled == null)
						{
							o.OnError(e);
							return;
						}
						onError(handled);
						subscribe();
					}, o.OnCompleted);
				};
				subscribe();
				return serial;
			});
		}

		// ---------- time and frames ----------

		/// <summary>Sends each value and the completion <paramref name="dueTime"/> of game time later; an error
		/// passes at once.</summary>
		public static IObservable<T> Delay<T>(this IObservable<T> source, TimeSpan dueTime)
		{
			return Create<T>(o =>
			{
				var group = new CompositeDisposable();
				var seconds = dueTime.TotalSeconds;
				group.Add(Sub(source, x => group.Add(RxDispatcher.After(seconds, () => o.OnNext(x))), o.OnError,
					() => group.Add(RxDispatcher.After(seconds, o.OnCompleted))));
				return group;
			});
		}

		/// <summary>Sends each value and the completion <paramref name="frameCount"/> frames later.</summary>
		public static IObservable<T> DelayFrame<T>(this IObservable<T> source, int frameCount, FrameCountType frameCountType = FrameCountType.Update)
		{
			return Create<T>(o =>
			{
				var group = new CompositeDisposable();
				Func<Action, IDisposable> later = action =>
				{
					if (frameCount <= 0)
					{
						action();
						return Disposable.Empty;
					}
					var frames = 0;
					var start = Time.frameCount;
					return RxDispatcher.Register(frameCountType, () =>
					{
						if (Time.frameCount <= start) return true;
						if (++frames < frameCount) return true;
						action();
						return false;
					});
				};
				group.Add(Sub(source, x => group.Add(later(() => o.OnNext(x))), o.OnError,
					() => group.Add(later(o.OnCompleted))));
				return group;
			});
		}

		/// <summary>Passes a value, then ignores values for <paramref name="dueTime"/> of game time.</summary>
		public static IObservable<T> ThrottleFirst<T>(this IObservable<T> source, TimeSpan dueTime)
		{
			return Create<T>(o =>
			{
				var open = true;
				var gate = new SerialDisposable();
				var sd = Sub(source, x =>
				{
					if (!open) return;
					open = false;
					o.OnNext(x);
					gate.Disposable = RxDispatcher.After(dueTime.TotalSeconds, () => open = true);
				}, o.OnError, o.OnCompleted);
				return new CompositeDisposable(sd, gate);
			});
		}

		/// <summary>Passes a value, then ignores values for <paramref name="frameCount"/> frames.</summary>
		public static IObservable<T> ThrottleFirstFrame<T>(this IObservable<T> source, int frameCount, FrameCountType frameCountType = FrameCountType.Update)
		{
			return Create<T>(o =>
			{
				var open = true;
				var gate = new SerialDisposable();
				var sd = Sub(source, x =>
				{
					if (!open) return;
					open = false;
					o.OnNext(x);
					var frames = 0;
					var start = Time.frameCount;
					gate.Disposable = RxDispatcher.Register(frameCountType, () =>
					{
						if (Time.frameCount <= start) return true;
						if (++frames < frameCount) return true;
						open = true;
						return false;
					});
				}, o.OnError, o.OnCompleted);
				return new CompositeDisposable(sd, gate);
			});
		}

		// ---------- sharing ----------

		/// <summary>One subscription to the source shared by all subscribers, made on Connect.</summary>
		public static IConnectableObservable<T> Publish<T>(this IObservable<T> source)
		{
			return new ConnectableObservable<T>(source, new Subject<T>());
		}

		/// <summary>Connects on the first subscriber and disconnects when the last one leaves.</summary>
		public static IObservable<T> RefCount<T>(this IConnectableObservable<T> source)
		{
			IDisposable connection = null;
			var count = 0;
			return Create<T>(o =>
			{
				var subscription = source.Subscribe(o);
				if (++count == 1) connection = source.Connect();
				return Disposable.Create(() =>
				{
					subscription.Dispose();
					if (--count == 0 && connection != null)
					{
						var c = connection;
						connection = null;
						c.Dispose();
					}
				});
			});
		}

		sealed class ConnectableObservable<T> : IConnectableObservable<T>
		{
			readonly IObservable<T> source;
			readonly Subject<T> subject;
			IDisposable connection;

			public ConnectableObservable(IObservable<T> source, Subject<T> subject)
			{
				this.source = source;
				this.subject = subject;
			}

			public IDisposable Connect()
			{
				if (connection == null)
				{
					var sd = new SingleAssignmentDisposable();
					connection = Disposable.Create(() =>
					{
						sd.Dispose();
						connection = null;
					});
					sd.Disposable = source.Subscribe(subject);
				}
				return connection;
			}

			public IDisposable Subscribe(IObserver<T> observer)
			{
				return subject.Subscribe(observer);
			}
		}

		// ---------- Unity ----------

		/// <summary>Passes values until the GameObject is disabled, then completes (at once for a missing
		/// object).</summary>
		public static IObservable<T> TakeUntilDisable<T>(this IObservable<T> source, GameObject target)
		{
			return source.TakeUntil(Triggers.ObservableTriggerExtensions.OnDisableAsObservable(target));
		}

		/// <summary>A coroutine's wait for the observable's end (see ObservableYieldInstruction).</summary>
		public static ObservableYieldInstruction<T> ToYieldInstruction<T>(this IObservable<T> source, bool throwOnError)
		{
			return new ObservableYieldInstruction<T>(source, throwOnError);
		}
	}

	public interface IConnectableObservable<T> : IObservable<T>
	{
		IDisposable Connect();
	}
}
