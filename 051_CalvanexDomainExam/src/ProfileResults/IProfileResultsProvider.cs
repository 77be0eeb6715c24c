/*
 * Queries monitoring profile results. Filter has three overloads, with no paging, flat paging or
 * grouped paging, and each returns pages of flattened results. The provider also returns one
 * employee's profile info and looks up employee names.
 */
using System.Collections.Generic;
using Calvanex.Domain.Common;
using Calvanex.Domain.Exam.Entities.Pseudo;

namespace Calvanex.Domain.Exam.ProfileResults
{
    public interface IProfileResultsProvider
    {
        EntitiesPage<MonitoringFlattenedProfileResult> Filter(ProfileResultsFilter filter);

        EntitiesPage<MonitoringFlattenedProfileResult> Filter(ProfileResultsFilter filter, PagingValues paging);

        GroupedEntitiesPage<MonitoringFlattenedProfileResult> Filter(ProfileResultsFilter filter, GroupingPagingValues paging);

        ProfileResultInfo GetEmployeeProfileInfo(System.Guid employeeId, int profileId, ProfileExamType examType);

        IEnumerable<string> LookupEmployeesNames(ICollection<int> groupIds, ICollection<System.Guid> studyFlowIds, ICollection<int> profileIds, string filter, int limit);
    }
}
