/*
 * Builds a per-group readiness report. It parses the date range and the selected group from the
 * incoming values, then loads that group's employees and their stored additional event results
 * within the range. Each result is matched to the latest version of its material. Each employee
 * with at least one result becomes an employee entry holding one course entry per result, and each
 * course entry lists the result's themes that are found in the employee's course state. The list
 * and the group name are written under the Employees and Group keys.
 */
using System;
using Calvanex.Domain.LearningCenter.Repositories;
using Calvanex.Domain.LearningCenter.Repositories.Implementations;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Calvanex.Core;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Catalogue.OrmLite;
using Calvanex.Domain.Catalogue.OrmLite.Content;
using Calvanex.Domain.Catalogue.OrmLite.Repositories;
using Calvanex.Domain.Common.Prepare;
using Calvanex.Domain.Exam.NHibernate.Catalogue;
using Calvanex.Domain.Exam.Entities;
using Calvanex.Domain.Exam.NHibernate.Attempts;
using Calvanex.Domain.Exam.NHibernate.Repositories.Implementations;
using Calvanex.Domain.Exam.NHibernate.Schema;
using Calvanex.Domain.LearningCenter.Entities;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using Group = Calvanex.Domain.LearningCenter.Entities.Group;

namespace Calvanex.Reporting.Reports
{
    public class ReadinessPercentageGroupModelTransformer : IModelTransformer
    {
        /// <summary>
        /// Returns a new model, not the input one. The input values are added to it first, so later
        /// steps can read and overwrite keys such as StartDate and EndDate.
        /// </summary>
        public Orl.OrlModel Transform(Orl.OrlModel orlModel)
        {
            Orl.OrlModel model = new Orl.OrlModel();

            foreach (var val in orlModel.Values)
            {
                model.Values.Add(val);
            }

            // The executing module must be a CalvanexMaterialsModule, because the as-cast yields
            // null otherwise and the next line dereferences it.
            var module = PContext.ExecutingModule as CalvanexMaterialsModule;
            var connectionFactory = DbConnectionFactoryFactoryResolver.ResolveBy(module.Context.DatabaseProvider).Create();
            var nativeDbSqlConnection = new NativeDbConnectionBasedOnSessionManager();
            var courseRepository = new OrmLiteCourseRepository(module.Context.NodeData, connectionFactory,
                module.Materials.CourseRepository,
                new OrmLiteNodeRepository(connectionFactory));
            var repositoryFactory = PContext.ExecutingModule.Database.RepositoryFactory;
            var unitOfWorkFactory = PContext.ExecutingModule.Database.UnitOfWorkFactory;
            var coursesRepository = module.Materials.CourseRepository;
            var ormLiteTopicProviderFactory = new OrmLiteTopicProviderFactory(coursesRepository);
            var ormLiteTopicContentsProvider = new OrmLiteTopicContentsProvider(courseRepository, module.Materials.CourseRepository);
            var prepareCourseStateProvider =
                new OrmLitePrepareCourseStateProvider(
                    new NHibernatePrepareTopicStatesProvider(repositoryFactory, unitOfWorkFactory),
                    ormLiteTopicProviderFactory, ormLiteTopicContentsProvider);
            var additionalEventResultsRepository = Repository.Of<AdditionalEventResultSchema>();
            var employeesFullNamesRepository = new DisconnectedEmployeeFullNameByGroupRepository(nativeDbSqlConnection);
            var groupsRepository = Repository.Of<Group, int>();
            var materialActualService = new ActualMaterialForEventsService(
                new DisconnectedMaterialsByCodeRepository(nativeDbSqlConnection), module.Context.NodeData.Id);

            // Both bounds stay at DateTime.MinValue when their key is absent or cannot be parsed,
            // because TryParse resets its out value on failure. With no end, end.AddDays(1) is the
            // second day of year one, so the result filter matches nothing.
            DateTime start = new DateTime();
            DateTime end = new DateTime();
            if (model.Values.ContainsKey("StartDate"))
            {
                // Query values arrive as string arrays and only the first element is parsed,
                // trying the current culture before the invariant one. On success the array is
                // replaced by the parsed DateTime; otherwise it is left as it was.
                var queryValue = (string[]) model.Values["StartDate"];
                if (DateTime.TryParse(queryValue[0], CultureInfo.CurrentCulture.DateTimeFormat, DateTimeStyles.None, out start) ||
                    DateTime.TryParse(queryValue[0], CultureInfo.InvariantCulture.DateTimeFormat, DateTimeStyles.None, out start))
                {
                    model.Values["StartDate"] = start;
                }
            }

            if (model.Values.ContainsKey("EndDate"))
            {
                var queryValue = (string[]) model.Values["EndDate"];
                if (DateTime.TryParse(queryValue[0], CultureInfo.CurrentCulture.DateTimeFormat, DateTimeStyles.None, out end) ||
                    DateTime.TryParse(queryValue[0], CultureInfo.InvariantCulture.DateTimeFormat, DateTimeStyles.None, out end))
                {
                    // The stored EndDate is moved to the last tick of the chosen day, while the
                    // local end stays at that day's midnight. The result filter uses
                    // end.AddDays(1) as an exclusive bound, so both cover the whole end day.
                    model.Values["EndDate"] = end.AddDays(1).AddTicks(-1);
                }
            }

            var actualGroupsIds = new List<int>();
            if (model.Values.ContainsKey("ActualGroups"))
            {
                // Takes the first array element that is not "0", splits it on commas and keeps the
                // parts that parse as integers, so ["0", "12,x,15"] gives 12 and 15. A missing or
                // all-"0" value becomes an empty string whose single empty part fails to parse,
                // leaving no ids.
                var actualGroupsQueryValue = (((string[]) model.Values["ActualGroups"])
                    .FirstOrDefault(v => v != "0") ?? string.Empty).Split(',');
                int key;
                foreach (var actualGroupsQueryValueItem in actualGroupsQueryValue)
                {
                    if (int.TryParse(actualGroupsQueryValueItem, out key))
                        actualGroupsIds.Add(key);
                }
            }
            // Only the first selected group is reported. With no ids, groupId is 0, and groupName
            // is null when no group has that id.
            var groupId = actualGroupsIds.FirstOrDefault();

            var groupName = groupsRepository.Where(x => x.Id == groupId).Select(x => x.Name).FirstOrDefault();
            ICollection<EmployeeFullName> employees = employeesFullNamesRepository.GetAll(groupId);
            var employeesIds = new LinkedList<Guid>();
            foreach (var employeeFullName in employees)
            {
                employeesIds.AddLast(employeeFullName.Id);
            }

            // Keeps results of the group's employees whose timestamp falls in the requested days
            // and whose JsonSettings is non-empty. The results are indexed by employee id so the
            // loop below can look up each employee's results.
            var groupedResults = additionalEventResultsRepository
                .Where(x => employeesIds.Contains(x.ConcreteEmployeeId) &&
                            x.Timestamp >= start && x.Timestamp < end.AddDays(1)
                            && x.JsonSettings != null && x.JsonSettings != "")
                .GroupBy(x => x.ConcreteEmployeeId).ToDictionary(x => x.Key);

            // Sorting by descending version before grouping makes First() the highest version, so
            // each MaterialId maps to its latest available material.
            var courses = courseRepository.GetAllAvailableMaterials().OrderByDescending(x => 
                    x.Version)
                .GroupBy(x => x.MaterialId)
                .ToDictionary(x => x.Key, x => x.First());


            var modelEmployees = new LinkedList<EmployeeReportModel>();

            foreach (var employeeFullName in employees)
            {
                // Employees without any matching result get no entry in the report.
                if (!groupedResults.ContainsKey(employeeFullName.Id)) continue;
                var employeeModel = new EmployeeReportModel
                {
                    Employee = employeeFullName.FullName,
                    Courses = new LinkedList<CourseReportModel>()
                };

                foreach (var additionalEventResult in groupedResults[employeeFullName.Id])
                {
                    var additionalEventResultSettings = additionalEventResult.Settings;
                    if (courses == null || additionalEventResultSettings == null) continue;

                    // Results whose prepare material is not among the available materials produce
                    // no course entry.
                    if (!courses.ContainsKey(additionalEventResultSettings.PrepareMaterialId.Value)) continue;
                    // Only themes of type PrepareCourseMaterialTheme are kept. The list is handed
                    // to the actual-material service first, and whatever it holds afterwards is
                    // reported.
                    var exactMaterialThemes = additionalEventResultSettings.MaterialThemes.OfType<PrepareCourseMaterialTheme>().ToList();
                    materialActualService.ExcludeBadItemsFromCourseMaterialThemes(exactMaterialThemes);
                    // PassDate is the result's own timestamp, and the course name comes from the
                    // highest-version entry for the result's material id.
                    var courseModel = new CourseReportModel
                    {
                        PassDate = additionalEventResult.Timestamp,
                        CourseName = courses[additionalEventResultSettings.PrepareMaterialId.Value].Name,
                        ReadinessPercentage =
                            additionalEventResultSettings.ReadinessPercentage(),
                        Themes = new LinkedList<ThemeReportModel>()
                    };

                    foreach (var theme in exactMaterialThemes)
                    {
                        // The employee's course state is read again for each theme, and the theme
                        // is matched to a topic whose UniqueId equals its ThemeId. Themes with no
                        // such topic are left out.
                        var materialTheme = prepareCourseStateProvider.GetCourseState(employeeFullName.Id,
                                courses[additionalEventResultSettings.PrepareMaterialId.Value]).Topics
                                .FirstOrDefault(m => m.UniqueId == theme.ThemeId);
                        if (materialTheme == null) continue;
                        var themeModel = new ThemeReportModel();

                        // The name comes from the course-state topic, while the percentage comes
                        // from the theme stored in the result settings.
                        themeModel.ThemeName = materialTheme.Name;

                        themeModel.ReadinessPercentage = theme.ReadinessPercentage();
                        courseModel.Themes.AddLast(themeModel);
                    }
                    employeeModel.Courses.AddLast(courseModel);
                }

                modelEmployees.AddLast(employeeModel);
            }

            // Group is null when the group id is 0 or unknown, and Employees may be an empty list.
            model.Values["Group"] = groupName;
            model.Values["Employees"] = modelEmployees;

            return model;
        }

        #region Report models

        /// <summary>
        /// One row per employee with results: the full name and one course entry per matching
        /// result.
        /// </summary>
        public class EmployeeReportModel
        {
            public string Employee { get; set; }
            public LinkedList<CourseReportModel> Courses { get; set; }
        }

        /// <summary>
        /// One entry per additional event result: its timestamp, the material name, the overall
        /// readiness and the per-theme entries.
        /// </summary>
        public class CourseReportModel
        {
            public DateTime PassDate { get; set; }
            public string CourseName { get; set; }
            public int ReadinessPercentage { get; set; }
            public LinkedList<ThemeReportModel> Themes { get; set; }
        }

        /// <summary>
        /// One theme: the course-state topic name and the readiness from the result's theme.
        /// </summary>
        public class ThemeReportModel
        {
            public string ThemeName { get; set; }
            public int ReadinessPercentage { get; set; }
        }
        #endregion
    }
}
