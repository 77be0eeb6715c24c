/*
 * Holds one cached object with its last-use time and a state. Touch marks the entry Alive,
 * refreshes the time and returns the object. Recycle backdates the entry so the next sweep expires
 * it. Dispose marks it Removing and disposes an IDisposable object; after that, Touch returns null
 * and Recycle does nothing.
 */
using System;

namespace Calvanex.Courses.Caching {
	public enum CoursesCacheEntryState {
		Alive,
		Recicled,
		Removing
	}

	public class CoursesCacheEntry : IDisposable {
		public IUnique Touch() {
			if (State == CoursesCacheEntryState.Removing)
				return null;

			State = CoursesCacheEntryState.Alive;
			TimeStamp = DateTime.Now;

			return CachedObject;
		}

		public CoursesCacheEntryState State { get; private set; }
		public IUnique CachedObject { get; private set; }
		public DateTime TimeStamp { get; private set; }

		public void Recycle() {
			if (State == CoursesCacheEntryState.Removing)
				return;

			TimeStamp = DateTime.MinValue;
			State = CoursesCacheEntryState.Recicled;
		}

		public CoursesCacheEntry(IUnique uniqueObject) {
			CachedObject = uniqueObject;
			TimeStamp = DateTime.Now;
		}

		public void Dispose() {
			Recycle();
			State = CoursesCacheEntryState.Removing;

			var disposable = CachedObject as IDisposable;
			if (disposable is IDisposable)
				disposable.Dispose();
		}
	}
}
