// Stand-in for UniRx (ReactiveCollection, ReactiveDictionary, their read-only interfaces and event types):
// written from the game's callers, not from UniRx's source. No served package targets net35 with these types.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace UniRx
{
	public struct CollectionAddEvent<T>
	{
		public int Index { get; private set; }
		public T Value { get; private set; }

		public CollectionAddEvent(int index, T value)
			: this()
		{
			Index = index;
			Value = value;
		}

		public override string ToString() { return "Index:" + Index + " Value:" + Value; }
	}

	public struct CollectionRemoveEvent<T>
	{
		public int Index { get; private set; }
		public T Value { get; private set; }

		public CollectionRemoveEvent(int index, T value)
			: this()
		{
			Index = index;
			Value = value;
		}

		public override string ToString() { return "Index:" + Index + " Value:" + Value; }
	}

	public interface IReadOnlyReactiveCollection<T> : IEnumerable<T>
	{
		int Count { get; }
		T this[int index] { get; }
		IObservable<CollectionAddEvent<T>> ObserveAdd();
		IObservable<CollectionRemoveEvent<T>> ObserveRemove();
		IObservable<Unit> ObserveReset();
	}

	/// <summary>A list that reports each add, remove and clear (reset).</summary>
	[Serializable]
	public class ReactiveCollection<T> : Collection<T>, IReadOnlyReactiveCollection<T>, IDisposable
	{
		/// <summary>
		/// Setting an item through the indexer sends no event in this stub, and there is no way to
		/// observe moves or count changes; UniRx's ReactiveCollection reports a replaced item
		/// through ObserveReplace.
		/// </summary>
		[NonSerialized] Subject<CollectionAddEvent<T>> add;
		[NonSerialized] Subject<CollectionRemoveEvent<T>> remove;
		[NonSerialized] Subject<Unit> reset;
		[NonSerialized] bool disposed;

		protected override void ClearItems()
		{
			base.ClearItems();
			if (reset != null) reset.OnNext(Unit.Default);
		}

		protected override void InsertItem(int index, T item)
		{
			base.InsertItem(index, item);
			if (add != null) add.OnNext(new CollectionAddEvent<T>(index, item));
		}

		protected override void RemoveItem(int index)
		{
			var old = this[index];
			base.RemoveItem(index);
			if (remove != null) remove.OnNext(new CollectionRemoveEvent<T>(index, old));
		}

		public IObservable<CollectionAddEvent<T>> ObserveAdd()
		{
			if (disposed) return Observable.Empty<CollectionAddEvent<T>>();
			return add ?? (add = new Subject<CollectionAddEvent<T>>());
		}

		public IObservable<CollectionRemoveEvent<T>> ObserveRemove()
		{
			if (disposed) return Observable.Empty<CollectionRemoveEvent<T>>();
			return remove ?? (remove = new Subject<CollectionRemoveEvent<T>>());
		}

		public IObservable<Unit> ObserveReset()
		{
			if (disposed) return Observable.Empty<Unit>();
			return reset ?? (reset = new Subject<Unit>());
		}

		/// <summary>Completes every observer.</summary>
		public void Dispose()
		{
			if (disposed) return;
			disposed = true;
			if (add != null) add.OnCompleted();
			if (remove != null) remove.OnCompleted();
			if (reset != null) reset.OnCompleted();
		}
	}

	public struct DictionaryAddEvent<TKey, TValue>
	{
		public TKey Key { get; private set; }
		public TValue Value { get; private set; }

		public DictionaryAddEvent(TKey key, TValue value)
			: this()
		{
			Key = key;
			Value = value;
		}

		public override string ToString() { return "Key:" + Key + " Value:" + Value; }
	}

	public struct DictionaryRemoveEvent<TKey, TValue>
	{
		public TKey Key { get; private set; }
		public TValue Value { get; private set; }

		public DictionaryRemoveEvent(TKey key, TValue value)
			: this()
		{
			Key = key;
			Value = value;
		}

		public override string ToString() { return "Key:" + Key + " Value:" + Value; }
	}

	public interface IReadOnlyReactiveDictionary<TKey, TValue> : IEnumerable<KeyValuePair<TKey, TValue>>
	{
		int Count { get; }
		TValue this[TKey key] { get; }
		bool ContainsKey(TKey key);
		bool TryGetValue(TKey key, out TValue value);
		IObservable<DictionaryAddEvent<TKey, TValue>> ObserveAdd();
		IObservable<DictionaryRemoveEvent<TKey, TValue>> ObserveRemove();
		IObservable<Unit> ObserveReset();
	}

	/// <summary>A dictionary that reports each add (also through the indexer on a new key), remove and clear
	/// (reset).</summary>
	[Serializable]
	public class ReactiveDictionary<TKey, TValue> : IDictionary<TKey, TValue>, IReadOnlyReactiveDictionary<TKey, TValue>, IDisposable
	{
		readonly Dictionary<TKey, TValue> inner = new Dictionary<TKey, TValue>();
		/// <summary>
		/// The only observables here are add, remove and reset; UniRx's ReactiveDictionary also
		/// offers ObserveReplace and ObserveCountChanged.
		/// </summary>
		[NonSerialized] Subject<DictionaryAddEvent<TKey, TValue>> add;
		[NonSerialized] Subject<DictionaryRemoveEvent<TKey, TValue>> remove;
		[NonSerialized] Subject<Unit> reset;
		[NonSerialized] bool disposed;

		public TValue this[TKey key]
		{
			get { return inner[key]; }
			set
			{
				// Overwriting a key that already exists sends nothing in this stub, while UniRx
				// sends a replace event for it.
				var isNew = !inner.ContainsKey(key);
				inner[key] = value;
				if (isNew && add != null) add.OnNext(new DictionaryAddEvent<TKey, TValue>(key, value));
			}
		}

		public int Count { get { return inner.Count; } }

		public Dictionary<TKey, TValue>.KeyCollection Keys { get { return inner.Keys; } }

		public Dictionary<TKey, TValue>.ValueCollection Values { get { return inner.Values; } }

		ICollection<TKey> IDictionary<TKey, TValue>.Keys { get { return inner.Keys; } }

		ICollection<TValue> IDictionary<TKey, TValue>.Values { get { return inner.Values; } }

		bool ICollection<KeyValuePair<TKey, TValue>>.IsReadOnly { get { return false; } }

		public void Add(TKey key, TValue value)
		{
			inner.Add(key, value);
			if (add != null) add.OnNext(new DictionaryAddEvent<TKey, TValue>(key, value));
		}

		public void Clear()
		{
			inner.Clear();
			if (reset != null) reset.OnNext(Unit.Default);
		}

		public bool Remove(TKey key)
		{
			TValue old;
			if (!inner.TryGetValue(key, out old)) return false;
			inner.Remove(key);
			if (remove != null) remove.OnNext(new DictionaryRemoveEvent<TKey, TValue>(key, old));
			return true;
		}

		public bool ContainsKey(TKey key)
		{
			return inner.ContainsKey(key);
		}

		public bool TryGetValue(TKey key, out TValue value)
		{
			return inner.TryGetValue(key, out value);
		}

		public Dictionary<TKey, TValue>.Enumerator GetEnumerator()
		{
			return inner.GetEnumerator();
		}

		IEnumerator<KeyValuePair<TKey, TValue>> IEnumerable<KeyValuePair<TKey, TValue>>.GetEnumerator()
		{
			return inner.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return inner.GetEnumerator();
		}

		void ICollection<KeyValuePair<TKey, TValue>>.Add(KeyValuePair<TKey, TValue> item)
		{
			Add(item.Key, item.Value);
		}

		bool ICollection<KeyValuePair<TKey, TValue>>.Contains(KeyValuePair<TKey, TValue> item)
		{
			return ((ICollection<KeyValuePair<TKey, TValue>>)inner).Contains(item);
		}

		void ICollection<KeyValuePair<TKey, TValue>>.CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex)
		{
			((ICollection<KeyValuePair<TKey, TValue>>)inner).CopyTo(array, arrayIndex);
		}

		bool ICollection<KeyValuePair<TKey, TValue>>.Remove(KeyValuePair<TKey, TValue> item)
		{
			if (!((ICollection<KeyValuePair<TKey, TValue>>)inner).Contains(item)) return false;
			return Remove(item.Key);
		}

		public IObservable<DictionaryAddEvent<TKey, TValue>> ObserveAdd()
		{
			if (disposed) return Observable.Empty<DictionaryAddEvent<TKey, TValue>>();
			return add ?? (add = new Subject<DictionaryAddEvent<TKey, TValue>>());
		}

		public IObservable<DictionaryRemoveEvent<TKey, TValue>> ObserveRemove()
		{
			if (disposed) return Observable.Empty<DictionaryRemoveEvent<TKey, TValue>>();
			return remove ?? (remove = new Subject<DictionaryRemoveEvent<TKey, TValue>>());
		}

		public IObservable<Unit> ObserveReset()
		{
			if (disposed) return Observable.Empty<Unit>();
			return reset ?? (reset = new Subject<Unit>());
		}

		/// <summary>Completes every observer.</summary>
		public void Dispose()
		{
			if (disposed) return;
			disposed = true;
			if (add != null) add.OnCompleted();
			if (remove != null) remove.OnCompleted();
			if (reset != null) reset.OnCompleted();
		}
	}

	public static class EnumerableExtensions
	{
		/// <summary>A copy to walk while the source may change.</summary>
		public static IEnumerable<T> AsSafeEnumerable<T>(this IEnumerable<T> source)
		{
			return new List<T>(source).ToArray();
		}
	}
}
