/*
 * Hands out the items of a collection in rounds, shuffled each round if randomized. With
 * autoRestart, the queue refills from the collection once it is empty; without it, the queue runs
 * out. Dequeue counts Limit down only when a positive limit was given, and RestartLimit restores
 * it. A collection that is empty at construction makes HasItems false for good.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calvanex.Courses.Generation.Tickets
{
	internal class CycledQueue<T>
	{
		private static Random _rand = new Random();

		private IEnumerable<T> _collection;

		private Queue<T> _currentQueue;

		private bool _autoRestart;

		private bool _isLimitUsed;

		private int _limit;

		private bool _randomized;

		private bool _isInitialEmpty;

		public int Limit
		{
			get;
			private set;
		}

		public IEnumerable<T> BaseCollection
		{
			get;
			private set;
		}

		public Guid Id
		{
			get;
			private set;
		}

		public CycledQueue(IEnumerable<T> collection, int limit, bool randomized, bool autoRestart)
		{
			Id = Guid.NewGuid();
			BaseCollection = _collection = collection;
			Limit = _limit = limit;
			if (limit > 0)
			{
				_isLimitUsed = true;
			}
			_randomized = randomized;
			_autoRestart = autoRestart;
			Restart();
			if (_currentQueue.Count == 0)
			{
				_isInitialEmpty = true;
			}
		}

		public CycledQueue(IEnumerable<T> collection) : this(collection, 0, false, true)
		{
		}

		public CycledQueue(IEnumerable<T> collection, int limit) : this(collection, limit, true, false)
		{
		}

		private Queue<T> GetQueue()
		{
			IEnumerable<T> source;
			if (!_randomized)
			{
				source = _collection;
			}
			else
			{
				// A fresh random sort key per element shuffles the items, and the collection is
				// enumerated again on each restart.
				source = from e in _collection
						 orderby _rand.Next()
						 select e;
			}
			return new Queue<T>(source);
		}

		public bool HasItems
		{
			get
			{
				return !_isInitialEmpty && (_autoRestart || _currentQueue.Any());
			}
		}

		public int Count
		{
			get
			{
				return _currentQueue.Count;
			}
		}

		public void Restart()
		{
			_currentQueue = GetQueue();
		}

		public void RestartLimit()
		{
			Limit = _limit;
		}

		/// <summary>
		/// Without autoRestart, Queue.Dequeue throws InvalidOperationException on an empty queue,
		/// so check HasItems first. Limit is not clamped and can go below zero.
		/// </summary>
		public T Dequeue()
		{
			if (_autoRestart && !_currentQueue.Any())
			{
				Restart();
			}
			if (_isLimitUsed)
			{
				Limit--;
			}
			return _currentQueue.Dequeue();
		}
	}
}
