// Stand-in for UniRx (Disposable, CompositeDisposable, SerialDisposable and the internal single-assignment
// holder): written from the game's callers, not from UniRx's source. No served package targets net35 with these types.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UniRx
{
	/// <summary>Factories of disposables.</summary>
	public static class Disposable
	{
		internal static readonly IDisposable Empty = new EmptyDisposable();

		/// <summary>Runs the action on the first Dispose only.</summary>
		public static IDisposable Create(Action disposeAction)
		{
			return new ActionDisposable(disposeAction);
		}

		sealed class EmptyDisposable : IDisposable
		{
			public void Dispose() { }
		}

		sealed class ActionDisposable : ICancelable
		{
			Action action;

			public ActionDisposable(Action action)
			{
				this.action = action;
			}

			public bool IsDisposed { get { return action == null; } }

			public void Dispose()
			{
				var a = action;
				action = null;
				if (a != null) a();
			}
		}
	}

	/// <summary>A flag that becomes set on Dispose; backs CancellationToken.</summary>
	internal sealed class BooleanDisposable : ICancelable
	{
		public bool IsDisposed { get; private set; }

		public void Dispose()
		{
			IsDisposed = true;
		}
	}

	/// <summary>Holds one disposable set once; a disposable set after Dispose is disposed at once.</summary>
	internal sealed class SingleAssignmentDisposable : ICancelable
	{
		IDisposable current;
		bool disposed;

		public bool IsDisposed { get { return disposed; } }

		public IDisposable Disposable
		{
			get { return current; }
			set
			{
				if (disposed)
				{
					if (value != null) value.Dispose();
					return;
				}
				current = value;
			}
		}

		public void Dispose()
		{
			if (disposed) return;
			disposed = true;
			var c = current;
			current = null;
			if (c != null) c.Dispose();
		}
	}

	/// <summary>Holds one disposable at a time; setting a new one disposes the previous one.</summary>
	public sealed class SerialDisposable : ICancelable
	{
		IDisposable current;
		bool disposed;

		public bool IsDisposed { get { return disposed; } }

		public IDisposable Disposable
		{
			get { return current; }
			set
			{
				if (disposed)
				{
					if (value != null) value.Dispose();
					return;
				}
				var old = current;
				current = value;
				if (old != null) old.Dispose();
			}
		}

		public void Dispose()
		{
			if (disposed) return;
			disposed = true;
			var c = current;
			current = null;
			if (c != null) c.Dispose();
		}
	}

	/// <summary>A group of disposables disposed together. Clear disposes the items and keeps the group usable;
	/// Dispose disposes them and every item added later.</summary>
	public sealed class CompositeDisposable : ICollection<IDisposable>, ICancelable
	{
		readonly List<IDisposable> items;
		bool disposed;

		public CompositeDisposable()
		{
			items = new List<IDisposable>();
		}

		/// <summary>The capacity is only an initial size.</summary>
		public CompositeDisposable(int capacity)
		{
			items = new List<IDisposable>(capacity);
		}

		public CompositeDisposable(params IDisposable[] disposables)
		{
			items = new List<IDisposable>(disposables);
		}

		public bool IsDisposed { get { return disposed; } }

		public int Count { get { return items.Count; } }

		public bool IsReadOnly { get { return false; } }

		public void Add(IDisposable item)
		{
			if (item == null) throw new ArgumentNullException("item");
			if (disposed)
			{
				item.Dispose();
				return;
			}
			items.Add(item);
		}

		/// <summary>Removes the item and disposes it.</summary>
		public bool Remove(IDisposable item)
		{
			if (item == null) throw new ArgumentNullException("item");
			if (disposed) return false;
			var removed = items.Remove(item);
			if (removed) item.Dispose();
			return removed;
		}

		public void Clear()
		{
			var copy = items.ToArray();
			items.Clear();
			foreach (var d in copy) d.Dispose();
		}

		public void Dispose()
		{
			if (disposed) return;
			disposed = true;
			Clear();
		}

		public bool Contains(IDisposable item)
		{
			return items.Contains(item);
		}

		public void CopyTo(IDisposable[] array, int arrayIndex)
		{
			items.CopyTo(array, arrayIndex);
		}

		public IEnumerator<IDisposable> GetEnumerator()
		{
			return new List<IDisposable>(items).GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
