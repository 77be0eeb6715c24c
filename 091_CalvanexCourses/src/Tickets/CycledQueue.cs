/*
 * Hands out the items of a collection one at a time, optionally shuffled and capped, and can
 * refill itself from that collection. The ticket generators nest it: an outer auto-restarting
 * queue holds the per-topic queues.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calvanex.Courses.Tickets
{
    class CycledQueue<T>
    {
        /// <summary>
        /// One generator is shared by every instance of the same closed generic type.
        /// </summary>
        static Random _rand;
        static CycledQueue()
        {
            _rand = new Random();
        }

        private IEnumerable<T> _collection;
        private Queue<T> _currentQueue;
        private bool _autoRestart;

        private bool _isInitialEmpty;

        public IEnumerable<T> BaseCollection { get; private set; }

        public CycledQueue(IEnumerable<T> collection, int limit, bool randomized, bool autoRestart)
        {
            BaseCollection = _collection = collection;

            // These sequences stay lazy, so every Restart enumerates them again: a randomized
            // queue gets a new shuffle and a fresh Take of limit items each time.
            if (randomized)
                _collection = _collection.OrderBy(e => _rand.Next());

            if (limit != 0)
                _collection = _collection.Take(limit);

            _autoRestart = autoRestart;

            _currentQueue = new Queue<T>(_collection);

            if (_currentQueue.Count == 0)
                _isInitialEmpty = true;
        }

        public CycledQueue(IEnumerable<T> collection)
            : this(collection, 0, false, true)
        {
        }

        public CycledQueue(IEnumerable<T> collection, int limit)
            : this(collection, limit, true, false)
        {
        }

        public bool HasItems
        {
            // Stays false for good if the first fill was empty. Otherwise it is always true with
            // auto-restart, or true only while the current round lasts.
            get { return !_isInitialEmpty && (_autoRestart || _currentQueue.Any()); }
        }
        public void Restart()
        {
            _currentQueue = new Queue<T>(_collection);
        }

        public T Dequeue()
        {
            if (_autoRestart && !_currentQueue.Any())
                Restart();

            return _currentQueue.Dequeue();
        }
    }
}
