/*
 * Decides when an employee has completed a profile and writes the resulting profile result
 * records. A profile is a set of required courses, an optional final test and additional events.
 * Each public Finish* entry point first calls GetDoneAndFailedProfilesIds, which reads recent
 * finished-course records and additional event results to find the done profiles. It then runs
 * CheckAndFinishProfile, which calls ExecuteFinishProfile once per exam type, and finally
 * ShiftProfileInTagIfNecessary for each Exames result written. ExecuteFinishProfile reuses or
 * creates a ProfileResultSchema, attaches attempts, can write protocol attempt rows per company,
 * and rewrites the additional event results. Other members handle manual finishing, temporary
 * event passes, deleting results and protocol files, days to reopen, and the failed-attempt limit
 * on open training results.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Calvanex.Domain.Catalogue;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Exam.Entities;
using Calvanex.Domain.Exam.Entities.Pseudo;
using Calvanex.Domain.Exam.ProfileResults;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.Domain.LearningCenter.NotPersisted;
using Calvanex.Domain.LearningCenter.Repositories.Implementations;
using Calvanex.Domain.LearningCenter.Views;
using Calvanex.Courses;
using Calvanex.Domain.Exam.NHibernate.Attempts;
using Calvanex.Domain.Exam.NHibernate.Profiles;
using Calvanex.Domain.Exam.NHibernate.Repositories;
using Calvanex.Domain.Exam.NHibernate.Repositories.Implementations;
using Calvanex.Domain.Exam.NHibernate.Schema;
using JALNOTIX.Core.Data;
using ServiceStack.Text;
using Calvanex.Domain.Exam.NHibernate.Catalogue;
using Calvanex.Domain.LearningCenter.Repositories;
using JALNOTIX.Core;
using ServiceStack;

namespace Calvanex.Domain.Exam.NHibernate.ProfileResults
{
    using RegistrationType = Calvanex.Domain.LearningCenter.NotPersisted.RegistrationType;
    /// <summary>
    /// Profile result service backed by NHibernate repositories plus a few native-connection
    /// repositories. All state is injected or built in the constructor and then only read, so each
    /// call works from the database state it queries.
    /// </summary>
    public class NHibernateProfileResultService : IProfileResultService
    {
        /// <summary>
        /// Source of every NHibernate repository created inside the methods; protected so
        /// subclasses overriding the virtual members can query too.
        /// </summary>
        protected readonly IRepositoryFactory _repoFactory;
        private readonly IUnitOfWorkFactory _uowFactory;
        /// <summary>
        /// Turns a Profile into its cached schema, the snapshot linked from
        /// ProfileResultSchema.ProfileMapped.
        /// </summary>
        private readonly CachedProfileFactory _cachedProfileFactory;
        private readonly ICourseRepository _courseRepository;
        /// <summary>
        /// The same instance is handed to the profile factory, so cached additional events created
        /// while saving results match those a cached profile already holds.
        /// </summary>
        private readonly CachedAdditionalEventFactory _cachedAdditionalEventFactory;
        /// <summary>
        /// Turns an Employee into the cached snapshot linked from results and protocol attempts;
        /// ExecuteFinishProfile calls it again with per-company employee copies.
        /// </summary>
        private readonly CachedEmployeeFactory _cachedEmployeeFactory;
        private readonly CachedGroupFactory _cachedGroupFactory;
        private readonly IProfileShiftingService _profileShiftingService;
        /// <summary>
        /// Gives the employee's flattened profile list: the profiles they are assigned, with exam
        /// type and early access date per entry.
        /// </summary>
        private readonly IFlattenedProfileResultRepository _flattenedProfileResultRepository;
        private readonly IPreparationAdditionalEventResultActualizer _preparationAdditionalEventResultActualizer;
        private readonly IProtocolsStore _protocolsStore;
        private readonly IRepository<ProfileCourse, int> _profileCourseRepository;
        private readonly IActualMaterialForEventsService _actualMaterialForEventsService;
        /// <summary>
        /// Maps an attempt id to the ids of profiles whose courses include that attempt's material;
        /// used to narrow finishing to the profiles one attempt affects.
        /// </summary>
        private readonly IDisconnectedProfileIdsByAttemptIdRepository _disconnectedProfileIdsByAttemptIdRepository;
        private readonly INativeDbConnection _nativeDbConnection;
        private readonly NodeData _nodeData;
        /// <summary>
        /// Answers tag-based final test questions: which profiles a profile's final test covers,
        /// and the next date an employee gets from such a test.
        /// </summary>
        private readonly IDisconnectedCourseByTagRepository _disconnectedCourseByTagRepository;
        private readonly IRepository<Employee, Guid> _employeeRepository;
        /// <summary>
        /// Main store of profile results; nearly every read and write of ProfileResultSchema in
        /// this class goes through this one instance.
        /// </summary>
        private readonly IRepository<ProfileResultSchema, int> _profileResultRepository;

        /// <summary>
        /// Throws ArgumentNullException, naming the parameter, for each dependency it checks. It
        /// then builds the cached-schema factories and the native-connection repositories itself,
        /// so the whole service shares one set of them.
        /// </summary>
        public NHibernateProfileResultService(
            IRepositoryFactory repoFactory,
            IUnitOfWorkFactory uowFactory,
            Calvanex.Core.IMaterialRepository<ICourseFacade> facadeRepository,
            ICourseRepository courseRepository,
            IProfileShiftingService profileShiftingService,
            IFlattenedProfileResultRepository flattenedProfileResultRepository,
            IPreparationAdditionalEventResultActualizer preparationAdditionalEventResultActualizer,
            IReadOnlyDisconnectedEntityRepositoryWithParams<AppoinmentGroup, AppoinmentGroupFilter> appointmentGroupRepository,
            IProtocolsStore protocolsStore,
            IRepository<ProfileCourse, int> profileCourseRepository,
            INativeDbConnection nativeDbConnection,
            IActualMaterialForEventsService actualMaterialForEventsService,
            NodeData nodeData)
        {
            if (repoFactory == null)
            {
                throw new ArgumentNullException("repoFactory");
            }
            if (uowFactory == null)
            {
                throw new ArgumentNullException("uowFactory");
            }
            if (facadeRepository == null)
            {
                throw new ArgumentNullException("facadeRepository");
            }
            if (courseRepository == null)
            {
                throw new ArgumentNullException("courseRepository");
            }
            if (profileShiftingService == null)
            {
                throw new ArgumentNullException("profileShiftingService");
            }
            if (preparationAdditionalEventResultActualizer == null)
            {
                throw new ArgumentNullException("preparationAdditionalEventResultActualizer");
            }
            if (protocolsStore == null)
            {
                throw new ArgumentNullException("protocolsStore");
            }
            if (profileCourseRepository == null)
            {
                throw new ArgumentNullException("profileCourseRepository");
            }
            if (actualMaterialForEventsService == null)
            {
                throw new ArgumentNullException("actualMaterialForEventsService");
            }

            // Assignment starts only after all checks pass, so a failed check leaves nothing half
            // built.
            _repoFactory = repoFactory;
            _uowFactory = uowFactory;
            _nativeDbConnection = nativeDbConnection;
            _nodeData = nodeData;

            // The course factory reads cached course schemas through the native connection and is
            // passed to the profile factory, so cached profiles reuse its course entries.
            var cachedCourseFactory = new CachedCourseFactory(repoFactory, facadeRepository,
                new OptimisticLockDisconnectedCachedCourseSchemaRepository(nativeDbConnection));
            var cachedAdditionalEventFactory = new CachedAdditionalEventFactory(repoFactory);
            _cachedAdditionalEventFactory = cachedAdditionalEventFactory;
            _cachedProfileFactory = new CachedProfileFactory(repoFactory, cachedCourseFactory, cachedAdditionalEventFactory);
            // The employee factory gets its own company and placement schema repositories on the
            // same native connection, plus the appointment group repository.
            _cachedEmployeeFactory = new CachedEmployeeFactory(repoFactory, appointmentGroupRepository,
                new OptimisticLockDisconnectedCachedCompanySchemaRepository(nativeDbConnection),
                new OptimisticLockDisconnectedCachedPlacementSchemaRepository(nativeDbConnection));
            // The tag repository is scoped to the current node by its Id, so tag lookups only see
            // this node's data.
            _disconnectedCourseByTagRepository = new DisconnectedCourseByTagRepository(_nativeDbConnection, _nodeData.Id);
            _cachedGroupFactory = new CachedGroupFactory(repoFactory);
            _courseRepository = courseRepository;
            _profileShiftingService = profileShiftingService;
            _flattenedProfileResultRepository = flattenedProfileResultRepository;
            _preparationAdditionalEventResultActualizer = preparationAdditionalEventResultActualizer;
            _protocolsStore = protocolsStore;
            _profileCourseRepository = profileCourseRepository;
            _actualMaterialForEventsService = actualMaterialForEventsService;
            _disconnectedProfileIdsByAttemptIdRepository = new DisconnectedProfileIdsByAttemptIdRepository(_nativeDbConnection);
            // Created once here and reused by every method that loads employees or results.
            _employeeRepository = _repoFactory.CreateFor<Employee, Guid>();
            _profileResultRepository = _repoFactory.CreateFor<ProfileResultSchema, int>();
        }

        /// <summary>
        /// Decides whether the profile counts as completed within the group's exam-duration window,
        /// given the courses the caller found passed in that window. A profile with a final test is
        /// judged only by a passed attempt of that test. Otherwise the required course set must
        /// match the passed set exactly. In both branches, proctoring can hold the finish back (ev
        /// null) or let the event decide (ev present).
        /// </summary>
        private bool CheckAllCoursesOrFinalTestDoneInCertainPeriodOfTime(
            Profile profile,
            Guid employeeId,
            int days,
            ICollection<Guid> passedInCertainPeriodOfTimeCourses,
            IReadOnlyCollection<FinishedCoursesByProfile> profileAttempts,
            FinishProfilesAfterProctoringResultHasBeenReceivedEvent ev)
        {
            // Example: days = 3 gives period 2, so attempts finished at or after midnight two days
            // before today count.
            int period = days - 1 /*some internal delay*/;

            if (profile.FinalTestId.HasValue)
            {
                // Only the first matching attempt is read: it must be non-deleted, finished,
                // passed, belong to the employee and be an attempt of this final test within the
                // window.
                var finalTestAttemptResult = _repoFactory.CreateFor<ExamAttemptSchema, Guid>()
                    .FirstOrDefault(e => !e.IsDeleted && e.IsFinished && e.IsPassed
                               && e.ConcreteEmployeeId == employeeId
                               && e.TestMapped.UniqueId == profile.FinalTestId.Value
                               && e.FinishTime >= DateTime.Today.AddDays(-period));

                var result = finalTestAttemptResult != null;

                // Normal finishing (no proctoring event): when the profile and the attempt's own
                // settings both wait for proctoring results, the profile is not finished yet; the
                // later event call will finish it.
                if (result && ev == null && profile.FinishProfilesAfterProctoringResultReceived &&
                    finalTestAttemptResult.Settings.FinishProfilesAfterProctoringResultReceived == true)
                {
                    return false;
                }

                // Proctoring event path: if the attempt has no proctoring verdict yet, the event's
                // FinishEvenIfThereAreNoAllProctoringResults decides.
                if (result && ev != null && profile.FinishProfilesAfterProctoringResultReceived &&
                    finalTestAttemptResult.ProctoringStatus == null)
                {
                    return ev.FinishEvenIfThereAreNoAllProctoringResults;
                }

                return result;

            }

            // Both sides are sorted so SequenceEqual compares them as sets of ids in the same
            // order.
            var allRequiredCoursesIdsToPass = GetRequiredCoursesToPass(profile.Id)
                .OrderBy(e => e);

            // Exact match: required {A, B} with passed {A, B} gives true, while passed {A} or {A,
            // B, C} gives false. The passed list holds one entry per course, because
            // GetFinishedCoursesByProfile keeps one record per course.
            var allRequiredCoursesPassed = allRequiredCoursesIdsToPass.SequenceEqual(passedInCertainPeriodOfTimeCourses
                .OrderBy(e => e));

            // Same proctoring hold as the final test branch, but any course attempt flagged to
            // wait for proctoring blocks the finish.
            if (allRequiredCoursesPassed && ev == null && profile.FinishProfilesAfterProctoringResultReceived)
            {
                if (profileAttempts.Any(a => a.FinishProfilesAfterProctoringResultReceived == true))
                {
                    return false;
                }
            }

            // With a proctoring event, any course attempt still lacking a proctoring status hands
            // the decision to the event flag.
            if (allRequiredCoursesPassed && ev != null && profile.FinishProfilesAfterProctoringResultReceived)
            {
                if (profileAttempts.Any(a => a.ProctoringStatus == null))
                {
                    return ev.FinishEvenIfThereAreNoAllProctoringResults;
                }
            }

            // Reached when no proctoring rule applied, or when the rule's condition did not hold
            // for any attempt.
            return allRequiredCoursesPassed;
        }

        /// <summary>
        /// Returns the material ids of the profile's courses that have at least one ticket; courses
        /// with TicketsCount 0 are not required. The result is enumerated lazily by the caller.
        /// </summary>
        private IEnumerable<Guid> GetRequiredCoursesToPass(int profileId)
        {
            // Materialised to an array first, so GetMany receives a plain id list and not a
            // pending query.
            var materialIds = _repoFactory.CreateFor<ProfileCourse, int>()
                .Where(pc => pc.Profile.Id == profileId)
                .Select(pc => pc.MaterialId).ToArray();

            return _courseRepository
                .GetMany(materialIds)
                .Where(c => c.TicketsCount > 0)
                .Select(c => c.MaterialId);
        }

        private Profile GetProfile(int id)
        {
            return _repoFactory.CreateFor<Profile, int>().GetById(id);
        }

        /// <summary>
        /// True when every relevant additional event of the profile has a passed temporary result
        /// for the employee. A profile whose relevant event list is empty passes, since All over an
        /// empty list is true.
        /// </summary>
        private bool CheckAllAdditionalEventsDone(Guid employeeId, int profileId, ProfileExamType examType)
        {
            var eventsIdsInResultsQuery = _repoFactory.CreateFor<AdditionalEventResultSchema, int>().Where(r =>
                r.ConcreteEmployeeId == employeeId && r.ConcreteProfileId == profileId && r.IsTemporary && r.IsPassed);

            // Temporary results for Exames are not yet tied to any profile result; other exam
            // types keep them tied to an open result of that type, so the filter picks the set
            // that matches examType.
            eventsIdsInResultsQuery = examType == ProfileExamType.Exames
                ? eventsIdsInResultsQuery.Where(x => x.ProfileResultMapped == null)
                : eventsIdsInResultsQuery.Where(x => x.ProfileResultMapped.ExamType == examType);

            var eventsInProfile = GetProfile(profileId).AdditionalEvents;
            // Only the events returned by the actual-material service are checked, so events it
            // leaves out need no result.
            eventsInProfile = _actualMaterialForEventsService.GetActualEventsWithRequiredPreparationConfirmation(eventsInProfile.ToList(), false).ToList();

            // Loaded once into memory so the per-event Any below does not query again.
            var eventsIdsInResults = eventsIdsInResultsQuery.ToList();

            return eventsInProfile.All(e => eventsIdsInResults.Any(r => r.ConcreteAdditionalEvent == e.Id));
        }

        /// <summary>
        /// Builds the attempt ids to attach to a new profile result: the latest finished-course
        /// record per (profile, material), optionally only passed ones, plus the latest passed
        /// final test attempt when the profile has one.
        /// </summary>
        private IEnumerable<Guid> GetActualListOfAttempts(Guid employeeId, Profile profile, bool includeOnlyPassed)
        {
            var prResults = _repoFactory.CreateFor<FinishedCoursesByProfile, string>()
                .Where(e => e.ConcreteEmployeeId == employeeId && e.ProfileId == profile.Id).AsQueryable();

            if (includeOnlyPassed)
            {
                prResults = prResults.Where(e => e.IsPassed);
            }

            // Aggregate keeps the record with the greatest FinishTime; because the test is strict,
            // a later element with an equal time replaces the earlier one.
            var attemptsIds = prResults
                .AsEnumerable()
                .GroupBy(e => new { e.ProfileId, e.MaterialUniqueId })
                .Select(e => e.Aggregate((FinishedCoursesByProfile max, FinishedCoursesByProfile o) => max != null && max.FinishTime > o.FinishTime ? max : o))
                .Select(e => e.AttemptId)
                .ToList();

            // Final test attempts are looked up directly in the attempt table, not in the
            // finished-course records, and the latest one per test is added.
            if (profile.FinalTestId.HasValue)
            {
                var finalTestResults = _repoFactory.CreateFor<ExamAttemptSchema, Guid>()
                    .Where(e => !e.IsDeleted && e.IsFinished && e.IsPassed
                               && e.ConcreteEmployeeId == employeeId
                               && e.TestMapped.UniqueId == profile.FinalTestId.Value)
                    .AsEnumerable()
                    .GroupBy(e => e.TestMapped.Id)
                    .Select(e => e.Aggregate((max, o) => max != null && max.FinishTime > o.FinishTime ? max : o))
                    .Select(e => e.Id);
                attemptsIds.AddRange(finalTestResults);
            }

            // Distinct removes an id that appears both as a finished-course record and as a final
            // test attempt.
            return attemptsIds.Distinct().ToList();
        }

        /// <summary>
        /// Virtual so subclasses can change how recent results are gathered. Returns, per profile
        /// id, the latest record for each material finished in the window, passed or not; the
        /// caller treats a failed latest record as a failed profile.
        /// </summary>
        protected virtual IDictionary<int, List<FinishedCoursesByProfile>> GetFinishedCoursesByProfile(Guid employeeId, int days)
        {
            // Same window rule as the completion check: days = 1 gives period 0, so only records
            // finished today count.
            var period = days - 1 /*some internal delay*/;

            return _repoFactory.CreateFor<FinishedCoursesByProfile, string>()
                .Where(e => e.ConcreteEmployeeId == employeeId)
                .Where(e => e.FinishTime >= DateTime.Today.AddDays(-period))
                .AsEnumerable()
                .GroupBy(e => new { e.ProfileId, e.MaterialUniqueId })
                .Select(e => e.Aggregate((max, o) => max != null && max.FinishTime > o.FinishTime ? max : o))
                .GroupBy(e => e.ProfileId)
                .ToDictionary(e => e.Key, e => e.ToList());
        }

        /// <summary>
        /// Used when the caller gives no explicit event list. Each profile event's temporary result
        /// matching this exam type is made permanent and linked to profileResult, keeping its
        /// passed state. An event without such a result gets a new, not passed record stamped with
        /// finishDateTime.
        /// </summary>
        private void SaveAdditionalEventsOnPassProfile(Guid employeeId, int profileId, ProfileExamType examType,
                                                       CachedProfileSchema cachedProfile,
                                                       CachedEmployeeSchema cachedEmployee,
                                                       ProfileResultSchema profileResult, DateTime finishDateTime)
        {
            // Sets ServiceStack.Text's process-wide IncludeTypeInfo before settings are written;
            // it stays on for any later serialization in the process too.
            JsConfig.IncludeTypeInfo = true;

            var additionalEventRepository = _repoFactory.CreateFor<AdditionalEventResultSchema, int>();

            var profilesRepository = _repoFactory.CreateFor<Profile, int>();

            // The query is not run here; it runs once per event inside the loop.
            var resultsQuery = additionalEventRepository.Where(r =>
                r.ConcreteEmployeeId == employeeId && r.ConcreteProfileId == profileId && r.IsTemporary);

            resultsQuery = examType == ProfileExamType.Exames
                ? resultsQuery.Where(x => x.ProfileResultMapped == null)
                : resultsQuery.Where(x => x.ProfileResultMapped.ExamType == examType);

            foreach (var additionalEvent in profilesRepository.GetById(profileId).AdditionalEvents)
            {
                // Cached events are matched by name. A missing one is created and added to the
                // cached profile's collection, so later results can link to it.
                var cachedEvent = cachedProfile.AdditionalEventsMapped.FirstOrDefault(ae => ae.Name == additionalEvent.Name);
                if (cachedEvent == null)
                {
                    cachedEvent = _cachedAdditionalEventFactory.GetOrCreateAdditionalEvent(additionalEvent, null);
                    cachedProfile.AdditionalEventsMapped.Add(cachedEvent);
                }
                var result = resultsQuery.FirstOrDefault(e => e.ConcreteAdditionalEvent == additionalEvent.Id);

                if (result != null)
                {
                    result.IsPassed = true;
                }
                else
                {
                    // Events nobody passed still get a permanent, not passed record tied to this
                    // profile result.
                    result = new AdditionalEventResultSchema
                    {
                        ConcreteAdditionalEvent = additionalEvent.Id,
                        ConcreteEmployeeId = employeeId,
                        ConcreteProfileId = profileId,
                        Timestamp = finishDateTime,
                        IsPassed = false
                    };
                }

                // From here every record, found or new, is permanent and bound to this profile
                // result and employee snapshot.
                result.IsTemporary = false;
                result.AdditionalEventMapped = cachedEvent;
                result.EmployeeMapped = cachedEmployee;
                result.ProfileResultMapped = profileResult;


                // Only preparation events carry settings. A stored settings object wins over the
                // event definition, and passed records get ResetPassed before UpdateSettings
                // stores the settings.
                if (additionalEvent.Type == AdditionalEventType.Preparation)
                {
                    var settings = result.Settings ?? additionalEvent.Settings;
                    if (settings != null && result.IsPassed)
                    {
                        settings.ResetPassed();
                    }
                    result.UpdateSettings(settings);
                }

                additionalEventRepository.Save(result);
            }
        }

        /// <summary>
        /// Used when model.AddEvents is set. The additionalEvents array alone decides which profile
        /// events count as passed. Matching temporary results are deleted and replaced by one
        /// permanent record per profile event, keeping the old timestamp and settings where a
        /// temporary record existed.
        /// </summary>
        private void SaveAdditionalEventsOnPassProfile(Guid employeeId, int profileId, ProfileExamType examType,
                                                       CachedProfileSchema cachedProfile,
                                                       CachedEmployeeSchema cachedEmployee,
                                                       ProfileResultSchema profileResult, int[] additionalEvents, DateTime finishDateTime)
        {
            // A null list is treated as empty, so every event is stored as not passed.
            additionalEvents = additionalEvents ?? new int[0];
            var additionalEventRepository = _repoFactory.CreateFor<AdditionalEventResultSchema, int>();

            var profilesRepository = _repoFactory.CreateFor<Profile, int>();

            var exAnswersQuery = additionalEventRepository.Where(r =>
                r.ConcreteEmployeeId == employeeId && r.ConcreteProfileId == profileId && r.IsTemporary);

            exAnswersQuery = examType == ProfileExamType.Exames
                ? exAnswersQuery.Where(x => x.ProfileResultMapped == null)
                : exAnswersQuery.Where(x => x.ProfileResultMapped.ExamType == examType);

            // Keyed by event id. If two temporary records exist for one event, the one enumerated
            // last wins.
            var transferedSettingsStateHash = new Dictionary<int, Tuple<DateTime, AdditionalEventSettings>>();
            // Each temporary record is deleted after its timestamp and settings are captured, so
            // only the permanent records written below remain.
            foreach (var record in exAnswersQuery)
            {
                transferedSettingsStateHash[record.ConcreteAdditionalEvent] = new Tuple<DateTime, AdditionalEventSettings>(record.Timestamp, record.Settings);
                additionalEventRepository.DeleteById(record.Id);
            }

            foreach (var additionalEvent in profilesRepository.GetById(profileId).AdditionalEvents)
            {
                var cachedEvent = cachedProfile.AdditionalEventsMapped
                    .FirstOrDefault(ae => ae.Name == additionalEvent.Name);

                if (cachedEvent == null)
                {
                    cachedEvent = _cachedAdditionalEventFactory.GetOrCreateAdditionalEvent(additionalEvent, null);
                    cachedProfile.AdditionalEventsMapped.Add(cachedEvent);
                }
                // Example: profile events {1, 2, 3}, additionalEvents {2}, and a temporary record
                // for event 1 at time T. Event 1 is saved at T as not passed, event 2 as passed at
                // finishDateTime, and event 3 as not passed at finishDateTime.
                var record = new AdditionalEventResultSchema
                {
                    ConcreteAdditionalEvent = additionalEvent.Id,
                    ConcreteEmployeeId = employeeId,
                    ConcreteProfileId = profileId,
                    Timestamp = transferedSettingsStateHash.ContainsKey(additionalEvent.Id) ? transferedSettingsStateHash[additionalEvent.Id].Item1 : finishDateTime,
                    IsPassed = additionalEvents.Contains(additionalEvent.Id),
                    IsTemporary = false,
                    AdditionalEventMapped = cachedEvent,
                    EmployeeMapped = cachedEmployee,
                    ProfileResultMapped = profileResult
                };
                if (additionalEvent.Type == AdditionalEventType.Preparation)
                {
                    // Captured settings are used when present and non-null; otherwise the event
                    // definition's settings are used.
                    var settings = transferedSettingsStateHash.ContainsKey(additionalEvent.Id) && transferedSettingsStateHash[additionalEvent.Id].Item2 != null ?
                        transferedSettingsStateHash[additionalEvent.Id].Item2 : additionalEvent.Settings;
                    if (settings != null && record.IsPassed)
                    {
                        settings.ResetPassed();
                    }
                    record.UpdateSettings(settings);
                }

                additionalEventRepository.Save(record);
            }
        }

        /// <summary>
        /// Applies the next date that a tag-based final test gives the employee to the profile
        /// result just written.
        /// </summary>
        private void ShiftProfileInTagIfNecessary(int profileId, int profileResultId, Guid employeeId)
        {
            var employee = _employeeRepository.First(x => x.Id == employeeId);

            // The employee's DoNotInheritIndirectProfiles flag is passed through so the repository
            // applies the same inheritance rule as for their profile list.
            var nextDateByTag = _disconnectedCourseByTagRepository
                .GetNextDateForProfileAccordingFinalTestByTagResult(profileId, employeeId, employee.DoNotInheritIndirectProfiles);

            // default(DateTime) means the repository found no date, and the result is left
            // unchanged.
            if (nextDateByTag != default(DateTime))
            {
                var schema = _profileResultRepository.First(x => x.Id == profileResultId);

                schema.NextDate = nextDateByTag;

                _profileResultRepository.Save(schema);
            }
        }

        /// <summary>
        /// Core finish step for one profile and exam type. Returns the id of the written profile
        /// result, or 0 when the checks below mark the exam unavailable; in that case nothing is
        /// written. The checks are skipped or relaxed for manual finishes. On success it also
        /// closes open training results, attaches attempts, can write protocol attempts, stores
        /// event results and finishes associated profiles.
        /// </summary>
        private int ExecuteFinishProfile(FinishProfileParams model, FinishProfilesAfterProctoringResultHasBeenReceivedEvent ev = null)
        {
            var profile = GetProfile(model.ProfileId);
            var cachedProfile = _cachedProfileFactory.GetOrCreateCachedProfile(profile, _courseRepository);

            var employee = _employeeRepository.GetById(model.EmployeeId);
            var cachedEmployee = _cachedEmployeeFactory.GetOrCreateCachedEmployee(employee);

            // Looks for the latest result of this exam type that can be continued: open Home
            // results or any Exames result, not deleted, newest by Timestamp then Id. For
            // Trainings nothing matches both conditions, so lastResult is null there.
            var lastResultQuery = _profileResultRepository
                .Where(r => r.ConcreteProfileId == model.ProfileId &&
                        r.ConcreteEmployeeId == model.EmployeeId &&
                        r.ExamType == model.ExamType &&
                        !r.IsDeleted &&
                        (
                            (r.ExamType == ProfileExamType.Home && !r.IsClosed) ||
                            r.ExamType == ProfileExamType.Exames
                        )
                        )
                        .OrderByDescending(r => r.Timestamp)
                .ThenByDescending(r => r.Id);

            var lastResult = lastResultQuery.FirstOrDefault();

            // When lastResult is temporary it is reused and completed; otherwise a new result is
            // created further down.
            var result = lastResult;
            var examIsAvailable = true;
            // A closed last result blocks finishing on profiles whose preparation is always
            // available.
            if (profile.PrepareIsAlwaysAvailable && lastResult != null && lastResult.IsClosed)
            {
                examIsAvailable = false;
            }
            // Trainings results are never closed here, so this exam type returns 0.
            if (model.ExamType == ProfileExamType.Trainings)
            {
                examIsAvailable = false;
            }

            // The second newest matching result supplies the previous date when the newest is only
            // a temporary placeholder.
            var anotherResult = lastResult != null
                ? lastResultQuery.FirstOrDefault(r => r.Id != lastResult.Id)
                : null;

            var anotherResultDatePassed = anotherResult?.DatePassed;
            var group = _cachedGroupFactory.GetOrCreateCachedGroup(employee.Group);

            bool isLastResultTemporary = lastResult != null && lastResult.IsTemporary;

            // Example: a temporary newest result plus an older one passed on day D gives
            // previousDate D. A non-temporary newest result gives its own DatePassed, or null when
            // there is none.
            var previousDate = isLastResultTemporary
                ? anotherResultDatePassed
                : lastResult?.DatePassed;

            // True when any matching result was already passed on the finish date; together with a
            // missing NextDate this stops an automatic second finish that day.
            var alreadyFinished = lastResultQuery.Any(x => x.DatePassed == model.FinishDateTime.Date);
            if (!model.ManualFinish && alreadyFinished && lastResult != null) //предотвращаем прыжки
            {
                if (lastResult.NextDate == null)
                {
                    examIsAvailable = false;
                }
            }

            // A non-temporary or missing last result means a new row is created; a temporary one
            // is completed in place, via the else branch below.
            if (!isLastResultTemporary)
            {
                // On periodic profiles, an early access date still in the future blocks automatic
                // finishing unless the last result has a NextDate. previousDate is non-null only
                // when lastResult exists, so lastResult is set whenever the inner check runs.
                if (!model.ManualFinish && cachedProfile.Periodicity > 0 && previousDate != null && model.ExamEarlyAccessDate > model.FinishDateTime.Date)
                {
                    if (lastResult.NextDate == null)
                    {
                        examIsAvailable = false;
                    }
                }

                // Automatic finishing only creates new results for Exames; other types need
                // ManualFinish.
                if (!model.ManualFinish && model.ExamType != ProfileExamType.Exames)
                {
                    examIsAvailable = false;
                }

                result = new ProfileResultSchema
                {
                    ConcreteEmployeeId = model.EmployeeId,
                    ConcreteProfileId = model.ProfileId
                };
            }
            else
            {
                // Completing a temporary result automatically also waits until the early access
                // date has come.
                if (!model.ManualFinish && model.ExamEarlyAccessDate > model.FinishDateTime.Date)
                {
                    examIsAvailable = false;
                }
            }

            // A last result explicitly marked failed blocks finishing unless it carries a
            // NextDate.
            if (lastResult != null && lastResult.IsPassed == false)
            {
                if (lastResult.NextDate == null)
                {
                    examIsAvailable = false;
                }
            }

            // All checks passed: result is either the reused temporary row or the new one, and
            // gets every field filled before saving.
            if (examIsAvailable)
            {
                result.ExamType = model.ExamType;
                result.NextDate = null;
                result.PreviousDate = previousDate;
                result.DatePassed = model.FinishDateTime.Date;
                result.IsTemporary = false;
                result.Timestamp = model.FinishDateTime;
                result.ProfileMapped = cachedProfile;
                result.EmployeeMapped = cachedEmployee;
                result.GroupMapped = group;
                // Home exams of employees with the automatic flag are Certification; otherwise the
                // employee's reason is converted through its int value into this enum.
                result.KnowledgeControlReason = (employee.AutoKnowledgeControlReason && model.ExamType == ProfileExamType.Home)
                                                ? KnowledgeControlReason.Certification
                                                : (KnowledgeControlReason)(int)employee.KnowledgeControlReason;

                result.IsClosed = true;
                result.ProtocolPath = model.ProtocolPath;
                result.ProtocolNumber = model.ProtocolNumber;
                result.ManualFinish = model.ManualFinish;

                // The caller's pass flag is kept only on profiles that may close with
                // unsatisfactory results; elsewhere IsPassed stays null.
                if (profile.AllowCloseWithUnsatisfactoryResults)
                {
                    result.IsPassed = model.IsPassed;
                }
                else
                {
                    result.IsPassed = null;
                }

                // Open training results of the same profile and employee are closed now, and their
                // attempts move to the new result.
                var nonClosedTrainingResults = _profileResultRepository
                    .Where(r => r.ConcreteProfileId == model.ProfileId &&
                                r.ConcreteEmployeeId == model.EmployeeId &&
                                r.ExamType == ProfileExamType.Trainings &&
                                !r.IsDeleted &&
                                !r.IsClosed)
                    .ToList();

                List<Guid> attemptsFromTrainings = new List<Guid>();

                foreach (var nonClosedTrainingResult in nonClosedTrainingResults)
                {
                    nonClosedTrainingResult.IsClosed = true;
                    _profileResultRepository.Save(nonClosedTrainingResult);
                    attemptsFromTrainings.AddRange(nonClosedTrainingResult.AttemptsMapped.Select(a => a.Id));
                }

                // Attempts come from the closed trainings when there were any; otherwise from
                // GetActualListOfAttempts. That call keeps only passed records unless this result
                // is explicitly failed, since !(IsPassed == false) is true for true and null.
                List<Guid> attemptsIdsForOpeningSchema =
                    attemptsFromTrainings.Any() ? attemptsFromTrainings
                : GetActualListOfAttempts(model.EmployeeId, profile, !(result.IsPassed == false)).ToList();

                // LoadById attaches each attempt by id without reading it first.
                var attemptsRepository = _repoFactory.CreateFor<ExamAttemptSchema, Guid>();
                foreach (var attemptsId in attemptsIdsForOpeningSchema)
                {
                    result.AttemptsMapped.Add(attemptsRepository.LoadById(attemptsId));
                }

                // A proctoring event overrides IsPassed from the attempts' proctoring verdicts:
                // any false gives false, all true gives true, anything else gives null. With no
                // attempts, All is true, so the result becomes passed.
                if (ev != null)
                {
                    if (result.AttemptsMapped.Any(e => e.ProctoringStatus == false))
                    {
                        result.IsPassed = false;
                    }
                    else if (result.AttemptsMapped.All(e => e.ProctoringStatus == true))
                    {
                        result.IsPassed = true;
                    }
                    else
                    {
                        result.IsPassed = null;
                    }
                }

                ProfileAttemptSchema correctResult = null;
                var profileAttemptSchemasToSave = new List<ProfileAttemptSchema>();
                // Protocol attempt rows are written only for profiles saved to protocol, and only
                // when the result is not explicitly failed.
                if (profile.IsSaveToProtocol && result.IsPassed != false)
                {
                    // Both times start at the current time and keep it for any
                    // TimeStampTypeForSavingToProtocol value the switch does not handle.
                    var startTime = DateTime.Now;
                    var finishTime = DateTime.Now;
                    var dbAttemptSchema = _repoFactory.CreateFor<ProfileAttemptSchema, Guid>();
                    switch (model.TimeStampTypeForSavingToProtocol)
                    {
                        // Earliest start and latest finish of the result's attempts; an unfinished
                        // attempt counts as DateTime.MaxValue, so it becomes the finish time.
                        case AttemptTimeStampType.MINByAttempts:
                            if (result.Attempts.Any())
                            {
                                startTime = result.Attempts.Select(a => a.StartTime).OrderBy(a => a).First();
                                finishTime = result.Attempts.Select(a => a.FinishTime != null ? a.FinishTime.Value : DateTime.MaxValue).OrderByDescending(a => a).First();
                            }
                            break;
                        // Both times become midnight of the finish date.
                        case AttemptTimeStampType.MINByEventTimeStamp:
                            startTime = model.FinishDateTime.Date;
                            finishTime = model.FinishDateTime.Date;
                            break;
                    }

                    // The main protocol attempt is a synthetic passed attempt with no mistakes,
                    // using the profile's exam areas serialized to JSON.
                    correctResult = new ProfileAttemptSchema
                    {
                        Id = Guid.NewGuid(),
                        EmployeeMapped = result.EmployeeMapped,
                        GroupMapped = result.GroupMapped,
                        StartTime = startTime,
                        FinishTime = finishTime,
                        ConcreteEmployeeId = employee.Id,
                        ExamAreas = profile.ExamAreas.ToJson(),
                        MistakesCount = 0,
                        IsFinished = true,
                        IsPassed = true,
                        KnowledgeControlReason = result.KnowledgeControlReason
                    };
                    dbAttemptSchema.Save(correctResult, true, true);

                    // One more protocol attempt per company the employee belongs to. Each is built
                    // from an employee copy whose Company is set to that company, so its cached
                    // employee snapshot carries that company, while CachedMainCompanyMapped keeps
                    // the main one.
                    foreach (var company in employee.Companies.ToList())
                    {
                        var employeeForResult = employee.CopyWithUntouchedAppointmentsAndCompaniesAndPlacements();
                        employeeForResult.Company = company;
                        employeeForResult.Appointments = employee.Appointments;

                        var cachedEmployeeForProtocol = _cachedEmployeeFactory.GetOrCreateCachedEmployee(employeeForResult);
                        var companyProfileAttempt = new ProfileAttemptSchema
                        {
                            Id = Guid.NewGuid(),
                            EmployeeMapped = cachedEmployeeForProtocol,
                            GroupMapped = result.GroupMapped,
                            StartTime = startTime,
                            FinishTime = finishTime,
                            ConcreteEmployeeId = employee.Id,
                            ExamAreas = profile.ExamAreas.ToJson(),
                            MistakesCount = 0,
                            IsFinished = true,
                            IsPassed = true,
                            KnowledgeControlReason = result.KnowledgeControlReason,
                            CachedMainCompanyMapped = result.EmployeeMapped.CompanyMapped,
                        };
                        dbAttemptSchema.Save(companyProfileAttempt, true, true);
                        profileAttemptSchemasToSave.Add(companyProfileAttempt);
                    }

                    // The main protocol attempt is added after the per-company ones.
                    profileAttemptSchemasToSave.Add(correctResult);
                }

                // The result is saved before the link rows because they need result.Id.
                _profileResultRepository.Save(result);

                // Link rows between the result and each protocol attempt go through the native
                // connection, one insert per attempt.
                if (profileAttemptSchemasToSave.Any())
                {
                    var resultAttemptsRepository = new DisconnectedProfileResultAttemptsRepository(_nativeDbConnection);
                    foreach (var profileAttemptSchema in profileAttemptSchemasToSave)
                    {

                        ProfileResultAttempts pa = new ProfileResultAttempts
                        {
                            ProfileResultSchemaId = result.Id,
                            ExamAttemptSchemaId = profileAttemptSchema.Id
                        };

                        resultAttemptsRepository.Insert(new[] { pa });
                    }
                }

                // AddEvents chooses between the explicit-list overload, which rebuilds records,
                // and the overload that promotes existing temporary results.
                if (model.AddEvents)
                {
                    SaveAdditionalEventsOnPassProfile(model.EmployeeId, model.ProfileId, model.ExamType, cachedProfile,
                                                      cachedEmployee, result, model.AdditionalEvents, model.FinishDateTime);
                }
                else
                {
                    SaveAdditionalEventsOnPassProfile(model.EmployeeId, model.ProfileId, model.ExamType, cachedProfile,
                                                    cachedEmployee, result, model.FinishDateTime);
                }

                // When a new row was created, the previous matching result is closed and its
                // NextDate cleared. A reused temporary result is the same object as lastResult and
                // is skipped.
                if (lastResult != null && lastResult != result)
                {
                    lastResult.IsClosed = true;
                    lastResult.NextDate = null;
                    _profileResultRepository.Save(lastResult);
                }

                // Profiles covered by this profile's tag-based final test are finished too, with
                // the same exam type and time.
                if (model.AssociatedProfilesIds != null)
                {
                    foreach (var associatedProfileId in model.AssociatedProfilesIds)
                    {
                        var associatedProfileExamEarlyAccessDate = model.ExamEarlyAccessDate;

                        var key = new Tuple<int, int>(associatedProfileId, (int)model.ExamType);

                        // Each associated profile uses its own earliest early access date for this
                        // exam type when known, else this profile's date.
                        if (model.ProfilesExamEarlyAccess != null && model.ProfilesExamEarlyAccess.ContainsKey(key))
                        {
                            associatedProfileExamEarlyAccessDate = model.ProfilesExamEarlyAccess[key];
                        }

                        // The nested call passes no associated profiles, no proctoring event and
                        // no manual flag, so the recursion is one level deep and every
                        // availability check applies.
                        ExecuteFinishProfile(new FinishProfileParams
                        {
                            EmployeeId = model.EmployeeId,
                            ProfileId = associatedProfileId,
                            ExamEarlyAccessDate = associatedProfileExamEarlyAccessDate,
                            ExamType = model.ExamType,
                            FinishDateTime = model.FinishDateTime,
                            IsPassed = true
                        });
                    }
                }
            }

            // 0 signals that nothing was written; callers treat a positive id as a finished
            // profile.
            return !examIsAvailable ? 0 : result.Id;
        }

        /// <summary>
        /// True when the number of the profile's courses equals the number of the employee's
        /// finished-course records for it whose FinishTime is after today's midnight, so only
        /// records finished today count.
        /// </summary>
        public bool IsFinished(int profileId, Guid employeeId)
        {
            var countCourses = _repoFactory.CreateFor<Profile, int>().Where(e => e.Id == profileId).SelectMany(e => e.Courses).Count();
            var countCoursesFinished = _repoFactory.CreateFor<FinishedCoursesByProfile, string>().Where(e => e.ConcreteEmployeeId == employeeId && e.ProfileId == profileId)
                .Count(e => e.FinishTime > DateTime.Today);

            return countCourses == countCoursesFinished;
        }

        /// <summary>
        /// Builds the done and failed profile sets for one employee. Throws NullReferenceException
        /// when the employee has no group or does not exist. The group's DurationOfExam sets the
        /// time window; ev limits the search to profiles that finish after proctoring; attemptId
        /// limits it to profiles containing that attempt's course. ExamEarlyAccessDate is passed on
        /// to the profile result query.
        /// </summary>
        private ProfilesResultInfo GetDoneAndFailedProfilesIds(Guid employeeId, FinishProfilesAfterProctoringResultHasBeenReceivedEvent ev = null,
            Guid? attemptId = null, bool tryFinishOnlyIfDurationOfExamMoreThan1Day = false,
            DateTime? examEarlyAccessDate = null)
        {
            var certainGroup = _repoFactory.CreateFor<Group, int>().FirstOrDefault(gr => gr.Employees.Any(e => e.Id == employeeId));

            if (certainGroup == null)
            {
                throw new NullReferenceException("certainGroup");
            }

            var employee = _employeeRepository.FirstOrDefault(x => x.Id == employeeId);
            if (employee == null)
            {
                throw new NullReferenceException("employee");
            }

            // For callers wanting only multi-day exams, a group duration below 2 days returns an
            // empty info without checking anything.
            if (tryFinishOnlyIfDurationOfExamMoreThan1Day && certainGroup.DurationOfExam < 2)
            {
                return new ProfilesResultInfo();
            }

            var doneProfilesIds = new ProfilesResultInfo();

            var passedInCertainPeriodOfTimeCourses = new Collection<Guid>();

            IEnumerable<MonitoringFlattenedProfileResult> profileResults;

            // With a proctoring event, only profiles marked to finish after proctoring results are
            // loaded.
            if (ev != null)
            {
                profileResults = ProfileResultsByDatesForEmployeeService
                    .GetProfileResults(
                        new PersonalPartitionFilter {EmployeeId = employeeId, OnlyProfilesToFinishAfterReceivingProctoringResult = true},
                        null,
                        examEarlyAccessDate,
                        employee, certainGroup,
                        _flattenedProfileResultRepository);
            }
            else
            {
                profileResults = ProfileResultsByDatesForEmployeeService
                    .GetProfileResults(
                        new PersonalPartitionFilter {EmployeeId = employeeId},
                        null,
                        examEarlyAccessDate,
                        employee, certainGroup,
                        _flattenedProfileResultRepository);
            }

            // Key is (profileId, (int)examType) and value is the earliest early access date among
            // entries with that pair. This map decides which exam types CheckAndFinishProfile
            // tries, and it is built before the attemptId filter.
            doneProfilesIds.ProfilesExamEarlyAccess = profileResults.GroupBy(e => new { e.ProfileId, e.ExamType }, e => e.ExamEarlyAccessDate)
                    .ToDictionary(e => new Tuple<int, int>(e.Key.ProfileId, (int)e.Key.ExamType), e => e.Min());

            var allProfilesIds = profileResults.Select(x => x.ProfileId).ToList();
            // Keeps only owning profiles the employee has that cover at least one other profile
            // they have. Example: owner 7 covering {8, 9}, where the employee has 7 and 9, is kept
            // with value {8, 9}.
            var allProfilesWithFinalTestByTag =
                _disconnectedCourseByTagRepository.GetProfilesListByProfileWithFinalTestByTag(allProfilesIds)
                    .Where(x => x.Value.Any(p => allProfilesIds.Contains(p)) && allProfilesIds.Contains(x.Key))
                    .ToDictionary(k => k.Key, v => v.Value);

            // Covered profiles are not evaluated on their own; they are finished through their
            // owner's AssociatedProfilesIds.
            var profilesConsumedByFinalTestByTag = allProfilesWithFinalTestByTag
                .SelectMany(x => x.Value).ToList();

            if (attemptId != null)
            {
                var profilesWithCourseFromAttempt = _disconnectedProfileIdsByAttemptIdRepository.FetchProfilesIds(attemptId.Value);
                profileResults = profileResults.Where(e => profilesWithCourseFromAttempt.Contains(e.ProfileId));
            }

            // One entry per flattened result, so a profile with two exam types appears twice in
            // profilesIds and is evaluated once per entry.
            var materialsWithExamTypes = profileResults.Select(e => new { e.ProfileId, e.ExamType }).ToList();

            var profilesIds = materialsWithExamTypes.Select(e => e.ProfileId).ToList().Where(x => !profilesConsumedByFinalTestByTag.Contains(x));

            var finishedCoursesByProfile = GetFinishedCoursesByProfile(employeeId, certainGroup.DurationOfExam);

            var passedInCertainPeriodOfTimeCoursesByProfile = new List<FinishedCoursesByProfile>();

            // Each profile is checked for every exam type it actually has an entry for.
            foreach (var profileId in profilesIds)
            {
                foreach (ProfileExamType examType in Enum.GetValues(typeof(ProfileExamType)))
                {
                    if (!materialsWithExamTypes.Any(r => r.ProfileId == profileId && r.ExamType == examType))
                    {
                        continue;
                    }

                    var failed = false;
                    var finishTime = DateTime.MinValue;

                    // The two passed collections are shared across iterations and cleared here, so
                    // each (profile, exam type) check starts empty.
                    passedInCertainPeriodOfTimeCourses.Clear();
                    passedInCertainPeriodOfTimeCoursesByProfile.Clear();

                    var profile = _repoFactory.CreateFor<Profile, int>().GetById(profileId);

                    // A profile with no records in the window is neither failed nor given passed
                    // courses; it can still be done when nothing is required.
                    if (finishedCoursesByProfile.ContainsKey(profileId))
                    {
                        // With a final test, only the final test's records count toward pass or
                        // fail.
                        var finishedAttempts = profile.FinalTestId.HasValue
                            ? finishedCoursesByProfile[profileId]
                                .Where(x => x.MaterialUniqueId == profile.FinalTestId)
                                .ToList()
                            : finishedCoursesByProfile[profileId];

                        // The first failed latest record marks the profile failed and stops;
                        // finishTime tracks the latest finish among passed records.
                        foreach (var attempt in finishedAttempts)
                        {
                            if (attempt.IsPassed)
                            {
                                passedInCertainPeriodOfTimeCoursesByProfile.Add(attempt);
                                passedInCertainPeriodOfTimeCourses.Add(attempt.MaterialUniqueId);

                                if (finishTime < attempt.FinishTime)
                                {
                                    finishTime = attempt.FinishTime;
                                }
                            }
                            else
                            {
                                failed = true;

                                break;
                            }
                        }
                    }

                    if (failed)
                    {
                        doneProfilesIds.FailedProfileIds.Add(profileId);
                    }
                    else
                    {
                        // Because && binds tighter than ||, anonymous employees outside
                        // self-registration skip the event check; everyone else must have all
                        // additional events done.
                        if (DisconnectedConfig.GetRegistrationType(_nativeDbConnection) !=
                            RegistrationType.SelfRegistration && employee.IsAnonymous || CheckAllAdditionalEventsDone(employeeId, profileId, examType))
                        {
                            if (CheckAllCoursesOrFinalTestDoneInCertainPeriodOfTime(
                                profile,
                                employeeId,
                                certainGroup.DurationOfExam,
                                passedInCertainPeriodOfTimeCourses,
                                passedInCertainPeriodOfTimeCoursesByProfile,
                                ev))
                            {
                                // The first exam type that passes stores the finish time; later
                                // types for the same profile do not overwrite it.
                                if (!doneProfilesIds.DoneProfileIdsWithFinishTime.ContainsKey(profileId))
                                {
                                    doneProfilesIds.DoneProfileIdsWithFinishTime.Add(profileId, finishTime);
                                }

                                // The covered profiles are recorded once per owner, so
                                // ExecuteFinishProfile can finish them after the owner.
                                if (allProfilesWithFinalTestByTag.ContainsKey(profileId) &&
                                    !doneProfilesIds.AssociatedProfilesIds.ContainsKey(profileId))
                                {
                                    doneProfilesIds.AssociatedProfilesIds.Add(profileId, allProfilesWithFinalTestByTag[profileId].ToList());
                                }
                            }
                        }
                    }
                }
            }

            return doneProfilesIds;
        }

        /// <summary>
        /// Runs ExecuteFinishProfile for each exam type that has an early access entry for the
        /// profile. Returns (profileId, resultId) pairs only for Exames results actually written,
        /// which the callers feed to ShiftProfileInTagIfNecessary.
        /// </summary>
        private IEnumerable<(int, int)> CheckAndFinishProfile(ProfilesResultInfo profileResultInfo,
            Guid employeeId, int profileId, FinishProfilesAfterProctoringResultHasBeenReceivedEvent ev = null)
        {
            var result = new List<(int, int)>();
            foreach (ProfileExamType examType in Enum.GetValues(typeof(ProfileExamType)))
            {
                var key = new Tuple<int, int>(profileId, (int)examType);

                if (!profileResultInfo.ProfilesExamEarlyAccess.ContainsKey(key))
                {
                    continue;
                }

                // Covered profiles are passed along so the finish step closes them too; a profile
                // that owns none gets an empty collection.
                var associatedProfileIds = profileResultInfo.AssociatedProfilesIds.ContainsKey(profileId)
                    ? profileResultInfo.AssociatedProfilesIds[profileId]
                    : new Collection<int>();

                var profileResultId = ExecuteFinishProfile(new FinishProfileParams
                {
                    EmployeeId = employeeId,
                    ProfileId = profileId,
                    ExamEarlyAccessDate = profileResultInfo.ProfilesExamEarlyAccess[key],
                    ExamType = examType,
                    FinishDateTime = GetFinishDateTime(profileResultInfo, profileId),
                    IsPassed = true,
                    AssociatedProfilesIds = associatedProfileIds,
                    ProfilesExamEarlyAccess = profileResultInfo.ProfilesExamEarlyAccess
                }, ev);

                // A zero id means the exam type was not available, and it is left out of the tag
                // shifting.
                if (profileResultId > 0 && examType == ProfileExamType.Exames)
                {
                    result.Add((profileId, profileResultId));
                }
            }
            return result;
        }

        /// <summary>
        /// Virtual hook for the finish time used by automatic finishing; this version ignores its
        /// arguments and returns the current local time.
        /// </summary>
        protected virtual DateTime GetFinishDateTime(ProfilesResultInfo profilesResultInfo, int profileId)
        {
            return DateTime.Now;
        }

        /// <summary>
        /// Evaluates all of the employee's profiles but finishes only the given one, and only if it
        /// is done. The returned info still describes every profile.
        /// </summary>
        public ProfilesResultInfo FinishProfileOnAttemptFinish(Guid employeeId, int profileId)
        {
            var result = GetDoneAndFailedProfilesIds(employeeId);
            var alreadyFinishedProfiles = new List<(int, int)>();
            foreach (var doneProfile in
               result.DoneProfileIdsWithFinishTime.Where(p => p.Key == profileId))
            {
                alreadyFinishedProfiles.AddRange(
                   CheckAndFinishProfile(result, employeeId, doneProfile.Key));
            }

            if (alreadyFinishedProfiles.Any())
            {
                foreach (var alreadyFinishedProfile in alreadyFinishedProfiles)
                {
                    ShiftProfileInTagIfNecessary(alreadyFinishedProfile.Item1, alreadyFinishedProfile.Item2, employeeId);
                }
            }

            return result;
        }

        /// <summary>
        /// Finishes every profile found done for the employee, then applies tag-based next dates to
        /// the Exames results written.
        /// </summary>
        public ProfilesResultInfo FinishProfilesOnAttemptFinish(Guid employeeId)
        {
            var result = GetDoneAndFailedProfilesIds(employeeId);
            var alreadyFinishedProfiles = new List<(int, int)>();

            foreach (var doneProfile in result.DoneProfileIdsWithFinishTime)
            {
                alreadyFinishedProfiles.AddRange(CheckAndFinishProfile(result, employeeId, doneProfile.Key));
            }

            if (alreadyFinishedProfiles.Any())
            {
                foreach (var alreadyFinishedProfile in alreadyFinishedProfiles)
                {
                    ShiftProfileInTagIfNecessary(alreadyFinishedProfile.Item1, alreadyFinishedProfile.Item2, employeeId);
                }
            }

            return result;
        }

        /// <summary>
        /// Same as FinishProfilesOnAttemptFinish(employeeId), but does nothing when the employee's
        /// group exam lasts under two days.
        /// </summary>
        public ProfilesResultInfo FinishProfilesOnlyIfDurationOfExamMoreThan1Day(Guid employeeId)
        {
            var result = GetDoneAndFailedProfilesIds(employeeId, null, null, tryFinishOnlyIfDurationOfExamMoreThan1Day: true);
            var alreadyFinishedProfiles = new List<(int, int)>();

            foreach (var doneProfile in result.DoneProfileIdsWithFinishTime)
            {
                alreadyFinishedProfiles.AddRange(CheckAndFinishProfile(result, employeeId, doneProfile.Key));
            }

            if (alreadyFinishedProfiles.Any())
            {
                foreach (var alreadyFinishedProfile in alreadyFinishedProfiles)
                {
                    ShiftProfileInTagIfNecessary(alreadyFinishedProfile.Item1, alreadyFinishedProfile.Item2, employeeId);
                }
            }

            return result;
        }

        /// <summary>
        /// Virtual. Finishes only profiles containing the attempt's course, with today as the early
        /// access date given to the profile result query.
        /// </summary>
        public virtual ProfilesResultInfo FinishProfilesOnAttemptFinish(Guid employeeId, Guid attemptId)
        {
            var result = GetDoneAndFailedProfilesIds(employeeId, null, attemptId, false, DateTime.Today);
            var alreadyFinishedProfiles = new List<(int, int)>();
            foreach (var doneProfile in result.DoneProfileIdsWithFinishTime)
            {
                alreadyFinishedProfiles.AddRange(CheckAndFinishProfile(result, employeeId, doneProfile.Key));
            }

            if (alreadyFinishedProfiles.Any())
            {
                foreach (var alreadyFinishedProfile in alreadyFinishedProfiles)
                {
                    ShiftProfileInTagIfNecessary(alreadyFinishedProfile.Item1, alreadyFinishedProfile.Item2, employeeId);
                }
            }

            return result;
        }

        /// <summary>
        /// Proctoring path: the event supplies the employee, limits profiles to those waiting for
        /// proctoring, and is passed down so proctoring verdicts decide IsPassed.
        /// </summary>
        public ProfilesResultInfo FinishProfilesOnAttemptFinish(FinishProfilesAfterProctoringResultHasBeenReceivedEvent ev)
        {
            var result = GetDoneAndFailedProfilesIds(ev.EmployeeId, ev);
            var alreadyFinishedProfiles = new List<(int, int)>();

            foreach (var doneProfile in result.DoneProfileIdsWithFinishTime)
            {
                alreadyFinishedProfiles.AddRange(CheckAndFinishProfile(result, ev.EmployeeId, doneProfile.Key, ev));
            }

            if (alreadyFinishedProfiles.Any())
            {
                foreach (var alreadyFinishedProfile in alreadyFinishedProfiles)
                {
                    ShiftProfileInTagIfNecessary(alreadyFinishedProfile.Item1, alreadyFinishedProfile.Item2, ev.EmployeeId);
                }
            }
            return result;
        }

        /// <summary>
        /// Records temporary additional event results for the listed events, replacing existing
        /// temporary ones and keeping their timestamp and settings. preparationPassingData, holding
        /// a type string plus theme and module ids, marks one module of a preparation event passed;
        /// without it the whole settings object is passed.
        /// </summary>
        public void PassEvents(Guid employeeId, int profileId, ProfileExamType examType, int[] additionalEventIds, bool resetOnlyTransfered = false,
            Tuple<string, Guid?, Guid?> preparationPassingData = null)
        {
            JsConfig.IncludeTypeInfo = true;

            var profilesRepository = _repoFactory.CreateFor<AdditionalEvent, int>();

            var additionalEventRepository = _repoFactory.CreateFor<AdditionalEventResultSchema, int>();
            var transferedSettingsStateHash = new Dictionary<int, Tuple<DateTime, AdditionalEventSettings>>();
            var eventsArray = additionalEventIds ?? new int[0];
            // For non-Exames types the records attach to the employee's open temporary result of
            // that type, which must exist because First throws on an empty sequence; Exames
            // records stay unattached.
            var targetProfileResult = examType != ProfileExamType.Exames
                ? _profileResultRepository.Get(x =>
                        x.ConcreteEmployeeId == employeeId && x.ConcreteProfileId == profileId &&
                        x.ExamType == examType && x.IsTemporary).First()
                : null;

            // Filtered in memory: results tied to the target profile result, or, for Exames,
            // results tied to none.
            var exAnswersQuery = additionalEventRepository.Where(r =>
                r.ConcreteEmployeeId == employeeId && r.ConcreteProfileId == profileId && r.IsTemporary)
                .AsEnumerable().Where(r => r.ProfileResultMapped != null ? (targetProfileResult != null && r.ProfileResultMapped.Id == targetProfileResult.Id) : targetProfileResult == null).ToList();


            // Definitions are loaded only for listed events of the preparation type; other events
            // get no settings from a definition.
            var existingEvents = profilesRepository
                .Where(e => e.Type == AdditionalEventType.Preparation && eventsArray.Contains(e.Id))
                .ToList();

            // Both lists go to the actual-material service before the lookup is built, so any
            // change it makes to them applies to everything below.
            _actualMaterialForEventsService.ExcludeBadItemsFromEventsAndResults(existingEvents, exAnswersQuery, true);

            var existingEventsById = existingEvents.ToDictionary(e => e.Id);

            // With resetOnlyTransfered, only temporary records of the listed events are replaced.
            // Otherwise every temporary record in scope is deleted, and unlisted events lose their
            // temporary result.
            if (resetOnlyTransfered)
            {
                exAnswersQuery = exAnswersQuery.Where(e => eventsArray.Contains(e.ConcreteAdditionalEvent)).ToList();
            }

            foreach (var record in exAnswersQuery)
            {
                // Blank JSON means the record had no settings, so none are carried over.
                transferedSettingsStateHash[record.ConcreteAdditionalEvent] = new Tuple<DateTime, AdditionalEventSettings>
                    (record.Timestamp, string.IsNullOrWhiteSpace(record.JsonSettings) ? null : record.Settings);
                additionalEventRepository.DeleteById(record.Id);
            }

            // Each listed event becomes a new temporary record, keeping the old timestamp when it
            // replaces one.
            foreach (var eventId in eventsArray)
            {
                var newRecord = new AdditionalEventResultSchema
                {
                    ConcreteAdditionalEvent = eventId,
                    ConcreteEmployeeId = employeeId,
                    ConcreteProfileId = profileId,
                    Timestamp = transferedSettingsStateHash.ContainsKey(eventId) ? transferedSettingsStateHash[eventId].Item1 : DateTime.Now,
                    IsTemporary = true,
                    ProfileResultMapped = targetProfileResult
                };

                // Stays true unless module-level passing runs, so events without settings or
                // passing data are saved as passed.
                var isAllThemesPassed = true;

                // Settings come from the deleted record first, then the preparation event
                // definition, else null.
                var settings = transferedSettingsStateHash.ContainsKey(eventId) && transferedSettingsStateHash[eventId].Item2 != null ?
                    transferedSettingsStateHash[eventId].Item2 : existingEventsById.ContainsKey(eventId) && existingEventsById[eventId].Settings != null ?
                        existingEventsById[eventId].Settings : null;

                if (preparationPassingData != null && settings != null)
                {
                    var type = preparationPassingData.Item1;
                    var themeId = preparationPassingData.Item2;
                    var moduleId = preparationPassingData.Item3;

                    // Actualization runs only for preparation events whose new record already has
                    // an id; when it reports a change, the record's settings replace the chosen
                    // ones.
                    if (existingEventsById.ContainsKey(eventId) && newRecord.Id != 0)
                    {
                        if (_preparationAdditionalEventResultActualizer.ActualizeIfNeeded(newRecord, existingEventsById[eventId]))
                        {
                            settings = newRecord.Settings;
                        }
                    }

                    if (!settings.IsAllThemesPassed())
                    {
                        // Course-type preparation: the module is looked up inside the theme with
                        // the matching ThemeId.
                        if (!settings.IsTraining)
                        {
                            var materialThemes = settings.MaterialThemes.ToList();
                            var theme = (PrepareCourseMaterialTheme)materialThemes?.FirstOrDefault(t => ((PrepareCourseMaterialTheme)t).ThemeId == themeId);
                            if (theme != null)
                            {
                                // Instruction modules are matched by id first; when none match, a
                                // training module with that id is tried, and the type string picks
                                // which of its flags is set. Any other type string sets nothing.
                                var instructionThemeModule = theme.InstructionModules?.FirstOrDefault(i => i.InstructionModuleId == moduleId);
                                if (instructionThemeModule != null)
                                {
                                    instructionThemeModule.IsPassed = true;
                                }
                                else
                                {
                                    var trainingThemeModule = theme.TrainingModules?.FirstOrDefault(i => i.TrainigModuleId == moduleId);
                                    if (trainingThemeModule != null)
                                    {
                                        switch (type)
                                        {
                                            case "scorm":
                                                trainingThemeModule.IsScormModulePassed = true;
                                                break;
                                            case "training":
                                                trainingThemeModule.IsTrainingModulePassed = true;
                                                break;
                                        }
                                    }
                                }
                                // обновляем данные темы
                                settings.MaterialThemes = materialThemes;
                            }
                        }
                        else
                        {
                            // Training-type preparation keeps a single theme; the first one is
                            // cast and its scorm or training flag is set.
                            var materialThemes = settings.MaterialThemes?.ToList();
                            if (materialThemes != null && materialThemes.Any())
                            {
                                switch (type)
                                {
                                    case "scorm":
                                        ((PrepareTrainingMaterialTheme)materialThemes.First()).IsScormModulePassed = true;
                                        break;
                                    case "training":
                                        ((PrepareTrainingMaterialTheme)materialThemes.First()).IsTrainingModulePassed = true;
                                        break;
                                }
                            }
                            settings.MaterialThemes = materialThemes;
                        }
                    }

                    // Example: with two themes where only the one just updated is now fully
                    // passed, IsAllThemesPassed is false and the record is saved as not passed.
                    isAllThemesPassed = settings.IsAllThemesPassed();
                }
                else
                {
                    settings?.Pass();
                }

                // Settings are written to the record even when null, then saved as a new temporary
                // row.
                newRecord.UpdateSettings(settings);
                newRecord.IsPassed = isAllThemesPassed;

                additionalEventRepository.Save(newRecord);
            }
        }

        /// <summary>
        /// Manual finish from outside. The early access date comes from the employee's flattened
        /// entry for this profile; First throws when they have none. ManualFinish is forced true,
        /// so ExecuteFinishProfile skips most availability checks, and no associated profiles are
        /// finished.
        /// </summary>
        public int FinishProfile(FinishProfileParams model)
        {
            var profileCreationInfo = _flattenedProfileResultRepository.GetAllBy(new PersonalPartitionFilter { EmployeeId = model.EmployeeId })
                .First(e => e.ProfileId == model.ProfileId);

            return ExecuteFinishProfile(new FinishProfileParams
            {
                EmployeeId = model.EmployeeId,
                ProfileId = model.ProfileId,
                ExamEarlyAccessDate = profileCreationInfo.ExamEarlyAccessDate,
                ExamType = model.ExamType,
                AdditionalEvents = model.AdditionalEvents,
                AddEvents = model.AddEvents,
                FinishDateTime = model.FinishDateTime,
                ManualFinish = true,
                ProtocolPath = model.ProtocolPath,
                ProtocolNumber = model.ProtocolNumber,
                TimeStampTypeForSavingToProtocol = model.TimeStampTypeForSavingToProtocol,
                IsPassed = model.IsPassed
            });
        }

        /// <summary>
        /// Soft-deletes a profile result inside a unit of work and removes its protocol file when
        /// no non-deleted result still uses that path. If the result was the newest Exames result
        /// and had a next date, the profile is shifted to that date after the commit.
        /// </summary>
        public void DeleteProfileResult(int profileResultId)
        {
            ProfileResultSchema profileResult;
            ProfileResultSchema trainingProfileResult = null;

            using (var uow = _uowFactory.Create())
            {
                profileResult = _profileResultRepository.GetById(profileResultId);

                // The newest non-deleted Exames result is fetched before the delete flag is set,
                // so it can still be this very result.
                if (profileResult.ExamType == ProfileExamType.Exames)
                {
                    trainingProfileResult =
                        _profileResultRepository
                            .Get(p => p.ConcreteProfileId == profileResult.ConcreteProfileId &&
                                      p.ConcreteEmployeeId == profileResult.ConcreteEmployeeId &&
                                      p.ExamType == ProfileExamType.Exames &&
                                      p.IsDeleted == false)
                                    .OrderByDescending(r => r.Id)
                                    .FirstOrDefault();
                }

                profileResult.IsDeleted = true;

                _profileResultRepository.Save(profileResult);

                var path = profileResult.ProtocolPath;

                // Counts non-deleted results sharing the protocol path; RemoveProtocolFile deletes
                // the file only when that count is zero.
                var protocolPathCount = _profileResultRepository
                                    .Count(e => e.ProtocolPath == path && e.IsDeleted == false);

                RemoveProtocolFile(protocolPathCount, path);

                uow.Commit();
            }

            // The shift runs outside the unit of work, after the delete is committed.
            if (trainingProfileResult != null && trainingProfileResult.Id == profileResultId && profileResult.NextDate.HasValue)
            {
                var shiftTrain = new ShiftProfileBase
                {
                    EmployeeId = profileResult.ConcreteEmployeeId,
                    ProfileId = profileResult.ConcreteProfileId,
                    ExamType = ProfileExamType.Exames,
                    ShiftDate = profileResult.NextDate.Value
                };

                _profileShiftingService.ShiftProfile(shiftTrain);
            }
        }

        /// <summary>
        /// Clears a result's protocol path and returns its protocol number. Throws a plain
        /// Exception when the result is missing or has no path. The file is removed only when this
        /// result was the only one using that path.
        /// </summary>
        public string RemoveProtocolFileAndFetchCurrentProtocolNumber(int profileResultId)
        {
            string oldProtocolPath;

            int protocolPathCount;

            string oldProtocolNumber;

            using (var uow = _uowFactory.Create())
            {
                var profileResult = _profileResultRepository.GetById(profileResultId);

                if (profileResult == null)
                {
                    throw new System.Exception();
                }

                if (string.IsNullOrWhiteSpace(profileResult.ProtocolPath))
                {
                    throw new System.Exception();
                }

                oldProtocolNumber = profileResult.ProtocolNumber;

                // Counts every result with this path, deleted or not, before the path is cleared.
                protocolPathCount = _profileResultRepository
                    .Count(e => e.ProtocolPath == profileResult.ProtocolPath);

                oldProtocolPath = profileResult.ProtocolPath;

                profileResult.ProtocolPath = "";

                _profileResultRepository.Save(profileResult);

                uow.Commit();
            }

            // The file store is touched only after the commit succeeds.
            if (protocolPathCount == 1)
            {
                _protocolsStore.Remove(oldProtocolPath);
            }

            return oldProtocolNumber;
        }


        /// <summary>
        /// Sets the protocol number, even to null or empty, and the path only when a non-blank one
        /// is given. Returns the path stored afterwards, which is the old one when none was given.
        /// </summary>
        public string SetProtocolAndFetchCurrentProtocolPath(int profileResultId, string protocolNumber, string protocolPath)
        {
            using (var uow = _uowFactory.Create())
            {
                var profileResult = _profileResultRepository.GetById(profileResultId);

                if (profileResult == null)
                {
                    throw new System.Exception();
                }

                profileResult.ProtocolNumber = protocolNumber;

                if (!string.IsNullOrWhiteSpace(protocolPath))
                {
                    profileResult.ProtocolPath = protocolPath;
                }

                _profileResultRepository.Save(profileResult);

                uow.Commit();

                return profileResult.ProtocolPath;
            }
        }

        /// <summary>
        /// For each requested material, returns the days left before the employee's open training
        /// result lets it be taken again. 0 means it can be taken now, and materials with no open
        /// training result are left out.
        /// </summary>
        public IDictionary<Guid, int> GetDaysToReopen(Guid employeeId, Guid[] materialIds)
        {
            var courses = _repoFactory.CreateFor<ProfileCourse, int>();

            var profileResults = _flattenedProfileResultRepository.GetAllBy(
                    new PersonalPartitionFilter {EmployeeId = employeeId});

            var profilesIds = profileResults.Select(pr => pr.ProfileId).ToList();

            // Joins the employee's open, non-deleted training results with the profile courses
            // matching a requested course or final test, limited to profiles the employee is
            // assigned.
            var daysToReopen = _profileResultRepository.Join(courses,
                    pr => pr.ConcreteProfileId,
                    pc => pc.Profile.Id,
                    (pr, pc) => new
                    {
                        pr,
                        pc
                    })
                .Where(x => (materialIds.Contains(x.pc.MaterialId) || materialIds.Contains(x.pc.Profile.FinalTestId.Value)) &&
                            profilesIds.Contains(x.pc.Profile.Id) &&
                            x.pr.ConcreteEmployeeId == employeeId &&
                            x.pr.ExamType == ProfileExamType.Trainings &&
                            !x.pr.IsClosed &&
                            !x.pr.IsDeleted)
                .Select(x => new
                {
                    materialId = x.pc.Profile.FinalTestId != null ? x.pc.Profile.FinalTestId.Value : x.pc.MaterialId,
                    lastResult = x.pr,
                    delay = x.pc.Profile.DaysToReopen
                })
                .AsEnumerable()
                .GroupBy(g => g.materialId)
                .Select(g => new
                {
                    materialId = g.Key,
                    lastResult = g.OrderByDescending(e => e.lastResult.Timestamp)
                        .ThenByDescending(e => e.lastResult.Id)
                        .Select(e => e.lastResult)
                        .FirstOrDefault(),
                    delay = g.OrderBy(e => e.delay)
                        .Where(e => e.delay > 0)
                        .Select(e => e.delay)
                        .FirstOrDefault()
                })
                .ToList();

            // Grouping uses the final test id for profiles that have one; each group keeps its
            // newest result and the smallest positive DaysToReopen, or 0 when none is positive.
            var result = new Dictionary<Guid, int>();

            foreach (var element in daysToReopen)
            {
                if (element.delay == 0)
                {
                    result.Add(element.materialId, 0);
                    continue;
                }

                // The material may reopen once its last recorded failure lies delay days back.
                var examDate = DateTime.Today.AddDays(-element.delay);

                var lastDataPassed = GetLastDataPassed(element.lastResult, element.materialId);

                // No recorded failure gives DateTime.MinValue from GetLastDataPassed, which is
                // before examDate, so the result is 0.
                if (element.lastResult == null || element.lastResult.ExamType != ProfileExamType.Trainings || lastDataPassed <= examDate)
                {
                    result.Add(element.materialId, 0);
                    continue;
                }

                // Example: delay 5 with the last failure recorded two days before today gives 5 -
                // 2 = 3 days left.
                var resultDaysToReopen = (lastDataPassed.AddDays(element.delay) - DateTime.Today).Days;
                result.Add(element.materialId, resultDaysToReopen);
            }

            return result;
        }


        /// <summary>
        /// Runs after an attempt finishes. Counts the employee's failed attempts of that course on
        /// an open training result for each affected profile. When the count reaches the limit, the
        /// course is stamped in LastResult4Course with today's date, which GetDaysToReopen and
        /// UnlockAttempts read.
        /// </summary>
        public void FinishProfile4ExceededAttempts(Guid attemptId)
        {
            var attemptsRepository = _repoFactory.CreateFor<ExamAttemptSchema, Guid>();

            var attempt = attemptsRepository.GetById(attemptId);

            // A missing attempt throws ArgumentNullException.
            if (attempt == null)
            {
                throw new ArgumentNullException("attempt");
            }

            // The course is read from the attempt's test, and the affected profiles are the
            // employee's profiles that contain it as a course or as a final test.
            var courseId = attempt.Test.UniqueId;
            var employeeId = attempt.ConcreteEmployeeId;

            // получили, какие профили связаны с данным курсом
            var profilesById = GetProfiles(employeeId, courseId);

            if (!profilesById.Any())
            {
                return;
            }

            // Every profile is compared against the largest limit among them, not against its own.
            var limitFailedPasses = profilesById.Values.Max(p => p.LimitFailedPasses);

            if (limitFailedPasses == 0)
            {
                return;
            }

            // Per profile, the newest result that is either an open training result or a
            // non-training result with a pass date.
            var result = _profileResultRepository.Where(r => profilesById.Keys.Contains(r.ConcreteProfileId) &&
                                                             r.ConcreteEmployeeId == employeeId &&
                                                             !r.IsDeleted &&
                                                             ((r.ExamType == ProfileExamType.Trainings && !r.IsClosed) ||
                                                              (r.ExamType != ProfileExamType.Trainings && r.DatePassed != null)))
                            .GroupBy(e => e.ConcreteProfileId)
                            .ToDictionary(k => k.Key, v => v.OrderByDescending(r => r.Timestamp).ThenByDescending(r => r.Id).FirstOrDefault());

            // A passed attempt with no results on any affected profile changes nothing.
            if (attempt.IsPassed && !result.Any())
            {
                return;
            }

            var employee = _employeeRepository.GetById(employeeId);
            var cachedEmployee = _cachedEmployeeFactory.GetOrCreateCachedEmployee(employee);
            var group = _cachedGroupFactory.GetOrCreateCachedGroup(employee.Group);

            var profilesCourses = _profileCourseRepository.Where(e => profilesById.Keys.Contains(e.Profile.Id));
            // Maps each profile to its material ids, with the final test id replacing each course
            // id on profiles that have one.
            var courses2ProfilesAssociation = profilesCourses
                    .Select(e => new { e.Profile.Id, MaterialId = e.Profile.FinalTestId != null ? e.Profile.FinalTestId.Value : e.MaterialId })
                    .AsEnumerable()
                    .GroupBy(e => e.Id)
                    .ToDictionary(k => k.Key, v => v.Select(e => e.MaterialId).ToList());

            foreach (var profileId in profilesById.Keys)
            {
                // Если лимит равен 0, это бесконечно количство попыток (чтобы не трогать)
                if (profilesById[profileId].LimitFailedPasses == 0)
                {
                    continue;
                }

                ProfileResultSchema existingResult = null;
                ProfileResultSchema lastResult;

                // An existing open training result collects the attempt directly.
                if (result.Any() && result.TryGetValue(profileId, out existingResult) && existingResult.ExamType == ProfileExamType.Trainings)
                {
                    lastResult = existingResult;
                    lastResult.AttemptsMapped.Add(attempt);
                }
                else
                {
                    // Otherwise a new open training result is created and seeded with the
                    // employee's earlier attempts on the profile's materials.
                    var cachedProfile = _cachedProfileFactory.GetOrCreateCachedProfile(profilesById[profileId], _courseRepository);

                    lastResult = new ProfileResultSchema
                    {
                        ConcreteEmployeeId = employeeId,
                        ConcreteProfileId = profileId,
                        ExamType = ProfileExamType.Trainings,
                        IsTemporary = false,
                        Timestamp = DateTime.Now,
                        ProfileMapped = cachedProfile,
                        EmployeeMapped = cachedEmployee,
                        GroupMapped = group,
                        IsClosed = false,
                        DatePassed = DateTime.Now
                    };

                    List<Guid> materialsIds;
                    if (courses2ProfilesAssociation.TryGetValue(profileId, out materialsIds))
                    {
                        // Only attempts finished after the end of the previous result's pass day,
                        // 23:59:59, are collected; with no previous result all finished attempts
                        // are collected.
                        var lastDatePassed = existingResult != null && existingResult.DatePassed.HasValue
                            ? existingResult.DatePassed.Value.Date.AddHours(23).AddMinutes(59).AddSeconds(59)
                            : DateTime.MinValue;

                        var attempts = attemptsRepository
                            .Where(a => a.ConcreteEmployeeId == employeeId &&
                                        !a.IsDeleted &&
                                        a.IsFinished &&
                                        (a.FinishTime == null || a.FinishTime > lastDatePassed) &&
                                        materialsIds.Contains(a.TestMapped.UniqueId))
                            .ToList();

                        // Contains stops the same attempt being added twice.
                        foreach (var foundAttempt in attempts)
                        {
                            if (!lastResult.AttemptsMapped.Contains(foundAttempt))
                            {
                                lastResult.AttemptsMapped.Add(foundAttempt);
                            }
                        }
                    }
                }

                // Вот тут нельзя использовать курсы из профиля, потому что в этот профиль мог попасть и другой из-за заполнения профиля по тэгу.
                var lastDataPassed = GetLastDataPassed(lastResult, courseId);

                // Example: limit 3 and a recorded date D for the course; three failed, non-deleted
                // attempts finished after D, or unfinished, reach the limit.
                var limitExceeded = lastResult.AttemptsMapped.Count(a => a.Test.UniqueId == courseId
                                                      && !a.IsPassed
                                                      && !a.IsDeleted
                                                      && (a.FinishTime == null || a.FinishTime.Value.Date > lastDataPassed)) >= limitFailedPasses;

                // A new result is saved only when the limit is reached; an existing training
                // result is saved either way, because it just received the attempt.
                if (limitExceeded || existingResult != null && existingResult.ExamType == ProfileExamType.Trainings)
                {
                    lastResult.NextDate = null;

                    // выход за лимит
                    if (limitExceeded)
                    {
                        // The course's previous entry is dropped and replaced with today's date,
                        // so each course keeps one entry in the list.
                        var last4Courses = !string.IsNullOrWhiteSpace(lastResult.LastResult4Course)
                            ? JsonSerializer.DeserializeFromString<List<LastResult4Course>>(lastResult.LastResult4Course)
                                .Where(r => r.CourseId != courseId).ToList()
                            : new List<LastResult4Course>();

                        last4Courses.Add(new LastResult4Course
                        {
                            CourseId = courseId,
                            LastAttemptTimeStamp = DateTime.Now.Date
                        });

                        using (JsConfigScopeFactory.Make())
                        {
                            lastResult.LastResult4Course = JsonSerializer.SerializeToString(last4Courses.ToArray());
                        }
                    }

                    // NextDate is cleared on every save through this branch, limit reached or not.
                    _profileResultRepository.Save(lastResult);
                }
            }
        }

        /// <summary>
        /// Reads the date stored for a material in the result's LastResult4Course JSON. Returns
        /// DateTime.MinValue when the result is null, the JSON is blank or empty, or the material
        /// has no entry; SingleOrDefault throws if the material appears twice.
        /// </summary>
        private static DateTime GetLastDataPassed(ProfileResultSchema lastResult, Guid materialId)
        {
            var last4Courses = lastResult != null && !string.IsNullOrWhiteSpace(lastResult.LastResult4Course)
                ? JsonSerializer.DeserializeFromString<List<LastResult4Course>>(lastResult.LastResult4Course)
                : new List<LastResult4Course>();

            if (last4Courses == null || !last4Courses.Any())
            {
                return DateTime.MinValue;
            }

            var lastCourseResult = last4Courses
                .SingleOrDefault(r => r.CourseId == materialId);

            return (lastCourseResult != null ? lastCourseResult.LastAttemptTimeStamp : DateTime.MinValue);
        }

        /// <summary>
        /// Снимает блокировку попытки
        /// </summary>
        public void UnlockAttempts(ICollection<Guid> attemptIds)
        {
            // Only the employee, material and id of each attempt are loaded.
            var attemptsRepository = _repoFactory.CreateFor<ExamAttemptSchema, Guid>();

            var attempts = attemptsRepository.Where(a => attemptIds.Contains(a.Id))
                .Select(a => new { ConcreteEmployeeId = a.ConcreteEmployeeId, MaterialId = a.TestMapped.UniqueId, Id = a.Id })
                .ToList();

            foreach (var attempt in attempts)
            {
                var employeeId = attempt.ConcreteEmployeeId;
                var courseId = attempt.MaterialId;
                // Each attempt is handled alone: find the newest open training result among the
                // employee's profiles for that course.
                var profilesById = GetProfiles(employeeId, courseId);
                var lastResult = _profileResultRepository
                     .Where(r => profilesById.Keys.Contains(r.ConcreteProfileId) &&
                                 r.ConcreteEmployeeId == employeeId &&
                                 !r.IsDeleted &&
                                 (r.ExamType == ProfileExamType.Trainings) &&
                                 !r.IsClosed)
                    .OrderByDescending(r => r.Timestamp).ThenByDescending(r => r.Id).FirstOrDefault();

                if (lastResult == null)
                {
                    continue;
                }

                // The attempt must be a finished, failed attempt linked to that result, or nothing
                // is changed.
                var raws = lastResult.AttemptsMapped.Where(e => e.IsFinished && !e.IsPassed && e.Id == attempt.Id);
                if (raws.SingleOrDefault() == null)
                {
                    continue;
                }

                // удались все записи, содержащие в наборе касающиеся данного employee & course
                var last4Courses = !string.IsNullOrWhiteSpace(lastResult.LastResult4Course)
                    ? JsonSerializer.DeserializeFromString<List<LastResult4Course>>(lastResult.LastResult4Course) ?? new List<LastResult4Course>()
                    : new List<LastResult4Course>();

                // Dropping the course's entry makes GetLastDataPassed return DateTime.MinValue for
                // it, so GetDaysToReopen reports 0 days.
                var otherCoursesResults = last4Courses.Where(r => r.CourseId != courseId).ToArray();

                using (JsConfigScopeFactory.Make())
                {
                    lastResult.LastResult4Course = JsonSerializer.SerializeToString(otherCoursesResults);
                }

                // The failed attempt stays linked; only the stamped date is removed.
                _profileResultRepository.Save(lastResult);
            }
        }

        /// <summary>
        /// Returns the employee's assigned profiles that contain the course as a course or as a
        /// final test, keyed by profile id. Distinct leaves one entry per profile, so ToDictionary
        /// meets no duplicate keys.
        /// </summary>
        private IDictionary<int, Profile> GetProfiles(Guid employeeId, Guid courseId)
        {
            var profileResults = _flattenedProfileResultRepository.GetAllBy(
                    new PersonalPartitionFilter { EmployeeId = employeeId });

            var profilesIds = profileResults.Select(pr => pr.ProfileId).ToList();

            // профили со ссылкой на задействованный курс
            return _profileCourseRepository
               .Where(pc => profilesIds.Contains(pc.Profile.Id) && (pc.MaterialId == courseId || pc.Profile.FinalTestId == courseId))
               .Select(pc => pc.Profile)
               .Distinct()
               .ToDictionary(k => k.Id, v => v);
        }

        #region protocol file utils

        /// <summary>
        /// Deletes the file only when no remaining result uses the path and the path is not blank.
        /// </summary>
        private void RemoveProtocolFile(int protocolPathCount, string path)
        {
            if (protocolPathCount == 0 &&
               !string.IsNullOrWhiteSpace(path))
            {
                _protocolsStore.Remove(path);
            }
        }

        #endregion
    }
}
