using System;
using System.Collections.Generic;
using Calvanex.Domain.Exam.Entities.Pseudo;
using Calvanex.Domain.Common;

namespace Calvanex.Domain.Exam.ProfileResults
{
    /// <summary>
    /// Работа с архивом старых результатов в базе ProfileResult
    /// </summary>
    public interface IProfileResultArchiveProvider
    {
        /// <summary>
        /// Returns one flat page of archived results matching the filter.
        /// </summary>
        EntitiesPage<ArchiveProfileResult> Filter(ProfileResultsFilter filter, PagingValues paging);
        /// <summary>
        /// The overload is chosen by paging argument type: grouping paging values turn the same
        /// filter into a grouped page.
        /// </summary>
        GroupedEntitiesPage<ArchiveProfileResult> Filter(ProfileResultsFilter filter, GroupingPagingValues paging);

        /// <summary>
        /// Для поиска сотрудника
        /// </summary>
        ICollection<string> LookupEmployeesNames(ICollection<int> groupIds, ICollection<Guid> studyFlows, ICollection<int> profileIds, string filter, int limit);

        /// <summary>
        /// Результат старого тестирования работника и общая информация о тестированиии
        /// </summary>
        ArchiveProfileResultInfo GetProfileResultInfo(int profileResultId);
    }
}
