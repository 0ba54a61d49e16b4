// Stand-in for UniRx (the observers behind Subscribe and Observable.Create, and Subscribe's overloads):
// written from the game's callers, not from UniRx's source. No served package targets net35 with these types.
using System;
using System.Collections.Generic;

namespace UniRx
{
	/// <summary>Observer made of three actions.</summary>
	internal sealed class ActionObserver<T> : IObserver<T>
	{
		readonly Action<T> onNext;
		readonly Action<Exception> onError;
		readonly Action onCompleted;

		public ActionObserver(Action<T> onNext, Action<Exception> onError, Action onCompleted)
		{
			this.onNext = onNext;
			this.onError = onError;
			this.onCompleted = onCompleted;
		}

		public void OnNext(T value) { if (onNext != null) onNext(value); }
		public void OnError(Exception error) { if (onError != null) onError(error); }
		public void OnCompleted() { if (onCompleted != null) onCompleted(); }
	}

	internal static class ObserverHelper
	{
		/// <summary>An error nobody handles is thrown to the code that raised it.</summary>
		public static readonly Action<Exception> Throw = ex => { throw ex; };

		public static IObserver<T> Create<T>(Action<T> onNext, Action<Exception> onError, Action onCompleted)
		{
			return new ActionObserver<T>(onNext, onError, onCompleted);
		}
	}

	/// <summary>Forwards to an observer until the first error or completion or until disposed; then it
	/// disposes the subscription to its source. Every observable made by Observable.Create uses one.</summary>
	internal sealed class AutoDetachObserver<T> : IObserver<T>, ICancelable
	{
		readonly IObserver<T> observer;
		readonly SingleAssignmentDisposable resource = new SingleAssignmentDisposable();
		bool stopped;

		public AutoDetachObserver(IObserver<T> observer)
		{
			this.observer = observer;
		}

		public bool IsDisposed { get { return resource.IsDisposed; } }

		public void SetResource(IDisposable disposable)
		{
			resource.Disposable = disposable;
		}

		public void OnNext(T value)
		{
			if (stopped) return;
			observer.OnNext(value);
		}

		public void OnError(Exception error)
		{
			if (stopped) return;
			stopped = true;
			try { observer.OnError(error); }
			finally { resource.Dispose(); }
		}

		public void OnCompleted()
		{
			if (stopped) return;
			stopped = true;
			try { observer.OnCompleted(); }
			finally { resource.Dispose(); }
		}

		public void Dispose()
		{
			stopped = true;
			resource.Dispose();
		}
	}

	internal sealed class AnonymousObservable<T> : IObservable<T>
	{
		readonly Func<IObserver<T>, IDisposable> subscribe;

		public AnonymousObservable(Func<IObserver<T>, IDisposable> subscribe)
		{
			this.subscribe = subscribe;
		}

		public IDisposable Subscribe(IObserver<T> observer)
		{
			if (observer == null) throw new ArgumentNullException("observer");
			var auto = new AutoDetachObserver<T>(observer);
			auto.SetResource(subscribe(auto) ?? Disposable.Empty);
			return auto;
		}
	}

	/// <summary>The list of observers shared by Subject and the reactive properties and collections.</summary>
	internal sealed class ObserverList<T>
	{
		IObserver<T>[] observers = new IObserver<T>[0];

		public IDisposable Add(IObserver<T> observer)
		{
			var list = new List<IObserver<T>>(observers);
			list.Add(observer);
			observers = list.ToArray();
			return Disposable.Create(() => Remove(observer));
		}

		public void Remove(IObserver<T> observer)
		{
			var list = new List<IObserver<T>>(observers);
			var i = list.IndexOf(observer);
			if (i < 0) return;
			list.RemoveAt(i);
			observers = list.ToArray();
		}

		public IObserver<T>[] TakeAll()
		{
			var all = observers;
			observers = new IObserver<T>[0];
			return all;
		}

		public void OnNext(T value)
		{
			foreach (var o in observers) o.OnNext(value);
		}

		public void OnError(Exception error)
		{
			foreach (var o in TakeAll()) o.OnError(error);
		}

		public void OnCompleted()
		{
			foreach (var o in TakeAll()) o.OnCompleted();
		}
	}

	/// <summary>Subscribe overloads taking actions. An error without an onError handler is thrown.</summary>
	public static class ObservableExtensions
	{
		public static IDisposable Subscribe<T>(this IObservable<T> source)
		{
			return source.Subscribe(ObserverHelper.Create<T>(null, ObserverHelper.Throw, null));
		}

		public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext)
		{
			return source.Subscribe(ObserverHelper.Create(onNext, ObserverHelper.Throw, null));
		}

		public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext, Action<Exception> onError)
		{
			return source.Subscribe(ObserverHelper.Create(onNext, onError, null));
		}

		public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext, Action onCompleted)
		{
			return source.Subscribe(ObserverHelper.Create(onNext, ObserverHelper.Throw, onCompleted));
		}

		public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext, Action<Exception> onError, Action onCompleted)
		{
			return source.Subscribe(ObserverHelper.Create(onNext, onError, onCompleted));
		}
	}
}
