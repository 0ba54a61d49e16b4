// Stand-in for UniRx (Subject): written from the game's callers, not from UniRx's source. No served package
// targets net35 with these types.
using System;

namespace UniRx
{
	/// <summary>An observer that passes what it receives to all its subscribers. After OnError/OnCompleted it
	/// drops its subscribers, ignores further calls and ends every later subscriber at once the same way.</summary>
	public class Subject<T> : IObserver<T>, IObservable<T>, IDisposable
	{
		readonly ObserverList<T> observers = new ObserverList<T>();
		bool stopped;
		bool disposed;
		Exception lastError;

		public void OnNext(T value)
		{
			if (stopped || disposed) return;
			observers.OnNext(value);
		}

		public void OnError(Exception error)
		{
			if (error == null) throw new ArgumentNullException("error");
			if (stopped || disposed) return;
			stopped = true;
			lastError = error;
			observers.OnError(error);
		}

		public void OnCompleted()
		{
			if (stopped || disposed) return;
			stopped = true;
			observers.OnCompleted();
		}

		public IDisposable Subscribe(IObserver<T> observer)
		{
			if (observer == null) throw new ArgumentNullException("observer");
			if (disposed) throw new ObjectDisposedException("Subject");
			if (stopped)
			{
				if (lastError != null) observer.OnError(lastError);
				else observer.OnCompleted();
				return Disposable.Empty;
			}
			return observers.Add(observer);
		}

		public void Dispose()
		{
			disposed = true;
			observers.TakeAll();
		}
	}
}
