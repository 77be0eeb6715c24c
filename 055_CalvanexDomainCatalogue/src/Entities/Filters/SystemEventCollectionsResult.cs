/*
 * Pairs a sequence of system events with an integer count for one page of results.
 */
using System.Collections.Generic;

namespace Calvanex.Domain.Catalogue.Entities.Filters
{
    /// <summary>
    /// Данные каждой страницы
    /// </summary>
    public class SystemEventCollectionsResult
    {
        public IEnumerable<SystemEvent> Entities { get; set; }

        public int Count { get; set; }
    }
}
