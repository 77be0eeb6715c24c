/*
 * Carries the criteria for querying security policy events: event types, date and time-of-day
 * bounds, IP address, login, node ids, privacy and failed-authentication flags, plus paging and
 * sorting.
 */
using System;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Common.Security;

namespace Calvanex.Domain.Catalogue.Entities.Filters
{
    /// <summary>
    /// Используется для фильтрации информации о событиях политики безопасности.
    /// </summary>
    public class SecurityEventFilter
    {
        public SecurityEventType[] EventTypes { get; set; }

        /// <summary>
        /// Dates and times of day are kept as separate nullable values, so each of the four bounds
        /// can be given or left unset on its own.
        /// </summary>
        public DateTime? DateBegin { get; set; }

        public DateTime? DateEnd { get; set; }

        public TimeSpan? TimeBegin { get; set; }

        public TimeSpan? TimeEnd { get; set; }

        public string IpAddress { get; set; }

        public string SystemUserLogin { get; set; }

        public Guid[] NodeIds { get; set; }

        public bool OnlyNotPrivate { get; set; }

        /// <summary>
        /// Начальная дата с которой нужно захватывать события системы.
        /// </summary>
        public DateTime? TimeStampBegin { get; set; }
        
        /// <summary>
        /// Paging and sort direction are nullable here, unlike the plain integer Skip and Take of
        /// the user branch filter.
        /// </summary>
        public Int32? PageSize { get; set; }
        
        public Int32? CurrentPage { get; set; }
        
        public String SortColumn { get; set; } 

        public Boolean? SortAsc { get; set; }

        public Boolean SearchFailedAuth { get; set; }
    }
}
