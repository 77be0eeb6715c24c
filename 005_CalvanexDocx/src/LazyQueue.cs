using System;
using System.Collections.Generic;

namespace Calvanex.Docx
{
    /// <summary>
    /// A queue over a sequence that is read only as far as it is taken.
    /// </summary>
    internal class LazyQueue<T>
    {
        private readonly IEnumerator<T> _source;
        private bool _hasNext;

        public LazyQueue(IEnumerable<T> items)
        {
            _source = items.GetEnumerator();
        }

        public bool TryPeek(out T item)
        {
            if (!_hasNext)
            {
                _hasNext = _source.MoveNext();
            }

            item = _hasNext ? _source.Current : default(T);
            return _hasNext;
        }

        public T Dequeue()
        {
            if (!TryPeek(out var item))
            {
                throw new InvalidOperationException("The queue is empty");
            }

            _hasNext = false;
            return item;
        }
    }
}
