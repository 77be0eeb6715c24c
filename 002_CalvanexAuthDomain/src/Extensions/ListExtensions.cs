/*
 * Splits a list into consecutive copied chunks of at most maxSize items: 7 items with maxSize 3
 * give 3, 3 and 1, and an empty list gives none.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Calvanex.Auth.Domain.Extensions
{
    public static class ListExtensions
    {
        public static ICollection<ICollection<T>> ChunkBy<T>(this List<T> results, int maxSize)
        {
            var result = new Collection<ICollection<T>>();

            // maxSize must be positive, because at zero i never advances and the loop does not
            // end.
            for (var i = 0; i < results.Count; i += maxSize)
            {
                result.Add(results.GetRange(i, Math.Min(maxSize, results.Count - i)));
            }

            return result;
        }
    }
}
