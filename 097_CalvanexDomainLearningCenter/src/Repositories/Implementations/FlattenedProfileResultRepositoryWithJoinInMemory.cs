/*
 * Builds the monitoring list of employee–profile rows entirely in memory. ReadAll loads the last
 * scheduled exams into a dictionary and walks the four assigned-profile views in priority order,
 * keeping the first row per Id and attaching last-exam data; it then appends the specific exam
 * rows. GetAll filters these with Matches, sorts them by reflection and cuts a page while
 * reporting the unpaged count, and GetAllBy picks rows by id or employee. Each call rereads every
 * view, so the whole set sits in memory.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Calvanex.Domain.Exam;
using Calvanex.Domain.Exam.Entities.Pseudo;
using Calvanex.Domain.LearningCenter.NotPersisted;
using Calvanex.Domain.LearningCenter.Views;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.LearningCenter.Repositories.Implementations
{
    /// <summary>
    /// The flattened profile results (one row an employee and a profile) read from the schema's
    /// views and joined in memory: the profiles assigned directly, by group, company and
    /// appointment (EmployeeProfilesBy*Partition; one row each, the employee's appointments
    /// joined with "#*#"; only the direct ones for an employee who does not inherit), each with
    /// its last scheduled result (LastScheduledExam), and the specific exams
    /// (SpecificProfileResultsPartition). A profile never passed has today as its next date.
    /// </summary>
    public class FlattenedProfileResultRepositoryWithJoinInMemory : IFlattenedProfileResultRepository
    {
        /// <summary>
        /// Map reads these by ordinals 0 to 35, so their order matters, and each query appends its
        /// own extra columns from ordinal 36 on.
        /// </summary>
        private const string Columns = @"id, employeeid, isanonymous, employeefullname, profileid, profilename,
       profilealternativename, periodicity, companyname, companyinn, placementname, groupname, appointmentname,
       tags, profileresponsibleemail, groupresponsibleemail, employeeemail, groupid, examearlyaccessindays,
       login, password, employeeadditionalproperty_0, employeeadditionalproperty_1, employeeadditionalproperty_2,
       employeeadditionalproperty_3, employeeadditionalproperty_4, profileexamarea, snils, birthday, isabsent,
       uilocale, isemployeenotificationsdisabled, employeename, employeesurname, employeegivenname, employeenumber";

        /// <summary>
        /// The array order is the priority: the employees view comes first, and a row from a later
        /// view whose Id was already seen only adds its appointment name.
        /// </summary>
        private static readonly string[] AssignedViews =
        {
            "employeeprofilesbyemployeespartition", "employeeprofilesbygroupspartition",
            "employeeprofilesbycompaniespartition", "employeeprofilesbyappointmentspartition"
        };

        private readonly INativeDbConnection _nativeDbConnection;

        public FlattenedProfileResultRepositoryWithJoinInMemory(INativeDbConnection nativeDbConnection)
        {
            if (nativeDbConnection == null)
                throw new ArgumentNullException(nameof(nativeDbConnection));
            _nativeDbConnection = nativeDbConnection;
        }

        public MonitoringCollectionProfileResult GetAll(PartitionParams partitionParams)
        {
            // Null params or a null filter mean no filtering, and a missing Offset means 0.
            var filter = partitionParams?.Filter ?? new FlattenedProfileResultFilter();
            IEnumerable<MonitoringFlattenedProfileResult> rows = ReadAll().Where(r => Matches(r, filter));
            // Parts are applied last to first, and since each OrderBy is stable, the first part
            // ends up as the primary key. For [GroupName asc, EmployeeFullName desc], rows are
            // sorted by name descending, then stably by group.
            foreach (var part in (partitionParams?.OrderByParts ?? new OrderPart[0]).AsEnumerable().Reverse())
            {
                // The lookup uses the exact, case-sensitive public property name, and an unknown
                // or missing name is skipped.
                var property = typeof(MonitoringFlattenedProfileResult).GetProperty(part.FieldName ?? string.Empty);
                if (property == null)
                    continue;
                rows = part.Asc
                    ? rows.OrderBy(r => property.GetValue(r, null)).ToList()
                    : rows.OrderByDescending(r => property.GetValue(r, null)).ToList();
            }
            // Count is taken before paging: 25 matches with Offset 20 and FetchSize 10 return 5
            // rows and a Count of 25.
            var all = rows.ToList();
            IEnumerable<MonitoringFlattenedProfileResult> page = all.Skip(filter.Offset ?? 0);
            if (filter.FetchSize.HasValue)
                page = page.Take(filter.FetchSize.Value);
            return new MonitoringCollectionProfileResult
            {
                ProfileResult = new LinkedList<MonitoringFlattenedProfileResult>(page),
                Count = all.Count
            };
        }

        public IEnumerable<MonitoringFlattenedProfileResult> GetAllBy(PersonalPartitionFilter filter)
        {
            // A null filter returns everything. A non-empty Ids list selects rows by their string
            // Id; otherwise the employee's rows are returned.
            var rows = ReadAll().Where(r => filter == null
                || (filter.Ids != null && filter.Ids.Length > 0 ? filter.Ids.Contains(r.Id) : r.EmployeeId == filter.EmployeeId));
            if (filter != null && filter.OnlyProfilesToFinishAfterReceivingProctoringResult)
            {
                // These profile ids are read again on each call that asks for this option.
                var profileIds = new HashSet<int>(_nativeDbConnection.GetList(
                    "SELECT id FROM profile WHERE finishprofilesafterproctoringresultreceived = true",
                    new Dictionary<string, object>(), r => r.GetInt32(0)));
                rows = rows.Where(r => profileIds.Contains(r.ProfileId));
            }
            return rows.ToList();
        }

        private List<MonitoringFlattenedProfileResult> ReadAll()
        {
            // Keyed by the employee Guid and profile id joined with "_", the same format as the
            // lookup below. ToDictionary throws if the view holds two rows for one pair.
            var lastExams = _nativeDbConnection.GetList(
                    "SELECT concreteemployeeid, concreteprofileid, datepassed, nextdate, isclosed, profileresultid, ispassed, protocolnumber FROM lastscheduledexam",
                    new Dictionary<string, object>(),
                    r => new
                    {
                        Key = r.GetGuid(0) + "_" + r.GetInt32(1),
                        DatePassed = r.IsDBNull(2) ? (DateTime?)null : r.GetDateTime(2),
                        NextDate = r.IsDBNull(3) ? (DateTime?)null : r.GetDateTime(3),
                        IsClosed = !r.IsDBNull(4) && r.GetBoolean(4),
                        ProfileResultId = r.GetInt32(5),
                        IsPassed = r.IsDBNull(6) ? (bool?)null : r.GetBoolean(6),
                        ProtocolNumber = r.IsDBNull(7) ? null : Convert.ToString(r.GetValue(7))
                    })
                .ToDictionary(e => e.Key);

            var assigned = new Dictionary<string, MonitoringFlattenedProfileResult>();
            for (var priority = 0; priority < AssignedViews.Length; priority++)
            {
                var sql = "SELECT " + Columns + ", donotinheritindirectprofiles FROM " + AssignedViews[priority];
                foreach (var row in _nativeDbConnection.GetList(sql, new Dictionary<string, object>(), r => Map(r, 36)))
                {
                    // For an employee who does not inherit, rows from the group, company and
                    // appointment views are dropped, while the direct view at priority 0 is kept.
                    if (priority > 0 && row.DoNotInheritIndirectProfiles)
                        continue;
                    MonitoringFlattenedProfileResult existing;
                    // The first row read for an Id wins, and later ones only add appointment
                    // names. If the kept row's AppointmentNameWithSeparator is "A#*#B" and the new
                    // one is "C", AppointmentName becomes "A#*#B#*#C"; a new "B" changes nothing.
                    if (assigned.TryGetValue(row.Id, out existing))
                    {
                        var names = (existing.AppointmentNameWithSeparator ?? string.Empty).Split(new[] { "#*#" }, StringSplitOptions.RemoveEmptyEntries);
                        if (!string.IsNullOrEmpty(row.AppointmentNameWithSeparator) && !names.Contains(row.AppointmentNameWithSeparator))
                            existing.AppointmentName = string.Join("#*#", names.Concat(new[] { row.AppointmentNameWithSeparator }));
                        continue;
                    }
                    // Assigned rows are all Common, and without a last scheduled exam the profile
                    // counts as due today.
                    row.ExamType = ProfileExamType.Common;
                    row.NextDate = DateTime.Today;
                    var last = lastExams.TryGetValue(row.EmployeeId + "_" + row.ProfileId, out var found) ? found : null;
                    if (last != null)
                    {
                        row.DatePassed = last.DatePassed;
                        // A last exam with no next date also leaves the profile due today.
                        row.NextDate = last.NextDate ?? DateTime.Today;
                        row.IsClosed = last.IsClosed;
                        row.ProfileResultId = last.ProfileResultId;
                        row.IsPassed = last.IsPassed;
                        row.ProtocolNumber = last.ProtocolNumber;
                    }
                    // Early access opens ExamEarlyAccessInDays before NextDate: with 14 it is 14
                    // days earlier, and with 0 it is the same day.
                    row.ExamEarlyAccessDate = row.NextDate.AddDays(-row.ExamEarlyAccessInDays);
                    assigned.Add(row.Id, row);
                }
            }

            // Specific rows skip the inheritance check and the last-exam lookup. Their own next
            // date, type, result id and pass flag come from ordinals 36 to 40.
            var specific = _nativeDbConnection.GetList(
                "SELECT " + Columns + ", nextdate, examtype, datepassed, profileresultid, ispassed FROM specificprofileresultspartition",
                new Dictionary<string, object>(),
                r =>
                {
                    var row = Map(r, -1);
                    row.NextDate = r.IsDBNull(36) ? DateTime.Today : r.GetDateTime(36);
                    // Convert.ToInt32 accepts whatever numeric type the provider returns for
                    // examtype.
                    row.ExamType = (ProfileExamType)Convert.ToInt32(r.GetValue(37));
                    row.DatePassed = r.IsDBNull(38) ? (DateTime?)null : r.GetDateTime(38);
                    row.ProfileResultId = r.GetInt32(39);
                    row.IsPassed = r.IsDBNull(40) ? (bool?)null : r.GetBoolean(40);
                    // Shifted is set only on these rows here.
                    row.Shifted = true;
                    row.ExamEarlyAccessDate = row.NextDate.AddDays(-row.ExamEarlyAccessInDays);
                    return row;
                })
                .GroupBy(r => r.Id)
                .Select(g => g.First());

            return assigned.Values.Concat(specific).ToList();
        }

        private static MonitoringFlattenedProfileResult Map(IDataRecord r, int doNotInheritColumn)
        {
            // Values go through Convert.ToString, so any column type, such as a numeric id, comes
            // back as text; NULL gives null.
            Func<int, string> text = i => r.IsDBNull(i) ? null : Convert.ToString(r.GetValue(i));
            // employeeid here and profileid below are read with no NULL check, so the views must
            // fill them.
            var employeeId = r.GetGuid(1);
            // Birthday is formatted with ToShortDateString, so its text follows the current
            // culture. DoNotInheritIndirectProfiles is false whenever the ordinal is negative, as
            // for the specific view.
            return new MonitoringFlattenedProfileResult
            {
                Id = text(0),
                EmployeeId = employeeId,
                EmployeeIdAsString = employeeId.ToString(),
                IsAnonymousEmployee = !r.IsDBNull(2) && r.GetBoolean(2),
                EmployeeFullName = text(3),
                ProfileId = r.GetInt32(4),
                ProfileName = text(5),
                ProfileAlternativeName = text(6),
                Periodicity = r.IsDBNull(7) ? 0 : Convert.ToInt32(r.GetValue(7)),
                CompanyName = text(8),
                CompanyInn = text(9),
                PlacementName = text(10),
                GroupName = text(11),
                AppointmentName = text(12),
                ProfileTags = text(13),
                ProfileResponsibleEmail = text(14),
                GroupResponsibleEmail = text(15),
                EmployeeEmail = text(16),
                GroupId = r.IsDBNull(17) ? 0 : r.GetInt32(17),
                ExamEarlyAccessInDays = r.IsDBNull(18) ? 0 : Convert.ToInt32(r.GetValue(18)),
                EmployeeLogin = text(19),
                EmployeePassword = text(20),
                EmployeeAdditionalProperty_0 = text(21),
                EmployeeAdditionalProperty_1 = text(22),
                EmployeeAdditionalProperty_2 = text(23),
                EmployeeAdditionalProperty_3 = text(24),
                EmployeeAdditionalProperty_4 = text(25),
                ProfileExamArea = text(26),
                Snils = text(27),
                Birthday = r.IsDBNull(28) ? null : r.GetDateTime(28).ToShortDateString(),
                UILocale = text(30),
                IsEmployeeNotificationsDisabled = !r.IsDBNull(31) && r.GetBoolean(31),
                EmployeeName = text(32),
                EmployeeSurname = text(33),
                EmployeeGivenname = text(34),
                EmployeeNumber = text(35),
                DoNotInheritIndirectProfiles = doNotInheritColumn >= 0 && !r.IsDBNull(doNotInheritColumn) && r.GetBoolean(doNotInheritColumn)
            };
        }

        private static bool Contains(string value, string part)
        {
            // A blank search term matches everything; otherwise the trimmed term is sought
            // anywhere in the value, ignoring case, so "eng" matches "Engineer".
            return string.IsNullOrWhiteSpace(part) || (value ?? string.Empty).IndexOf(part.Trim(), StringComparison.OrdinalIgnoreCase) >= 0;
        }

        private static bool Matches(MonitoringFlattenedProfileResult row, FlattenedProfileResultFilter filter)
        {
            // Every condition must hold, while null or empty id lists and blank texts don't
            // restrict. DateBegin and DateEnd bound NextDate inclusively. OnlyUnscheduledProfiles
            // keeps rows whose ExamType isn't Common, and no assigned row qualifies.
            return (filter.EmployeeIds == null || filter.EmployeeIds.Count == 0 || filter.EmployeeIds.Contains(row.EmployeeId))
                && (filter.ProfileIds == null || filter.ProfileIds.Count == 0 || filter.ProfileIds.Contains(row.ProfileId))
                && (filter.GroupIds == null || filter.GroupIds.Count == 0 || filter.GroupIds.Contains(row.GroupId))
                && Contains(row.EmployeeFullName, filter.EmployeeFullName)
                && Contains(row.ProfileName, filter.ProfileName)
                && Contains(row.CompanyName, filter.CompanyName)
                && Contains(row.PlacementName, filter.PlacementName)
                && Contains(row.ProfileTags, filter.ProfileTags)
                && Contains(row.Snils, filter.SnilsValue)
                && (!filter.DateBegin.HasValue || row.NextDate >= filter.DateBegin.Value)
                && (!filter.DateEnd.HasValue || row.NextDate <= filter.DateEnd.Value)
                && (!filter.OnlyUnscheduledProfiles || row.ExamType != ProfileExamType.Common);
        }
    }
}
