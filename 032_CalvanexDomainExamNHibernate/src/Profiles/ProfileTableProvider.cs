/*
 * Builds one page of table rows for an employee's job profiles. It filters that employee's profile
 * results by period and paging, and when showMode is false it keeps only the profile ids the tag
 * repository returns. Inside one unit of work it then loads the profiles with their additional
 * events, counts available courses per profile, and picks the latest stored event result per event
 * and profile. Results the actualizer reports as changed are saved in a second, committed unit of
 * work. A last unit of work maps each page entity to a row from the dictionaries filled earlier,
 * so these steps must run in this order.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Web.Mvc;
using Calvanex.Domain.Common;
using Calvanex.Domain.Exam.NHibernate.Catalogue;
using Calvanex.Domain.Exam.NHibernate.Repositories;
using Calvanex.Domain.Exam.NHibernate.Schema;
using Calvanex.Domain.Exam.ProfileResults;
using Calvanex.Domain.LearningCenter.Services;
using Calvanex.Domain.LearningCenter.Entities;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Extensions;
using NHibernate.Linq;
using Calvanex.Domain.Catalogue;
using Calvanex.Domain.Exam.Entities.Pseudo;
using Calvanex.I18N;
using Prepare = Calvanex.I18N.Calvanex.Prepare;

namespace Calvanex.Domain.Exam.NHibernate.Profiles
{
    /// <summary>
    /// поставщик для формирования строк в таблице профилей должностей сотрудника
    /// </summary>
    public class ProfileTableProvider : IProfileTableProvider
    {
        /// <summary>
        /// Dependencies are injected once and never reassigned; the unit of work factory opens the
        /// separate read, save and mapping scopes used by FetchProfileTableRows.
        /// </summary>
        private readonly IProfileResultsProvider _profileResultsProvider;
        private readonly IDisconnectedCourseByTagRepository _coursesForTagRepository;
        private readonly JALNOTIX.Core.Data.IRepository<LearningCenter.Entities.Profile, int> _profileRepository;
        private readonly ICourseRepository _courseRepository;
        private readonly JALNOTIX.Core.Data.IRepository<ProfileCourse, int> _profileCourseRepository;
        private readonly IPreparationAdditionalEventResultActualizer _preparationAdditionalEventResultActualizer;
        private readonly IActualMaterialForEventsService _actualMaterialForEventsService;
        private readonly IUnitOfWorkFactory _uowFactory;

        public ProfileTableProvider(
            IProfileResultsProvider profileResultsProvider,
            IDisconnectedCourseByTagRepository coursesForTagRepository,
            JALNOTIX.Core.Data.IRepository<LearningCenter.Entities.Profile, int> profileRepository,
            ICourseRepository courseRepository,
            JALNOTIX.Core.Data.IRepository<ProfileCourse, int> profileCourseRepository,
            IPreparationAdditionalEventResultActualizer preparationAdditionalEventResultActualizer,
            IActualMaterialForEventsService actualMaterialForEventsService,
            IUnitOfWorkFactory uowFactory
        )
        {
            _profileResultsProvider = profileResultsProvider;
            _coursesForTagRepository = coursesForTagRepository;
            _profileRepository = profileRepository;
            _courseRepository = courseRepository;
            _profileCourseRepository = profileCourseRepository;
            _preparationAdditionalEventResultActualizer = preparationAdditionalEventResultActualizer;
            _actualMaterialForEventsService = actualMaterialForEventsService;
            _uowFactory = uowFactory;
        }

        /// <summary>
        /// Выборка профилей для отображения в таблице (постраничная)
        /// </summary>
        public IEnumerable<ProfileTableRowModel> FetchProfileTableRows(
            Guid employeeId,
            ProfileCourseViewModel model,
            bool showMode)
        {
            // The filter is limited to the single employee; period bounds are added only for the
            // two period options handled in SetPeriodPassCourseFilter.
            var filter = new ProfileResultsFilter { EmployeeIds =new []{employeeId} };
            SetPeriodPassCourseFilter(filter, model);

            // Page number, page size and sort settings come straight from the view model, so the
            // results provider returns just one page.
            var pagingValues = GetPagingValues(model);

            // выбор страницы для отображения

            var entitiesPage = _profileResultsProvider.Filter(filter, pagingValues);

            // A lazy LINQ sequence, so it is enumerated again wherever it is used, in the Contains
            // checks and the repository queries below.
            var profilesIds = entitiesPage.Entities.Select(x => x.ProfileId);

            // When showMode is false, the ids are narrowed by the tag repository and the page
            // entities are cut to match, so a page can hold fewer rows than PageSize.
            if (!showMode)
            {
                profilesIds = _coursesForTagRepository.FilterProfileIdsWithFinalTestByTag(profilesIds);
                entitiesPage.Entities = entitiesPage.Entities.Where(x => profilesIds.Contains(x.ProfileId)).ToList();
            }

            // результаты для выбранной страницы
            JALNOTIX.Core.Data.IRepository<AdditionalEventResultSchema, int> eventsResultsRepository =
                Repository.Of<AdditionalEventResultSchema>();

            // Maps a profile id to the event results gathered across all exam-type groups; the
            // final mapping reads it for each page entity.
            var aditionalEventResultsByProfileId =
                new Dictionary<int, ICollection<AdditionalEventResultSchema>>();

            // Collects results whose settings the actualizer changed; they are saved only after
            // the read unit of work has ended.
            var newAdditionalEventResults = new Collection<AdditionalEventResultSchema>();

            IDictionary<int, LearningCenter.Entities.Profile> profilesById;
            IDictionary<int, int> coursesCountByprofileId;

            using (_uowFactory.Create())
            {
                // FetchMany loads AdditionalEvents in the same query, so the collections are
                // already filled when read in the loops below and in the final mapping.
                profilesById = _profileRepository
                    .Where(x => profilesIds.Contains(x.Id)).FetchMany(x => x.AdditionalEvents)
                    .ToDictionary(e => e.Id, e => e);

                var availableMaterialsIds = _courseRepository.GetAllAvailableMaterialsIds();

                // Counts, per profile, only the courses whose material is in the available set;
                // profiles with no such course get no key and later show a count of 0.
                coursesCountByprofileId = _profileCourseRepository
                    .Where(x => profilesIds.Contains(x.Profile.Id) && availableMaterialsIds.Contains(x.MaterialId))
                    .GroupBy(x => x.Profile.Id)
                    .ToDictionary(x => x.Key, x => x.Count());


                //Выбираем профиля по типам: обычный или допуск
                foreach (var profilesByExamType in entitiesPage.Entities.GroupBy(e => e.ExamType))
                {
                    // A page can hold both regular and admission entities, so results are gathered
                    // separately for each exam type.
                    var profileIds = profilesByExamType.Select(p => p.ProfileId).ToList();
                    // For main-exam profiles whose preparation is always available and not
                    // shifted, results linked to a profile result of those profiles are accepted
                    // as well as results with no profile result.
                    var profileIdsWithNotShiftedPrepareIsAlwaysAvailable = profilesByExamType.Where(x =>
                        x.PrepareIsAlwaysAvailable && !x.Shifted && x.ExamType == ProfileExamType.MainExam).Select(
                        p => p.ProfileId).ToList();


                    // Base query: results of this employee for the group's profiles whose
                    // JsonSettings is not null or whitespace-only.
                    IQueryable<AdditionalEventResultSchema> query = eventsResultsRepository
                        .Where(r =>
                            r.ConcreteEmployeeId == employeeId &&
                            profileIds.Contains(r.ConcreteProfileId) &&
                            r.JsonSettings != null && r.JsonSettings.Trim() != "");

                    // Admission types accept only temporary profile results of the same exam type.
                    // Grouping by event and profile gives one list of stored results for each
                    // pair.
                    var resultsByAdditionalEventIdAndConcreteProfileId =
                        profilesByExamType.Key != ProfileExamType.MainExam
                            //Для профилей допуска
                            ? query
                                .Where(r => (int) r.ProfileResultMapped.ExamType == (int) profilesByExamType.Key && r.ProfileResultMapped.IsTemporary)
                                .GroupBy(r => new { r.ConcreteAdditionalEvent, r.ConcreteProfileId })
                                .ToDictionary(e => e.Key, e => e.ToList())
                            // Для обычных профилей
                            : query
                                .Where(r => r.ProfileResultMapped == null || profileIdsWithNotShiftedPrepareIsAlwaysAvailable.Contains(r.ProfileResultMapped.ConcreteProfileId))
                                .GroupBy(r => new { r.ConcreteAdditionalEvent, r.ConcreteProfileId })
                                .ToDictionary(e => e.Key, e => e.ToList());

                    // AdditionalEvents is copied to a list so the event checks below work on the
                    // loaded collection.
                    foreach (var profile in profilesById
                                 .Where(e => profileIds.Contains(e.Value.Id)).AsEnumerable()
                                 .Select(e => new { ProfileId = e.Value.Id, AdditionalEvents = e.Value.AdditionalEvents.ToList() }))
                    {
                        // Keeps pairs whose event belongs to this profile and takes the result
                        // with the highest Id; for example, results with Ids 5 and 9 for one event
                        // yield the one with Id 9.
                        var profileEventsResults = resultsByAdditionalEventIdAndConcreteProfileId.Where(r =>
                                profile.AdditionalEvents.Any(e =>
                                    e.Id == r.Key.ConcreteAdditionalEvent) && r.Key.ConcreteProfileId == profile.ProfileId)
                            .Select(e => e.Value.OrderByDescending(r => r.Id).FirstOrDefault()).ToList();

                        //Приводим настройки к формату сериализатора
                        foreach (var er in profileEventsResults)
                        {
                            // First always finds a match, because the filter above kept only
                            // results whose event is among this profile's events.
                            var ae = profile.AdditionalEvents.First(e => e.Id == er.ConcreteAdditionalEvent);

                            // The actualizer may rewrite the result against its event; a true
                            // return queues the result for saving.
                            if (_preparationAdditionalEventResultActualizer.ActualizeIfNeeded(er, ae))
                                newAdditionalEventResults.Add(er);
                        }

                        // The same profile id can appear under more than one exam type; later
                        // results are merged in, skipping any whose Id is already present.
                        if (!aditionalEventResultsByProfileId.ContainsKey(profile.ProfileId))
                        {
                            aditionalEventResultsByProfileId.Add(profile.ProfileId, profileEventsResults);
                        }
                        else
                        {
                            var profileEventsResultsToAdd =
                                aditionalEventResultsByProfileId[profile.ProfileId];

                            foreach (var profileEventsResul in profileEventsResults.Where(x =>
                                         profileEventsResultsToAdd.All(pr => pr.Id != x.Id)))
                                profileEventsResultsToAdd.Add(profileEventsResul);
                        }
                    }
                }
            }

            // если были сохранены новые результаты, то сохраним их также я во вторичный слой
            if (newAdditionalEventResults.Any())
                using (var uow = _uowFactory.Create())
                {
                    // All queued results are saved and committed together; this block is skipped
                    // when nothing changed.
                    foreach (var newAdditionalEventResult in newAdditionalEventResults)
                        eventsResultsRepository.Save(newAdditionalEventResult);
                    uow.Commit();
                }

            // Загрузка профилей для оставшихся на странице ProfileResult объектов
            // маппинг в ProfileTableRowModel завершается в той же unitOfWork
            using (_uowFactory.Create())
                return entitiesPage.Entities.Select(e =>
                {
                    // Each page entity's profile id is expected to be a key in both dictionaries
                    // filled above; the dictionary indexers throw KeyNotFoundException otherwise.
                    var registeredEvents =
                        aditionalEventResultsByProfileId[e.ProfileId].ToList();

                    // Only test-type events count towards readiness.
                    var additionalEvents =
                        profilesById[e.ProfileId].AdditionalEvents
                        .Where(x => x.Type == AdditionalEventType.Test).ToList();

                    // Events and results are trimmed by the service before counting, so the
                    // percentage uses only what remains.
                    _actualMaterialForEventsService.ExcludeBadItemsFromEventsAndResults(additionalEvents, registeredEvents, false);

                    // The number of remaining test events is the denominator; with zero events
                    // readiness stays 0 and IsHaveProgress is false.
                    var countAe = additionalEvents.Count();
                    var done = 0;

                    // процент выполнения профиля должностей у сотрудника
                    if (countAe != 0)
                    {
                        // Always-available, unshifted profiles count passed results; all others
                        // count results whose settings have all themes passed. For example, 3 of 4
                        // events gives 3 * 100 / 4 = 75, and 2 of 3 gives 66.67, which is
                        // truncated to 66.
                        if (e.PrepareIsAlwaysAvailable && !e.Shifted)
                            done = (int)((double)registeredEvents.Count(er => er.IsPassed) * 100 / countAe);
                        else
                            done = (int)((double)registeredEvents.Count(er => er.Settings.IsAllThemesPassed()) * 100 / countAe);
                    }

                    // Read from the profile entity loaded in the first unit of work.
                    var preparationExamTestsAccess = profilesById[e.ProfileId].PreparationExamTestsAccess;

                    // Admission types show a dash as the result; main exams show the short date in
                    // the current culture or the not-passed text. The other dates use the fixed
                    // dd.MM.yyyy invariant format. Appointment names and group chains are split on
                    // their separators before the tooltip JSON is built.
                    return new ProfileTableRowModel
                    {
                        EmployeeId = e.EmployeeId,
                        ProfileId = e.ProfileId,
                        EmployeeFullName = e.EmployeeFullName,
                        EmployeeSnils = e.Snils,
                        CompanyName = e.CompanyName,
                        AppointmentName = AppointmentsTooltipService.GenerateAppointmentsWithTooltipsJson(e.AppointmentNameWithSeparator.Split(new[] {"#*#"}), e.AppointmentGroupChain.Split(new[] {"^-^"}, StringSplitOptions.None)),
                        GroupName = e.GroupName,
                        ExamType = e.ExamType,
                        DoNotInheritIndirectProfiles = e.DoNotInheritIndirectProfiles,

                        ProfileResult = e.ExamType != ProfileExamType.MainExam ? "&mdash;" : (e.DatePassed?.ToShortDateString() ?? Prepare.HasNotPassedYet),
                        NextDate = IsClosedProfile(e) ? "&mdash;" : e.NextDate.ToString("dd'.'MM'.'yyyy", CultureInfo.InvariantCulture),
                        DatePassed = e.DatePassed?.ToString("dd'.'MM'.'yyyy", CultureInfo.InvariantCulture) ?? "&mdash;",
                        Profile = e.ProfileName,
                        ExamAreas = profilesById.ContainsKey(e.ProfileId)
                            ? string.Join(";", profilesById[e.ProfileId].ExamAreas)
                            : string.Empty,
                        // tooltip: Приступить к подготовке
                        IsHaveProgress = countAe > 0,
                        ReadinessPercentage = done,
                        PreparationExamTestsAccess = preparationExamTestsAccess,
                        CoursesCountLabel = DeclensionOfCourseCount(coursesCountByprofileId.ContainsKey(e.ProfileId)
                            ? coursesCountByprofileId[e.ProfileId]
                            : 0)
                    };
                }).ToList();
        }

        /// <summary>
        /// Устаналвивает параметры фильтрации выбора инф. о профилях сотрудника (по кол-ву свободного времени)
        /// </summary>
        /// <param name="filter">фильто выборки профилей должностей</param>
        /// <param name="model">Модель с настройками выбора</param>
        private static void SetPeriodPassCourseFilter(ProfileResultsFilter filter, ProfileCourseViewModel model)
        {
            // Uses local time; only the current year and month matter.
            var now = DateTime.Now;
            // Spans the first to the last day of the current month; in a leap-year February,
            // DaysInMonth gives 29.
            if (model.PeriodPassCourseFilter == PeriodPassCourse.PassToEndMonth)
            {
                filter.DateBegin = new DateTime(now.Year, now.Month, 1);
                filter.DateEnd = new DateTime(now.Year, now.Month, DateTime.DaysInMonth(now.Year, now.Month));
            }
            else if (model.PeriodPassCourseFilter == PeriodPassCourse.PassToEndYear)
            {
                // Starts on the first of the current month and ends on 31 December; any other
                // option leaves both bounds unset.
                filter.DateBegin = new DateTime(now.Year, now.Month, 1);
                filter.DateEnd = new DateTime(now.Year, 12, 31);
            }
        }

        /// <summary>
        /// Picks the word form from the last two digits: 5 to 20 use the plural form, otherwise a
        /// last digit of 2 to 4 uses Cource2, a last digit of 0 or 5 to 9 uses the plural, and 1
        /// keeps Cource. For example, 1 and 21 give Cource, 3 gives Cource2, and 0, 12 and 112 give
        /// Courses.
        /// </summary>
        private static string DeclensionOfCourseCount(int coursesCount)
        {
            string wordCourse = Prepare.Cource;
            int decades = coursesCount % 100;

            if (decades > 4 && decades < 21)
                wordCourse = Prepare.Courses;
            else
            {
                int lastNum = coursesCount % 10;
                if (lastNum > 1 && lastNum < 5) wordCourse = Prepare.Cource2;
                if (lastNum > 4 || lastNum == 0) wordCourse = Prepare.Courses;
            }

            return $"{coursesCount} {wordCourse}";
        }

        /// <summary>
        /// Возвращает значения используемые для пагинации таблице
        /// </summary>
        private static PagingValues GetPagingValues(ProfileCourseViewModel model)
        {
            // Copies the paging and sort settings unchanged; no defaults or bounds are applied
            // here.
            return new PagingValues
            {
                PageNumber = model.CurrentPage,
                PageSize = model.PageSize,
                SortByColumn = model.SortColumn,
                SortAsc = model.SortAsc
            };
        }

        // #37649: показ для закрытых профилей 3х подстановочных знаков
        // в колонках "Дата сдачи", "Провести следующую проверку".
        private static bool IsClosedProfile(MonitoringFlattenedProfileResult profileResult) =>
            profileResult.PrepareIsAlwaysAvailable && profileResult.IsClosed;
    }
}
