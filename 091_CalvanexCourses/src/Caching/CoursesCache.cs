/*
 * Keeps one process-wide cache of entries keyed by IUnique, with a background thread that sweeps
 * out and disposes entries older than MaxEntryAge. Add and ObtainObject refresh an entry's
 * timestamp, while Remove and Evict take an entry out of use. Every public call holds the read
 * lock of _cleanUpSync, so those calls run side by side. The sweep holds the write lock while it
 * replaces _cache with a filtered copy.
 */
using System;
using System.Linq;
using System.Threading;
using System.Collections.Concurrent;

namespace Calvanex.Courses.Caching {
	public static class CoursesCache {
		static CoursesCache() {
			_cleanUpSync = new ReaderWriterLockSlim();

			_cache = new ConcurrentDictionary<IUnique, CoursesCacheEntry>(new UniqueEqualityComparer());
			_event = new AutoResetEvent(false);

			Thread cleanup = new Thread(CleanUpWorker);
			cleanup.IsBackground = true;

			_cleanUp = cleanup;
			_cleanUp.Start();
		}

		static ReaderWriterLockSlim _cleanUpSync;

		/// <summary>
		/// In milliseconds: an entry expires 15 minutes after its last touch, and sweeps run at
		/// least every 5 minutes.
		/// </summary>
		public const int MaxEntryAge = 900000;
		public const int CleanUpInterval = 300000;

		static Thread _cleanUp;
		static AutoResetEvent _event;
		static ConcurrentDictionary<IUnique, CoursesCacheEntry> _cache;

		public static void Remove(CoursesCacheEntry entry) {
			if (entry.State == CoursesCacheEntryState.Removing)
				return;

			_cleanUpSync.EnterReadLock();
			try {
				// Recycle backdates the entry to DateTime.MinValue, and the signal wakes the sweep
				// now, which then disposes the entry.
				entry.Recycle();
				_event.Set();
			} finally {
				_cleanUpSync.ExitReadLock();
			}
		}

		/// <summary>
		/// Takes the entry of the key out of the cache, so that the next read loads it anew.
		/// </summary>
		public static void Evict(IUnique key) {
			_cleanUpSync.EnterReadLock();
			try {
				CoursesCacheEntry entry;
				if (_cache.TryRemove(key, out entry))
					entry.Recycle();
			} finally {
				_cleanUpSync.ExitReadLock();
			}
		}

		public static CoursesCacheEntry Add(IUnique unique) {
			CoursesCacheEntry entry;
			_cleanUpSync.EnterReadLock();
			try {
				bool created = false;
				entry = _cache.GetOrAdd(unique,
					u => { created = true; return new CoursesCacheEntry(u); });

				if (!created)
					entry.Touch();
			} finally {
				_cleanUpSync.ExitReadLock();
			}
			return entry;
		}

		public static IUnique ObtainObject(IUnique key) {
			CoursesCacheEntry entry;
			IUnique unique = null;
			_cleanUpSync.EnterReadLock();
			try {
				if (_cache.TryGetValue(key, out entry))
					unique = entry.Touch();
			} finally {
				_cleanUpSync.ExitReadLock();
			}
			return unique;
		}

		static bool DisposeIfOld(DateTime now, CoursesCacheEntry entry) {
			// Example: an entry last touched at 10:00 is 1200000 ms old at a 10:20 sweep, so it is
			// disposed and left out of the new dictionary.
			bool oldEntry = (now - entry.TimeStamp).TotalMilliseconds >
				MaxEntryAge;

			if (oldEntry)
				entry.Dispose();

			return oldEntry;
		}

		static void CleanUpWorker() {
			while (true) {
				_event.WaitOne(CleanUpInterval);
				DateTime now = DateTime.Now;
				_cleanUpSync.EnterWriteLock();

				try {
					_cache = new ConcurrentDictionary<IUnique, CoursesCacheEntry>(
						_cache.Where(pair => !DisposeIfOld(now, pair.Value)),
						new UniqueEqualityComparer()
					);
				} finally {
					_cleanUpSync.ExitWriteLock();
				}
			}
		}
	}
}
