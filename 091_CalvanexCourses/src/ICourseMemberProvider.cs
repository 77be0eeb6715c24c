/*
 * Gives access to one kind of course member by index or by id, and returns a reordered provider
 * for a seed.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Calvanex.Courses {
	public interface ICourseMemberProvider<T> : IEnumerable<T> {
		int Count {
			get;
		}

		bool Contains(Guid guid);

		T GetById(Guid guid);
		T GetAtIndex(int index);

		ICourseMemberProvider<T> Randomize(int seed);
	}
}
