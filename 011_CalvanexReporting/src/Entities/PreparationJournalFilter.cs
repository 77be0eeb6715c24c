/*
 * Holds the search criteria for the preparation journal: text fields for employee, company,
 * placement, number and SNILS value, ID lists carried as single strings, an optional date range,
 * typed per-user group and study-flow ID lists, and optional page size and page number.
 */
using System;
using System.Collections.Generic;

namespace Calvanex.Reporting.Entities
{
    public class PreparationJournalFilter
    {
        public string EmployeeFullName { set; get; }

        public string CompanyName { set; get; }

        public string PlacementName { set; get; }

        /// <summary>
        /// These three ID properties are plain strings, unlike the typed per-user lists further
        /// down.
        /// </summary>
        public string StudyFlowIds { set; get; }

        public string GroupIds { set; get; }

        public string AppointmentIds { set; get; }

        public string Number { set; get; }

        public string SnilsValue { set; get; }

        public DateTime? DateBegin { set; get; }

        public DateTime? DateEnd { set; get; }

        public IList<int> GroupIdsForUser { set; get; }

        public IList<Guid> StudyFlowIdsForUser { set; get; }

        public int? PageSize { set; get; }

        public int? CurrentPage { set; get; }
    }
}
