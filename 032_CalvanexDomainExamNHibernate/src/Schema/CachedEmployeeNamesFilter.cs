using System.Collections.Generic;

namespace Calvanex.Domain.Exam.NHibernate.Schema
{
    /// <summary>
    /// Selects cached employees by a full-name pattern and/or within the groups a user may see.
    /// </summary>
    public class CachedEmployeeNamesFilter
    {
        public string NameSearch { get; set; }

        public int LimitForLookup { get; set; }

        public ICollection<int> AllowedGroupIds { get; set; }
    }
}
