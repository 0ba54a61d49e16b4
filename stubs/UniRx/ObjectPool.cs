// Stand-in for UniRx (UniRx.Toolkit.ObjectPool): written from the game's callers, not from UniRx's source.
// No served package targets net35 with these types.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace UniRx.Toolkit
{
	/// <summary>
	/// A pool of components (the game's 17 pools subclass it). Rent hands out a kept instance, or a new one from
	/// CreateInstance, after OnBeforeRent (which shows it); Return runs OnBeforeReturn (which hides it) and keeps
	/// it; Dispose destroys the kept ones through OnClear. Subclasses that override a hook call the base one.
	/// </summary>
	public abstract class ObjectPool<T> : IDisposable
		where T : Component
	{
		readonly Stack<T> kept = new Stack<T>();
		bool disposed;

		protected abstract T CreateInstance();

		protected virtual void OnBeforeRent(T instance)
		{
			instance.gameObject.SetActive(true);
		}

		protected virtual void OnBeforeReturn(T instance)
		{
			instance.gameObject.SetActive(false);
		}

		protected virtual void OnClear(T instance)
		{
			if (instance != null && instance.gameObject != null) UnityEngine.Object.Destroy(instance.gameObject);
		}

		public T Rent()
		{
			if (disposed) throw new ObjectDisposedException(GetType().Name);
			var instance = kept.Count > 0 ? kept.Pop() : CreateInstance();
			OnBeforeRent(instance);
			return instance;
		}

		public void Return(T instance)
		{
			if (disposed) throw new ObjectDisposedException(GetType().Name);
			if (instance == null) throw new ArgumentNullException("instance");
			OnBeforeReturn(instance);
			kept.Push(instance);
		}

		/// <summary>Destroys every instance waiting in the pool.</summary>
		void Clear()
		{
			while (kept.Count > 0) OnClear(kept.Pop());
		}

		/// <summary>Creates and returns instances, <paramref name="threshold"/> per frame, until
		/// <paramref name="preloadCount"/> wait in the pool; then sends Unit and completes.</summary>
		public IObservable<Unit> PreloadAsync(int preloadCount, int threshold)
		{
			return Observable.FromMicroCoroutine<Unit>((observer, token) => Preload(preloadCount, Math.Max(1, threshold), observer, token));
		}

		IEnumerator Preload(int preloadCount, int perFrame, IObserver<Unit> observer, CancellationToken token)
		{
			while (kept.Count < preloadCount)
			{
				if (token.IsCancellationRequested) yield break;
				for (var made = 0; made < perFrame && kept.Count < preloadCount; made++)
				{
					Return(CreateInstance());
				}
				if (kept.Count < preloadCount) yield return null;
			}
			observer.OnNext(Unit.Default);
			observer.OnCompleted();
		}

		/// <summary>Destroys the waiting instances; the pool is unusable afterwards.</summary>
		public void Dispose()
		{
			if (disposed) return;
			Clear();
			disposed = true;
		}
	}
}
