using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Calvanex.Courses;
using Calvanex.Domain.Catalogue;
using Calvanex.Domain.Common;
using Calvanex.Domain.Exam.Entities;
using Calvanex.Domain.Exam.Entities.Helpers;
using Calvanex.Domain.Exam.NHibernate.Factories;
using Calvanex.Domain.Exam.NHibernate.Factories.Implementations;
using Calvanex.Domain.Exam.NHibernate.Repositories.Implementations;
using Calvanex.Domain.Exam.NHibernate.Schema;
using Calvanex.Domain.Exam.ProfileResults;
using Calvanex.Domain.LearningCenter.Dto;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.Domain.LearningCenter.NotPersisted;
using Calvanex.Domain.LearningCenter.Repositories.Implementations;
using Calvanex.Domain.LearningCenter.Services;
using Calvanex.Domain.LearningCenter.Views;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using ServiceStack.Text;
using ServiceStack;

namespace Calvanex.Domain.Exam.NHibernate.ProfileResults
{
    /// <summary>
    /// Implements both the finishing service and the manual finalizer over the same internal
    /// routine. The only state kept between calls is the injected dependencies, because every call
    /// builds its own repositories, factories and working collections.
    /// </summary>
    public class DisconnectedProfileResultService : IDisconnectedProfileResultService, IDisconnectedManualProfileFinalizer
    {
        /// <summary>
        /// Used only by FinishProfile to open the unit of work that wraps a run.
        /// </summary>
        private readonly IUnitOfWorkFactory _uowFactory;
        /// <summary>
        /// Handed to the cached course factory so that course snapshots can be resolved from course
        /// facades.
        /// </summary>
        private readonly Calvanex.Core.IMaterialRepository<ICourseFacade> _facadeRepository;
        /// <summary>
        /// Passed on to the cached profile factory when a profile snapshot has to be fetched or
        /// created.
        /// </summary>
        private readonly ICourseRepository _courseRepository;
        /// <summary>
        /// Optional. When it is null, each run creates a NativeDbConnectionBasedOnSessionManager
        /// and uses that one connection for all of its repositories.
        /// </summary>
        private readonly INativeDbConnection _nativeDbConnection;

        /// <summary>
        /// The first three dependencies are required, and a null value for any of them throws
        /// ArgumentNullException before any field is assigned. The native connection may be left
        /// out.
        /// </summary>
        public DisconnectedProfileResultService(IUnitOfWorkFactory uowFactory, Calvanex.Core.IMaterialRepository<ICourseFacade> facadeRepository, ICourseRepository courseRepository, INativeDbConnection nativeDbConnection = null)
        {
            if (uowFactory == null)
                throw new ArgumentNullException(nameof(uowFactory));
            if (facadeRepository == null)
                throw new ArgumentNullException(nameof(facadeRepository));
            if (courseRepository == null)
                throw new ArgumentNullException(nameof(courseRepository));
            
            _uowFactory = uowFactory;
            _facadeRepository = facadeRepository;
            _courseRepository = courseRepository;
            _nativeDbConnection = nativeDbConnection;
        }

        /// <summary>
        /// Manual finish path. Additional events are processed with the passed-event list, no
        /// protocol path or number is stored, and no unit of work is opened here, so the writes
        /// happen in whatever transaction context the caller already has.
        /// </summary>
        public void Finish(ICollection<MonitoringFinishProfile> finishProfiles, bool isPassed)
        {
            InternalFinishProfile(finishProfiles, true, true, null, null, isPassed);
        }

        /// <summary>
        /// Runs the finish inside a new unit of work. Commit is only reached if
        /// InternalFinishProfile returns normally, so an exception leaves the using block and
        /// disposes the unit of work without committing.
        /// </summary>
        public void FinishProfile(ICollection<MonitoringFinishProfile> finishProfiles, bool addEvents, bool manualFinish, string protocolPath, string protocolNumber, bool isPassed)
        {
            using (IUnitOfWork unitOfWork = _uowFactory.Create())
            {
                InternalFinishProfile(finishProfiles, addEvents, manualFinish, protocolPath, protocolNumber, isPassed);  
                unitOfWork.Commit();
            }
              
        }

        /// <summary>
        /// addEvents selects which additional-event routine runs for each saved result.
        /// manualFinish switches off the automatic skip rules (same day, periodicity, NextDate,
        /// non-zero exam type). isPassed has two uses: it is passed on as the IncludeOnlyPassed
        /// filter for finished courses, and it is stored as IsPassed on results of profiles that
        /// allow closing with unsatisfactory results.
        /// </summary>
        public void InternalFinishProfile(ICollection<MonitoringFinishProfile> finishProfiles, bool addEvents, bool manualFinish, string protocolPath, string protocolNumber, bool isPassed)
        {    
            // The same connection instance is handed to every repository below, so all reads and
            // writes of one run go through it.
            INativeDbConnection nativeDbConnection = _nativeDbConnection ?? new NativeDbConnectionBasedOnSessionManager();

            // Repositories for the cached snapshot tables. Their GetAll lists are loaded once and
            // later searched by the factories, and the entries with Id 0 are inserted at the end
            // of the run.
            DisconnectedCachedCourseRepository disconnectedCachedCourseRepository = new DisconnectedCachedCourseRepository(nativeDbConnection);
            DisconnectedCachedAdditionalEventRepository disconnectedCachedAdditionalEventRepository = new DisconnectedCachedAdditionalEventRepository(nativeDbConnection);    
            DisconnectedCachedProfileRepository disconnectedCachedProfileRepository = new DisconnectedCachedProfileRepository(nativeDbConnection);
            DisconnectedCachedCompanyRepository disconnectedCachedCompanyRepository = new DisconnectedCachedCompanyRepository(nativeDbConnection);
            DisconnectedCachedPlacementRepository disconnectedCachedPlacementRepository = new DisconnectedCachedPlacementRepository(nativeDbConnection);
            DisconnectedCachedEmployeePositionRepository disconnectedCachedEmployeePositionRepository = new DisconnectedCachedEmployeePositionRepository(nativeDbConnection);
            DisconnectedCachedEmployeeRepository disconnectedCachedEmployeeRepository = new DisconnectedCachedEmployeeRepository(nativeDbConnection);
            DisconnectedCachedGroupRepository disconnectedCachedGroupRepository = new DisconnectedCachedGroupRepository(nativeDbConnection);

            // Repositories for the live entities (profiles, employees, appointments, results,
            // attempts). They are used for loading and for writing results and links.
            DisonnectedProfileCourseRepository disonnectedProfileCourseRepository = new DisonnectedProfileCourseRepository(nativeDbConnection);
            DisconnectedAdditionalEventRepository disconnectedAdditionalEventRepository =  new DisconnectedAdditionalEventRepository(nativeDbConnection);
            DisconnectedProfileAdditionalEventRepository disconnectedAdditionalEventProfileRepository = new DisconnectedProfileAdditionalEventRepository(nativeDbConnection);
            DisconnectedProfileRepository disconnectedProfileRepository = new DisconnectedProfileRepository(nativeDbConnection);
            DisconnectedProfileResultRepository disconnectedProfileResultRepository = new DisconnectedProfileResultRepository(nativeDbConnection);
            DisconnectedCompanyRepository disconnectedCompanyRepository = new DisconnectedCompanyRepository(nativeDbConnection);
            DisconnectedExamSettingsRepository disconnectedExamSettignsRepository = new DisconnectedExamSettingsRepository(nativeDbConnection);
            DisconnectedGroupRepository disconnectedGroupRepository = new DisconnectedGroupRepository(nativeDbConnection);
            DisconnectedAppointmentRepository disconnectedAppointmentRepository = new DisconnectedAppointmentRepository(nativeDbConnection);
            DisconnectedEmployeeAppointmentRepository disconnectedEmployeeAppointmentRepository = new DisconnectedEmployeeAppointmentRepository(nativeDbConnection);
            DisconnectedPlacementRepository disconnectedPlacementRepository = new DisconnectedPlacementRepository(nativeDbConnection);
            DisconnectedEmployeeRepository disconnectedEmployeeRepository = new DisconnectedEmployeeRepository(nativeDbConnection);
            DisconnectedFinishedCoursesByProfileRepository disconnectedFinishedCoursesByProfileRepository = new DisconnectedFinishedCoursesByProfileRepository(nativeDbConnection);
            DisconnectedProfileResultAttemptsRepository disconnectedProfileResultAttemptsRepository = new DisconnectedProfileResultAttemptsRepository(nativeDbConnection);
            DisconnectedAttemptsRepository disconnectedAttemptsRepository = new DisconnectedAttemptsRepository(nativeDbConnection);
            DisconnectedAppointmentGroupRepository disconnectedAppointmentGroupRepository = new DisconnectedAppointmentGroupRepository(nativeDbConnection);
            DisconnectedEmployeeSubCompanyRepository disconnectedEmployeeSubCompanyRepository = new DisconnectedEmployeeSubCompanyRepository(nativeDbConnection);

            // Contains one entry per request, so an employee who appears in several requests
            // appears several times in this list.
            var employeeIds = finishProfiles.Select(e => e.EmployeeId).ToList();

            // The same employee list is filtered again here rather than reusing employeeIds.
            // IncludeOnlyPassed carries the isPassed argument straight through to the
            // finished-courses query.
            FinishedCoursesByProfileFilterParams fcbpFilterParams = new FinishedCoursesByProfileFilterParams()
            {
                Employees = finishProfiles.Select(e => e.EmployeeId).ToList(),
                IncludeOnlyPassed = isPassed
            };

            // The null cast picks the overload that takes an id list, so this loads all companies
            // and all placements. ToDictionary throws if two rows share an Id.
            Dictionary<int, Company> companiesDictionaryById = disconnectedCompanyRepository.GetAll((IReadOnlyCollection<string>)null).ToDictionary(e => e.Id);
            Dictionary<int, Placement> placementDictionaryById = disconnectedPlacementRepository.GetAll((IReadOnlyCollection<string>)null).ToDictionary(e => e.Id);
            // Only the appointments of the requested employees are loaded, and their appointment
            // ids drive both the appointment query and the appointment-group filter further down.
            ICollection<EmployeeAppointment> employeeAppointments = disconnectedEmployeeAppointmentRepository.GetAll(employeeIds);
            List<int> appointmentIds = employeeAppointments.Select(x => x.AppointmentId).ToList();
            ICollection<Appointment> appoinments = disconnectedAppointmentRepository.GetAll(appointmentIds);

            Dictionary<int, Appointment> appointmentsByIdDictionary = appoinments.ToDictionary(e => e.Id);

            // Maps each employee to the Appointment objects behind their links. For example, an
            // employee linked to appointments 3 and 7 gets a list with both. An id that is missing
            // from appointmentsByIdDictionary drops out silently, a duplicate link yields the
            // appointment only once, and employees without links get no key at all.
            var employeeAppointmentsByEmployeeIdDictionary = employeeAppointments.GroupBy(e => e.EmployeeId).ToDictionary(e => e.Key, e =>
            {
                List<int> values = e.Select(v => v.AppointmentId).ToList();
                return appointmentsByIdDictionary.Where(a => values.Contains(a.Key)).Select(a => a.Value).ToList();
            });
            // Groups are built on top of the exam settings map, so the settings have to be loaded
            // first.
            Dictionary<int, ExamSettings> examSettingsDictionaryById = disconnectedExamSettignsRepository.GetAll().ToDictionary(e => e.Id);
            Dictionary<int, Group> groupsDictionaryById = disconnectedGroupRepository.GetAll(examSettingsDictionaryById).ToDictionary(e => e.Id);
            // Builds the full Employee objects from the maps prepared above. Only employees
            // returned here are processed, because the main loop skips every request whose
            // employee is not in this collection.
            ICollection<Employee> resolvedConcreteEmployees = disconnectedEmployeeRepository.GetAll(companiesDictionaryById, employeeAppointmentsByEmployeeIdDictionary, groupsDictionaryById, fcbpFilterParams.Employees,placementDictionaryById);

            // Entries are grouped by their Id, and the dictionary is later looked up with a
            // result's ConcreteEmployeeId to find the extra companies of that employee. Each value
            // is a lazy Select over its group, so it is re-enumerated every time it is read.
            var resolvedSubCompaniesDictionary =
                  disconnectedEmployeeSubCompanyRepository.GetAll(fcbpFilterParams.Employees,companiesDictionaryById)
                .GroupBy(k => k.Id)
                .ToDictionary(k => k.Key, v => v.Select(x => x.Company));

            // Courses, additional events, companies and placements are loaded in full, while
            // profiles, positions and groups are restricted to the requested employees. These
            // lists are the ones handed to the factories and scanned for Id 0 after the loop.
            ICollection<CachedCourseSchema> cachedCourses = disconnectedCachedCourseRepository.GetAll();
            ICollection<CachedAdditionalEventSchema> cachedAdditionalEvents = disconnectedCachedAdditionalEventRepository.GetAll();
            ICollection<CachedProfileSchema> cachedProfiles = disconnectedCachedProfileRepository.GetAll(employeeIds);
            ICollection<CachedCompanySchema> companies = disconnectedCachedCompanyRepository.GetAll();
            ICollection<CachedPlacementSchema> cachedPlacements = disconnectedCachedPlacementRepository.GetAll();
            ICollection<CachedEmployeePositionSchema> cachedEmployeePositions = disconnectedCachedEmployeePositionRepository.GetAll(employeeIds);
            // Cached employees are matched against the resolved employees using cached companies
            // keyed by Id.
            ICollection<CachedEmployeeSchema> cachedEmployees = disconnectedCachedEmployeeRepository.GetAll(companies.ToDictionary(e => e.Id), resolvedConcreteEmployees);
            ICollection<CachedGroupSchema> cachedGroups = disconnectedCachedGroupRepository.GetAll(employeeIds);

            ICollection<AdditionalEvent> aditionalEvents = disconnectedAdditionalEventRepository.GetAll();
            // Event lookup by Id, used to turn profile-to-event link rows into AdditionalEvent
            // objects.
            Dictionary<int, AdditionalEvent> aditionalEventsById = aditionalEvents.ToDictionary(e => e.Id);

            ICollection<ProfileAdditionalEvent> profileAdditionalEvents = disconnectedAdditionalEventProfileRepository.GetAll();
            ICollection<AppoinmentGroup> appoinmentGroups = disconnectedAppointmentGroupRepository.GetAll(new AppoinmentGroupFilter { AppointmentIds = appointmentIds });
            // Maps profile id to its additional events. The indexer throws KeyNotFoundException if
            // a link row refers to an event that is not in aditionalEventsById.
            Dictionary<int, List<AdditionalEvent>> additionalEventsByProfileIdDictionary = profileAdditionalEvents.GroupBy(e => e.ProfileId).ToDictionary(e => e.Key, a => a.Select(e => aditionalEventsById[e.AdditionalEventId]).ToList());
            ICollection<Profile> resolvedProfiles = disconnectedProfileRepository.GetAll(additionalEventsByProfileIdDictionary);
            Dictionary<int, Profile> resolvedProfilesDictionary = resolvedProfiles.ToDictionary(e => e.Id);

            // Only results of profiles in this set receive the isPassed argument as their IsPassed
            // value. All other saved results get null.
            HashSet<int> profileIdsAllowingUnsatisfactoryClose = resolvedProfiles.Where(x => x.AllowCloseWithUnsatisfactoryResults).Select(x => x.Id).ToHashSet();

            // Attaches to each Profile the profile-course rows grouped under it. A profile that
            // has no rows keeps whatever Courses value it had before.
            foreach (var profileCoursesByProfile in disonnectedProfileCourseRepository.GetAll(resolvedProfilesDictionary).GroupBy(e => e.Profile))
            {
                profileCoursesByProfile.Key.Courses = profileCoursesByProfile.ToList();
            }

            // Existing results are filtered by the distinct employee ids and profile ids as two
            // separate lists. The result can therefore include employee and profile pairs that
            // were never requested together, and the loop below narrows it to each exact pair.
            ICollection<ProfileResultSchema> profileResults =
                 disconnectedProfileResultRepository.GetAll(cachedProfiles.ToDictionary(e => e.Id),
                                                            cachedEmployees.ToDictionary(e => e.Id),
                                                            cachedGroups.ToDictionary(e => e.Id),
                                                            finishProfiles.Select(p => p.EmployeeId).Distinct().ToList(),
                                                            finishProfiles.Select(p => p.ProfileId).Distinct().ToList());
            ICollection<FinishedCoursesByProfile> finishedCoursesByProfile = disconnectedFinishedCoursesByProfileRepository.GetAll(fcbpFilterParams);

            // The existing result-attempt links become a map from result id to attempt id to link
            // row. If an attempt is linked twice to the same result, only the first link is kept.
            // The map is used after the save to add only the links that are missing.
            var existAttempts = disconnectedProfileResultAttemptsRepository.GetAll(profileResults.Select(p=> p.Id).ToList());
            var preparedExistAttempts = existAttempts
                .GroupBy(p => p.ProfileResultSchemaId)
                .ToDictionary(p => p.Key, v => v.GroupBy(e => e.ExamAttemptSchemaId)
                .Select(e => e.FirstOrDefault())
                .Where(e=> e!= null)
                .ToDictionary(e=> e.ExamAttemptSchemaId));
            
            // These collect the writes of the loop: new attempt links, results to update or
            // insert, synthetic attempts, and FinalOrPassed results that were closed as exceeded.
            Collection<ProfileResultAttempts> newProfileResultAttemptsCollection = new Collection<ProfileResultAttempts>();
            Collection<ProfileResultSchema> profileResultsToSave = new Collection<ProfileResultSchema>();
            ICollection<ProfileAttemptSchema> examAttemptsOnBlockingProfile = new Collection<ProfileAttemptSchema>();
            Collection<ProfileResultSchema> closedExceededResults = new Collection<ProfileResultSchema>();

            // Repositories that are used only in the write phase, for link tables and for
            // additional-event results.
            DisconnectedCachedProfileCoursesRepository disconnectedCachedProfileCoursesRepository = new DisconnectedCachedProfileCoursesRepository(nativeDbConnection);
            DisconnectedCachedProfileAdditionalEventsRepository disconnectedCachedProfileAdditionalEventsRepository = new DisconnectedCachedProfileAdditionalEventsRepository(nativeDbConnection);
            DisconnectedCachedEmployeeCachedEmployeePositionsRepository disconnectedCachedEmployeeCachedEmployeePositionsRepository = new DisconnectedCachedEmployeeCachedEmployeePositionsRepository(nativeDbConnection);
            DisconnectedAdditionalEventResultsRepository disconnectedAdditionalEventResultsRepository = new DisconnectedAdditionalEventResultsRepository(nativeDbConnection);

            // Loads the additional-event results that relate to the requests, built on cached
            // events, cached employees and the existing results keyed by Id.
            ICollection<AdditionalEventResultSchema> additionalEventResults = disconnectedAdditionalEventResultsRepository.GetAll(finishProfiles,
                                                                                                                                  cachedAdditionalEvents.ToDictionary(e => e.Id),
                                                                                                                                  cachedEmployees.ToDictionary(e => e.Id),
                                                                                                                                  profileResults.ToDictionary(e => e.Id));

            // Shape: employee id → profile id → ids of events whose result is both temporary and
            // passed. For example, if an employee has a temporary passed result for event 11 and a
            // non-temporary passed result for event 12 on profile 5, the map is {employee: {5:
            // [11]}}. It stays null when addEvents is false, and only the addEvents branch reads
            // it.
            IDictionary<Guid, IDictionary<int, int[]>> passedAdditionalEventIdByEmployeIdByProfileId = null;
            if (addEvents)
            {
                passedAdditionalEventIdByEmployeIdByProfileId = additionalEventResults
                    .Where(e => e.IsPassed)
                    .GroupBy(e => e.ConcreteEmployeeId)
                    .ToDictionary(e => e.Key, v => (IDictionary<int, int[]>)v
                        .GroupBy(e => e.ConcreteProfileId)
                        .ToDictionary(e => e.Key, vd => vd.Where(e => e.IsTemporary && e.IsPassed).Select(e => e.ConcreteAdditionalEvent).ToArray()));
            }

            // Every loaded event result starts as Unchanged. The save routines switch rows to
            // Deleted or append new rows as Added, and only those two states are written at the
            // end.
            List<EntityEntry<AdditionalEventResultSchema>> cachedProfileResultAdditionalEventResults = additionalEventResults
                .Select(e => new EntityEntry<AdditionalEventResultSchema> { Entity = e, State = EntityState.Unchanged })
                .ToList();

            // The factories share the loaded cached lists. The profile factory depends on the
            // course and event factories, and the employee factory depends on the company and
            // placement factories.
            DisconnectedCachedCourseFactory cachedCourseFactory = new DisconnectedCachedCourseFactory(cachedCourses, _facadeRepository);
            DisconnectedCachedAdditionalEventFactory cachedAdditionalEventFactory = new DisconnectedCachedAdditionalEventFactory(cachedAdditionalEvents);
            DisconnectedCachedProfileFactory cachedProfileFactory = new DisconnectedCachedProfileFactory(cachedProfiles, cachedCourseFactory, cachedAdditionalEventFactory);
            DisconnectedCachedCompanyFactory cachedCompanyFactory = new DisconnectedCachedCompanyFactory(companies);
            DisconnectedCachedPlacementFactory cachedPlacementFactory = new DisconnectedCachedPlacementFactory(cachedPlacements);
            DisconnectedCachedEmployeeFactory cachedEmployeeFactory = new DisconnectedCachedEmployeeFactory(cachedEmployees, cachedEmployeePositions, appoinmentGroups, cachedCompanyFactory, cachedPlacementFactory, disconnectedAppointmentGroupRepository);
            DisconnectedCachedGroupFactory cachedGroupFactory = new DisconnectedCachedGroupFactory(cachedGroups);
            
            // Builds employee id → profile id → list of requests, so several requests for the same
            // pair are handled one after another in their original order.
            foreach (var finishProfileByEmployeeId in finishProfiles.GroupBy(e => e.EmployeeId).ToDictionary(e=>e.Key, e => e.GroupBy(p => p.ProfileId).ToDictionary(p => p.Key, p => p.ToList())))
            {
                // A request whose employee was not resolved produces no result and no event rows.
                Employee finishProfileEmployee = resolvedConcreteEmployees.FirstOrDefault(e => e.Id == finishProfileByEmployeeId.Key);

                if (finishProfileEmployee == null)
                    continue;

                // Snapshots of the employee and of their group, shared by every result saved for
                // this employee.
                CachedEmployeeSchema cachedEmployee = cachedEmployeeFactory.GetOrCreateCachedEmployee(finishProfileEmployee);
                CachedGroupSchema cachedGroup = cachedGroupFactory.GetOrCreateCachedGroup(finishProfileEmployee.Group);

                foreach (var finishProfileByProfileId in finishProfileByEmployeeId.Value)
                {
                    // First throws InvalidOperationException if the requested profile is not among
                    // the resolved profiles.
                    CachedProfileSchema passProfileCachedProfile = cachedProfileFactory.GetOrCreateCachedProfile(resolvedProfiles.First(p => p.Id == finishProfileByProfileId.Key), _courseRepository);

                    foreach (var finishProfile in finishProfileByProfileId.Value)
                    {
                        {

                            // Starts as true, and each rule below can only clear it, never set it
                            // back.
                            bool resultNeedToSave = true;

                            // Open FinalOrPassed results of the same pair. The query is lazy and
                            // only runs when the loop over it runs after the save, so it sees the
                            // state at that moment, including the new result, which is already
                            // closed and therefore excluded.
                            IEnumerable<ProfileResultSchema> exceededResults = profileResults.Where(r => r.ConcreteProfileId == finishProfile.ProfileId
                                                                                               && r.ConcreteEmployeeId == finishProfile.EmployeeId
                                                                                               && !r.IsDeleted
                                                                                               && !r.IsClosed
                                                                                               && r.ExamType == ProfileExamType.FinalOrPassed);

                            // Candidates for the previous result: same pair, the same numeric exam
                            // type, not deleted, and either an open Final or an Entry in any
                            // state. Newest Timestamp comes first, with ties broken by the higher
                            // Id. The query is lazy and is re-run by each of the three reads
                            // below.
                            IOrderedEnumerable<ProfileResultSchema> orderedResults = profileResults.Where(r => r.ConcreteProfileId == finishProfile.ProfileId
                                                                                                              && r.ConcreteEmployeeId == finishProfile.EmployeeId
                                                                                                              && (int)r.ExamType == finishProfile.ExamTypeNumber
                                                                                                              && !r.IsDeleted
                                                                                                              && ((r.ExamType == ProfileExamType.Final && r.IsClosed == false) || r.ExamType == ProfileExamType.Entry))
                                                                                                   .OrderByDescending(r => r.Timestamp)
                                                                                                   .ThenByDescending(r => r.Id);

                            var lastResult = orderedResults.FirstOrDefault();

                            // A temporary last result is updated in place. Every other case
                            // replaces savingResult with a new row further down.
                            ProfileResultSchema savingResult = lastResult;

                            // A closed row can only be in orderedResults if it is an Entry result,
                            // so in practice this skips saving when the profile has
                            // PrepareIsAlwaysAvailable and the latest matching Entry result is
                            // already closed.
                            if (resolvedProfiles.First(p => p.Id == finishProfile.ProfileId).PrepareIsAlwaysAvailable
                                 && lastResult != null
                                 && lastResult.IsClosed)
                            {
                                resultNeedToSave = false;
                            }

                            // The next-newest candidate. Its DatePassed is used when the last
                            // result is temporary.
                            var preLastResult = lastResult != null
                                ? orderedResults.FirstOrDefault(r => r.Id != lastResult.Id)
                                : null;

                            var datePassed = lastResult?.DatePassed;

                            var preLastDatePassed = preLastResult?.DatePassed;

                            bool isLastResultTemporary = lastResult != null && lastResult.IsTemporary;

                            // A temporary last result does not count as a real pass, so its
                            // predecessor's date is used instead. For example, if the last row is
                            // temporary and the one before it passed on day D, lastDatePassed is D
                            // and becomes PreviousDate of the saved row.
                            var lastDatePassed = isLastResultTemporary ? preLastDatePassed : datePassed;
                            

                            // Compares dates only. A request finishing at 14:30 on day D matches
                            // any candidate whose DatePassed is D at midnight.
                            bool isFirstPassInToday = orderedResults.Any(x => x.DatePassed == finishProfile.FinishDateTime.Date);

                            // An automatic finish on a day that already has a pass is dropped
                            // unless the last result carries a NextDate. Manual finishes are never
                            // dropped by this rule.
                            if (!manualFinish && isFirstPassInToday && lastResult != null)
                            {
                                if (lastResult.NextDate == null)
                                {
                                    resultNeedToSave = false;
                                }
                            }

                            // In this branch lastDatePassed equals the last result's own
                            // DatePassed. When it has a value, lastResult is not null, so reading
                            // NextDate below is safe.
                            if (!isLastResultTemporary)
                            {
                                // Periodicity is counted in months. With Periodicity 12 and a last
                                // pass on day D, an automatic finish before D plus 12 months is
                                // dropped unless the last result has a NextDate.
                                if (!manualFinish && passProfileCachedProfile.Periodicity > 0)
                                {
                                    if (lastDatePassed.HasValue && ((DateTime)lastDatePassed).AddMonths(passProfileCachedProfile.Periodicity).Date > finishProfile.FinishDateTime.Date)
                                    {
                                        if (lastResult.NextDate == null)
                                        {
                                            resultNeedToSave = false;
                                        }
                                    }
                                }

                                // Automatic finishes are only saved for exam type number 0 when
                                // there is no temporary last result.
                                if (!manualFinish && finishProfile.ExamTypeNumber != 0)
                                {
                                    resultNeedToSave = false;
                                }

                                // The new row gets Id 0, so it is inserted rather than updated
                                // after the loop. The last result, if there is one, is closed
                                // further down.
                                savingResult = new ProfileResultSchema
                                {
                                    Id = 0,
                                    ConcreteEmployeeId = finishProfile.EmployeeId,
                                    ConcreteProfileId = finishProfile.ProfileId
                                };
                            }
                            else
                            {
                                // The last result is temporary here, so it is not null. An
                                // automatic finish that comes before the date part of its NextDate
                                // is dropped.
                                if (!manualFinish && lastResult.NextDate != null && ((DateTime)lastResult.NextDate).Date > finishProfile.FinishDateTime.Date)
                                {
                                    resultNeedToSave = false;
                                }
                            }

                            // Applies to manual finishes as well: a last result that was
                            // explicitly not passed (false, not null) and has no NextDate blocks
                            // the save.
                            if (lastResult != null && lastResult.IsPassed == false)
                            {
                                if (lastResult.NextDate == null)
                                {
                                    resultNeedToSave = false;
                                }
                            }

                            if (resultNeedToSave)
                            {
                                // An exceeded request is stored as FinalOrPassed whatever its exam
                                // type number is. Otherwise the number is cast directly to the
                                // enum.
                                savingResult.ExamType = finishProfile.IsExceeded ? ProfileExamType.FinalOrPassed : (ProfileExamType)finishProfile.ExamTypeNumber;
                                savingResult.NextDate = null;
                                savingResult.PreviousDate = lastDatePassed;
                                // DatePassed keeps only the date, while Timestamp keeps the full
                                // finish time that the ordering above relies on.
                                savingResult.DatePassed = finishProfile.FinishDateTime.Date;
                                savingResult.IsTemporary = false;
                                savingResult.Timestamp = finishProfile.FinishDateTime;
                                savingResult.ProfileMapped = passProfileCachedProfile;
                                savingResult.EmployeeMapped = cachedEmployee;
                                savingResult.GroupMapped = cachedGroup;
                                // Converts between the two enum types through their numeric
                                // values, so the members of the two types must line up by number.
                                savingResult.KnowledgeControlReason = (KnowledgeControlReason)(int)finishProfileEmployee.KnowledgeControlReason;
                                // Saved results are always closed. Because of this they no longer
                                // match the open-Final candidate filter for later requests of the
                                // same pair.
                                savingResult.IsClosed = true;
                                savingResult.NotApprovedByProctoring = finishProfile.NotApprovedByProctoring;
                                savingResult.AttemptsScores = finishProfile.AttemptsScores;
                                savingResult.ProtocolPath = protocolPath;
                                savingResult.ProtocolNumber = protocolNumber;
                                savingResult.ManualFinish = manualFinish;
                                savingResult.IsPassed = profileIdsAllowingUnsatisfactoryClose.Contains(finishProfile.ProfileId) ? isPassed : (bool?)null;

                                // Links the latest attempt per finished course material and, if
                                // the profile has a final test, the latest passed attempt of that
                                // test. Only the Ids are set on the attached attempt objects.
                                foreach (Guid attemptId in GetActualListOfAttempts(finishProfile.EmployeeId, resolvedProfilesDictionary[finishProfile.ProfileId], finishedCoursesByProfile))
                                {
                                    savingResult.AttemptsMapped.Add(new ExamAttemptSchema { Id = attemptId });
                                }

                                // When a new row replaces the previous result, that result is
                                // closed and its NextDate cleared, and it is queued for update. A
                                // temporary result that was reused is the same object and is not
                                // queued twice here.
                                if (lastResult != null && !ReferenceEquals(lastResult, savingResult))
                                {
                                    lastResult.IsClosed = true;
                                    lastResult.NextDate = null;
                                    profileResultsToSave.Add(lastResult);
                                }

                                // Adding the row to profileResults makes later requests for the
                                // same pair in this run see it.
                                profileResults.Add(savingResult);
                                profileResultsToSave.Add(savingResult);

                                // Closes every open FinalOrPassed result of the pair once
                                // something has been saved. Rows with Id 0 in this list are never
                                // written by the later update.
                                foreach (var exceededResult in exceededResults)
                                {
                                    exceededResult.IsClosed = true;
                                    closedExceededResults.Add(exceededResult);
                                }

                                // With addEvents, the pass state of each event comes from the
                                // temporary passed results collected earlier. Without it, the
                                // other overload treats the existence of a temporary row as a
                                // pass.
                                if (addEvents)
                                {
                                    SaveAdditionalEventsOnPassProfile(finishProfile,
                                                                      passProfileCachedProfile,
                                                                      cachedEmployee,
                                                                      savingResult,
                                                                      GetPassedAdditionalEventByFinishProfile(passedAdditionalEventIdByEmployeIdByProfileId, finishProfile),
                                                                      cachedProfileResultAdditionalEventResults,
                                                                      resolvedProfiles,
                                                                      cachedAdditionalEventFactory);
                                }
                                else
                                {
                                    SaveAdditionalEventsOnPassProfile(finishProfile,
                                                                      passProfileCachedProfile,
                                                                      cachedEmployee,
                                                                      savingResult,
                                                                      cachedProfileResultAdditionalEventResults,
                                                                      resolvedProfiles,
                                                                      cachedAdditionalEventFactory);
                                }
                            }

                        }
                    }

                }
            }


            // Entries with Id 0 are the snapshot rows that the factories added during the loop and
            // that are not yet stored.
            ICollection<CachedCourseSchema> newCachedCourses = cachedCourses.Where(e => e.Id == 0).ToList();
            ICollection<CachedAdditionalEventSchema> newCachedAdditionalEvents = cachedAdditionalEvents.Where(e => e.Id == 0).ToList();
            ICollection<CachedProfileSchema> newCachedProfiles = cachedProfiles.Where(e => e.Id == 0).ToList();
            ICollection<CachedEmployeePositionSchema> newCachedEmployeePositions = cachedEmployeePositions.Where(e => e.Id == 0).ToList();
            ICollection<CachedCompanySchema> newCompanies = companies.Where(e => e.Id == 0).ToList();
            ICollection<CachedPlacementSchema> newCachedPlacements = cachedPlacements.Where(e => e.Id == 0).ToList();
            ICollection<CachedEmployeeSchema> newCachedEmployees = cachedEmployees.Where(e => e.Id == 0).ToList();
            ICollection<CachedGroupSchema> newCachedGroups = cachedGroups.Where(e => e.Id == 0).ToList();


            // Courses and events are inserted before profiles, and the link rows below read e.Id
            // and c.Id, so they only carry real keys if Insert writes the new ids back onto these
            // objects.
            disconnectedCachedCourseRepository.Insert(newCachedCourses.ToArray());          
            disconnectedCachedAdditionalEventRepository.Insert(newCachedAdditionalEvents.ToArray());
            disconnectedCachedProfileRepository.Insert(newCachedProfiles.ToArray());


            // Course links are written only for newly inserted profiles. Profiles that were
            // already stored get no link rows here.
            ICollection<CachedProfileCourses> cachedProfileCourses = newCachedProfiles
                .SelectMany(e => e.CoursesMapped.Select(c => new CachedProfileCourses { CachedProfileSchemaId = e.Id, CachedCourseSchemaId = c.Id })).ToList();
            disconnectedCachedProfileCoursesRepository.Insert(cachedProfileCourses.ToArray());


            ICollection<CachedProfileAdditionalEvents> cachedProfileAdditionalEvents = newCachedProfiles
                .SelectMany(e => e.AdditionalEventsMapped.Select(c => new CachedProfileAdditionalEvents() { CachedProfileSchemaId = e.Id, CachedAdditionalEventSchemaId = c.Id })).ToList();
            disconnectedCachedProfileAdditionalEventsRepository.Insert(cachedProfileAdditionalEvents.ToArray());



            // Companies and placements are inserted before employees and groups, matching the
            // order in which cached employees reference them.
            disconnectedCachedEmployeePositionRepository.Insert(newCachedEmployeePositions.ToArray());
            disconnectedCachedCompanyRepository.Insert(newCompanies.ToArray());
            disconnectedCachedPlacementRepository.Insert(newCachedPlacements.ToArray());
            disconnectedCachedEmployeeRepository.Insert(newCachedEmployees.ToArray());
            disconnectedCachedGroupRepository.Insert(newCachedGroups.ToArray());


            // Position links are built for the new employees only, from their PositionsListMapped.
            ICollection<CachedEmployeeCachedEmployeePositions> cachedEmployeeCachedEmployeePositions = newCachedEmployees
                .SelectMany(e => e.PositionsListMapped.Select(c => new CachedEmployeeCachedEmployeePositions { EmployeeId = e.Id, PositionsId = c.Id })).ToList();
            disconnectedCachedEmployeeCachedEmployeePositionsRepository.Insert(cachedEmployeeCachedEmployeePositions.ToArray());


            // Results without an Id are inserted and the others are updated. Closed exceeded
            // results are updated separately, and only if they already have an Id.
            ProfileResultSchema[] newProfileResults= profileResultsToSave.Where(e => e.Id == 0).ToArray();
            disconnectedProfileResultRepository.Update(profileResultsToSave.Where(e => e.Id != 0).ToArray());
            disconnectedProfileResultRepository.Insert(newProfileResults);
            disconnectedProfileResultRepository.Update(closedExceededResults.Where(e=>e.Id != 0).ToArray());

            // Protocol areas exist only for profiles marked IsSaveToProtocol. A saved result for
            // any other profile gets no synthetic attempt.
            Dictionary<int, IEnumerable<string>> profileResultAreasById = resolvedProfiles
                .Where(x => x.IsSaveToProtocol)
                .ToDictionary(k => k.Id, v => v.ExamAreas);

            // Reads profileResult.Id after the insert above, so new results are keyed by whatever
            // Id the insert left on them. Only attempt links that are not yet in the map are
            // queued, and each queued link is also recorded in the map.
            foreach (var profileResult in profileResultsToSave)
            {
                if (preparedExistAttempts.ContainsKey(profileResult.Id))
                {
                    foreach (var attempt in profileResult.AttemptsMapped)
                    {
                        if (!preparedExistAttempts[profileResult.Id].ContainsKey(attempt.Id))
                        {
                            ProfileResultAttempts newProfileResultAttemptsInstance = new ProfileResultAttempts()
                            {
                                ProfileResultSchemaId = profileResult.Id,
                                ExamAttemptSchemaId = attempt.Id
                            };
                            preparedExistAttempts[profileResult.Id].Add(attempt.Id, newProfileResultAttemptsInstance);
                            newProfileResultAttemptsCollection.Add(newProfileResultAttemptsInstance);
                        }
                    }
                }
                else
                {
                    // First sight of this result id: every mapped attempt becomes a new link.
                    // ToDictionary requires distinct attempt ids, which GetActualListOfAttempts
                    // provides through Distinct.
                    preparedExistAttempts.Add(profileResult.Id,
                                      profileResult.AttemptsMapped.Select(a => a.Id)
                                       .ToDictionary(a => a, a =>
                                       {
                                           ProfileResultAttempts newProfileResultAttemptsInstance = new ProfileResultAttempts()
                                           {
                                               ProfileResultSchemaId = profileResult.Id,
                                               ExamAttemptSchemaId = a
                                           };
                                           newProfileResultAttemptsCollection.Add(newProfileResultAttemptsInstance);
                                           return newProfileResultAttemptsInstance;
                                       }
                                      ));
                }

                // A synthetic attempt is created for a result inserted in this run, or for any
                // saved Final result, as long as its profile has protocol areas.
                bool areasExist = profileResultAreasById.TryGetValue(profileResult.ConcreteProfileId, out IEnumerable<string> areas);
                bool isNewResultWithAreas = newProfileResults.Contains(profileResult) && areasExist;
                bool isFinalResultWithAreas = profileResult.ExamType == ProfileExamType.Final && areasExist;

                if (isNewResultWithAreas || isFinalResultWithAreas)
                {
                    // A result explicitly marked not passed and without a NextDate gets no
                    // synthetic attempt.
                    if (profileResult.IsPassed == false && profileResult.NextDate == null)
                        continue;
                    
                    // The synthetic attempt is recorded as finished and passed with no mistakes on
                    // the result's DatePassed. StartTime falls back to DateTime.MaxValue when the
                    // date is null. The areas are serialized to JSON with ServiceStack.
                    ProfileAttemptSchema attempt = new ProfileAttemptSchema()
                    {
                        Id = Guid.NewGuid(),
                        EmployeeMapped = profileResult.EmployeeMapped,
                        GroupMapped = profileResult.GroupMapped,
                        StartTime = profileResult.DatePassed ?? DateTime.MaxValue,
                        FinishTime = profileResult.DatePassed,
                        ConcreteEmployeeId = profileResult.ConcreteEmployeeId,
                        ExamAreas = areas.ToJson(),
                        MistakesCount = 0,
                        IsFinished = true,
                        IsPassed = true,
                        KnowledgeControlReason = profileResult.KnowledgeControlReason,
                    };

                    // The attempt gets its Guid on the client side, so the link below can
                    // reference it before the attempt is inserted.
                    examAttemptsOnBlockingProfile.Add(attempt);

                    var newProfileResultAttempt = new ProfileResultAttempts()
                    {
                        ProfileResultSchemaId = profileResult.Id,
                        ExamAttemptSchemaId = attempt.Id,
                    };

                    newProfileResultAttemptsCollection.Add(newProfileResultAttempt);

                    Employee employee = resolvedConcreteEmployees.FirstOrDefault(e => e.Id == profileResult.ConcreteEmployeeId);
                    //нужно, чтобы в рейтинги копировалось для всех сотрудников, входящих в таб.№. +работа с филиалами
                    if (resolvedSubCompaniesDictionary.ContainsKey(profileResult.ConcreteEmployeeId) && employee != null)
                    {

                        // Each extra company of the employee gets its own copy of the synthetic
                        // attempt. The copy uses an employee snapshot for that company and keeps
                        // the main company in CachedMainCompanyMapped.
                        foreach (var subCompany in resolvedSubCompaniesDictionary[profileResult.ConcreteEmployeeId])
                        {
                            // Only the company changes on the copy. The appointments are set
                            // explicitly to the original employee's list.
                            Employee subCompanyEmployee = employee.CopyWithUntouchedAppointmentsAndCompaniesAndPlacements();
                            subCompanyEmployee.Company = subCompany;
                            subCompanyEmployee.Appointments = employee.Appointments;
                            


                            // This can add new cached employee, company, placement or position
                            // rows with Id 0 after the first insert pass, which is why a second
                            // pass follows the loop.
                            CachedEmployeeSchema subCompanyCachedEmployee = cachedEmployeeFactory.GetOrCreateCachedEmployee(subCompanyEmployee);

                            ProfileAttemptSchema subCompanyAttempt = new ProfileAttemptSchema
                            {
                                Id = Guid.NewGuid(),
                                EmployeeMapped = subCompanyCachedEmployee,
                                GroupMapped = profileResult.GroupMapped,
                                StartTime = profileResult.DatePassed ?? DateTime.MaxValue,
                                FinishTime = profileResult.DatePassed,
                                ConcreteEmployeeId = profileResult.ConcreteEmployeeId,
                                ExamAreas = areas.ToJson(),
                                MistakesCount = 0,
                                IsFinished = true,
                                IsPassed = true,
                                KnowledgeControlReason = profileResult.KnowledgeControlReason,
                                CachedMainCompanyMapped = profileResult.EmployeeMapped.CompanyMapped
                            };

                            examAttemptsOnBlockingProfile.Add(subCompanyAttempt);

                            var subCompanyProfileResultAttempt = new ProfileResultAttempts()
                            {
                                ProfileResultSchemaId = profileResult.Id,
                                ExamAttemptSchemaId = subCompanyAttempt.Id,
                            };

                            newProfileResultAttemptsCollection.Add(subCompanyProfileResultAttempt);
                            
                        }
                    }
                }
            }

            // Picks up the snapshot rows created for sub-company attempts. Rows inserted earlier
            // are excluded only if that insert gave them a non-zero Id.
            ICollection<CachedCompanySchema> newCompanies2 = companies.Where(e => e.Id == 0).ToList();
            ICollection<CachedPlacementSchema> newCachedPlacements2 = cachedPlacements.Where(e => e.Id == 0).ToList();
            ICollection<CachedEmployeeSchema> newCachedEmployees2 = cachedEmployees.Where(e => e.Id == 0).ToList();
            ICollection<CachedEmployeePositionSchema> newCachedEmployeePositions2 = cachedEmployeePositions.Where(e => e.Id == 0).ToList();

            disconnectedCachedCompanyRepository.Insert(newCompanies2.ToArray());
            disconnectedCachedPlacementRepository.Insert(newCachedPlacements2.ToArray());
            disconnectedCachedEmployeeRepository.Insert(newCachedEmployees2.ToArray());
            disconnectedCachedEmployeePositionRepository.Insert(newCachedEmployeePositions2.ToArray());

            // Reuses the variable for the new employees of the second pass only.
            cachedEmployeeCachedEmployeePositions = newCachedEmployees2
                .SelectMany(e => e.PositionsListMapped.Select(c => new CachedEmployeeCachedEmployeePositions { EmployeeId = e.Id, PositionsId = c.Id })).ToList();
            disconnectedCachedEmployeeCachedEmployeePositionsRepository.Insert(cachedEmployeeCachedEmployeePositions.ToArray());

            // Attempts are inserted before the link rows that reference them. Event results are
            // written last: Added rows are inserted and Deleted rows are removed, while Unchanged
            // rows are left alone.
            disconnectedAttemptsRepository.Insert(examAttemptsOnBlockingProfile.ToArray());
            disconnectedProfileResultAttemptsRepository.Insert(newProfileResultAttemptsCollection.ToArray());
            disconnectedAdditionalEventResultsRepository.Insert(cachedProfileResultAdditionalEventResults.Where(e=>e.State == EntityState.Added).Select(e=>e.Entity).ToArray());
            disconnectedAdditionalEventResultsRepository.Remove(cachedProfileResultAdditionalEventResults.Where(e => e.State == EntityState.Deleted).Select(e => e.Entity).ToArray());
        }

        /// <summary>
        /// Two-level lookup that returns an empty array when either the employee or the profile key
        /// is missing. The map must not be null, which holds because this is only called when
        /// addEvents is true.
        /// </summary>
        private static int[] GetPassedAdditionalEventByFinishProfile(IDictionary<Guid, IDictionary<int, int[]>> passedAdditionalEventIdByEmployeIdByProfileId, MonitoringFinishProfile finishProfile)
        {
            if (!passedAdditionalEventIdByEmployeIdByProfileId.ContainsKey(finishProfile.EmployeeId))
            {
                return new int[0];
            }

            if (!passedAdditionalEventIdByEmployeIdByProfileId[finishProfile.EmployeeId].ContainsKey(finishProfile.ProfileId))
            {
                return new int[0];
            }

            return passedAdditionalEventIdByEmployeIdByProfileId[finishProfile.EmployeeId][finishProfile.ProfileId];
        }

        /// <summary>
        /// Per material of the profile, keeps the finished-course attempt with the latest
        /// FinishTime. On equal times the later element wins because the comparison is strict, and
        /// with times of 10:00 and 11:00 the 11:00 attempt is kept. Final-test attempts are
        /// appended, and duplicates are removed at the end.
        /// </summary>
        private static List<Guid> GetActualListOfAttempts(Guid employeeId, Profile profile, IEnumerable<FinishedCoursesByProfile> finishedCoursesByProfileRepository)
        {
            var listOfAttempts = finishedCoursesByProfileRepository
                                .Where(e => e.ConcreteEmployeeId == employeeId
                                         && e.ProfileId == profile.Id)
                                .GroupBy(e => new { e.ProfileId, e.MaterialUniqueId })
                                .Select(e => e.Aggregate((max, o) => max != null
                                                                      ? max.FinishTime > o.FinishTime
                                                                           ? max
                                                                           : o
                                                                      : o))
                                .Select(e => e.AttemptId)
                                .ToList();

            if (profile.FinalTestId.HasValue)
            {
                // Queries through the static Repository rather than the native connection, and
                // loads the list before grouping in memory. It keeps non-deleted, finished, passed
                // attempts of this employee for the final test, and then the latest one per test
                // Id.
                var attempts = JALNOTIX.Core.Data.Repository
                                .Of<ExamAttemptSchema, Guid>()
                                .Where(e => !e.IsDeleted
                                            && e.IsFinished
                                            && e.IsPassed
                                            && e.ConcreteEmployeeId == employeeId
                                            && e.TestMapped.UniqueId == profile.FinalTestId.Value)
                                .ToList()
                                .GroupBy(e => e.TestMapped.Id)
                                .Select(e => e.Aggregate((max, o) => max != null
                                                                            ? max.FinishTime > o.FinishTime
                                                                                ? max
                                                                                : o
                                                                            : o))
                                .Select(e => e.Id);

                listOfAttempts.AddRange(attempts);
            }

            return listOfAttempts.Distinct().ToList();
        }

        /// <summary>
        /// Replaces the pair's temporary event results with final ones. Every event of the profile
        /// gets a non-temporary result that is attached to the saved profile result, and it counts
        /// as passed only if its id is in additionalEvents.
        /// </summary>
        private static void SaveAdditionalEventsOnPassProfile(
            MonitoringFinishProfile passProfile,
            CachedProfileSchema cachedProfile,
            CachedEmployeeSchema cachedEmployee,
            ProfileResultSchema profileResult,
            int[] additionalEvents,
            ICollection<EntityEntry<AdditionalEventResultSchema>> additionalEventsResults,
            ICollection<Profile> profiles,
            IDisconnectedCachedAdditionalEventFactory cachedAdditionalEventFactory)
        {
            // IncludeTypeInfo is a process-wide ServiceStack setting, so it stays on for all later
            // serialization in the process, including the ExamAreas JSON written in the protocol
            // loop.
            JsConfig.IncludeTypeInfo = true; // Увага! Додано для того щоб уникнути помилки неможливо оновити настройки.

            additionalEvents = additionalEvents ?? new int[0];

            // Temporary rows of the same pair. For exam type number 0 only rows without a profile
            // result qualify; otherwise the attached result must have the same exam type. Rows
            // already marked Deleted are skipped.
            var deleteEventResults = additionalEventsResults
                .Where(e=> e.State != EntityState.Deleted)
                .Select(e=> e.Entity)
                .Where(r => r.ConcreteEmployeeId == passProfile.EmployeeId
                              && r.ConcreteProfileId == passProfile.ProfileId
                              && r.IsTemporary)
                .Where(x => passProfile.ExamTypeNumber == 0 ? x.ProfileResultMapped == null : x.ProfileResultMapped != null && (int)x.ProfileResultMapped.ExamType == passProfile.ExamTypeNumber);

            // Remembers timestamp and settings per event id from the removed temporary rows. When
            // several rows exist for the same event, the last one wins.
            Dictionary<int, Tuple<DateTime, AdditionalEventSettings>> usableTimestampSettingsByConcreteAdditionalEvent = new Dictionary<int, Tuple<DateTime, AdditionalEventSettings>>();

            foreach (var deleteEventResult in deleteEventResults)
            {
                usableTimestampSettingsByConcreteAdditionalEvent[deleteEventResult.ConcreteAdditionalEvent] = new Tuple<DateTime, AdditionalEventSettings>(deleteEventResult.Timestamp, deleteEventResult.Settings);

                // Finds the tracking entry by the entity's Id and marks it Deleted, so that row is
                // removed at the end of the run.
                var updateEventResult = additionalEventsResults.FirstOrDefault(e => e.Entity.Id == deleteEventResult.Id);

                if (updateEventResult != null)
                {
                    updateEventResult.State = EntityState.Deleted;
                }
            }


            // If the profile is missing, no new rows are added, but the temporary rows stay marked
            // Deleted.
            var profile = profiles.FirstOrDefault(e => e.Id == passProfile.ProfileId);
            if (profile != null)
            {
                foreach (var additionalEvent in profile.AdditionalEvents)
                {
                    // Cached events are matched by Name. A missing one is created through the
                    // factory and added to the cached profile's events.
                    var cachedAdditionalEvent = cachedProfile.AdditionalEventsMapped.FirstOrDefault(ae => ae.Name == additionalEvent.Name);

                    if (cachedAdditionalEvent == null)
                    {
                        cachedAdditionalEvent = cachedAdditionalEventFactory.GetOrCreateAdditionalEvent(additionalEvent);
                        cachedProfile.AdditionalEventsMapped.Add(cachedAdditionalEvent);
                    }

                    // Keeps the removed temporary row's timestamp when there was one, and
                    // otherwise uses the finish time.
                    AdditionalEventResultSchema result = new AdditionalEventResultSchema
                    {
                        Id = 0,
                        ConcreteAdditionalEvent = additionalEvent.Id,
                        ConcreteEmployeeId = passProfile.EmployeeId,
                        ConcreteProfileId = passProfile.ProfileId,
                        Timestamp = usableTimestampSettingsByConcreteAdditionalEvent.ContainsKey(additionalEvent.Id) ? usableTimestampSettingsByConcreteAdditionalEvent[additionalEvent.Id].Item1 : passProfile.FinishDateTime,
                        IsPassed = additionalEvents.Contains(additionalEvent.Id),
                        IsTemporary = false,
                        AdditionalEventMapped = cachedAdditionalEvent,
                        EmployeeMapped = cachedEmployee,
                        ProfileResultMapped = profileResult
                    };

                    // Only ControlPassive events carry settings. The removed row's settings are
                    // preferred, with the event's own settings as the fallback.
                    if (additionalEvent.Type == AdditionalEventType.ControlPassive)
                    {
                        AdditionalEventSettings finishProfileSettings = usableTimestampSettingsByConcreteAdditionalEvent.ContainsKey(additionalEvent.Id) && usableTimestampSettingsByConcreteAdditionalEvent[additionalEvent.Id].Item2 != null
                            ? usableTimestampSettingsByConcreteAdditionalEvent[additionalEvent.Id].Item2
                            : additionalEvent.Settings;


                        // ResetPassed changes the chosen settings object itself, which in the
                        // fallback case is the event's own Settings instance.
                        if (finishProfileSettings != null && result.IsPassed)
                        {
                            finishProfileSettings.ResetPassed();
                        }

                        result.UpdateSettings(finishProfileSettings);
                    }

                    // Appended as Added. Because it is non-temporary, a later request in the same
                    // run never picks it up as a temporary row.
                    additionalEventsResults.Add(new EntityEntry<AdditionalEventResultSchema>
                    {
                        Entity = result,
                        State = EntityState.Added
                    });
                }
            }
        }

        /// <summary>
        /// Variant used when addEvents is false, with no list of passed events. An event counts as
        /// passed exactly when a temporary result exists for it, and that row is replaced by a
        /// final one.
        /// </summary>
        private static void SaveAdditionalEventsOnPassProfile(MonitoringFinishProfile passProfile,
            CachedProfileSchema cachedProfile,
            CachedEmployeeSchema cachedEmployee,
            ProfileResultSchema profileResult,
            ICollection<EntityEntry<AdditionalEventResultSchema>> additionalEventsResults,
            ICollection<Profile> profiles,
            IDisconnectedCachedAdditionalEventFactory cachedAdditionalEventFactory)
        {

            // The query is lazy and runs again at each lookup below. Because the state is checked
            // every time, rows marked Deleted in earlier iterations drop out.
            var temporaryEventResults = additionalEventsResults
                                        .Where(e => e.State != EntityState.Deleted)
                                        .Select(e => e.Entity)
                                        .Where(r => r.ConcreteEmployeeId == passProfile.EmployeeId
                                                 && r.ConcreteProfileId == passProfile.ProfileId
                                                 && r.IsTemporary)
                                        .Where(x => passProfile.ExamTypeNumber == 0 ? x.ProfileResultMapped == null : x.ProfileResultMapped != null && (int)x.ProfileResultMapped.ExamType == passProfile.ExamTypeNumber);

            Profile profile = profiles.FirstOrDefault(e => e.Id == passProfile.ProfileId);

            if (profile != null)
            {
                foreach (AdditionalEvent additionalEvent in profile.AdditionalEvents)
                {
                    var cachedAdditionalEvent = cachedProfile.AdditionalEventsMapped.FirstOrDefault(ae => ae.Name == additionalEvent.Name);

                    if (cachedAdditionalEvent == null)
                    {
                        cachedAdditionalEvent = cachedAdditionalEventFactory.GetOrCreateAdditionalEvent(additionalEvent);
                        cachedProfile.AdditionalEventsMapped.Add(cachedAdditionalEvent);
                    }

                    // Takes the first temporary row for this event. Any further temporary rows for
                    // the same event keep their current state.
                    AdditionalEventResultSchema reused = temporaryEventResults.FirstOrDefault(e => e.ConcreteAdditionalEvent == additionalEvent.Id);

                    if (reused != null)
                    {
                        // The temporary row is marked Deleted and replaced by a new passed row
                        // that keeps its timestamp and settings.
                        additionalEventsResults.First(e => ReferenceEquals(e.Entity, reused)).State = EntityState.Deleted;
                    }

                    // Id is left unset. The row is written through its Added entry at the end of
                    // the run.
                    AdditionalEventResultSchema result = new AdditionalEventResultSchema
                    {
                        ConcreteAdditionalEvent = additionalEvent.Id,
                        ConcreteEmployeeId = passProfile.EmployeeId,
                        ConcreteProfileId = passProfile.ProfileId,
                        Timestamp = reused != null ? reused.Timestamp : passProfile.FinishDateTime,
                        IsPassed = reused != null
                    };

                    result.IsTemporary = false;
                    result.AdditionalEventMapped = cachedAdditionalEvent;
                    result.EmployeeMapped = cachedEmployee;
                    result.ProfileResultMapped = profileResult;

                    if (additionalEvent.Type == AdditionalEventType.ControlPassive)
                    {
                        // Settings come from the reused row when present and non-null, and
                        // otherwise from the event. ResetPassed below changes whichever object is
                        // chosen.
                        AdditionalEventSettings finishProfileSettings = reused?.Settings ?? additionalEvent.Settings;

                        if (finishProfileSettings != null && result.IsPassed)
                        {
                            finishProfileSettings.ResetPassed();
                        }

                        result.UpdateSettings(finishProfileSettings);
                    }

                    // The result is appended as Added. A reused temporary row was marked Deleted
                    // above.
                    additionalEventsResults.Add(new EntityEntry<AdditionalEventResultSchema>
                    {
                        Entity = result,
                        State = EntityState.Added
                    });
                }
            }
        }
    }
}
