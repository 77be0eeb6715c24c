/*
 * Splits lists into consecutive chunks of a given size, where only the last chunk may be shorter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;

namespace JALNOTIX.Core.Extensions
{
    public static class ListExtensions
    {
        #region Method(s)

        /// <summary>
        /// Copies each chunk eagerly with GetRange; five items with maxSize 2 give [0,1], [2,3],
        /// [4].
        /// </summary>
        public static ICollection<ICollection<T>> ChunkBy<T>(this List<T> results, int maxSize)
        {
            var chunks = new Collection<ICollection<T>>();
            for (var i = 0; i < results.Count; i += maxSize)
            {
                chunks.Add(results.GetRange(i, Math.Min(maxSize, results.Count - i)));
            }
            return chunks;
        }

        /// <summary>
        /// Lazy version: each chunk is a Skip/Take query over the collection, evaluated only when
        /// that chunk is enumerated.
        /// </summary>
        public static IEnumerable<IEnumerable<T>> ChunkBy<T>(this ICollection<T> list, int size)
        {
            for (int i = 0; (i * size) < list.Count; i++)
                yield return list.Skip(i * size).Take(size);
        }

        #endregion Method(s)
    }
}
