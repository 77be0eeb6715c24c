/*
 * Builds one query over the prepareresult table for a preparation results protocol and maps its
 * rows to PrepareResultForReport. When the model is not for all entities, rows are picked by the
 * listed ids with no paging. Otherwise Filter turns the model's criteria into a WHERE clause and a
 * shared parameter dictionary, and a 1-based inclusive range becomes OFFSET and LIMIT. Filter and
 * AddPart append only fixed SQL text and pass values as parameters, so each fragment's parameter
 * name must be unique within the dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Calvanex.Domain.Exam;
using Calvanex.Reporting;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.LearningCenter.Repositories.Implementations
{
    /// <summary>
    /// Reads the stored preparation results of a preparation results protocol: the chosen ones, or
    /// (all entities) those the protocol's filter keeps, one page of them, as the reports' filter
    /// (Calvanex.Reporting.Services.PrepareResultFilterApplyer) selects and orders them.
    /// </summary>
    public class DisconnectedPrepareResultForReportRepository
    {
        /// <summary>
        /// Placeholder {0} is the WHERE condition and {1} the paging clause. Ordering by name, then
        /// employee id, then newest timestamp keeps one employee's results together, newest first.
        /// </summary>
        private const string Sql = @"SELECT pr.id, pr.employeeid, pr.employeefullname, pr.employeecompanyname, pr.employeeplacementname,
       pr.snils, pr.profilesname, pr.examareas, pr.coursecode, pr.coursenamewithcode, pr.lasttimestamp, pr.profileexamtype
  FROM prepareresult pr
 WHERE {0}
 ORDER BY pr.employeefullname, pr.employeeid, pr.lasttimestamp DESC{1}";

        private readonly INativeDbConnection _nativeDbConnection;

        public DisconnectedPrepareResultForReportRepository(INativeDbConnection nativeDbConnection)
        {
            // A null connection fails at construction instead of at the first query.
            if (nativeDbConnection == null)
                throw new ArgumentNullException(nameof(nativeDbConnection));
            _nativeDbConnection = nativeDbConnection;
        }

        public ICollection<PrepareResultForReport> GetAll(PrepareResultsProtocolModel model)
        {
            if (model == null)
                throw new ArgumentNullException(nameof(model));

            var parameters = new Dictionary<string, object>();
            string where;
            var paging = string.Empty;
            if (!model.AllEntities)
            {
                where = "pr.id = ANY(@ids)";
                // A null PrepareResults list queries with an empty array, which matches no row.
                parameters.Add("ids", (model.PrepareResults ?? new List<int>()).ToArray());
            }
            else
            {
                where = Filter(model, parameters);
                // RangeBegin and RangeEnd are 1-based and inclusive: 11 to 20 gives skip 10 and
                // take 10. A RangeBegin below 1 counts as 1. An end below the begin, such as 11 to
                // 5, gives take 0 and so no rows.
                var skip = model.RangeBegin >= 1 ? model.RangeBegin - 1 : 0;
                parameters.Add("skip", skip);
                parameters.Add("take", Math.Max(model.RangeEnd - skip, 0));
                paging = " OFFSET @skip LIMIT @take";
            }

            // LastTimestamp is read with no null check, so that column must hold a value.
            // ProfileExamType is stored by name and parsed back.
            return _nativeDbConnection.GetList(string.Format(Sql, where, paging), parameters, r => new PrepareResultForReport
                {
                    Id = r.GetInt32(0),
                    EmployeeId = r.GetGuid(1),
                    EmployeeFullName = r.IsDBNull(2) ? null : r.GetString(2),
                    EmployeeCompanyName = r.IsDBNull(3) ? null : r.GetString(3),
                    EmployeePlacementName = r.IsDBNull(4) ? null : r.GetString(4),
                    Snils = r.IsDBNull(5) ? null : r.GetString(5),
                    ProfilesName = r.IsDBNull(6) ? null : r.GetString(6),
                    ExamAreas = r.IsDBNull(7) ? null : r.GetString(7),
                    CourseCode = r.IsDBNull(8) ? null : r.GetString(8),
                    CourseNameWithCode = r.IsDBNull(9) ? null : r.GetString(9),
                    LastTimestamp = r.GetDateTime(10),
                    ProfileExamType = r.IsDBNull(11) ? default(ProfileExamType) : (ProfileExamType)Enum.Parse(typeof(ProfileExamType), r.GetString(11))
                })
                .ToList();
        }

        /// <summary>
        /// The protocol's filter: the employee's groups (the requested ones within the user's, else the user's; then
        /// active employees only), appointments and study flows (the requested ones within the
        /// user's), the courses, name, company, placement, profile and SNILS parts (trimmed, any
        /// case), the exam area, the days of the last work and the unscheduled flag.
        /// </summary>
        private static string Filter(PrepareResultsProtocolModel model, Dictionary<string, object> parameters)
        {
            // Every employee condition sits inside this one EXISTS, which is closed after the
            // study flow part, so they all apply to the same employee row.
            var where = new StringBuilder("EXISTS (SELECT 1 FROM employee e WHERE e.id = pr.employeeid");

            // GroupIds is underscore-separated, for example '3_7_9', and a non-numeric piece makes
            // int.Parse throw. Requested ids outside GroupIdsForUser are dropped, and a null
            // GroupIdsForUser keeps them all. With no requested ids, the user's list is used as
            // is.
            IList<int> groupIds = !string.IsNullOrWhiteSpace(model.GroupIds)
                ? model.GroupIds.Split(new[] { '_' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).Where(id => model.GroupIdsForUser == null || model.GroupIdsForUser.Contains(id)).ToList()
                : model.GroupIdsForUser;
            // Only a null list skips this condition. An empty list, such as when no requested
            // group is among the user's, becomes ANY of an empty array and returns no rows. This
            // condition also limits results to active employees.
            if (groupIds != null)
            {
                where.Append(" AND e.groupid = ANY(@groupIds) AND e.isactive");
                parameters.Add("groupIds", groupIds.ToArray());
            }

            // Appointment ids are separated by '#', and a match needs an active appointment.
            var appointmentIds = string.IsNullOrWhiteSpace(model.AppointmentIds)
                ? new List<int>() : model.AppointmentIds.Split(new[] { '#' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToList();
            if (appointmentIds.Count > 0)
            {
                where.Append(@"
   AND EXISTS (SELECT 1 FROM appointment___employee ae JOIN appointment a ON a.id = ae.appointmentid AND a.isactive
                WHERE ae.employeeid = e.id AND a.id = ANY(@appointmentIds))");
                parameters.Add("appointmentIds", appointmentIds.ToArray());
            }

            // Study flow ids are Guids separated by '#*#', and a malformed one makes Guid.Parse
            // throw.
            var studyFlowIds = string.IsNullOrWhiteSpace(model.StudyFlowIds)
                ? new List<Guid>() : model.StudyFlowIds.Split(new[] { "#*#" }, StringSplitOptions.RemoveEmptyEntries).Select(Guid.Parse).ToList();
            // When the user has study flows, the requested ones are intersected with them. If none
            // were requested, the user's flows are used.
            if (model.StudyFlowIdsForUser != null && model.StudyFlowIdsForUser.Any())
                studyFlowIds = studyFlowIds.Any()
                    ? model.StudyFlowIdsForUser.Intersect(studyFlowIds).ToList()
                    : model.StudyFlowIdsForUser.ToList();
            // The condition is added whenever the user has study flows, even if the intersection
            // is empty, and then no rows match. With no user flows and no request, study flows are
            // not checked.
            if (studyFlowIds.Count > 0 || (model.StudyFlowIdsForUser != null && model.StudyFlowIdsForUser.Any()))
            {
                where.Append(@"
   AND EXISTS (SELECT 1 FROM studyflow___employee sfe WHERE sfe.employeeid = e.id AND sfe.studyflowid = ANY(@studyFlowIds))");
                parameters.Add("studyFlowIds", studyFlowIds.ToArray());
            }
            where.Append(")");

            // Courses are full names separated by '#' and matched exactly. Empty pieces are kept,
            // so a trailing '#' adds an empty name.
            if (!string.IsNullOrEmpty(model.CourseNameWithCode))
            {
                where.Append(" AND pr.coursenamewithcode = ANY(@courses)");
                parameters.Add("courses", model.CourseNameWithCode.Split(new[] { '#' }));
            }

            // Full name, company and placement are skipped when blank. Profile name and SNILS are
            // skipped only when empty, so a value made only of spaces still adds a condition for
            // those two.
            AddPart(where, parameters, "employeefullname", "fullName", model.EmployeeFullName, string.IsNullOrWhiteSpace);
            // The exam area is matched as a case-sensitive substring, untrimmed, unlike the other
            // text parts.
            if (!string.IsNullOrWhiteSpace(model.ExamArea))
            {
                where.Append(" AND strpos(pr.examareas, @examArea) > 0");
                parameters.Add("examArea", model.ExamArea);
            }
            AddPart(where, parameters, "employeecompanyname", "companyName", model.CompanyName, string.IsNullOrWhiteSpace);
            AddPart(where, parameters, "employeeplacementname", "placementName", model.PlacementName, string.IsNullOrWhiteSpace);
            AddPart(where, parameters, "profilesname", "profileName", model.ProfileName, string.IsNullOrEmpty);
            AddPart(where, parameters, "snils", "snils", model.SnilsValue, string.IsNullOrEmpty);

            // Both date bounds compare the day of lasttimestamp, so they are inclusive: a DateEnd
            // day keeps rows from any time on that day.
            if (model.DateBegin.HasValue)
            {
                where.Append(" AND pr.lasttimestamp::date >= @dateBegin");
                parameters.Add("dateBegin", model.DateBegin.Value);
            }
            if (model.DateEnd.HasValue)
            {
                where.Append(" AND pr.lasttimestamp::date <= @dateEnd");
                parameters.Add("dateEnd", model.DateEnd.Value);
            }
            // Unscheduled is matched by its enum name, the same form GetAll parses.
            if (model.IsUnscheduled)
            {
                where.Append(" AND pr.profileexamtype = @unscheduled");
                parameters.Add("unscheduled", ProfileExamType.Unscheduled.ToString());
            }

            return where.ToString();
        }

        private static void AddPart(StringBuilder where, Dictionary<string, object> parameters, string column, string name, string value, Func<string, bool> isEmpty)
        {
            if (isEmpty(value))
                return;
            where.Append(" AND strpos(lower(trim(pr." + column + ")), lower(trim(@" + name + "))) > 0");
            parameters.Add(name, value);
        }
    }
}
