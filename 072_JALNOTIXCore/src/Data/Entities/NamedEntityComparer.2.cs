/*
 * Orders items by their Name, putting null items after all non-null ones. Both items must
 * implement INamedEntity, or the name lookup fails.
 */
using System.Collections;
using System.Collections.Generic;

namespace JALNOTIX.Core.Data.Entities
{
	public class NamedEntityComparer<T> : IComparer<T>
	{
		public NamedEntityComparer()
		{
		}

		public int Compare(T x, T y)
		{
			INamedEntity x_named = x as INamedEntity;
			INamedEntity y_named = y as INamedEntity;

			if (x == null && y == null)
				return 0;
			// A null x compares greater than a non-null y, so null items end up last in an
			// ascending sort.
			if (x == null && y != null)
				return 1;
			if (x != null && y == null)
				return -1;

			// string.Compare is culture-sensitive and puts a null Name before any non-null name.
			return string.Compare(x_named.Name , y_named.Name );
		}
	}
}
