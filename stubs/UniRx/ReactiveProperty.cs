// Stand-in for UniRx (ReactiveProperty, ReadOnlyReactiveProperty, their interfaces and the typed
// Bool/Int/String properties): written from the game's callers, not from UniRx's source. No served package
// targets net35 with these types.
using System;
using System.Collections.Generic;

namespace UniRx
{
	public interface IReadOnlyReactiveProperty<T> : IObservable<T>
	{
		T Value { get; }
		bool HasValue { get; }
	}

	public interface IReactiveProperty<T> : IReadOnlyReactiveProperty<T>
	{
		new T Value { get; set; }
	}

	/// <summary>A value that notifies its subscribers when it changes. A subscriber gets the current value
	/// first; setting an equal value notifies nobody; SetValueAndForceNotify always notifies. Dispose
	/// completes the subscribers.</summary>
	[Serializable]
	public class ReactiveProperty<T> : IReactiveProperty<T>, IDisposable
	{
		static readonly IEqualityComparer<T> comparer = EqualityComparer<T>.Default;

		[UnityEngine.SerializeField] T value;
		[NonSerialized] ObserverList<T> observers;
		[NonSerialized] bool disposed;

		public ReactiveProperty()
			: this(default(T))
		{
		}

		public ReactiveProperty(T initialValue)
		{
			value = initialValue;
		}

		ObserverList<T> Observers
		{
			get { return observers ?? (observers = new ObserverList<T>()); }
		}

		public T Value
		{
			get { return value; }
			set
			{
				if (comparer.Equals(this.value, value)) return;
				SetValue(value);
				if (!disposed) Observers.OnNext(this.value);
			}
		}

		public bool HasValue { get { return true; } }

		/// <summary>Stores the value; subclasses may adjust it.</summary>
		protected virtual void SetValue(T value)
		{
			this.value = value;
		}

		public void SetValueAndForceNotify(T value)
		{
			SetValue(value);
			if (!disposed) Observers.OnNext(this.value);
		}

		public IDisposable Subscribe(IObserver<T> observer)
		{
			if (observer == null) throw new ArgumentNullException("observer");
			if (disposed)
			{
				observer.OnCompleted();
				return Disposable.Empty;
			}
			var subscription = Observers.Add(observer);
			observer.OnNext(value);
			return subscription;
		}

		public void Dispose()
		{
			Dispose(true);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposed) return;
			disposed = true;
			Observers.OnCompleted();
		}

		public override string ToString()
		{
			return value == null ? "(null)" : value.ToString();
		}
	}

	/// <summary>The latest value of a source observable. It has no value until the source emits; a subscriber
	/// gets the current value first if there is one; equal successive values are not repeated. The source's
	/// completion or error ends the subscribers.</summary>
	public class ReadOnlyReactiveProperty<T> : IReadOnlyReactiveProperty<T>, IDisposable
	{
		static readonly IEqualityComparer<T> comparer = EqualityComparer<T>.Default;

		readonly ObserverList<T> observers = new ObserverList<T>();
		readonly IDisposable sourceSubscription;
		T value;
		bool hasValue;
		bool stopped;
		Exception lastError;
		bool disposed;

		public ReadOnlyReactiveProperty(IObservable<T> source)
		{
			sourceSubscription = source.Subscribe(ObserverHelper.Create<T>(OnSourceNext, OnSourceError, OnSourceCompleted));
		}

		void OnSourceNext(T x)
		{
			if (hasValue && comparer.Equals(value, x)) return;
			value = x;
			hasValue = true;
			observers.OnNext(x);
		}

		void OnSourceError(Exception error)
		{
			stopped = true;
			lastError = error;
			observers.OnError(error);
		}

		void OnSourceCompleted()
		{
			stopped = true;
			observers.OnCompleted();
		}

		public T Value { get { return value; } }

		public bool HasValue { get { return hasValue; } }

		public IDisposable Subscribe(IObserver<T> observer)
		{
			if (observer == null) throw new ArgumentNullException("observer");
			if (hasValue) observer.OnNext(value);
			if (disposed || stopped)
			{
				if (lastError != null) observer.OnError(lastError);
				else observer.OnCompleted();
				return Disposable.Empty;
			}
			return observers.Add(observer);
		}

		public void Dispose()
		{
			if (disposed) return;
			disposed = true;
			if (sourceSubscription != null) sourceSubscription.Dispose();
			observers.OnCompleted();
		}

		public override string ToString()
		{
			return value == null ? "(null)" : value.ToString();
		}
	}

	[Serializable]
	public class BoolReactiveProperty : ReactiveProperty<bool>
	{
		public BoolReactiveProperty() { }
		public BoolReactiveProperty(bool initialValue) : base(initialValue) { }
	}

	[Serializable]
	public class IntReactiveProperty : ReactiveProperty<int>
	{
		public IntReactiveProperty() { }
		public IntReactiveProperty(int initialValue) : base(initialValue) { }
	}

	[Serializable]
	public class StringReactiveProperty : ReactiveProperty<string>
	{
		public StringReactiveProperty() { }
		public StringReactiveProperty(string initialValue) : base(initialValue) { }
	}

	public static class ReactivePropertyExtensions
	{
		public static ReadOnlyReactiveProperty<T> ToReadOnlyReactiveProperty<T>(this IObservable<T> source)
		{
			return new ReadOnlyReactiveProperty<T>(source);
		}

		/// <summary>Leaves out the current value a property sends on subscribe; later changes pass.</summary>
		public static IObservable<T> SkipLatestValueOnSubscribe<T>(this IReadOnlyReactiveProperty<T> source)
		{
			return Observable.Create<T>(o =>
			{
				var skip = source.HasValue;
				return source.Subscribe(ObserverHelper.Create<T>(x =>
				{
					if (skip)
					{
						skip = false;
						return;
					}
					o.OnNext(x);
				}, o.OnError, o.OnCompleted));
			});
		}
	}
}
