/*
 * Builds knowledge-control schedules from reduced employee profile results through four request
 * handlers. The per-employee handler narrows the profile results by date, by closed status and, on
 * request, by passed preparation events. For each employee it then builds a sorted list of
 * scheduled exams from the profiles' courses, the catalogue's training flags, today's latest exam
 * attempts and today's preparation results. The filter-schedule handler maps one page of the same
 * results to records. Both count handlers reuse the same inputs: one sums the per-employee lists,
 * the other returns the repository's total count.
 */
namespace Calvanex.Service.Implementation.KnowledgeControl.ScheduleService
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Web;
    using Domain.Catalogue;
    using Domain.Catalogue.Catalogue;
    using Domain.Catalogue.Entities;
    using Domain.Common;
    using Domain.Exam.Entities.Pseudo;
    using Domain.Exam.NHibernate.Schema;
    using Domain.LearningCenter.Entities;
    using Logic;
    using JALNOTIX.Core.Data;
    using JALNOTIX.Core.ServiceStack.Service;
    using ForEmployee = Contract.KnowledgeControl.Schedule.ForEmployee;
    using Filtering = Contract.KnowledgeControl.Schedule.FilterSchedule;
    using ScheduledExam = Contract.KnowledgeControl.Schedule.ForEmployee.ScheduledExam;
    using ScheduleRecord = Contract.KnowledgeControl.Schedule.FilterSchedule.ScheduleRecord;
    using FilterSchedule = Contract.KnowledgeControl.Schedule.FilterSchedule.FilterSchedule;

    public partial class ScheduleService : DataServiceBase, Contract.KnowledgeControl.Schedule.ForEmployee.IKnowledgeControlForEmployees,
            Contract.KnowledgeControl.Schedule.FilterSchedule.IFilterSchedule,
        ForEmployee.ICountKnowledgeControlForEmployees,
        Filtering.ICountFilterSchedule
    {
        /// <summary>
        /// Supplies the personal course list that MapScheduledExams turns into scheduled exams; set
        /// once in the constructor.
        /// </summary>
        private Domain.Catalogue.Catalogue.IPersonalCatalogueProvider _personalCatalogueProvider;
        /// <summary>
        /// Created by the constructor over a session-based native connection rather than injected;
        /// read only by the per-employee handler when it filters on preparation events.
        /// </summary>
        private readonly IReadOnlyDisconnectedEntityRepositoryWithParams<RequiredPreparationAdditionalEvent, System.Collections.Generic.ICollection<Guid>>
            _disconnectedRequiredPreparationAdditionalEvent;
        /// <summary>
        /// Shared source of reduced profile results for every Post overload.
        /// </summary>
        private readonly IDisconnectedReducedEmployeeProfileResultRepository _disconnectedReducedEmployeeProfilesPartitionRepository;

        /// <summary>
        /// A static constructor runs once, before the type is first used, so the mapping setup it
        /// calls is finished before any instance handles a request.
        /// </summary>
        static ScheduleService()
        {
            Implementation.EntityMapping.MapCreator.CreateFilterScheduleMap();
        }

        /// <summary>
        /// Only the two injected dependencies used directly here are null-checked; the other two
        /// are handed to the base class unchecked.
        /// </summary>
        public ScheduleService(IUnitOfWorkFactory unitOfWorkFactory,
                IRepositoryFactory repositoryFactory,
                Domain.Catalogue.Catalogue.IPersonalCatalogueProvider personalCatalogueProvider,
                IDisconnectedReducedEmployeeProfileResultRepository disconnectedReducedEmployeeProfilesPartitionRepository) :
            base(unitOfWorkFactory, repositoryFactory)
        {
            if (personalCatalogueProvider == null)
                throw new ArgumentNullException(nameof(personalCatalogueProvider));
            if (disconnectedReducedEmployeeProfilesPartitionRepository == null)
                throw new ArgumentNullException(nameof(disconnectedReducedEmployeeProfilesPartitionRepository));

            _personalCatalogueProvider = personalCatalogueProvider;
            var nativeDbConnectionFactory = new JALNOTIX.Core.Data.NHibernate.NativeDbConnectionBasedOnSessionManager();
            _disconnectedRequiredPreparationAdditionalEvent = new DisconnectedRequiredPreparationAdditionalEvent(nativeDbConnectionFactory);
            _disconnectedReducedEmployeeProfilesPartitionRepository = disconnectedReducedEmployeeProfilesPartitionRepository;
        }

        /// <summary>
        /// Copied into every scheduled exam so clients know how to call its TestUrl; subclasses can
        /// override it.
        /// </summary>
        protected virtual string TestUrlRequestMethod
        {
            get { return "POST"; }
        }

        /// <summary>
        /// Used as the display name and as the sort key of the exam list. Blank code or area parts
        /// are left out, e.g. Code "A1", Name "Safety", Area "Plant" gives "A1. Safety (Plant)",
        /// and Code " " with Name "Safety" gives "Safety".
        /// </summary>
        protected virtual string GetCourseTaskFullName(CourseTaskItem item)
        {
            StringBuilder builder = new StringBuilder();
            if (!string.IsNullOrWhiteSpace(item.Code))
                builder.AppendFormat("{0}. ", item.Code);
            builder.Append(item.Name);
            
            if (!string.IsNullOrWhiteSpace(item.Area))
                builder.AppendFormat(" ({0})", item.Area);
            return builder.ToString();
        }

        /// <summary>
        /// Builds a relative URL with the referer URL-encoded and the branch id sent as materialId.
        /// Example: isTraining false, referer "/a b", branch 7 gives
        /// "/Exam/Test/BeginIntegration?referer=%2fa+b&amp;employeeId=…&amp;materialId=7&amp;useQuestionsPlayer=True".
        /// </summary>
        protected virtual string GetTestUrl(string referer, Guid employeeId, int branchId, bool isTraining)
        {
            var actionName = isTraining ? "Prepare/Content/BeginIntegration" : "Exam/Test/BeginIntegration";
            return string.Format("/{0}?referer={1}&employeeId={2}&materialId={3}&useQuestionsPlayer={4}", 
                actionName,
                HttpUtility.UrlEncode(referer),
                employeeId,
                branchId,
                true);
        }

        /// <summary>
        /// Keeps only the employee's non-deleted attempts on the given tests that finished between
        /// local midnight today and the next midnight. After AsEnumerable it groups them in memory
        /// by test id and keeps the latest attempt's (IsFinished, IsPassed) pair. For example, a
        /// failed attempt at 09:00 and a passed one at 14:00 give the 14:00 pair. Tests with no
        /// attempt today have no key.
        /// </summary>
        private static IDictionary<Guid, System.Tuple<bool, bool>> GetFinishedAttempts(Guid[] branchIds, Guid employeeId, JALNOTIX.Core.Data.IRepository<ExamAttemptSchema, Guid> attemptsRepo)
        {
            var today = DateTime.Today;
            var tomorrow = today.AddDays(1);
            var query = attemptsRepo.Where(a => branchIds.Contains(a.TestMapped.UniqueId))
                                    .Where(a => !a.IsDeleted)
                                    .Where(a => a.ConcreteEmployeeId == employeeId)
                                    .Where(a => a.FinishTime >= today && a.FinishTime < tomorrow)
                                    .Select(a => new { a.IsFinished, a.IsPassed, a.TestMapped.UniqueId, a.FinishTime })
                                    .AsEnumerable()
                                    .GroupBy(a => a.UniqueId)
                                    .ToDictionary(k => k.Key, v => v.OrderByDescending(o => o.FinishTime).Select(o => new System.Tuple<bool, bool>(o.IsFinished, o.IsPassed)).First());
            return query;
        }

        /// <summary>
        /// Matches today's preparation results for the employee by course code, then maps each code
        /// back to its branch id. If several branches share a code, the first matching dictionary
        /// entry wins. Distinct collapses repeated results. The sequence is returned unevaluated,
        /// so the query runs whenever the caller enumerates it.
        /// </summary>
        private static IEnumerable<Guid> GetPreparationPassedTrainings(Dictionary<Guid, string> branchIdTrainingCode, Guid employeeId, JALNOTIX.Core.Data.IRepository<PrepareResult, int> prepareResultRepo)
        {
            var today = DateTime.Today;
            var tomorrow = today.AddDays(1);
            var query = prepareResultRepo.Where(a => branchIdTrainingCode.Values.Contains(a.CourseCode))
                                         .Where(a => a.EmployeeId == employeeId)
                                         .Where(a => a.LastTimestamp >= today && a.LastTimestamp < tomorrow)
                                         .AsEnumerable()
                                         .Select(a => branchIdTrainingCode.Where(b => b.Value == a.CourseCode).FirstOrDefault().Key)
                                         .Distinct();
            return query;
        }

        /// <summary>
        /// The catalogue's course repository of the executing materials module, built as the
        /// reports build it.
        /// </summary>
        private static Domain.Catalogue.OrmLite.Repositories.OrmLiteCourseRepository GetOrmLiteCourseRepository()
        {
            // The cast throws InvalidCastException if the executing module is of another type. The
            // connection factory is chosen by the module's database provider.
            var module = (Calvanex.Core.CalvanexMaterialsModule)JALNOTIX.Core.PContext.ExecutingModule;
            var connectionFactory = Domain.Catalogue.OrmLite.DbConnectionFactoryFactoryResolver.ResolveBy(module.Context.DatabaseProvider).Create();
            return new Domain.Catalogue.OrmLite.Repositories.OrmLiteCourseRepository(module.Context.NodeData, connectionFactory,
                module.Materials.CourseRepository, new Domain.Catalogue.OrmLite.Repositories.OrmLiteNodeRepository(connectionFactory));
        }

        /// <summary>
        /// Null means no attempt today; the mapping reads it as neither finished nor passed.
        /// </summary>
        private static System.Tuple<bool,bool> GetExamStateOrNull(IDictionary<Guid, System.Tuple<bool, bool>> results, Guid id)
        {
            System.Tuple<bool, bool> result;
            return results.TryGetValue(id, out result) ? result : null;
        }

        protected virtual ScheduledExam[] MapScheduledExams(string referer,
            Guid employeeId,
            int[] profileOfEmployee, 
            bool withTicketsOnly, 
            IEnumerable<ReducedFlattenedProfileResult> results,
            JALNOTIX.Core.Data.IRepository<Profile, int> profilesRepo,
            JALNOTIX.Core.Data.IRepository<ExamAttemptSchema, Guid> attemptsRepo,
            JALNOTIX.Core.Data.IRepository<PrepareResult, int> prepareResultRepo,
            Domain.Catalogue.OrmLite.Repositories.OrmLiteCourseRepository courseRepo)
        {
            // Restricts the employee's profile results to the requested profile ids.
            int[] profileIds = results.Where(r=> profileOfEmployee.Contains<int>(r.ProfileId)).Select(r => r.ProfileId).ToArray();
            // Material ids of all courses in those profiles, deduplicated so each branch is looked
            // up only once.
            Guid[] branchIds = profilesRepo.Where(p => profileIds.Contains<int>(p.Id)).SelectMany(p => p.Courses).Select(c => c.MaterialId).Distinct().ToArray();
            
            //Get training info
            Dictionary<Guid, string> branchIdTrainingCode = new Dictionary<Guid, string>();
            // Only branches whose catalogue course exists and is flagged as training are recorded,
            // with their course code. Because branchIds is distinct, Add never sees a duplicate
            // key.
            foreach(var branchId in branchIds)
            {
                var course = courseRepo.GetByUniqueId(branchId);
                if (course != null && course.IsTraining)
                    branchIdTrainingCode.Add(branchId, course.Code);
            }            
            
            // Both lookups cover today only, so earlier attempts and preparation do not mark an
            // exam as finished, passed or prepared.
            IDictionary<Guid, System.Tuple<bool, bool>> finishedAttempts = GetFinishedAttempts(branchIds, employeeId, attemptsRepo);
            var prepareTrainings = GetPreparationPassedTrainings(branchIdTrainingCode, employeeId, prepareResultRepo);
            // Attempt state is looked up by the course task's UniqueId, while the URL uses its
            // BranchId. With withTicketsOnly set, tasks without tickets are dropped unless they
            // are trainings. The comparer then removes duplicates before the list is sorted by
            // full name.
            var query = _personalCatalogueProvider.GetPersonalCoursesList(branchIds)
                .Select(t => new {Task = t, Result = GetExamStateOrNull(finishedAttempts, t.UniqueId), PrepareTrainings = prepareTrainings})
                .Select(t => new ForEmployee.ScheduledExam
                                 {
                                     FullName = GetCourseTaskFullName(t.Task),
                                     TestUrl = GetTestUrl(referer, employeeId, t.Task.BranchId, t.Task.IsTraining),
                                     TestUrlRequestMethod = TestUrlRequestMethod,
                                     HasTickets = t.Task.TicketsCount > 0,
                                     IsFinished = t.Result != null && t.Result.Item1,
                                     IsPassed = t.Result != null && t.Result.Item2,
                                     IsTraining = t.Task.IsTraining,
                                     IsPreparationPassedTraining = t.PrepareTrainings.Contains(t.Task.UniqueId)
                                 })
                .Where(t => !withTicketsOnly || t.HasTickets || t.IsTraining)
                .Distinct(new ScheduledExamEqualityComparer())
                .OrderBy(t => t.FullName);
            // Materialising here runs the whole chain once, inside the caller's unit of work.
            return query.ToArray();
        }

        /// <summary>
        /// Paging is a fresh PagingValues, not taken from the request, so the result set depends on
        /// its defaults.
        /// </summary>
        public Contract.KnowledgeControl.Schedule.ForEmployee.KnowledgeControlForEmployeesResponse Post(Contract.KnowledgeControl.Schedule.ForEmployee.GetKnowledgeControlForEmployees request)
        {
            var profilesFilter = AutoMapper.Mapper.Map<Domain.Exam.ProfileResults.ProfileResultsFilter>(request);
            PagingValues paging = new PagingValues();

            using (UnitOfWork.Create())
            {
                var reducedProfileResults = _disconnectedReducedEmployeeProfilesPartitionRepository.GetAll(profilesFilter, paging);

                // Filters in memory: it keeps rows whose early access date is on or before ToDate
                // and whose profile is not closed.
                reducedProfileResults.Entities = reducedProfileResults.Entities.Where(q => q.ExamEarlyAccessDate <= request.ToDate && !q.IsClosedProfile).ToList();

                // The repositories are created inside the unit of work so that every later query
                // runs within it.
                var profilesRepo = RepositoryFactory.CreateFor<Profile, int>();
                var attemptsRepo = RepositoryFactory.CreateFor<ExamAttemptSchema, Guid>();
                var eventRepository = RepositoryFactory.CreateFor<AdditionalEventResultSchema, int>();
                var prepareResultRepo = RepositoryFactory.CreateFor<PrepareResult, int>();
                var courseRepo = GetOrmLiteCourseRepository();
                
                // Maps each employee to the profile ids left after the date filter; the event
                // filter below uses it to ignore events of other profiles.
                var data = reducedProfileResults.Entities.GroupBy(q => q.EmployeeId).ToDictionary(k => k.Key, v => v.Select(x => x.ProfileId));
                
                if (request.OnlyProfilesWithAllPassedPreparationAdditionalEvent)
                {
                    // Per requested employee, takes events with non-blank JSON settings that
                    // belong to one of the employee's remaining profiles. It keeps the highest-Id
                    // event for each (preparation material, profile) pair, drops it unless all its
                    // themes are passed, and collects the passed events.
                    var targetEvents = eventRepository.Where(e => request.Employees.Contains(e.ConcreteEmployeeId) && e.JsonSettings != null && e.JsonSettings.Trim() != "")
                        .AsEnumerable().GroupBy(e => e.ConcreteEmployeeId).ToDictionary(e => e.Key, r => r.Where(x => data.ContainsKey(r.Key) && data[r.Key].Any(p => x.ConcreteProfileId == p))
                                .GroupBy(e => new {e.Settings.PrepareMaterialId, e.ConcreteProfileId}).Select(e => e.OrderByDescending(ed => ed.Id).First()).Where(a => a.Settings.IsAllThemesPassed()).Select(e => e.ConcreteAdditionalEvent).ToList());

                    // For each employee and profile, true only when every required event id is
                    // among that employee's passed events. Example: profile 5 requires events 10
                    // and 11, but only 10 passed, so profile 5 maps to false.
                    var targetProfiles = _disconnectedRequiredPreparationAdditionalEvent.GetAll(request.Employees)
                        .GroupBy(e => e.EmployeeId).ToDictionary(e => e.Key, v => v.GroupBy(e => e.ProfileId, e => e.AdditionalEvent.Id).ToDictionary(e => e.Key, e => e.All(k => targetEvents.ContainsKey(v.Key) && targetEvents[v.Key].Contains(k))));

                    //Apply filtering
                    var oldCount = reducedProfileResults.Entities.Count();
                    // Rows whose employee or profile has no required events are kept; only
                    // profiles mapped to false are removed.
                    reducedProfileResults.Entities = reducedProfileResults.Entities.Where(e => targetProfiles.ContainsKey(e.EmployeeId) ? (targetProfiles[e.EmployeeId].ContainsKey(e.ProfileId) ? targetProfiles[e.EmployeeId][e.ProfileId] : true) : true).ToList();
                    // Lowers the total by the number of removed rows, e.g. 40 rows with 3 removed
                    // lowers TotalCount by 3.
                    reducedProfileResults.TotalCount -= oldCount - reducedProfileResults.Entities.Count();
                }
                
                // Employees are grouped through the equality comparer, and each group's profile
                // results feed MapScheduledExams, which receives the request's profile ids and
                // options.
                var result = reducedProfileResults.Entities
                    .GroupBy(e => new Contract.KnowledgeControl.Employee { Id = e.EmployeeId, FullName = e.EmployeeFullName } , new EmployeeEqualityComparer())
                    .Where(g => g.Any())
                    .ToDictionary(k => k.Key, v => MapScheduledExams(request.Referer, v.Key.Id, request.ProfileIds, request.WithTicketsOnly, v, profilesRepo, attemptsRepo, prepareResultRepo, courseRepo));

                return new Contract.KnowledgeControl.Schedule.ForEmployee.KnowledgeControlForEmployeesResponse
                {
                    EmployeesHavingExams = result
                };

            }
        }

        /// <summary>
        /// A missing filter becomes an empty ProfileResultsFilter; paging comes from the request,
        /// so only one page of records is mapped.
        /// </summary>
        public Contract.KnowledgeControl.Schedule.FilterSchedule.FilterScheduleResponse Post(FilterSchedule request)
        {
            using (UnitOfWork.Create())
            {
                var profilesFilter = request.Filter != null ? 
                    AutoMapper.Mapper.Map<Domain.Exam.ProfileResults.ProfileResultsFilter>(request.Filter) :
                    new Domain.Exam.ProfileResults.ProfileResultsFilter();
                PagingValues paging = AutoMapper.Mapper.Map<PagingValues>(request);

                var reducedProfileResults = _disconnectedReducedEmployeeProfilesPartitionRepository.GetAll(profilesFilter, paging);
                
                return new Contract.KnowledgeControl.Schedule.FilterSchedule.FilterScheduleResponse()
                {
                   FilteredSchedule = AutoMapper.Mapper.Map<ScheduleRecord[]>(reducedProfileResults.Entities)
                };
            }
        }

        /// <summary>
        /// Runs the full per-employee handler and adds up the exam array lengths, e.g. two
        /// employees with 3 and 4 exams give 7.
        /// </summary>
        public Contract.KnowledgeControl.Schedule.ForEmployee.CountKnowledgeControlForEmployeesResponse Post(Contract.KnowledgeControl.Schedule.ForEmployee.CountKnowledgeControlForEmployees request)
        {
            Contract.KnowledgeControl.Schedule.ForEmployee.KnowledgeControlForEmployeesResponse response = Post(request.Params);
            return new Contract.KnowledgeControl.Schedule.ForEmployee.CountKnowledgeControlForEmployeesResponse()
            {
                Count = response.EmployeesHavingExams.Sum(e => e.Value.Length)
            };
        }

        /// <summary>
        /// Uses the same filter and paging mapping as the FilterSchedule handler, but returns the
        /// repository's TotalCount instead of the page's rows.
        /// </summary>
        public Contract.KnowledgeControl.Schedule.FilterSchedule.CountFilterScheduleResponse Post(Contract.KnowledgeControl.Schedule.FilterSchedule.CountFilterSchedule request)
        {
            using (UnitOfWork.Create())
            {
                var filter = request.Params.Filter;
                var profilesFilter = filter != null ?
                    AutoMapper.Mapper.Map<Domain.Exam.ProfileResults.ProfileResultsFilter>(filter) :
                    new Domain.Exam.ProfileResults.ProfileResultsFilter();
                PagingValues paging = AutoMapper.Mapper.Map<PagingValues>(request.Params);

                var reducedProfileResults = _disconnectedReducedEmployeeProfilesPartitionRepository.GetAll(profilesFilter, paging);

                return new Contract.KnowledgeControl.Schedule.FilterSchedule.CountFilterScheduleResponse()
                {
                    Count = reducedProfileResults.TotalCount
                }; 
            }
        }
    }
}
