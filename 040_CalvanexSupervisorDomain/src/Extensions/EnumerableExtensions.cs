using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Calvanex.Supervisor.Domain.Extensions
{
    public static class EnumerableExtensions
    {
        /// <summary>
        /// Runs the action for every item at once and completes when all have completed.
        /// </summary>
        public static Task ForEachAsync<T>(this IEnumerable<T> source, Func<T, Task> action)
        {
            return Task.WhenAll(source.Select(action).ToList());
        }
    }
}
