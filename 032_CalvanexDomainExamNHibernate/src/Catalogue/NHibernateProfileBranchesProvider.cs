/*
 * Builds per-material exam readiness records for an employee. It combines profile results, profile
 * courses, the latest results of preparation additional events and recently passed preliminary
 * exam attempts, all read through repositories. The public GetBranches works from profile results
 * over a date range. It can hide materials of profiles locked by unfinished required preparations,
 * and it can swap a profile's courses for its final test.
 * GetBranchesWithUnifiedExamReadinessStatus starts from the private single-profile GetBranches and
 * then sets an exam availability status and a can-pass-today flag on each record. Both paths read
 * passed preliminary attempts through GetPassedPreliminaryExamAttempts and keep no state between
 * calls beyond the injected dependencies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NHibernate.Linq;
using Calvanex.Domain.Catalogue;
using Calvanex.Domain.Catalogue.Catalogue;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Catalogue.Entities.Pseudo;
using Calvanex.Domain.Exam.Attempts;
using Calvanex.Domain.Exam.Entities.Pseudo;
using Calvanex.Domain.Exam.NHibernate.Attempts;
using Calvanex.Domain.Exam.NHibernate.ProfileResults;
using Calvanex.Domain.Exam.NHibernate.Schema;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.Domain.LearningCenter.NotPersisted;
using Calvanex.Domain.LearningCenter.Repositories;
using Calvanex.Domain.LearningCenter.Repositories.Implementations;
using Calvanex.Domain.LearningCenter.Views;
using JALNOTIX.Core.Data;


namespace Calvanex.Domain.Exam.NHibernate.Catalogue
{
    /// <summary>
    /// Реализация провайдера ветвей профиля для NHibernate.
    /// </summary>
    public class NHibernateProfileBranchesProvider : IProfileBranchesProvider
    {
        /// <summary>
        /// All dependencies are assigned once in the constructor and only read afterwards, so
        /// concurrent calls share nothing but these repositories and services.
        /// </summary>
        private readonly IRepository<Employee, Guid> _employeeRepository;
        private readonly IRepository<Group, int> _groupRepository;
        private readonly IRepository<ProfileCourse, int> _profileCourseRepository;
        private readonly IFlattenedProfileResultRepository _flattenedProfileResultRepository;
        private readonly IPassedMaterialsProvider _passedMaterialsProvider;
        private readonly IRepository<PreliminaryExamAttemptSchema, Guid> _preliminaryExamAttemptRepository;
        private readonly IRepository<AdditionalEventResultSchema, int> _additionalEventResultRepository;
        /// <summary>
        /// Both GetBranches overloads call this with the single employee ID and use each entry's
        /// AdditionalEvent and ProfileId pair to decide which profiles are locked.
        /// </summary>
        private readonly IReadOnlyDisconnectedEntityRepositoryWithParams<RequiredPreparationAdditionalEvent, ICollection<Guid>> _disconnectedRequiredPreparationAdditionalEventRepository;
        private readonly IRepositoryFactory _repoFactory;
        private readonly IActualMaterialForEventsService _actualMaterialForEventsService;
        private readonly IRepository<Profile, int> _profileRepository;
        private readonly ICourseRepository _courseRepository;
        private readonly IDisconnectedFlattenedProfileCourseRepository _disconnectedFlattenedProfileCourseRepository;
        private readonly Repositories.IDisconnectedCourseByTagRepository _coursesForTagRepository;


        /// <summary>
        /// Initializes a new instance of the <see cref="NHibernateProfileBranchesProvider"/> class.
        /// </summary>
        /// <param name="employeeRepository">Репозиторий сотрудников.</param>
        /// <param name="profileCourseRepository">Репозиторий курсов профиля.</param>
        /// <param name="flattenedProfileResultRepository">Репозиторий результатов профилей.</param>
        /// <param name="preliminaryExamAttemptRepository">Репозиторий попыток предварительного экзамена.</param>
        /// <param name="additionalEventResultRepository">Репозиторий результатов дополнительных событий.</param>
        /// <param name="disconnectedRequiredPreparationAdditionalEventRepository">Репозиторий дополнительных событий требуемых подготовок.</param>
        /// <param name="repoFactory">Фабрика репозиториев.</param>
        /// <param name="actualMaterialForEventsService">Сервис дополнительных событий.</param>
        /// <param name="profileRepository">Репозиторий профилей.</param>
        /// <param name="courseRepository">Репозиторий курсов.</param>
        /// <param name="disconnectedFlattenedProfileCourseRepository">Репозиторий плоских профильных курсов.</param>
        /// <param name="coursesForTagRepository">Репозиторий курса приготовленного по тегу</param>
        /// <param name="groupRepository">Репозиторий групп</param>
        public NHibernateProfileBranchesProvider(
            IRepository<Employee, Guid> employeeRepository,
            IRepository<ProfileCourse, int> profileCourseRepository,
            IFlattenedProfileResultRepository flattenedProfileResultRepository,
            IRepository<PreliminaryExamAttemptSchema, Guid> preliminaryExamAttemptRepository,
            IRepository<AdditionalEventResultSchema, int> additionalEventResultRepository,
            IReadOnlyDisconnectedEntityRepositoryWithParams<RequiredPreparationAdditionalEvent, ICollection<Guid>> disconnectedRequiredPreparationAdditionalEventRepository,
            IRepositoryFactory repoFactory,
            IActualMaterialForEventsService actualMaterialForEventsService,
            IRepository<Profile, int> profileRepository,
            ICourseRepository courseRepository,
            IDisconnectedFlattenedProfileCourseRepository disconnectedFlattenedProfileCourseRepository,
            Repositories.IDisconnectedCourseByTagRepository coursesForTagRepository,
            IRepository<Group, int> groupRepository)
        {
            // A null dependency is rejected with ArgumentNullException before any field is
            // assigned, so construction either fails outright or yields a fully wired provider.
            if (employeeRepository == null)
            {
                throw new ArgumentNullException("employeeRepository");
            }

            if (flattenedProfileResultRepository == null)
            {
                throw new ArgumentNullException("flattenedProfileResultRepository");
            }
			
			if (additionalEventResultRepository == null)
            {
                throw new ArgumentNullException("additionalEventResultRepository");
            }
			
			if (disconnectedRequiredPreparationAdditionalEventRepository == null)
            {
                throw new ArgumentNullException("disconnectedRequiredPreparationAdditionalEventRepository");
            }

            if (repoFactory == null)
            {
                throw new ArgumentNullException("repoFactory");
            }
            
            if (profileCourseRepository == null)
            {
                throw new ArgumentNullException("profileCourseRepository");
            }

            if (actualMaterialForEventsService == null)
            {
                throw new ArgumentNullException("actualMaterialForEventsService");
            }

            if (profileRepository == null)
            {
                throw new ArgumentNullException("profileRepository");
            }

            if (courseRepository == null)
            {
                throw new ArgumentNullException("courseRepository");
            }

            if (disconnectedFlattenedProfileCourseRepository == null)
            {
                throw new ArgumentNullException("disconnectedFlattenedProfileCourseRepository");
            }

            if (coursesForTagRepository == null)
            {
                throw new ArgumentNullException("coursesForTagRepository");
            }
            if (groupRepository == null)
            {
                throw new ArgumentNullException("groupRepository");
            }

            _employeeRepository = employeeRepository;
            _profileCourseRepository = profileCourseRepository;
            _flattenedProfileResultRepository = flattenedProfileResultRepository;
			
            _preliminaryExamAttemptRepository = preliminaryExamAttemptRepository;
            _additionalEventResultRepository = additionalEventResultRepository;
            _disconnectedRequiredPreparationAdditionalEventRepository = disconnectedRequiredPreparationAdditionalEventRepository;
            _repoFactory = repoFactory;
            // The passed-materials provider is built here from the same repository factory rather
            // than injected, so it reads through the factory this provider was given.
            _passedMaterialsProvider = new NHibernatePassedMaterialsInternalProvider(_repoFactory);
            _actualMaterialForEventsService = actualMaterialForEventsService;
            _profileRepository = profileRepository;
            _courseRepository = courseRepository;
            _disconnectedFlattenedProfileCourseRepository = disconnectedFlattenedProfileCourseRepository;
            _coursesForTagRepository = coursesForTagRepository;
            _groupRepository = groupRepository;
        }


        /// <inheritdoc />
        public Tuple<ICollection<MaterialReadiness>, bool, int> GetBranches(Guid employeeId, DateTime? from, DateTime? to, bool onlyProfilesWithAllPassedPreparationAdditionalEvent, bool allowShowOnlyFinalTest = false)
        {
            // Profiles are eagerly fetched with the employee; First throws
            // InvalidOperationException when no employee has this ID, so callers must pass an
            // existing one.
            Employee employee = _employeeRepository
                .FetchMany(e => e.Profiles)
                .Where(e => e.Id == employeeId)
                .ToList()
                .First();
            // An absent employee gets an empty list, no locked courses and a total count of zero,
            // without any further queries.
            if (employee.IsAbsent)
            {
                return new Tuple<ICollection<MaterialReadiness>, bool, int>(new List<MaterialReadiness>(), false, 0);
            }

            // The employee's group is loaded with its profiles and must exist, because
            // employee.Group.Id is read without a null check.
            Group group = _groupRepository.FetchMany(g1 => g1.Profiles)
                .Where(g => g.Id == employee.Group.Id)
                .ToList().First();


            // The total count from this call is passed through unchanged as the third tuple item,
            // whatever filtering happens below.
            var monitoringResult = ProfileResultsByDatesForEmployeeService.GetProfileResultsWithTotalCount(from, to, employee, group, _flattenedProfileResultRepository, _disconnectedFlattenedProfileCourseRepository);
            var profileResults = monitoringResult.Item1.ToList();
            var count = monitoringResult.Item2;

            List<int> profilesIds = profileResults.Select(pr => pr.ProfileId).ToList();
            // Profiles whose exam type is Unscheduled are remembered so that each material record
            // built from them can be flagged later.
            List<int> unscheduledProfileIds = profileResults.Where(x => x.ExamType == ProfileExamType.Unscheduled).Select(x => x.ProfileId).ToList();

            List <ProfileCourse> profileCourses;
            // Stays false on the path that does no lock filtering, so callers only see true after
            // preparation locks were evaluated.
            bool lockedProfileCoursesExists = false;
            if (onlyProfilesWithAllPassedPreparationAdditionalEvent)
            {
                // Blank JsonSettings are filtered in the query, and grouping runs in memory after
                // AsEnumerable. Only the result with the highest Id per material and profile pair
                // is kept; for example, results 4 and 9 for the same pair leave only 9.
                var additionalEventResults = _additionalEventResultRepository
                    .Where(e => e.ConcreteEmployeeId == employeeId && e.JsonSettings != null && e.JsonSettings.Trim() != "")
                    .AsEnumerable()
                    .GroupBy(e => new { e.Settings.PrepareMaterialId, e.ConcreteProfileId })
                    .Select(e => e.OrderByDescending(ed => ed.Id).First())
                    .ToList();
                
                // Results for profiles outside the date-range profile results are dropped, so they
                // cannot count an event as passed.
                additionalEventResults = additionalEventResults.Where(x => profilesIds.Contains(x.ConcreteProfileId)).ToList();

                var necessaryPreparations = _disconnectedRequiredPreparationAdditionalEventRepository.GetAll(new[] { employeeId });


                var requiredAdditionalEvents = necessaryPreparations.Select(x => x.AdditionalEvent).ToList();
                // The filters below depend on this call narrowing both requiredAdditionalEvents and
                // additionalEventResults.
                _actualMaterialForEventsService.ExcludeBadItemsFromEventsAndResults(requiredAdditionalEvents, additionalEventResults, false);

                // An event counts as passed only when its latest kept result reports all themes
                // passed.
                var passedEventsIds = additionalEventResults.Where(a => a.Settings.IsAllThemesPassed()).Select(e => e.ConcreteAdditionalEvent).ToList();
                // A profile is locked when it has a required preparation event that survived the
                // exclusion step and no passing result. For example, profile 7 requiring event 12
                // with no passing result for 12 is locked. This list can include profiles outside
                // profilesIds, which the intersections below remove.
                var lockedProfiles = necessaryPreparations
                    .Where(x => requiredAdditionalEvents.Any(e => e.Id == x.AdditionalEvent.Id))
                    .Where(e => passedEventsIds.All(p => p != e.AdditionalEvent.Id))
                    .Select(e => e.ProfileId)
                    .Distinct()
                    .ToList();
                List<int> unlockedProfiles;
                if (allowShowOnlyFinalTest)
                {
                    // Keeps tag mappings whose key profile is in the date-range list and whose
                    // value list shares at least one profile with it.
                    var profoleCoursesForTagsById = _coursesForTagRepository.GetProfilesListByProfileWithFinalTestByTag(profilesIds)
                        .Where(x => x.Value.Any(p => profilesIds.Contains(p)) && profilesIds.Contains(x.Key))
                        .ToDictionary(k => k.Key, v => v.Value);

                    // Every profile listed under any kept key is treated as consumed by a final
                    // test and is left out of the unlocked list.
                    var profilesConsumedByFinalTestByTag = profoleCoursesForTagsById
                        .SelectMany(x => x.Value).ToList();

                    // A key profile becomes locked as well when any profile in its list is locked,
                    // even if the key profile has no unpassed preparation of its own.
                    var lockedProfilesWithFinalTestByTag = profoleCoursesForTagsById
                        .Where(x => x.Value.Any(p => lockedProfiles.Contains(p)))
                        .Select(x => x.Key).ToList();

                    // Unlocked means in the date range and not locked, not locked through a tag
                    // list, and not consumed. With profilesIds [1, 2, 3], locked [2] and tag map
                    // {1: [3]}, only 1 remains.
                    unlockedProfiles = profilesIds
                        .Where(p => !lockedProfiles.Contains(p) && !lockedProfilesWithFinalTestByTag.Contains(p) && !profilesConsumedByFinalTestByTag.Contains(p))
                        .ToList();
                }
                else
                {
                    // Without final-test handling, every date-range profile that is not locked
                    // counts as unlocked.
                    unlockedProfiles = profilesIds.Where(p => !lockedProfiles.Contains(p)).ToList();
                }

            // Both course lists are intersected with profilesIds, so locked profiles outside the
            // date range contribute no courses.
            var allProfileCourse = _profileCourseRepository.Where(pr => unlockedProfiles.Intersect(profilesIds).Contains(pr.Profile.Id)).ToList();
            var lockedProfileCourses = _profileCourseRepository.Where(pr => lockedProfiles.Intersect(profilesIds).Contains(pr.Profile.Id)).ToList();

            // Locking is applied per material. If material M belongs to unlocked profile 1 and
            // locked profile 5, M is dropped entirely.
            profileCourses = allProfileCourse.Where(e => lockedProfileCourses.All(pc => e.MaterialId != pc.MaterialId)).ToList();
                if (allowShowOnlyFinalTest)
                {
                    // Only unlocked profiles are checked for a final test, so a locked profile's
                    // final test is never added here.
                    profileCourses = KeepOnlyFinalTestsAndTagIfNeeded(unlockedProfiles, profileCourses);
                }

                // Signals to the caller that some materials were withheld because of unfinished
                // required preparations.
                lockedProfileCoursesExists = lockedProfileCourses.Any();
            }
            else
            {
                // No lock filtering happens on this path; every course of every date-range profile
                // is kept.
                profileCourses = _profileCourseRepository.Where(pr => profilesIds.Contains(pr.Profile.Id)).ToList();
                if (allowShowOnlyFinalTest)
                {
                    profileCourses = KeepOnlyFinalTestsAndTagIfNeeded(profilesIds, profileCourses);
                }
            }

            // Courses are merged per material, and the flags become true if any owning profile
            // requires them. For example, material M in profile 3 requiring a preliminary exam and
            // profile 5 not requiring one yields IsPreliminaryExamRequired true and ProfileIds [3,
            // 5].
            var materialRecords = profileCourses
                .Select(pc => new { pc.MaterialId, pc.Profile.IsPreliminaryExamRequired, pc.Profile.IsActivationCodeRequired, Id = pc.Profile.Id })
                .GroupBy(pc => pc.MaterialId,
                    pc => new { pc.IsPreliminaryExamRequired, pc.IsActivationCodeRequired, pc.Id },
                    (key, g) => new
                    {
                        MaterialId = key,
                        IsPreliminaryExamRequired = g.Any(e => e.IsPreliminaryExamRequired),
                        IsActivationCodeRequired = g.Any(e => e.IsActivationCodeRequired),
                        ProfileIds = g.Select(x => x.Id).ToArray()
                    });
            
            List<MaterialReadiness> branchesMaterialReadiness = new List<MaterialReadiness>();
            // Attempts are limited to the window set by the group's DurationOfExam and are looked
            // up below by material ID.
            var passedPreliminaryExamAttempts = GetPassedPreliminaryExamAttempts(employee.Group.DurationOfExam, employeeId);
            foreach (var materialRecord in materialRecords)
            {
                bool materialHasPreliminaryExamPassed = passedPreliminaryExamAttempts.ContainsKey(materialRecord.MaterialId);

                var materialReadiness = new MaterialReadiness(materialRecord.MaterialId, materialRecord.IsPreliminaryExamRequired, materialHasPreliminaryExamPassed, materialRecord.IsActivationCodeRequired);
                materialReadiness.ProfileIds = materialRecord.ProfileIds;
                // A material is unscheduled when any of its owning profiles has the Unscheduled
                // exam type.
                materialReadiness.IsUnscheduled = materialReadiness.ProfileIds.Any(x => unscheduledProfileIds.Contains(x));
                // Takes the latest pass date across all owning profiles; Max over nullable dates
                // yields null when none of them has a DatePassed.
                materialReadiness.PreviousDatePassed = profileResults.Where(r => materialRecord.ProfileIds.Contains(r.ProfileId) && r.DatePassed.HasValue).Max(r => r.DatePassed);
                branchesMaterialReadiness.Add(materialReadiness);
            }

            // Item1 is the material list, Item2 says whether locked courses existed, and Item3 is
            // the total count from the profile-results service.
            return new Tuple<ICollection<MaterialReadiness>, bool, int>(branchesMaterialReadiness, lockedProfileCoursesExists, count);
        }


        /// <inheritdoc />
        public ICollection<MaterialReadiness> GetBranchesWithUnifiedExamReadinessStatus(int profileId, Guid employeeId, bool includePreparetionAdditionalEventsInfo)
        {
            // Readiness for one profile's materials; an empty result, from a missing profile or
            // employee or a profile without courses, is returned before any further queries.
            var materialReadinesses = GetBranches(profileId, employeeId, includePreparetionAdditionalEventsInfo);
            if (!materialReadinesses.Any())
            {
                return materialReadinesses;
            }

            ExamPassedMaterials passedMaterials = _passedMaterialsProvider.GetPassedMaterials(employeeId);
            // Loaded again with its profiles because the private overload uses GetById; First
            // throws if the employee does not exist.
            Employee employee = _employeeRepository
                .FetchMany(e => e.Profiles)
                .Where(e => e.Id == employeeId)
                .ToList()
                .First();
            Group group = _groupRepository.FetchMany(g1 => g1.Profiles)
                .Where(g => g.Id == employee.Group.Id)
                .ToList().First();
            // Results are taken with no start date and up to today for this employee's personal
            // partition only.
            var profileResults = ProfileResultsByDatesForEmployeeService.GetProfileResults(new PersonalPartitionFilter{EmployeeId = employee.Id},null, DateTime.Today, employee, group, _flattenedProfileResultRepository).ToList();
            // A profile's exam window opens ExamEarlyAccessInDays before NextDate. With NextDate
            // on the 10th and 3 early days, the profile qualifies from the 7th on.
            var flattenedProfileResultIds = profileResults
                .Where(e => DateTime.Today >= e.NextDate.AddDays(-e.ExamEarlyAccessInDays))
                .Select(e => e.ProfileId).ToList();

			// Collects every material belonging to a profile whose exam window is open today, read
			// through the global Profile repository.
			var passedMaterialIds = JALNOTIX.Core.Data.Repository.Of<Profile>()
				.Where(e => flattenedProfileResultIds.Contains(e.Id))
				.SelectMany(e => e.Courses.Select(c => c.MaterialId))
				.Distinct()
				.ToList();

            foreach (MaterialReadiness materialReadiness in materialReadinesses)
            {
                // A material locked by an unpassed required preparation never counts as having an
                // open window, even if its profile's window is open.
                bool materialHasLimitedDate = !materialReadiness.IsLockedByUnpassedRequiredPreparation && passedMaterialIds.Contains(materialReadiness.MaterialId);
                bool materialHasPreliminaryExamPassed = passedMaterials.PreliminaryPassedMaterials.Contains(materialReadiness.MaterialId);
                bool materialHasFinalExamPassed = passedMaterials.PassedMaterials.Contains(materialReadiness.MaterialId);
                // Available is the starting value and is kept for materials without an exam, since
                // only HasExam materials are reclassified.
                materialReadiness.ExamAvailabilityStatus = ExamAvailabilityStatus.Available;
                // Every material gets the same date, the first result found for the requested
                // profile, or null if there is none.
                materialReadiness.PreviousDatePassed = profileResults.Where(x => x.ProfileId == profileId).Select(x => x.DatePassed).FirstOrDefault();
                // Inside the open window, a Full-readiness material depends on the preliminary
                // exam: it is unavailable until that exam is passed and Passed afterwards. Other
                // materials are Passed only when the final exam is passed, otherwise Unavailable.
                if (materialReadiness.HasExam)
                {
                    if (materialHasLimitedDate)
                    {
                        if (materialReadiness.ExamReadiness == ExamReadiness.Full && !materialHasPreliminaryExamPassed)
                        {
                            materialReadiness.ExamAvailabilityStatus = ExamAvailabilityStatus.UnavailablePreliminaryExam;
                        }
                        else if (materialReadiness.ExamReadiness == ExamReadiness.Full && materialHasPreliminaryExamPassed)
                        {
                            materialReadiness.ExamAvailabilityStatus = ExamAvailabilityStatus.Passed;
                        }
                        else if (materialHasFinalExamPassed)
                        {
                            materialReadiness.ExamAvailabilityStatus = ExamAvailabilityStatus.Passed;
                        }
                        else
                        {
                            materialReadiness.ExamAvailabilityStatus = ExamAvailabilityStatus.Unavailable;
                        }
                    }
                    else
                    {
                        // Outside the window, Full readiness maps to Unavailable_NextDate and any
                        // other readiness to Passed.
                        if (materialReadiness.ExamReadiness == ExamReadiness.Full)
                        {
                            materialReadiness.ExamAvailabilityStatus = ExamAvailabilityStatus.Unavailable_NextDate;
                        }
                        else
                        {
                            materialReadiness.ExamAvailabilityStatus = ExamAvailabilityStatus.Passed;
                        }
                    }
                }

                // Null means the can-pass-today answer was not requested, which keeps it distinct
                // from false.
                if (!includePreparetionAdditionalEventsInfo)
                {
                    materialReadiness.ExamCanBePassedToday = null;
                }
                else if (passedMaterials.PassedMaterials.Count == 0 && passedMaterials.PreliminaryPassedMaterials.Count == 0)
                {
                    // An employee with no passed materials of either kind can take the exam
                    // exactly when the material's window is open.
                    materialReadiness.ExamCanBePassedToday = materialHasLimitedDate;
                }
                else
                {
                    // Otherwise the window must be open and the relevant exam still unpassed, the
                    // preliminary one for Full readiness and the final one for the rest.
                    materialReadiness.ExamCanBePassedToday = materialHasLimitedDate && (materialReadiness.ExamReadiness == ExamReadiness.Full ? !materialHasPreliminaryExamPassed : !materialHasFinalExamPassed);
                }
            }

            return materialReadinesses;
        }


        /// <inheritdoc />
        public ICollection<Guid> GetSyncProfiles()
        {
            // Returns material IDs of every course whose profile allows sync; the list is not
            // de-duplicated, so a material shared by two such profiles appears twice.
            return _profileCourseRepository.Where(pc => pc.Profile.AllowSync).Select(x => x.MaterialId).ToList();
        }


        /// <summary>
        /// Builds readiness records for the distinct materials of one profile. It marks materials
        /// also found in profiles locked by unfinished required preparations, and optionally
        /// presets a readiness percentage from preparation event results.
        /// </summary>
        private ICollection<MaterialReadiness> GetBranches(int profileId, Guid employeeId, bool includePreparetionAdditionalEventsInfo)
        {
            Employee employee = _employeeRepository.GetById(employeeId);
            Profile profile = JALNOTIX.Core.Data.Repository.Of<Profile>().GetById(profileId);
            // A missing profile or employee yields an empty list, which the public caller returns
            // as is.
            if (profile == null || employee == null)
            {
                return new List<MaterialReadiness>();
            }

            var passedPreliminaryExamAttempts = GetPassedPreliminaryExamAttempts(employee.Group.DurationOfExam, employeeId);
            // This query stays deferred, so the narrowing below and the Count() in the
            // always-available check evaluate it again on each use.
            var additionalEvents = profile.AdditionalEvents.Where(e => e.Type == AdditionalEventType.Preparation).AsEnumerable();
            var requiredPreparationAdditionalEventList = _disconnectedRequiredPreparationAdditionalEventRepository.GetAll(new[] { employeeId });

            var additionalEventsUserMustCompllite = requiredPreparationAdditionalEventList.Select(x => x.AdditionalEvent).ToList();

            // Same rule as the public overload: for each material and profile pair, only the
            // result with the highest Id is kept.
            var additionalEventResults = _additionalEventResultRepository
                .Where(e => e.ConcreteEmployeeId == employeeId && e.JsonSettings != null && e.JsonSettings.Trim() != "")
                .AsEnumerable() //Все deb-ы ниже не в Queryable
                .GroupBy(e => new { e.Settings.PrepareMaterialId, e.ConcreteProfileId })
                .Select(e => e.OrderByDescending(ed => ed.Id).First()).ToList();

            _actualMaterialForEventsService.ExcludeBadItemsFromEventsAndResults(additionalEventsUserMustCompllite, additionalEventResults, false);

            // Required entries whose event was removed by the exclusion step are dropped, so they
            // can no longer lock a profile.
            requiredPreparationAdditionalEventList = requiredPreparationAdditionalEventList.Where(x => additionalEventsUserMustCompllite.Any(e => e.Id == x.AdditionalEvent.Id)).ToList();

            additionalEvents = additionalEvents.Where(x => additionalEventsUserMustCompllite.Any(e => e.Id == x.Id));


            // Профайлы для которых должны быть выполнены просачки
            var profilePreparationEventMaterialIds = additionalEvents.Select(e => e.Settings.PrepareMaterialId).Distinct().ToList();

            //Можно не учитывать просачку для couser из наследуемых групп, до момента когда на клиенте будет возможность увидеть список наследуемых групп
            //В профайле указывается та же просачка для входящих в группу курсов, что и для самого профайла
            var directEmployeeProfiles = employee.Profiles.Select(p => p.Id).ToList();
            // Only results for profiles that carry a required preparation can mark an event as
            // passed.
            var allEmployeeProfiles = requiredPreparationAdditionalEventList.Select(x => x.ProfileId).Distinct().ToList();
            var passedEvents = additionalEventResults.Where(a => a.Settings.IsAllThemesPassed() && allEmployeeProfiles.Contains(a.ConcreteProfileId)).Select(e => e.ConcreteAdditionalEvent).ToList();
            // When the employee does not inherit indirect profiles, only required preparations of
            // directly assigned profiles can lock anything.
            var lockedProfiles = requiredPreparationAdditionalEventList
                .Where(e => passedEvents.All(p => p != e.AdditionalEvent.Id) && (!employee.DoNotInheritIndirectProfiles || directEmployeeProfiles.Contains(e.ProfileId)))
                .Select(e => e.ProfileId)
                .Distinct()
                .ToList();

            //Курсы, которые входят в профайлы, для которых не пройдены просачки
            var profileCourses = _profileCourseRepository.Where(pr => lockedProfiles.Contains(pr.Profile.Id) || pr.Profile.Id == profileId).ToList();
            // Used as a set of material IDs from locked profiles; a material of the requested
            // profile that also belongs to a locked profile is reported as locked.
            var lockedProfileCourseList = profileCourses.Where(pc => lockedProfiles.Contains(pc.Profile.Id)).Select(e => e.MaterialId).Distinct().ToDictionary(e => e, e => e);

            // Holds the kept results for required preparation events recorded against the
            // requested profile only.
            var excludedAdditionalEvents = additionalEventResults.Where(e => requiredPreparationAdditionalEventList.Any(x => x.AdditionalEvent.Id == e.ConcreteAdditionalEvent) && e.ConcreteProfileId == profileId).ToList();
            // When several results target the same material, the first one in list order supplies
            // the settings used for the percentage.
            var preparationAdditionalEventsResultsByMaterialId = excludedAdditionalEvents.GroupBy(e => e.Settings.PrepareMaterialId, e => e.Settings, (e, d) => new { Key = e, Val = d.First() }).ToDictionary(e => e.Key, e => e.Val);

            // Ticket counts feed the has-tickets flag; a material missing from this map is treated
            // as having no tickets.
            var materialTickets = _courseRepository
                .GetMany(profileCourses.Select(e => e.MaterialId).ToArray())
                .Select(m => new
                {
                    MaterialId = m.MaterialId,
                    TicketsCount = m.TicketsCount
                })
                .ToDictionary(k => k.MaterialId, v => v.TicketsCount);

            var hasPassedPrepareIsAlwaysAvailableEvent = false;
            if (profile.PrepareIsAlwaysAvailable)
            {
                // True only when the requested profile has as many kept results as remaining
                // preparation events, and each result is passed with no mapped NextDate. For
                // example, 2 events and 2 such passed results gives true.
                hasPassedPrepareIsAlwaysAvailableEvent = excludedAdditionalEvents.Count() == additionalEvents.Count() && excludedAdditionalEvents.All(x => (x.ProfileResultMapped == null || !x.ProfileResultMapped.NextDate.HasValue) && x.IsPassed);
            }

            // Produces one record per distinct material of the requested profile; courses loaded
            // only for locked profiles are not listed.
            var result = profileCourses.Where(e => e.Profile.Id == profileId).Select(e => e.MaterialId).Distinct().Select(e =>
            {
                bool isPreliminaryExamRequired = profile.IsPreliminaryExamRequired;
                bool isPreliminaryExamSucceeded = passedPreliminaryExamAttempts.ContainsKey(e);
                int? presetReadinessPercentage = null;
                // The percentage is preset only for profiles with automatic preparation creation
                // and only when the caller asks for preparation info; otherwise it stays null.
                if (profile.AutoPrerareAditionalEventsCreation && includePreparetionAdditionalEventsInfo)
                {
                    if (!hasPassedPrepareIsAlwaysAvailableEvent)
                    {
                        if (!preparationAdditionalEventsResultsByMaterialId.ContainsKey(e))
                        {
                            // A material that is a preparation target but has no result starts at
                            // 0; a material that is not a target gets null.
                            presetReadinessPercentage = profilePreparationEventMaterialIds.Contains(e) ? 0 : (int?)null;
                        }
                        else
                        {
                            presetReadinessPercentage = preparationAdditionalEventsResultsByMaterialId[e].ReadinessPercentage();
                        }
                    }
                    else
                    {
                        presetReadinessPercentage = 100;
                    }
                }

                // The locked flag comes from the locked-material set, and tickets count only when
                // the stored count is above zero.
                return new MaterialReadiness(e, isPreliminaryExamRequired, isPreliminaryExamSucceeded,
                    presetReadinessPercentage, lockedProfileCourseList.ContainsKey(e), profile.PrepareIsAlwaysAvailable,
                    materialTickets.TryGetValue(e, out var ticketCount) && ticketCount > 0);
            }).ToList();
            return result;
        }


        /// <summary>
        /// Returns the latest passed, non-deleted preliminary attempt per test, keyed by the test's
        /// UniqueId, which callers look up with material IDs.
        /// </summary>
        private IDictionary<Guid, PreliminaryExamAttemptSchema> GetPassedPreliminaryExamAttempts(int durationOfExam, Guid employeeId)
        {
            // The window covers the last durationOfExam days including today. With 3 days and
            // today the 10th, start is the 8th and end is the 11th exclusive; with 0 days start
            // equals end and nothing matches.
            var attemptPeriodStart = DateTime.Today.AddDays(-durationOfExam + 1);
            var attemptPeriodEnd = attemptPeriodStart.AddDays(durationOfExam);
            // Filtering and grouping are composed before AsEnumerable. Within each group the
            // attempt with the latest FinishTime is kept.
            return _preliminaryExamAttemptRepository.Where(a => a.ConcreteEmployeeId == employeeId).Where(a => !a.IsDeleted && a.IsPassed && a.StartTime >= attemptPeriodStart && a.StartTime < attemptPeriodEnd && a.AttemptTypeMapped == AttemptType.PreliminaryExam).GroupBy(e => e.TestMapped.UniqueId).AsEnumerable().ToDictionary(e => e.Key, e => e.OrderByDescending(a => a.FinishTime).FirstOrDefault());
        }


        /// <summary>
        /// Заменяет курсы профилей, у которых задан итоговый тест, на этот итоговый тест.
        /// </summary>
        ///<param name="profilesIds">Cписок профилей</param>
        ///<param name="profileCourses">Cписок курсов относящихся к сотруднику</param>
        private List<ProfileCourse> KeepOnlyFinalTestsAndTagIfNeeded(List<int> profilesIds, List<ProfileCourse> profileCourses)
        {
            // Each profile is loaded separately by ID, so one lookup runs per profile in the list.
            foreach (var profilesId in profilesIds)
            {
                var profile = _profileRepository.GetById(profilesId);
                if (profile.FinalTestId != null)
                {
                    // Every course of a profile with a final test is removed, and one unsaved
                    // ProfileCourse pointing at the final test takes their place. For example,
                    // profile 4 with courses A and B and final test T leaves only T for profile 4.
                    profileCourses = profileCourses.Where(e => e.Profile.Id != profilesId).ToList();
                    profileCourses.Add(new ProfileCourse { MaterialId = profile.FinalTestId.Value, Profile = profile });
                }
                
            }

            return profileCourses;
        }

    }
}
