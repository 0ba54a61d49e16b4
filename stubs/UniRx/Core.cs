// Stand-in for UniRx (core types: IObservable, IObserver, Unit, Tuple, CancellationToken, FrameCountType):
// written from the game's callers, not from UniRx's source. No served package targets net35 with these types.
using System;
using System.Collections.Generic;

namespace UniRx
{
	/// <summary>A push-based source of values; the game's files bind this name from <c>using UniRx;</c>.</summary>
	public interface IObservable<out T>
	{
		IDisposable Subscribe(IObserver<T> observer);
	}

	/// <summary>Receives the values, the error or the completion of an observable.</summary>
	public interface IObserver<in T>
	{
		void OnNext(T value);
		void OnError(Exception error);
		void OnCompleted();
	}

	/// <summary>The value of an event that carries nothing.</summary>
	[Serializable]
	public struct Unit : IEquatable<Unit>
	{
		static readonly Unit @default = new Unit();

		public static Unit Default { get { return @default; } }

		public static bool operator ==(Unit first, Unit second) { return true; }
		public static bool operator !=(Unit first, Unit second) { return false; }

		public bool Equals(Unit other) { return true; }
		public override bool Equals(object obj) { return obj is Unit; }
		public override int GetHashCode() { return 0; }
		public override string ToString() { return "()"; }
	}

	/// <summary>Which point of the frame a frame-based operator waits for.</summary>
	public enum FrameCountType
	{
		Update,
		FixedUpdate,
		EndOfFrame,
	}

	/// <summary>Tells a coroutine started by FromCoroutine/FromMicroCoroutine that its subscription was disposed.</summary>
	public struct CancellationToken
	{
		readonly ICancelable source;

		internal CancellationToken(ICancelable source)
		{
			this.source = source;
		}

		public bool IsCancellationRequested
		{
			get { return source != null && source.IsDisposed; }
		}
	}

	/// <summary>A disposable that can tell whether it has been disposed.</summary>
	internal interface ICancelable : IDisposable
	{
		bool IsDisposed { get; }
	}

	/// <summary>Factory of tuples.</summary>
	public static class Tuple
	{
		/// <summary>
		/// Only two to four items are supported here. UniRx's Tuple.Create also has overloads for
		/// one item and for up to eight.
		/// </summary>
		public static Tuple<T1, T2> Create<T1, T2>(T1 item1, T2 item2)
		{
			return new Tuple<T1, T2>(item1, item2);
		}

		public static Tuple<T1, T2, T3> Create<T1, T2, T3>(T1 item1, T2 item2, T3 item3)
		{
			return new Tuple<T1, T2, T3>(item1, item2, item3);
		}

		public static Tuple<T1, T2, T3, T4> Create<T1, T2, T3, T4>(T1 item1, T2 item2, T3 item3, T4 item4)
		{
			return new Tuple<T1, T2, T3, T4>(item1, item2, item3, item4);
		}

		internal static bool Eq<T>(T a, T b)
		{
			return EqualityComparer<T>.Default.Equals(a, b);
		}

		internal static int Hash<T>(T a)
		{
			return a == null ? 0 : EqualityComparer<T>.Default.GetHashCode(a);
		}
	}

	[Serializable]
	public struct Tuple<T1, T2> : IEquatable<Tuple<T1, T2>>
	{
		readonly T1 item1;
		readonly T2 item2;

		public Tuple(T1 item1, T2 item2)
		{
			this.item1 = item1;
			this.item2 = item2;
		}

		public T1 Item1 { get { return item1; } }
		public T2 Item2 { get { return item2; } }

		public bool Equals(Tuple<T1, T2> other)
		{
			return Tuple.Eq(item1, other.item1) && Tuple.Eq(item2, other.item2);
		}

		public override bool Equals(object obj) { return obj is Tuple<T1, T2> && Equals((Tuple<T1, T2>)obj); }

		public override int GetHashCode()
		{
			return Tuple.Hash(item1) * 31 + Tuple.Hash(item2);
		}

		public override string ToString()
		{
			return "(" + item1 + ", " + item2 + ")";
		}
	}

	[Serializable]
	public struct Tuple<T1, T2, T3> : IEquatable<Tuple<T1, T2, T3>>
	{
		readonly T1 item1;
		readonly T2 item2;
		readonly T3 item3;

		public Tuple(T1 item1, T2 item2, T3 item3)
		{
			this.item1 = item1;
			this.item2 = item2;
			this.item3 = item3;
		}

		public T1 Item1 { get { return item1; } }
		public T2 Item2 { get { return item2; } }
		public T3 Item3 { get { return item3; } }

		public bool Equals(Tuple<T1, T2, T3> other)
		{
			return Tuple.Eq(item1, other.item1) && Tuple.Eq(item2, other.item2) && Tuple.Eq(item3, other.item3);
		}

		public override bool Equals(object obj) { return obj is Tuple<T1, T2, T3> && Equals((Tuple<T1, T2, T3>)obj); }

		public override int GetHashCode()
		{
			return (Tuple.Hash(item1) * 31 + Tuple.Hash(item2)) * 31 + Tuple.Hash(item3);
		}

		public override string ToString()
		{
			return "(" + item1 + ", " + item2 + ", " + item3 + ")";
		}
	}

	[Serializable]
	public struct Tuple<T1, T2, T3, T4> : IEquatable<Tuple<T1, T2, T3, T4>>
	{
		readonly T1 item1;
		readonly T2 item2;
		readonly T3 item3;
		readonly T4 item4;

		public Tuple(T1 item1, T2 item2, T3 item3, T4 item4)
		{
			this.item1 = item1;
			this.item2 = item2;
			this.item3 = item3;
			this.item4 = item4;
		}

		public T1 Item1 { get { return item1; } }
		public T2 Item2 { get { return item2; } }
		public T3 Item3 { get { return item3; } }
		public T4 Item4 { get { return item4; } }

		public bool Equals(Tuple<T1, T2, T3, T4> other)
		{
			return Tuple.Eq(item1, other.item1) && Tuple.Eq(item2, other.item2)
				&& Tuple.Eq(item3, other.item3) && Tuple.Eq(item4, other.item4);
		}

		public override bool Equals(object obj) { return obj is Tuple<T1, T2, T3, T4> && Equals((Tuple<T1, T2, T3, T4>)obj); }

		public override int GetHashCode()
		{
			return ((Tuple.Hash(item1) * 31 + Tuple.Hash(item2)) * 31 + Tuple.Hash(item3)) * 31 + Tuple.Hash(item4);
		}

		public override string ToString()
		{
			return "(" + item1 + ", " + item2 + ", " + item3 + ", " + item4 + ")";
		}
	}
}
