/*
 * Carries the criteria for querying system events: name, types, login, nodes, IP address, date and
 * time-of-day bounds, with optional paging and sorting.
 */
using System;
using System.Collections.Generic;

namespace Calvanex.Domain.Catalogue.Entities.Filters
{
    /// <summary>
    /// Фильтр для событий системы
    /// </summary>
    public class SystemEventFilter
    {
        public string Name { get; set; }

        /// <summary>
        /// Types and NodeIds are string collections, unlike the typed arrays of the security event
        /// filter.
        /// </summary>
        public ICollection<string> Types { get; set; }

        public string Login { get; set; }

        public ICollection<String> NodeIds { get; set; }

        public string IpAddress { get; set; }

        public DateTime? DateBegin { get; set; }

        public DateTime? DateEnd { get; set; }

        public TimeSpan? TimeBegin { get; set; }

        public TimeSpan? TimeEnd { get; set; }

        public Int32? PageSize { get; set; }

        public Int32? CurrentPage { get; set; }

        public String SortColumn { get; set; }

        public Boolean? SortAsc { get; set; }
    }
}
