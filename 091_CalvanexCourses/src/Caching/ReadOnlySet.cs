/*
 * Wraps an ISet<T> so callers can query it but not change it through the wrapper. Every mutating
 * member throws NotSupportedException, and each query, enumeration, Count and CopyTo passes
 * straight to the wrapped set. The wrapper keeps the set it was given rather than copying it.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Calvanex.Courses.Caching {
	public class ReadOnlySet<T> : ISet<T> {
		ISet<T> _realSet;

		public ReadOnlySet(ISet<T> realSet) {
			_realSet = realSet;
		}

		public bool Add(T item) {
			throw new NotSupportedException("Set is read only");
		}

		/// <summary>
		/// This explicit form is needed because ISet&lt;T&gt;.Add returns bool while
		/// ICollection&lt;T&gt;.Add returns void; both throw.
		/// </summary>
		void ICollection<T>.Add(T item) {
			throw new NotSupportedException("Set is read only");
		}

		public void UnionWith(IEnumerable<T> other) {
			throw new NotSupportedException("Set is read only");
		}

		public void IntersectWith(IEnumerable<T> other) {
			throw new NotSupportedException("Set is read only");
		}

		public void ExceptWith(IEnumerable<T> other) {
			throw new NotSupportedException("Set is read only");
		}

		public void SymmetricExceptWith(IEnumerable<T> other) {
			throw new NotSupportedException("Set is read only");
		}

		public bool IsSubsetOf(IEnumerable<T> other) {
			return _realSet.IsSubsetOf(other);
		}

		public bool IsSupersetOf(IEnumerable<T> other) {
			return _realSet.IsSupersetOf(other);
		}

		public bool IsProperSupersetOf(IEnumerable<T> other) {
			return _realSet.IsProperSupersetOf(other);
		}

		public bool IsProperSubsetOf(IEnumerable<T> other) {
			return _realSet.IsProperSubsetOf(other);
		}

		public bool Overlaps(IEnumerable<T> other) {
			return _realSet.Overlaps(other);
		}

		public bool SetEquals(IEnumerable<T> other) {
			return _realSet.SetEquals(other);
		}

		/// <summary>
		/// The public GetEnumerator is the non-generic one, so foreach over a ReadOnlySet&lt;T&gt;
		/// variable yields object, while foreach through ISet&lt;T&gt; or IEnumerable&lt;T&gt; gets
		/// the typed enumerator.
		/// </summary>
		public IEnumerator GetEnumerator() {
			return _realSet.GetEnumerator();
		}

		IEnumerator<T> IEnumerable<T>.GetEnumerator() {
			return _realSet.GetEnumerator();
		}

		public void Clear() {
			throw new NotSupportedException("Set is read only");
		}

		public bool Contains(T item) {
			return _realSet.Contains(item);
		}

		public void CopyTo(T[] array, int arrayIndex) {
			_realSet.CopyTo(array, arrayIndex);
		}

		public bool Remove(T item) {
			throw new NotSupportedException("Set is read only");
		}

		public int Count {
			get { return _realSet.Count; }
		}

		public bool IsReadOnly {
			// Reports true whatever the wrapped set reports.
			get { return true; }
		}
	}
}
