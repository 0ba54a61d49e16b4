/*
 * Lets subclasses support foreach without writing their own IEnumerator. GetEnumerator takes a
 * fresh raw iterator from the subclass and wraps it in a private Enumerator. That Enumerator
 * forwards Current, MoveNext and Reset back to the subclass, which can convert each raw element,
 * for example by wrapping it, before the caller sees it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public abstract class CollectionBase : IEnumerable
{
    public IEnumerator GetEnumerator()
    {
        return new Enumerator(this, this.GetIterator());
    }

    protected abstract IEnumerator GetIterator();
    protected abstract object Current(IEnumerator iterator);
    protected abstract bool MoveNext(IEnumerator iterator);
    protected abstract void Reset(IEnumerator iterator);

    private class Enumerator : IEnumerator
    {
        private CollectionBase collection;
        private IEnumerator iterator;

        public Enumerator(CollectionBase collection, IEnumerator iterator)
        {
            this.collection = collection;
            this.iterator = iterator;
        }

        public object Current
        {
            get
            {
                return this.collection.Current(this.iterator);
            }
        }

        public bool MoveNext()
        {
            return this.collection.MoveNext(this.iterator);
        }

        public void Reset()
        {
            this.collection.Reset(this.iterator);
        }
    }
}
