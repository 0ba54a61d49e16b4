// Stand-in for UniRx (AddTo, ObserveEveryValueChanged, ObservableYieldInstruction): written from the game's
// callers, not from UniRx's source. No served package targets net35 with these types.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace UniRx
{
	public static class DisposableExtensions
	{
		/// <summary>Adds the disposable to the container (a CompositeDisposable disposes it with itself).</summary>
		public static T AddTo<T>(this T disposable, ICollection<IDisposable> container)
			where T : IDisposable
		{
			if (disposable == null) throw new ArgumentNullException("disposable");
			if (container == null) throw new ArgumentNullException("container");
			container.Add(disposable);
			return disposable;
		}

		/// <summary>Disposes the disposable when the GameObject is destroyed (at once if it is gone already).</summary>
		public static T AddTo<T>(this T disposable, GameObject gameObject)
			where T : IDisposable
		{
			if (disposable == null) throw new ArgumentNullException("disposable");
			if (gameObject == null)
			{
				disposable.Dispose();
				return disposable;
			}
			var trigger = gameObject.GetComponent<Triggers.ObservableDestroyTrigger>();
			if (trigger == null) trigger = gameObject.AddComponent<Triggers.ObservableDestroyTrigger>();
			trigger.AddDisposableOnDestroy(disposable);
			return disposable;
		}

		/// <summary>Adds the disposable to the container and also disposes it when the GameObject is destroyed.</summary>
		public static T AddTo<T>(this T disposable, ICollection<IDisposable> container, GameObject gameObject)
			where T : IDisposable
		{
			return AddTo(AddTo(disposable, container), gameObject);
		}

		public static T AddTo<T>(this T disposable, Component gameObjectComponent)
			where T : IDisposable
		{
			if (gameObjectComponent == null)
			{
				if (disposable == null) throw new ArgumentNullException("disposable");
				disposable.Dispose();
				return disposable;
			}
			return AddTo(disposable, gameObjectComponent.gameObject);
		}
	}

	public static class ObserveExtensions
	{
		/// <summary>Sends the selected value at once and then each time it differs from the last one sent,
		/// checked once a frame. Completes when the source (a destroyed Unity object, or any other object no longer
		/// referenced) is gone.</summary>
		public static IObservable<TProperty> ObserveEveryValueChanged<TSource, TProperty>(this TSource source, Func<TSource, TProperty> propertySelector, FrameCountType frameCountType = FrameCountType.Update)
			where TSource : class
		{
			var unityObject = source as UnityEngine.Object;
			var isUnityObject = unityObject is UnityEngine.Object;
			var weak = isUnityObject ? null : new WeakReference(source);
			var strong = isUnityObject ? source : null;
			var comparer = EqualityComparer<TProperty>.Default;
			return Observable.Create<TProperty>(o =>
			{
				Func<TSource> get = () => isUnityObject ? (unityObject == null ? null : strong) : (TSource)weak.Target;
				var target = get();
				if (target == null)
				{
					o.OnCompleted();
					return Disposable.Empty;
				}
				TProperty last;
				try { last = propertySelector(target); }
				catch (Exception e) { o.OnError(e); return Disposable.Empty; }
				o.OnNext(last);
				target = null;
				var start = Time.frameCount;
				return RxDispatcher.Register(frameCountType, () =>
				{
					if (Time.frameCount <= start) return true;
					var t = get();
					if (t == null)
					{
						o.OnCompleted();
						return false;
					}
					TProperty current;
					try { current = propertySelector(t); }
					catch (Exception e) { o.OnError(e); return false; }
					if (!comparer.Equals(last, current))
					{
						last = current;
						o.OnNext(current);
					}
					return true;
				});
			});
		}
	}

	/// <summary>
	/// Waits in a coroutine until the observable ends. Result is the last value sent; an error is kept in Error
	/// (and thrown from the coroutine's step when throwOnError). Dispose ends the subscription.
	/// </summary>
	public class ObservableYieldInstruction<T> : IEnumerator<T>, ICancelable
	{
		readonly bool throwOnError;
		readonly IDisposable subscription;
		bool done;
		bool disposed;
		T current;
		Exception error;

		public ObservableYieldInstruction(IObservable<T> source, bool reThrowOnError)
		{
			throwOnError = reThrowOnError;
			subscription = source.Subscribe(ObserverHelper.Create<T>(x =>
			{
				if (done) return;
				current = x;
			}, e =>
			{
				if (done) return;
				error = e;
				done = true;
			}, () => done = true));
		}

		public bool IsDone { get { return done || disposed; } }
		public T Result { get { return current; } }
		public bool HasError { get { return error != null; } }
		public Exception Error { get { return error; } }
		public bool IsDisposed { get { return disposed; } }

		public T Current { get { return default(T); } }
		object IEnumerator.Current { get { return null; } }

		public bool MoveNext()
		{
			if (!IsDone) return true;
			if (error != null && throwOnError) throw error;
			return false;
		}

		public void Reset()
		{
			throw new NotSupportedException();
		}

		public void Dispose()
		{
			if (disposed) return;
			disposed = true;
			subscription.Dispose();
		}
	}
}
