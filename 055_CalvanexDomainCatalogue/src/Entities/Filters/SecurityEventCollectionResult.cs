/*
 * Pairs a sequence of security events with an integer count for one page of results.
 */
using System.Collections.Generic;

namespace Calvanex.Domain.Catalogue.Entities.Filters
{
    /// <summary>
    /// Данные каждой страницы
    /// </summary>
    public class SecurityEventCollectionResult
    {
        public IEnumerable<SecurityEvent> Entities { get; set; }

        public int Count { get; set; }
    }
}
