/*
 * Queries archived profile results. Two Filter overloads return a flat page or a grouped page
 * depending on the paging type passed. Other methods load one result's info by id or the course
 * results of a profile result. LookupEmployeesNames takes group, study-flow and profile ids, a
 * filter string and a limit.
 */
using System;
using System.Collections.Generic;
using Calvanex.Domain.Common;
using Calvanex.Domain.Exam.Entities.Pseudo;
using Calvanex.Domain.Exam.NHibernate.Schema;
using Calvanex.Domain.Exam.ProfileResults;

namespace Calvanex.Domain.Exam.NHibernate.ProfileResults
{
    public interface IProfileResultArchiveProvider
    {
        EntitiesPage<ArchiveProfileResult> Filter(ProfileResultsFilter filter, PagingValues paging);

        GroupedEntitiesPage<ArchiveProfileResult> Filter(ProfileResultsFilter filter, GroupingPagingValues paging);

        ArchiveProfileResultInfo GetProfileResultInfo(Int32 profileResultId);

        IEnumerable<ArchiveCourseResult> GetEmployeeProfileResultCourses(ProfileResultSchema profileResult);

        ICollection<string> LookupEmployeesNames(ICollection<int> groupIds,
            ICollection<Guid> studyFlows,
            ICollection<int> profileIds,
            string filter, int limit);
    }
}
