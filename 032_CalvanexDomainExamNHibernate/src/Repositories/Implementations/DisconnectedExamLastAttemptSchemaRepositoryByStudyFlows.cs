/*
 * Produces a report row for the latest attempt of each employee on each course, optionally
 * narrowed to given study flows. GetAll builds one PostgreSQL query whose inner part joins
 * attempts to cached employee, company, course, group and placement data, then ranks attempts per
 * course and employee and keeps the newest. Each row is flattened into one text value, with fields
 * joined by '#*#' and NULLs written as 'empty'. The C# side splits that value with
 * SplitEntityOnProperties and maps the fields by position into AttemptGetStudyFlowsDto. The
 * study-flow joins, column and filter appear only when StudyFlowIds is non-empty.
 */
using Calvanex.Domain.Exam.NHibernate.Attempts;
using Calvanex.Domain.Exam.NHibernate.Attempts.Dto;
using Calvanex.Domain.Exam.NHibernate.Schema;
using JALNOTIX.Core.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using JALNOTIX.Core.Data.NHibernate;

namespace Calvanex.Domain.Exam.NHibernate.Repositories.Implementations
{
    public class DisconnectedExamLastAttemptSchemaRepositoryByStudyFlows : BaseDisconnectedEntityRepository<ExamAttemptSchema>,
        IDisconnectedExamAttemptSchemaRepositoryByStudyFlows
    {
        public DisconnectedExamLastAttemptSchemaRepositoryByStudyFlows(INativeDbConnection nativeDbConnection)
            : base(nativeDbConnection, "Attempts")
        {
        }

        public ICollection<AttemptGetStudyFlowsDto> GetAll(ExamAttemptSchemaByGroupsAndStudyFlowsRepositoryParams @params)
        {
            var parameters = new Dictionary<string, object>();
            // MakeWhereIN adds one parameter per study-flow id to parameters and returns the
            // placeholder list for the IN clause. With no ids nothing is bound, and the study-flow
            // slot of the value is the literal 'empty', so EmployeeStudyFlows ends up null.
            var inStudyFlowIds = @params.StudyFlowIds?.Any() == true
                ? MakeWhereIN(@params.StudyFlowIds, "@studyflowid", parameters)
                : string.Empty;

            // ROW_NUMBER restarts for each pair of course uniqueid and concreteemployeeid and
            // numbers attempts from the newest StartTime, so rn <= 1 keeps one row per pair.
            // CachedGroups.Id IS NOT NULL drops attempts whose group has no cached row. A default
            // StartDate or EndDate means no bound on that side. EndDate is widened to the last
            // second of its day, so an EndDate at midnight admits attempts finishing up to
            // 23:59:59 that day.
            string sql =
                $@"
SELECT(
    ranked.Id || '#*#' ||
    ranked.StartTime || '#*#' ||
    COALESCE(ranked.IsPassed::text, 'empty') || '#*#' ||
    COALESCE(ranked.EmployeeName::text, 'empty') || '#*#' ||
    COALESCE(ranked.Surname::text, 'empty') || '#*#' ||
    COALESCE(ranked.ThirdName::text, 'empty') || '#*#' ||
    COALESCE(ranked.Positions::text, 'empty') || '#*#' ||
    COALESCE(ranked.CompanyName::text, 'empty') || '#*#' ||
    COALESCE(ranked.CompanyInn::text, 'empty') || '#*#' ||
    COALESCE(ranked.CourseName::text, 'empty') || '#*#' ||
    COALESCE(ranked.Code::text, 'empty') || '#*#' ||
    COALESCE(ranked.GroupName::text, 'empty') || '#*#'
    {(@params.StudyFlowIds?.Any() == true ? "|| COALESCE(ranked.StudyFlows::text, 'empty')" : "'empty'")} || '#*#' ||
    COALESCE(AdditionalProperty_0::text, 'empty') || '#*#' ||
    COALESCE(AdditionalProperty_1::text, 'empty') || '#*#' ||
    COALESCE(AdditionalProperty_2::text, 'empty') || '#*#' ||
    COALESCE(AdditionalProperty_3::text, 'empty') || '#*#' ||
    COALESCE(AdditionalProperty_4::text, 'empty') || '#*#' ||
    COALESCE(Snils::text, 'empty') || '#*#' ||
    COALESCE(Birthday::text, 'empty') || '#*#' ||
    COALESCE(ranked.Number::text, 'empty') || '#*#' ||
    COALESCE(ranked.PlacementName::text, 'empty')
) AS Value
FROM (
    SELECT *, ROW_NUMBER() OVER (PARTITION BY 
    	t.uniqueid,
        t.concreteemployeeid
    	ORDER BY t.StartTime DESC) AS rn
    FROM (
        SELECT
            {_table}.Id,
            {_table}.StartTime,
            {_table}.IsPassed,
            CachedEmployees.Name as EmployeeName,
            CachedEmployees.Surname,
            CachedEmployees.ThirdName,
            CachedEmployees.Positions,
            CachedEmployees.additionalproperty_0,
            CachedEmployees.additionalproperty_1,
            CachedEmployees.additionalproperty_2,
            CachedEmployees.additionalproperty_3,
            CachedEmployees.additionalproperty_4,
            CachedCompanies.Name as CompanyName,
            CachedCompanies.Inn as CompanyInn,
            CachedCourses.Name as CourseName,
            CachedCourses.Code,
            CachedGroups.Name as GroupName
            {(@params.StudyFlowIds?.Any() == true ? ", Studyflows.name as StudyFlows" : string.Empty)},
            CachedEmployees.Snils,
            CachedEmployees.Birthday,
            CachedEmployees.Number,
            CachedPlacements.Name as PlacementName,
            CachedCourses.uniqueid,
            Attempts.concreteemployeeid
        FROM {_table}
        JOIN CachedEmployees ON {_table}.EmployeeID = CachedEmployees.Id
        LEFT OUTER JOIN CachedCompanies ON CachedEmployees.CompanyId = CachedCompanies.Id
        LEFT OUTER JOIN CachedCourses ON {_table}.CourseId = CachedCourses.Id
        LEFT OUTER JOIN CachedGroups ON {_table}.GroupId = CachedGroups.Id
        LEFT OUTER JOIN CachedPlacements ON CachedEmployees.PlacementId = CachedPlacements.Id
        {(@params.StudyFlowIds?.Any() == true ? $@"LEFT OUTER JOIN Studyflow___Employee ON {_table}.ConcreteEmployeeId = Studyflow___Employee.EmployeeId
                LEFT OUTER JOIN Studyflows ON Studyflow___Employee.StudyflowId = Studyflows.Id
                LEFT OUTER JOIN Studyflow___Profile ON Studyflow___Profile.StudyflowId = Studyflows.Id
                LEFT OUTER JOIN ProfileCourse ON Studyflow___Profile.ProfileId  = ProfileCourse.ProfileId" : string.Empty)}
        WHERE
            {_table}.IsDeleted = false
            AND CachedGroups.Id IS NOT NULL
            AND {_table}.AttemptType IN ('1', '5')
            {(@params.OnlyFinished ? $"AND {_table}.IsFinished = true" : string.Empty)}
            {(@params.StudyFlowIds?.Any() == true ? $"AND Studyflow___Employee.StudyflowId IN ({inStudyFlowIds})\r\n                    AND CachedCourses.UniqueId = ProfileCourse.MaterialId " : string.Empty)}
            {(@params.StartDate != default ? $"AND {_table}.StartTime >= to_timestamp('{@params.StartDate:yyyy-MM-dd HH:mm:ss}', 'YYYY-MM-DD HH24:MI:SS')" : string.Empty)}
            {(@params.EndDate != default ? $"AND {_table}.FinishTime <= to_timestamp('{@params.EndDate.AddDays(1).AddTicks(-1):yyyy-MM-dd HH:mm:ss}', 'YYYY-MM-DD HH24:MI:SS')" : string.Empty)}
    ) as t
) as ranked
WHERE ranked.rn <= 1;";

            // A NULL value maps to null before splitting. Split positions are: 0 id, 1 start time,
            // 2 passed flag, 3 name, 4 surname, 5 third name, 6 positions, 7 company, 8 INN, 9
            // course name, 10 code, 11 group, 12 study flows, 13 to 17 additional properties, 18
            // SNILS, 19 birthday, 20 number, 21 placement.
            var attempts = _nativeDbConnection.GetList(sql, parameters, (reader) => !reader.IsDBNull(0) ? reader.GetString(0) : null).Select(e =>
            {
                var r = SplitEntityOnProperties(e);

                // Every 'empty' marker becomes null. IsPassed is true only for PostgreSQL's
                // boolean text "true", so 'empty' reads as false. The full name joins surname,
                // name and third name. The course name joins code, then name. A missing part
                // leaves a space that Trim removes, so no code gives just the course name.
                return new AttemptGetStudyFlowsDto
                {
                    Id = Guid.Parse(r[0]),
                    StartTime = DateTime.Parse(r[1]),
                    IsPassed = r[2] == "true",
                    EmployeeFullName = string.Join(" ", new[] { r[4], r[3], (r[5] != "empty") ? r[5] : null }).Trim(),
                    EmployeePositions = r[6] != "empty" ? r[6] : null,
                    EmployeeNumber = r[20] != "empty" ? r[20] : null,
                    EmployeePlacement = r[21] != "empty" ? r[21] : null,
                    CompanyName = r[7] != "empty" ? r[7] : null,
                    CompanyInn = r[8] != "empty" ? r[8] : null,
                    CourseName = string.Join(" ",  new[] { r[10] != "empty" ? r[10] : null, r[9] != "empty" ? r[9] : null }).Trim(),
                    GroupName = r[11] != "empty" ? r[11] : null,
                    EmployeeStudyFlows = r[12] != "empty" ? r[12] : null,
                    Birthday = r[19] != "empty" ? DateTime.Parse(r[19]) : (DateTime?)null,
                    Snils = r[18] != "empty" ? r[18] : null,
                    AdditionalProperty_0 = r[13] != "empty" ? r[13] : null,
                    AdditionalProperty_1 = r[14] != "empty" ? r[14] : null,
                    AdditionalProperty_2 = r[15] != "empty" ? r[15] : null,
                    AdditionalProperty_3 = r[16] != "empty" ? r[16] : null,
                    AdditionalProperty_4 = r[17] != "empty" ? r[17] : null,
                };
            }).ToList();

            return attempts;
        }
    }
}
