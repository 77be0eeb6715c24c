/*
 * Declares name lookups over preparation results. Every method takes a text filter, and all except
 * GetCoursesName also cap the number of results with a limit.
 */
using System.Collections.Generic;

namespace Calvanex.Domain.Exam.NHibernate.Repositories
{
    /// <summary>
    /// Names found among the preparation results, for the lookups.
    /// </summary>
    public interface IDisconnectedPrepareResultRepository
    {
        IEnumerable<string> GetLimitedCompaniesName(string filter, int limit);

        IEnumerable<string> GetLimitedPlacementsName(string filter, int limit);

        IEnumerable<string> GetLimitedProfilesName(string filter, int limit);

        IEnumerable<string> SearchEmployeeNames(string filter, int limit);

        IEnumerable<string> GetCoursesName(string filter);
    }
}
