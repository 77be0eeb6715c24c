/*
 * Builds the data for a profile study progress report from request filters. Transform copies the
 * incoming values and parses the raw string arrays into typed values: the date range, the profile,
 * the groups and the name sorting. It limits the groups with FilterDataService and loads study
 * records for the profile through DisconnectedProfileStatusByGroups. It then joins each employee's
 * time spent from DefaultUserActivityService and fills display strings for time, progress, status
 * and pass date. It sorts by employee name when asked and writes the list and the quoted profile
 * name back into the result.
 */
using Calvanex.Domain.Exam.NHibernate.Repositories.Implementations;
using Calvanex.Reporting.Orl;
using Calvanex.Reporting.Services;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Calvanex.Domain.Catalogue.OrmLite.Catalogue;
using Calvanex.Domain.LearningCenter.Entities;
using JALNOTIX.Core.Extensions;
using Calvanex.I18N.Calvanex;
using Profile = Calvanex.Domain.LearningCenter.Entities.Profile;

namespace Calvanex.Reporting.Reports
{
    /// <summary>
    /// Трансформер данных о прогрессе обучения с информацией о проведенном времени
    /// </summary>
    public class AttemptActualGroupModeWithStudyTimeTransformer : IModelTransformer
    {
        /// <summary>
        /// Метод преобразования модели.
        /// Преобразование начало и конца интересующего диапазона даты и времени.
        /// Преобразование списка групп.
        /// Получение данных об успеваемости по профилю, отфильтрованных по группам, началу и концу интересующего диапазона.
        /// </summary>
        /// <param name="model">Модель получаемая с контроллера</param>
        /// <returns>Преобразованная модель</returns>
        public OrlModel Transform(OrlModel model)
        {
            // The result starts with every incoming entry. Later steps replace some entries with
            // parsed values under the same keys, so a key holds a typed value where parsing
            // succeeded and the original string array where it failed.
            var result = new OrlModel();

            foreach (var kv in model.Values)
                result.Values.Add(kv);

            // If a date key is absent or cannot be parsed, these stay at default(DateTime), which
            // is DateTime.MinValue, and that value still goes into the filter below.
            var startDate = new DateTime();
            var endDate = new DateTime();

            int profileId = 0;

            // The raw strings are kept because the activity service below takes the dates as text,
            // not as the parsed values.
            var startDateStr = string.Empty;
            var endDateStr = string.Empty;

            if (result.Values.ContainsKey("StartDate"))
            {
                startDateStr = ((string[])result.Values["StartDate"])[0];

                // Current culture is tried first. The invariant-culture call runs only when the
                // first fails, and its out value replaces the first one.
                if (DateTime.TryParse(startDateStr, CultureInfo.CurrentCulture.DateTimeFormat, DateTimeStyles.None, out startDate) ||
                    DateTime.TryParse(startDateStr, CultureInfo.InvariantCulture.DateTimeFormat, DateTimeStyles.None, out startDate))
                {
                    result.Values["StartDate"] = startDate;
                }
            }

            if (result.Values.ContainsKey("EndDate"))
            {
                endDateStr = ((string[])result.Values["EndDate"])[0];

                if (DateTime.TryParse(endDateStr, CultureInfo.CurrentCulture.DateTimeFormat, DateTimeStyles.None, out endDate) ||
                    DateTime.TryParse(endDateStr, CultureInfo.InvariantCulture.DateTimeFormat, DateTimeStyles.None, out endDate))
                {
                    // Moves the end to the last tick of the chosen day so the whole day falls
                    // inside the range. A date parsed at midnight becomes 23:59:59.9999999 of the
                    // same day.
                    endDate = endDate.AddDays(1).AddTicks(-1);
                    result.Values["EndDate"] = endDate;
                }
            }

            if (result.Values.ContainsKey("ProfileList"))
            {
                var profileFilter = (string[])result.Values["ProfileList"];

                // Only the first entry is used. If it is not an integer, profileId stays 0.
                int.TryParse(profileFilter[0], out profileId);

            }

            // get the groups selected
            var groupIds = new List<int>();
            if (result.Values.ContainsKey("ActualGroups"))
            {
                // Takes the first value that is not "0" and splits it on commas, so ["0", "3,5,x"]
                // gives 3 and 5, and x is dropped. When every value is "0", the empty string
                // splits to one empty item, nothing parses and the list stays empty.
                var groupIdsArray = (((string[])result.Values["ActualGroups"]).FirstOrDefault(v => v != "0") ?? string.Empty).Split(',');

                foreach (var id in groupIdsArray)
                {
                    int groupId;
                    if (int.TryParse(id, out groupId))
                        groupIds.Add(groupId);
                }
            }


            //Проверка групп к которым имеет доступ тьютор
            groupIds = FilterDataService.GetIntersectedIds(model.GroupIdsForUser, groupIds).ToList();

            var fullName = string.Empty;
            var sortingOrder = true;
            if (result.Values.ContainsKey("FullNameOrderBy"))
            {
                var orderBy = ((string[])result.Values["FullNameOrderBy"])[0];

                if (!string.IsNullOrEmpty(orderBy))
                {
                    // The value holds a column name and a direction joined by "#*#", so
                    // "FIO#*#desc" gives fullName "FIO" and a descending sort. Without a direction
                    // part the sort stays ascending. Any direction other than "asc", in any letter
                    // case, means descending.
                    var splited = orderBy.Split(new string[] { "#*#" });

                    fullName = splited[0];
                    if (splited.Length > 1)
                        sortingOrder = splited[1].ToLower() == "asc";
                }
            }

            groupIds = FilterDataService.GetIntersectedIds(model.GroupIdsForUser, groupIds).ToList();


            var profiles = Repository.Of<Profile, int>();
            // A profile with profileId must exist. Otherwise FirstOrDefault yields null and
            // reading Courses on the next line throws.
            var currentProfile = profiles.Where(x => x.Id == profileId).FirstOrDefault();
            // The material ids of the profile's courses are passed to the activity service
            // together with the employee ids.
            var plansIds = currentProfile.Courses.Select(x => x.MaterialId).ToList();

            var employeeAggregatedService = new DefaultUserActivityService();

            //Получение данных о фильтрованных успеваемостях
            var profileStudyRepository = new DisconnectedProfileStatusByGroups(new NativeDbConnectionBasedOnSessionManager());

            var profileStudyFilter = new ProfileStudyFilter()
            {
                StartDate = startDate,
                EndDate = endDate,
                GroupIds = groupIds,
                ProfileId = profileId
            };

            var foundProfileStudyInfo = profileStudyRepository.GetAll(profileStudyFilter);

            // Activity is fetched once for all found employees and keyed by EmployeeId.
            // ToDictionary throws if the service returns the same EmployeeId twice.
            var activityByEmployee = employeeAggregatedService.FetchAggregatedUsersActivity(foundProfileStudyInfo.Select(x => x.EmployeeId).ToList(),
                plansIds, startDateStr, endDateStr).ToDictionary(x => x.EmployeeId);

            //преобразование данных в представление для списка фильтрованных успеваемоностей
            foreach (var item in foundProfileStudyInfo)
            {
                Calvanex.Domain.Catalogue.OrmLite.Catalogue.EmployeeAggregatedActivityByCoursesResult employeeActivity;
                
                // Employees with no activity entry keep whatever StudyTime the record already had.
                // The format shows whole total minutes and the seconds part: 1 h 5 min 7 s gives
                // TotalMinutes 65.1, cast to 65, and Seconds 7, so "65:07". Times of 100 minutes
                // or more print three digits for the minutes.
                if (activityByEmployee.TryGetValue(item.EmployeeId, out employeeActivity))
                    item.StudyTime =
                        string.Format("{0:00}:{1:00}", (int)employeeActivity.SpentTime.TotalMinutes, employeeActivity.SpentTime.Seconds);

                // Progress shows the preparation percentage only while preparation is running.
                // Completed, exam-in-progress and preparation-complete states count as 100%, and
                // every other status counts as 0%.
                switch (item.Status)
                {
                    case ProfileStudyStatus.PrepareInProgress: item.StudyProgress = $"{item.PreapreVal}%"; break;
                    case ProfileStudyStatus.ProfileComplite:
                    case ProfileStudyStatus.ExamInProgress:
                    case ProfileStudyStatus.PrepareComplite:
                        item.StudyProgress = "100%"; break;
                    default: item.StudyProgress = "0%"; break;
                }

                item.StatusString = GetStatusString(item.Status);
                // Stays null when there is no pass date.
                item.DatePassedString = item.DatePassed?.ToString("dd.MM.yyyy");
            }

            // Only "FIO" triggers sorting, by the text of Employee.ToString(). Any other column
            // name keeps the order the repository returned.
            if (fullName == "FIO")
            {
                if (sortingOrder)
                    foundProfileStudyInfo = foundProfileStudyInfo.OrderBy(a => a.Employee.ToString()).ToList();
                else
                    foundProfileStudyInfo = foundProfileStudyInfo.OrderByDescending(a => a.Employee.ToString()).ToList();

            }

            //Добавление данных о фильтрованных успеваемостях в модель
            result.Values["ProfileStudyInfo"] = foundProfileStudyInfo;
            // The alternative name is used when it is non-empty. The chosen name is wrapped in
            // single quotes.
            result.Values["ProfileName"] = "'" + (string.IsNullOrEmpty(currentProfile.AlternativeName) ? currentProfile.Name : currentProfile.AlternativeName) + "'";

            return result;
        }

        /// <summary>
        /// Maps each status to its localized text from the Transformer resources. A status with no
        /// case here gives an empty string.
        /// </summary>
        private string GetStatusString(ProfileStudyStatus status)
        {
            switch (status)
            {
                case ProfileStudyStatus.NotStarted: return Transformer.ProfileStudyStatusNotStarted;
                case ProfileStudyStatus.ProfileComplite: return Transformer.ProfileStudyStatusProfileComplite;
                case ProfileStudyStatus.ProfileFailed: return Transformer.ProfileStudyStatusProfileFailed;
                case ProfileStudyStatus.ExamInProgress: return Transformer.ProfileStudyStatusExamInProgress;
                case ProfileStudyStatus.PrepareComplite: return Transformer.ProfileStudyStatusPrepareComplite;
                case ProfileStudyStatus.PrepareInProgress: return Transformer.ProfileStudyStatusPrepareInProgress;
                case ProfileStudyStatus.EnteredInSystem: return Transformer.ProfileStudyStatusEnteredInSystem;
                default: return string.Empty;
            }
        }
    }
}
