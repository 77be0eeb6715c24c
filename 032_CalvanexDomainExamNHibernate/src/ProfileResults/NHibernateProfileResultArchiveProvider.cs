/*
 * Answers archive queries over saved exam profile results with NHibernate LINQ: searching results
 * by a filter, paging them plain or grouped, assembling one result's full card, and suggesting
 * employee names. GetProfileResultFilterQuery is the shared core: it builds one deferred
 * IQueryable from the filter and projects rows to ArchiveProfileResult, and the public methods
 * only execute it. Each public entry point except LookupEmployeesNames wraps its database work in
 * a unit of work from the factory. The card path reads the result's profile, courses, attempts and
 * extra events, and puts the profile's final test first so it decides which other courses are
 * shown.
 */
using Calvanex.Domain.Common;
using Calvanex.Domain.Exam.Entities;
using Calvanex.Domain.Exam.Entities.Pseudo;
using Calvanex.Domain.Exam.NHibernate.Attempts;
using Calvanex.Domain.Exam.NHibernate.Schema;
using Calvanex.Domain.Exam.ProfileResults;
using Calvanex.Domain.LearningCenter;
using Calvanex.Domain.LearningCenter.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using NHibernate.Linq;
using JALNOTIX.Core.Data;
using Calvanex.Domain.Catalogue;
using JALNOTIX.Core.Extensions;
using ExamAttempt = Calvanex.Domain.Exam.Entities.ExamAttempt;
using ProfileResult = Calvanex.Domain.Exam.Entities.ProfileResult;

namespace Calvanex.Domain.Exam.NHibernate.ProfileResults
{
    /// <summary>
    /// Reads archived profile results; it keeps no state between calls beyond the two injected
    /// factories.
    /// </summary>
    public class NHibernateProfileResultArchiveProvider : IProfileResultArchiveProvider
    {
        /// <summary>
        /// Source of repositories; each query method asks it for a fresh repository per entity
        /// type.
        /// </summary>
        private readonly IRepositoryFactory _repoFactory;
        /// <summary>
        /// Opens the unit of work that brackets each query's database access.
        /// </summary>
        private readonly IUnitOfWorkFactory _uowFactory;

        public NHibernateProfileResultArchiveProvider(IRepositoryFactory repoFactory, IUnitOfWorkFactory uowFactory)
        {
            // Both dependencies are checked here so the query methods can use them without null
            // checks.
            if (repoFactory == null)
            {
                throw new ArgumentNullException("repoFactory");
            }

            if (uowFactory == null)
            {
                throw new ArgumentNullException("uowFactory");
            }

            _repoFactory = repoFactory;
            _uowFactory = uowFactory;
        }

        private IQueryable<ArchiveProfileResult> GetProfileResultFilterQuery(ProfileResultsFilter filter)
        {

            // Base query: temporary and deleted results are never archived. Employee and profile
            // are fetched eagerly because most filters and the final projection read them. Every
            // filter below narrows the query further, so all set criteria combine with AND.
            var profileResults = _repoFactory.CreateFor<ProfileResultSchema, int>()
                .Fetch(t => t.EmployeeMapped)
                .Fetch(t => t.ProfileMapped)
                .Where(r => !r.IsTemporary && !r.IsDeleted);

            if (filter.ProfileResultIds != null && filter.ProfileResultIds.Any())
            {
                profileResults = profileResults.Where(e => filter.ProfileResultIds.Contains(e.Id));
            }

            // Builds "surname name thirdname" in the query, adding a space only before non-null
            // parts, then does a case-insensitive substring match. Example: Surname "A", Name "B",
            // ThirdName null gives "a b", which matches a filter of " B" or "a b".
            if (!string.IsNullOrWhiteSpace(filter.EmployeeFullName))
                profileResults = profileResults.Where(r => ((r.EmployeeMapped.Surname ?? "")
                                                               + (r.EmployeeMapped.Name != null ? " " + r.EmployeeMapped.Name : "")
                                                               + (r.EmployeeMapped.ThirdName != null ? " " + r.EmployeeMapped.ThirdName : "")
                                                               ).ToLower()
                                                                    .Contains(filter.EmployeeFullName.ToLower()));

            // Exact profile name match, ignoring case, unlike the substring match used for
            // employee names.
            if (!string.IsNullOrWhiteSpace(filter.ProfileName))
                profileResults = profileResults.Where(r => r.ProfileMapped.Name.ToLower() == filter.ProfileName.ToLower());

            if (filter.ProfileIds != null && filter.ProfileIds.Any())
                profileResults = profileResults.Where(r => filter.ProfileIds.Contains(r.ConcreteProfileId));

            if (filter.ProfileNames != null && filter.ProfileNames.Any())
            {
                // The lowered names stay a lazy sequence; they are enumerated only when the query
                // is translated, as an IN list.
                var profileNamesInLowerCase = filter.ProfileNames.Select(s => s.ToLower());
                profileResults = profileResults.Where(x => profileNamesInLowerCase.Contains(x.ProfileMapped.Name.ToLower()));
            }

            // Group filtering is switched off in the briefing integration context even when group
            // ids are given.
            bool filterByGroups = !filter.IsCalvanexBriefingIntegrationContext
                && filter.GroupIds != null 
                && filter.GroupIds.Count > 0;
            // An empty list makes FirstOrDefault return Guid.Empty, so it turns study flow
            // filtering off, as does a list whose first id is Guid.Empty.
            bool filterByStudyFlows = filter.StudyFlowIds != null && filter.StudyFlowIds.FirstOrDefault() != Guid.Empty;

            if (filterByGroups || filterByStudyFlows)
            {
                // Joins results to the Employee repository on the employee id so group and study
                // flow data can be tested, then projects back to the result alone.
                var query = profileResults.Join(
                    _repoFactory.CreateFor<Employee, Guid>(),
                    r => r.ConcreteEmployeeId,
                    e => e.Id, (r, e) => new {Result = r, Employee = e});

                if (filterByGroups)
                    query = query.Where(x => filter.GroupIds.Contains(x.Employee.Group.Id) && x.Employee.IsActive);

                if (filterByStudyFlows)
                    query = query.Where(obj => obj.Employee.StudyFlows.Any(st => filter.StudyFlowIds.Contains(st.Id)));
                
                profileResults = query.Select(x => x.Result);
            }

            if (filter.DateBegin.HasValue)
                profileResults = profileResults.Where(r => r.DatePassed >= filter.DateBegin);
            if (filter.DateEnd.HasValue)
            {
                // The end date is inclusive by calendar day: its time part is dropped and one day
                // added, and results strictly before that midnight are kept. DateBegin, by
                // contrast, is compared with its time as given.
                var dateEnd = filter.DateEnd.Value.Date.AddDays(1);
                profileResults = profileResults.Where(a => a.DatePassed < dateEnd);
            }

            if (!filter.ShowEmployeeWithoutGroup)
                profileResults = profileResults.Where(r => !r.EmployeeMapped.IsAnonymous);

            bool notApproved = filter.ProctoringStatusType.HasFlag(ProctoringStatusType.NotApproved);
            bool approved = filter.ProctoringStatusType.HasFlag(ProctoringStatusType.Approved);
            bool noData = filter.ProctoringStatusType.HasFlag(ProctoringStatusType.NoData);
            bool withoutStatus = filter.ProctoringStatusType.HasFlag(ProctoringStatusType.WithoutStatus);

            // фильтрация по статусам прокторинга
            if (notApproved || approved || noData || withoutStatus || filter.ShowAttemptsExceeded)
            {
                // Selected status flags OR together. A result-level NotApprovedByProctoring value,
                // when set, decides the status. Only when it is null are attempt statuses used.
                // Not approved: any attempt has status false. Approved: at least one attempt and
                // all attempts true. No data: every attempt null, which also holds with no
                // attempts. Without status: same as no data but excluding ExceededAttemptsReason
                // results. With no flag and no exceeded-attempts option set, nothing is filtered.
                profileResults = profileResults
                    .Where(r => notApproved && (r.NotApprovedByProctoring != null && r.NotApprovedByProctoring == true
                                                || r.AttemptsMapped.Any(a => a.ProctoringStatus != true && a.ProctoringStatus != null)
                                                   && r.NotApprovedByProctoring == null)
                                || approved && (r.NotApprovedByProctoring != null && r.NotApprovedByProctoring == false
                                                || r.AttemptsMapped.Select(a => a).All(a => a.ProctoringStatus != false && a.ProctoringStatus != null)
                                                   && r.AttemptsMapped.Any()
                                                   && r.NotApprovedByProctoring == null)
                                || noData && r.NotApprovedByProctoring == null
                                          && r.AttemptsMapped.All(a => a.ProctoringStatus == null)
                                || withoutStatus && r.NotApprovedByProctoring == null
                                                 && r.AttemptsMapped.All(a => a.ProctoringStatus == null)
                                                 && r.ExamType != ProfileExamType.ExceededAttemptsReason
                                || filter.ShowAttemptsExceeded && r.ExamType == ProfileExamType.ExceededAttemptsReason);
            }


            // Asking for results without a protocol number takes precedence, and any
            // ProtocolNumber text is then ignored.
            if (filter.WithoutProtocolNumber.HasValue && filter.WithoutProtocolNumber == true)
                profileResults =
                    profileResults.Where(
                        r => r.ProtocolNumber == null || r.ProtocolNumber == string.Empty);
            else
            if (!string.IsNullOrWhiteSpace(filter.ProtocolNumber))
            {
                // Lowered once outside the expression; matching is case-insensitive by substring.
                var protocolNumber = filter.ProtocolNumber.ToLower();
                profileResults = profileResults.Where(e =>
                    e.ProtocolNumber != null && e.ProtocolNumber.ToLower().Contains(protocolNumber));
            }

            // Both the stored SNILS and the search value are trimmed and lowered before the
            // substring test.
            if (!string.IsNullOrWhiteSpace(filter.SnilsValue))
                profileResults = profileResults.Where(e => e.EmployeeMapped.Snils.ToLower().Trim().Contains(filter.SnilsValue.Trim().ToLower()));

            if (filter.EmployeeIds != null && filter.EmployeeIds.Any())
            {
                // Duplicate employee ids are removed before they become the IN list of the query.
                var employeeIds = new HashSet<Guid>(filter.EmployeeIds).ToArray();
                profileResults = profileResults.Where(r => employeeIds.Contains(r.ConcreteEmployeeId));
            }

            // ReSharper disable once PossibleInvalidOperationException
            if (filter.HasPreliminaryExam.HasValue)
            {
                // The value is copied to a local so the expression captures a plain bool, not the
                // nullable.
                var hasPreliminaryExam = filter.HasPreliminaryExam.Value;
                profileResults =
                    profileResults.Where(
                        r => r.ProfileMapped.IsPreliminaryExamRequired == hasPreliminaryExam);
            }

            if (!string.IsNullOrWhiteSpace(filter.ProfileTags))
            {
                // Tags arrive joined by the "#**#" separator; each part is trimmed and becomes one
                // alternative.
                var tags = filter.ProfileTags.Split(new[] { "#**#" }).Select(e => e.Trim()).ToList();
                var profiles = _repoFactory.CreateFor<Profile, int>();
                var expressions = new List<Expression>();
                ParameterExpression parameter = null;
                foreach (var tag in tags)
                {
                    // Both the stored tag string and the tag are wrapped in separators so only
                    // whole tags match. Example: stored "a#**#bc" becomes "#**#a#**#bc#**#", which
                    // contains "#**#bc#**#" but not "#**#b#**#".
                    Expression<Func<Profile, bool>> npr = p => ("#**#" + p.Tags + "#**#").Contains("#**#" + tag + "#**#");
                    expressions.Add(npr.Body);
                    if (parameter == null)
                        parameter = npr.Parameters[0];
                }
                // Joins the per-tag bodies with OrElse, starting from the first, and wraps them in
                // a lambda over the first tag's parameter, so a profile matching any tag
                // qualifies.
                var resultexpr = expressions.Skip(1).Aggregate(expressions.FirstOrDefault(),
                    (Expression exp1, Expression exp2) => Expression.OrElse(exp1, exp2));
                var packagelambda = Expression.Lambda<Func<Profile, bool>>(resultexpr, parameter);

                var filteredProfiles = profiles.Where(packagelambda);

                // Results are matched to the tagged profiles by profile name, not by id.
                profileResults =
                    profileResults.Where(
                        e => filteredProfiles.Select(p => p.Name).Contains(e.ProfileMapped.Name));
            }

            // Finish types other than ManualClose and NaturalFinish leave results unfiltered by
            // how they ended.
            if (filter.FinishType == ProfileResultFinishType.ManualClose)
            {
                profileResults = profileResults.Where(r => r.ManualFinish);
            }
            else if (filter.FinishType == ProfileResultFinishType.NaturalFinish)
            {
                profileResults = profileResults.Where(r => r.ManualFinish == false);
            }

            // ReSharper disable once PossibleInvalidOperationException
            if (filter.IsPassed.HasValue)
            {
                var isPassed = filter.IsPassed.Value;

                // Results with no pass verdict are excluded whenever a pass or fail filter is set.
                profileResults = profileResults.
                    Where(r => r.IsPassed != null && r.IsPassed == isPassed);
            }

            // A missing protocol file means a null or empty protocol path.
            if (filter.WithoutProtocolFile.HasValue && filter.WithoutProtocolFile == true)
                profileResults =
                    profileResults.Where(r => r.ProtocolPath == null || r.ProtocolPath == String.Empty);


            // Projection to the archive row. Unlike the name filter, this full name also skips
            // empty name parts, and a null protocol number becomes "".
            return profileResults.Select(r => new ArchiveProfileResult
            {
                ConcreteEmployeeId = r.ConcreteEmployeeId,
                DatePassed = r.DatePassed.Value,
                EmployeeFullName =  (r.EmployeeMapped.Surname ?? "") +
                                    (r.EmployeeMapped.Name != null && r.EmployeeMapped.Name != String.Empty
                                        ? " " + r.EmployeeMapped.Name
                                        : "")
                                    + (r.EmployeeMapped.ThirdName != null && r.EmployeeMapped.ThirdName != String.Empty
                                        ? " " + r.EmployeeMapped.ThirdName
                                        : ""),
                ProfileName = r.ProfileMapped.Name,
                ProfileResultId = r.Id,
                ExamType = r.ExamType,
                ExamArea = r.ProfileMapped.ExamArea,
                IsPreliminaryExamRequired = r.ProfileMapped.IsPreliminaryExamRequired,
                ProtocolPath = r.ProtocolPath,
                ProtocolNumber = r.ProtocolNumber ?? "",
                EmplyeePositions = r.EmployeeMapped.Positions,
                PreviousDate = r.PreviousDate,
                NotApprovedByProctoring = r.NotApprovedByProctoring,
                AttemptsScores = r.AttemptsScores,
                IsPassed = r.IsPassed
            });
        }

        private static IEnumerable<EventResult> GetEmployeeProfileResultEvents(ProfileResultSchema profileResult)
        {
            // Skips event results missing their event or employee. A timestamp is kept only for
            // passed events. ToList reads the collection at once, inside GetProfileResultInfo's
            // unit of work.
            return profileResult.AdditionalEventResultsMapped
                .Where(e => e.AdditionalEventMapped != null && e.EmployeeMapped != null)
                .Select(e => new EventResult()
                {
                    AdditionalEventId = e.AdditionalEventMapped.Id,
                    AdditionalEventName = e.AdditionalEventMapped.Name,
                    EmployeeId = e.ConcreteEmployeeId,
                    IsPassed = e.IsPassed,
                    Timestamp = e.IsPassed ? e.Timestamp : new DateTime?()
                }).ToList();
        }

        /// <summary>
        /// Получение курсов, пройденных сотрудником по программе
        /// </summary>
        /// <param name="profileResult">Схема результата по программе</param>
        /// <returns>Курсы, пройденные сотрудником</returns>
        public IEnumerable<ArchiveCourseResult> GetEmployeeProfileResultCourses(ProfileResultSchema profileResult)
        {
            // The course list is copied so the final test can be moved or inserted without
            // touching the mapped collection.
            var profile = profileResult.ProfileMapped;
            var cachedCourses = profile.CoursesMapped.ToList();

            // если в программе есть итоговый тест, то он должен быть первым в выводе
            if (profile.FinalTestId != null)
            {
                // если итогового теста нет среди курсов программы, его нужно подгрузить отдельно
                if (profile.CoursesMapped.All(c => (Guid) c.UniqueId != profile.FinalTestId))
                {
                    // The final test is not one of the profile's courses, so it is loaded by its
                    // material id. If none is found, no final test row is produced.
                    var fetchedFinalTest = FetchFinalTestBy(profile.FinalTestId.Value);
                    if (fetchedFinalTest != null)
                        cachedCourses.Insert(0, fetchedFinalTest);
                }
                else
                {
                    // Moves the final test to the head of the list. The loop below relies on this
                    // order to learn the final test's outcome before other courses.
                    var finalTest = cachedCourses.First(c => (Guid) c.UniqueId == profile.FinalTestId);
                    cachedCourses.Remove(finalTest);
                    cachedCourses.Insert(0, finalTest);
                }
            }

            var attempts = profileResult.AttemptsMapped;
            var result = new List<ArchiveCourseResult>();
            bool? isFinalTestPassed = null;

            // сформировали каждый курс вручную
            foreach (var cachedCourse in cachedCourses)
            {
                DateTime? datePassed = null;
                bool isPassed = false;
                Guid? attId = null;
                int ticketNumber = 0;
                int attemptErrorsCount = 0;
                bool? proctoringStatus = null;
                int? proctoringScore = null;
                string proctoringReportLink = string.Empty;
                string proctoringMetrics = string.Empty;

                // если попытки есть, выбираем последнюю попытку по этому курсу
                if (attempts.Any())
                {
                    // Despite its name, this picks the most recent attempt for the course by
                    // finish time, passed or not. With no attempt for the course, every field
                    // below keeps its default.
                    var bestAttempt = attempts
                        .Where(a => a.TestMapped.UniqueId == cachedCourse.UniqueId)
                        .OrderByDescending(a => a.FinishTime)
                        .FirstOrDefault();

                    datePassed = bestAttempt?.FinishTime;
                    isPassed = bestAttempt?.IsPassed ?? false;
                    attId = bestAttempt?.Id;
                    ticketNumber = bestAttempt?.TicketMapped.Number ?? 0;
                    attemptErrorsCount = bestAttempt?.MistakesCount ?? 0;
                    proctoringStatus = bestAttempt?.ProctoringStatus;
                    proctoringScore = bestAttempt?.ProctoringScore;
                    proctoringReportLink = bestAttempt?.ProctoringReportLink;
                    proctoringMetrics = bestAttempt?.ProctoringMetrics;
                }

                if (profile.FinalTestId != null)
                {
                    if (cachedCourse.UniqueId == profile.FinalTestId)
                    {
                        // Only the first final-test row sets the flag, and the final test is
                        // always first in the list.
                        if (isFinalTestPassed == null)
                            isFinalTestPassed = isPassed;
                    }
                    else if (isFinalTestPassed == true && isPassed == false && attempts.Any())
                        continue; // Не включаем тесты с не пройденной попыткой
                }

                // MistakesCount is set from the number of non-deleted attempts on the course, not
                // from errors; errors of the chosen attempt go into AttemptErrorsCount.
                result.Add(new ArchiveCourseResult
                {
                    Id = cachedCourse.UniqueId,
                    CourseName = cachedCourse.Name,
                    MaxErrors = cachedCourse.MaxErrors,
                    DatePassed = datePassed,
                    IsPassed = isPassed,
                    MistakesCount = attempts.Count(a => a.Test.UniqueId == cachedCourse.UniqueId && a.IsDeleted == false),
                    AttemptId = attId,
                    TicketNumber = ticketNumber,
                    AttemptErrorsCount = attemptErrorsCount,
                    ProctoringReportLink = proctoringReportLink,
                    ProctoringScore = proctoringScore,
                    ProctoringStatus = proctoringStatus,
                    ProctoringMetrics = proctoringMetrics
                });
            }
            return result;
        }

        private CachedCourseSchema FetchFinalTestBy(Guid materialId)
        {
            var repo = _repoFactory.CreateFor<CachedCourseSchema, int>();
            // Returns the first cached course with that material id, or null when there is none.
            return repo.FirstOrDefault(c => c.UniqueId == materialId);
        }

        public EntitiesPage<ArchiveProfileResult> Filter(ProfileResultsFilter filter, PagingValues paging)
        {
            EntitiesPage<ArchiveProfileResult> page;
            using (_uowFactory.Create())
            {
                // The query is deferred. Count and the paged ToList each run their own database
                // query inside the same unit of work.
                var profileResults = GetProfileResultFilterQuery(filter);

                page = new EntitiesPage<ArchiveProfileResult>();
                page.TotalCount = profileResults.Count();
                page.Entities = paging.ApplyTo(profileResults).Select(r => r).ToList();
            }

            return page;
        }

        public GroupedEntitiesPage<ArchiveProfileResult> Filter(ProfileResultsFilter filter, GroupingPagingValues paging)
        {
            GroupedEntitiesPage<ArchiveProfileResult> page;
            using (_uowFactory.Create())
            {
                var profileResults = GetProfileResultFilterQuery(filter);

                // The grouped paging turns the query into groups, and each key is converted to a
                // string for the group name.
                page = new GroupedEntitiesPage<ArchiveProfileResult>()
                {
                    TotalCount = profileResults.Count(),
                    Groups = paging.ApplyTo(profileResults).Select(g => new EntitiesGroup<ArchiveProfileResult>()
                    {
                        GroupName = Convert.ToString(g.Key),
                        Entities = g.Select(r => r)
                    }).ToList()
                };
            }

            // Each non-empty group is labelled with the full name of its first entry; empty groups
            // get no display name.
            foreach (var entitiesGroup in page.Groups.Where(entitiesGroup => entitiesGroup.Entities.Any()))
            {
                var profileResult = entitiesGroup.Entities.First();
                entitiesGroup.DisplayName = profileResult.EmployeeFullName;
            }

            return page;
        }

        public ArchiveProfileResultInfo GetProfileResultInfo(int profileResultId)
        {
            ArchiveProfileResultInfo info = null;
            using (_uowFactory.Create())
            {
                // Loads by id; a deleted result yields null from this method rather than an info
                // object.
                var profileResult = _repoFactory.CreateFor<ProfileResultSchema, int>().GetById(profileResultId);

                if (!profileResult.IsDeleted)
                {
                    info = new ArchiveProfileResultInfo
                    {
                        EmployeeId = profileResult.ConcreteEmployeeId,
                        EmployeeFullName = profileResult.Employee.ToString(),
                        EmployeeName = profileResult.Employee.Name,
                        EmployeeSurname = profileResult.Employee.Surname,
                        EmployeeThirdName = profileResult.Employee.ThirdName,
                        ProfileName = profileResult.Profile.Name,
                        ExamType = profileResult.ExamType
                    };
                    // Company name and INN are empty strings when the employee has no company.
                    info.CompanyName = profileResult.Employee.Company != null ? profileResult.Employee.Company.Name : "";
                    info.CompanyInn = profileResult.Employee.Company != null ? profileResult.Employee.Company.INN : "";
                    info.AppointmentNames = profileResult.Employee.Positions;

                    // Courses and events are built while the unit of work is still open, because
                    // they walk the result's related collections.
                    info.Courses = GetEmployeeProfileResultCourses(profileResult);

                    info.Events = GetEmployeeProfileResultEvents(profileResult);

                    info.ProtocolPath = profileResult.ProtocolPath;
                    info.ProtocolNumber = profileResult.ProtocolNumber;
                    info.EmployeePositions = profileResult.EmployeeMapped.PositionsListMapped.Select<CachedEmployeePositionSchema, CachedEmployeePosition>(x => x).ToList();
                    info.EmployeeSnils = profileResult.Employee.Snils;
                    info.EmployeeCitizenship = profileResult.Employee.Citizenship;
                    info.EmployeeIdentificationNumber = profileResult.Employee.IdentificationNumber;

                    info.DatePassed = profileResult.DatePassed;
                    info.PreviousDate = profileResult.PreviousDate;
                    // Start is the earliest attempt start and finish the latest attempt finish;
                    // both stay null when there are no attempts.
                    info.StartTime = profileResult.AttemptsMapped.Any() ? profileResult.AttemptsMapped.Min(x => x.StartTime) : (DateTime?) null;
                    info.FinishTime = profileResult.AttemptsMapped.Any() ? profileResult.AttemptsMapped.Max(x => x.FinishTime) : (DateTime?) null;
                    info.NotApprovedByProctoring = profileResult.NotApprovedByProctoring;
                    info.AttemptsScores = profileResult.AttemptsScores;
                    info.Passed = profileResult.IsPassed;
                    info.KnowledgeControlReason = profileResult.KnowledgeControlReason;
                }
            }

            return info;
        }

        public ICollection<string> LookupEmployeesNames(ICollection<int> groupIds, ICollection<Guid> studyFlows, ICollection<int> profileIds, string filter, int limit)
        {
            // Reuses the archive filter with only name, groups, study flows and profiles set;
            // other criteria keep their ProfileResultsFilter defaults.
            var profileResults = GetProfileResultFilterQuery(new ProfileResultsFilter
            {
                EmployeeFullName = filter,
                GroupIds = groupIds,
                StudyFlowIds = studyFlows,
                ProfileIds = profileIds.ToArray()
            });

            // Sorting and projection run in the database, while Distinct runs in memory after
            // AsEnumerable. Take(limit) therefore counts distinct names, still in alphabetical
            // order.
            var employeeNames = profileResults.OrderBy(r => r.EmployeeFullName).Select(r => r.EmployeeFullName);
            var employeeNamesDistinct = employeeNames.AsEnumerable().Distinct();

            return employeeNamesDistinct.Take(limit).ToList();
        }
    }
}
