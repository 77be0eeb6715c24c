using System.Collections.Generic;

namespace Calvanex.Domain.Exam.NHibernate.Schema
{
    /// <summary>
    /// Selects cached companies by their full name and/or among the names a user may see.
    /// </summary>
    public class CachedCompanyNamesFilter
    {
        public string NameSearch { get; set; }

        public int LimitForLookup { get; set; }

        public ICollection<string> AllowedCompaniesNames { get; set; }
    }
}
