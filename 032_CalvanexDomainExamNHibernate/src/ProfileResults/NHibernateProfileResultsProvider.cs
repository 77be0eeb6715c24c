/*
 * Filters and pages flattened profile results for monitoring. Filter builds an optional
 * single-column sort and passes it, with the repository-level filter fields, to the flattened
 * result repository. It then narrows the returned rows in memory and cuts out the requested page
 * while counting every match. LookupEmployeesNames reuses the unpaged Filter to collect employee
 * names. The grouped Filter overload and GetEmployeeProfileInfo throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calvanex.Domain.Catalogue.Catalogue;
using Calvanex.Domain.Common;
using Calvanex.Domain.Exam.Entities.Pseudo;
using Calvanex.Domain.Exam.ProfileResults;
using Calvanex.Domain.LearningCenter.NotPersisted;
using Calvanex.Domain.LearningCenter.Repositories;
using Calvanex.Domain.LearningCenter.Views;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.Exam.NHibernate.ProfileResults
{
    /// <summary>
    /// The node's flattened profile results (one row an employee and a profile) filtered and paged
    /// for the monitoring callers: the filter fields the flattened repository knows are handed on
    /// to it, the exclusions the rows carry are applied here, and the page (1-based) is cut last.
    /// </summary>
    public class NHibernateProfileResultsProvider : IProfileResultsProvider
    {
        private readonly IRepositoryFactory _repositoryFactory;
        private readonly IPersonalCatalogueProvider _personalCatalogueProvider;
        private readonly IFlattenedProfileResultRepository _flattenedProfileResultRepository;
        private readonly IDisconnectedFlattenedProfileCourseRepository _flattenedProfileCourseRepository;

        public NHibernateProfileResultsProvider(IRepositoryFactory repositoryFactory,
            IPersonalCatalogueProvider personalCatalogueProvider,
            IFlattenedProfileResultRepository flattenedProfileResultRepository,
            IDisconnectedFlattenedProfileCourseRepository flattenedProfileCourseRepository)
        {
            // A null flattened result repository fails here rather than at the first Filter call,
            // since Filter reads all its rows from it.
            if (flattenedProfileResultRepository == null)
                throw new ArgumentNullException(nameof(flattenedProfileResultRepository));
            _repositoryFactory = repositoryFactory;
            _personalCatalogueProvider = personalCatalogueProvider;
            _flattenedProfileResultRepository = flattenedProfileResultRepository;
            _flattenedProfileCourseRepository = flattenedProfileCourseRepository;
        }

        public EntitiesPage<MonitoringFlattenedProfileResult> Filter(ProfileResultsFilter filter)
        {
            // The cast selects the PagingValues overload, so a null paging means no sort and the
            // whole matching list returned as one page.
            return Filter(filter, (PagingValues)null);
        }

        public EntitiesPage<MonitoringFlattenedProfileResult> Filter(ProfileResultsFilter filter, PagingValues paging)
        {
            // A null filter becomes an empty one, so the in-memory conditions below can read its
            // fields without null checks.
            filter = filter ?? new ProfileResultsFilter();
            // A sort is passed on only when a column is named, and a null SortAsc sorts ascending;
            // for example, SortByColumn "EmployeeFullName" with SortAsc null gives one ascending
            // OrderPart.
            var orderByParts = paging == null || string.IsNullOrEmpty(paging.SortByColumn)
                ? new OrderPart[0]
                : new[] { new OrderPart { FieldName = paging.SortByColumn, Asc = paging.SortAsc ?? true } };

            // An empty or default filter value switches off each in-memory condition: a null or
            // empty ProfileResultIds, a null ProfileExamType or IsPassed, and a false Exclude
            // flag. ExcludeFailedProfiles drops only rows whose IsPassed equals false.
            var all = _flattenedProfileResultRepository.GetAll(new PartitionParams { Filter = ToFlattenedFilter(filter), OrderByParts = orderByParts })
                .ProfileResult
                .Where(r => (filter.ProfileResultIds == null || filter.ProfileResultIds.Length == 0 || filter.ProfileResultIds.Contains(r.ProfileResultId))
                    && (!filter.ProfileExamType.HasValue || r.ExamType == filter.ProfileExamType.Value)
                    && (!filter.ExcludeEntriesWithEmptyEmails || !string.IsNullOrWhiteSpace(r.EmployeeEmail))
                    && (!filter.ExcludeEmployeeWithDisabledNotifications || !r.IsEmployeeNotificationsDisabled)
                    && (!filter.ExcludePrepareIsAlwaysAvailable || !r.PrepareIsAlwaysAvailable)
                    && (!filter.ExcludeFailedProfiles || r.IsPassed != false)
                    && (!filter.IsPassed.HasValue || r.IsPassed == filter.IsPassed.Value))
                .ToList();

            // TotalCount counts every filtered row while Entities holds only the page, so callers
            // can work out how many pages there are.
            IEnumerable<MonitoringFlattenedProfileResult> page = all;
            // Paging applies only with a positive PageSize; PageNumber defaults to 1, and values
            // below 1 clamp to the first page. Example: PageNumber 3 with PageSize 20 skips 40
            // rows and takes up to 20; PageNumber 0 skips none.
            if (paging != null && paging.PageSize.HasValue && paging.PageSize.Value > 0)
                page = all.Skip(Math.Max((paging.PageNumber ?? 1) - 1, 0) * paging.PageSize.Value).Take(paging.PageSize.Value);

            return new EntitiesPage<MonitoringFlattenedProfileResult>
            {
                Entities = page.ToList(),
                TotalCount = all.Count
            };
        }

        /// <summary>
        /// No caller in the checkout groups profile results, and no file states how the groups
        /// are formed.
        /// </summary>
        public GroupedEntitiesPage<MonitoringFlattenedProfileResult> Filter(ProfileResultsFilter filter, GroupingPagingValues paging)
        {
            throw new NotSupportedException("Grouped profile results are not provided.");
        }

        /// <summary>
        /// No caller in the checkout asks for one employee's profile info, and no file states
        /// how it is made.
        /// </summary>
        public ProfileResultInfo GetEmployeeProfileInfo(Guid employeeId, int profileId, ProfileExamType examType)
        {
            throw new NotSupportedException("Employee profile info is not provided.");
        }

        /// <summary>
        /// As the archive's lookup: the matching names, ordered, de-duplicated, then limited.
        /// Null id sets do not filter.
        /// </summary>
        public IEnumerable<string> LookupEmployeesNames(ICollection<int> groupIds, ICollection<Guid> studyFlowIds, ICollection<int> profileIds, string filter, int limit)
        {
            // Reuses the unpaged Filter, so every matching row is loaded before the names are
            // picked; a null profile id set stays null and does not filter.
            return Filter(new ProfileResultsFilter
                {
                    EmployeeFullName = filter,
                    GroupIds = groupIds,
                    StudyFlowIds = studyFlowIds,
                    ProfileIds = profileIds?.ToArray()
                })
                .Entities
                .Select(r => r.EmployeeFullName)
                .OrderBy(n => n)
                .Distinct()
                .Take(limit)
                .ToList();
        }

        /// <summary>
        /// Copies only the fields the flattened repository filters on. The exclusion flags,
        /// IsPassed, ProfileExamType and ProfileResultIds are left out and applied in Filter
        /// instead.
        /// </summary>
        private static FlattenedProfileResultFilter ToFlattenedFilter(ProfileResultsFilter filter)
        {
            return new FlattenedProfileResultFilter
            {
                EmployeeIds = filter.EmployeeIds,
                EmployeeFullName = filter.EmployeeFullName,
                ProfileName = filter.ProfileName,
                CompanyName = filter.CompanyName,
                PlacementName = filter.PlacementName,
                DateBegin = filter.DateBegin,
                DateEnd = filter.DateEnd,
                ProfileTags = filter.ProfileTags,
                AppointmentIds = filter.AppointmentIds,
                GroupIds = filter.GroupIds,
                ProfileIds = filter.ProfileIds,
                StudyFlowIds = filter.StudyFlowIds,
                DoNotInheritIndirectProfiles = filter.DoNotInheritIndirectProfiles,
                OnlyUnscheduledProfiles = filter.OnlyUnscheduledProfiles,
                OnlyEmployeesWithAllPassedProfiles = filter.OnlyEmployeesWithAllPassedProfiles,
                SnilsValue = filter.SnilsValue
            };
        }
    }
}
