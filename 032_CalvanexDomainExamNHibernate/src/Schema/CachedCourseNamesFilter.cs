using System.Collections.Generic;

namespace Calvanex.Domain.Exam.NHibernate.Schema
{
    /// <summary>
    /// Selects cached courses by name, leaving out given ids, within a date range
    /// ("dd.MM.yyyy" strings), optionally ordered by code.
    /// </summary>
    public class CachedCourseNamesFilter
    {
        public string NameSearch { get; set; }

        public IEnumerable<string> IdsToExclude { get; set; }

        public string StartDate { get; set; }

        public string EndDate { get; set; }

        public bool OrderByCode { get; set; }
    }
}
