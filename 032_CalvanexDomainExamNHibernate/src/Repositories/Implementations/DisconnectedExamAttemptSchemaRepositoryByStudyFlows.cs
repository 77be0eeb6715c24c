/*
 * Reads exam attempts for a report as flat DTOs, optionally filtered by study flow, finish state
 * and date range. GetAll builds one PostgreSQL query. Its inner select joins each attempt with
 * cached employee, company, course and group rows. Its outer select packs every field of a row
 * into a single text value, with the fields separated by '#*#' and NULLs replaced by the word
 * empty. The base class cuts each returned value into positional columns, and the mapping reads
 * them by index, so the field order in the SQL and the indices in the mapping must change
 * together.
 */
using Calvanex.Domain.Exam.NHibernate.Attempts;
using Calvanex.Domain.Exam.NHibernate.Attempts.Dto;
using Calvanex.Domain.Exam.NHibernate.Schema;
using JALNOTIX.Core.Data;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using JALNOTIX.Core.Data.NHibernate;

namespace Calvanex.Domain.Exam.NHibernate.Repositories.Implementations
{
	public class DisconnectedExamAttemptSchemaRepositoryByStudyFlows
		: BaseDisconnectedEntityRepository<ExamAttemptSchema>, IDisconnectedExamAttemptSchemaRepositoryByStudyFlows
    {
        /// <summary>
        /// Passes the connection and the name "Attempts" to the base repository; GetAll reads
        /// through _nativeDbConnection and _table.
        /// </summary>
        public DisconnectedExamAttemptSchemaRepositoryByStudyFlows(INativeDbConnection nativeDbConnection)
            : base(nativeDbConnection, "Attempts")
        {
        }

        /// <summary>
        /// Deleted attempts are skipped and only attempt types '1' and '5' are read. An attempt
        /// must also have a group, because the WHERE requires CachedGroups.Id. OnlyFinished adds an
        /// IsFinished check, and a default StartDate or EndDate drops that bound. EndDate is moved
        /// to the last tick of its day, so an EndDate at midnight becomes a bound of 23:59:59 that
        /// same day and the whole day counts. When StudyFlowIds is null or empty, the study-flow
        /// joins, aggregation and filter are all left out.
        /// </summary>
        public ICollection<AttemptGetStudyFlowsDto> GetAll(ExamAttemptSchemaByGroupsAndStudyFlowsRepositoryParams @params)
        {
            // Packed positions are: 0 Id, 1 StartTime, 2 IsPassed, 3 name, 4 surname, 5 third
            // name, 6 positions, 7 company name, 8 company Inn, 9 course name, 10 code, 11 group
            // name, 12 study flows, 13 to 17 AdditionalProperty_0 to _4, 18 Snils, 19 Birthday, 20
            // Number. Without study-flow ids, the literal 'empty' fills position 12 so that later
            // indices stay the same. With them, an attempt can join several flows; GROUP BY folds
            // those rows back into one, and STRING_AGG lists the flow names joined by ", ".
            var sqlCommandText = $@"
SELECT(
    t.Id || '#*#' ||
    t.StartTime || '#*#' ||
    COALESCE(t.IsPassed::text, 'empty') || '#*#' ||
    COALESCE(t.EmployeeName::text, 'empty') || '#*#' ||
    COALESCE(t.Surname::text, 'empty') || '#*#' ||
    COALESCE(t.ThirdName::text, 'empty') || '#*#' ||
    COALESCE(t.Positions::text, 'empty') || '#*#' ||
    COALESCE(t.CompanyName::text, 'empty') || '#*#' ||
    COALESCE(t.CompanyInn::text, 'empty') || '#*#' ||
    COALESCE(t.CourseName::text, 'empty') || '#*#' ||
    COALESCE(t.Code::text, 'empty') || '#*#' ||
    COALESCE(t.GroupName::text, 'empty') || '#*#'
    {(!(@params.StudyFlowIds?.Any() ?? false) ? "'empty'" : "|| COALESCE(t.StudyFlows::text, 'empty')")} || '#*#' ||
    COALESCE(AdditionalProperty_0::text, 'empty') || '#*#' ||
    COALESCE(AdditionalProperty_1::text, 'empty') || '#*#' ||
    COALESCE(AdditionalProperty_2::text, 'empty') || '#*#' ||
    COALESCE(AdditionalProperty_3::text, 'empty') || '#*#' ||
    COALESCE(AdditionalProperty_4::text, 'empty') || '#*#' ||
    COALESCE(Snils::text, 'empty') || '#*#' ||
    COALESCE(Birthday::text, 'empty') || '#*#' ||
    COALESCE(t.Number::text, 'empty')
) AS Value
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
        {(@params.StudyFlowIds?.Any() ?? false ? ", STRING_AGG(Studyflows.name, ', ') as StudyFlows" : string.Empty)},
        CachedEmployees.Snils,
        CachedEmployees.Birthday,
        CachedEmployees.Number
    FROM {_table}
    JOIN CachedEmployees ON {_table}.EmployeeID = CachedEmployees.Id
    LEFT OUTER JOIN CachedCompanies ON CachedEmployees.CompanyId = CachedCompanies.Id
    LEFT OUTER JOIN CachedCourses ON {_table}.CourseId = CachedCourses.Id
    LEFT OUTER JOIN CachedGroups ON {_table}.GroupId = CachedGroups.Id
    {(@params.StudyFlowIds?.Any() ?? false ? $"LEFT OUTER JOIN Studyflow___Employee ON {_table}.ConcreteEmployeeId = Studyflow___Employee.EmployeeId\r\n            LEFT OUTER JOIN Studyflows ON Studyflow___Employee.StudyflowId = Studyflows.Id" : string.Empty)}
    WHERE
        {_table}.IsDeleted = false
        AND CachedGroups.Id IS NOT NULL
        AND {_table}.AttemptType IN ('1', '5')
        {(@params.OnlyFinished ? $"AND {_table}.IsFinished = true" : String.Empty)}
        {(@params.StudyFlowIds?.Any() ?? false ? "AND Studyflow___Employee.StudyflowId IN ('" + string.Join("', '", @params.StudyFlowIds) + "')" : string.Empty)}
        {(@params.StartDate == default ? string.Empty : $"AND {_table}.StartTime >= to_timestamp('{@params.StartDate:yyyy-MM-dd HH:mm:ss}', 'YYYY-MM-DD HH24:MI:SS')")}
        {(@params.EndDate == default ? string.Empty : $"AND {_table}.FinishTime <= to_timestamp('{@params.EndDate.AddDays(1).AddTicks(-1):yyyy-MM-dd HH:mm:ss}', 'YYYY-MM-DD HH24:MI:SS')")}
GROUP BY 
    {_table}.Id,
    {_table}.StartTime,
    {_table}.IsPassed,
    CachedEmployees.Name,
    CachedEmployees.Surname,
    CachedEmployees.ThirdName,
    CachedEmployees.Positions,
    CachedCompanies.Name,
    CachedCompanies.Inn,
    CachedCourses.Name,
    CachedCourses.Code,
    CachedGroups.Name,
    CachedEmployees.additionalproperty_0,
    CachedEmployees.additionalproperty_1,
    CachedEmployees.additionalproperty_2,
    CachedEmployees.additionalproperty_3,
    CachedEmployees.additionalproperty_4,
    CachedEmployees.Snils,
    CachedEmployees.Birthday,
    CachedEmployees.Number
) as t;";
            // Rows are mapped by position, and a field equal to "empty" becomes null. IsPassed is
            // true only for PostgreSQL's text "true", so a missing value reads as false.
            return _nativeDbConnection.GetList(sqlCommandText)
                .Select(e =>
                {
                    var columns = SplitEntityOnProperties(e);
                    // EmployeeFullName joins surname, name and third name with spaces. A missing
                    // third name is null, which String.Join writes as nothing, and Trim then drops
                    // the trailing space, so "Surname Name " becomes "Surname Name". CourseName is
                    // built the same way, code first and then name. StartTime and a present
                    // Birthday are parsed with DateTime.Parse from PostgreSQL's text form.
                    return new AttemptGetStudyFlowsDto()
                    {
                        Id = Guid.Parse(columns[0]),
                        StartTime = DateTime.Parse(columns[1]),
                        IsPassed = columns[2] == "true",
                        EmployeeFullName = String.Join(" ", new string[] { columns[4], columns[3], columns[5] != "empty" ? columns[5] : null }).Trim(),
                        EmployeePositions = columns[6] != "empty" ? columns[6] : null,
                        EmployeeNumber = columns[20] != "empty" ? columns[20] : null,
                        CompanyName = columns[7] != "empty" ? columns[7] : null,
                        CompanyInn = columns[8] != "empty" ? columns[8] : null,
                        CourseName = String.Join(" ", new string[] { columns[10] != "empty" ? columns[10] : null, columns[9] != "empty" ? columns[9] : null }).Trim(),
                        GroupName = columns[11] != "empty" ? columns[11] : null,
                        EmployeeStudyFlows = columns[12] != "empty" ? columns[12] : null,
                        Birthday = columns[19] != "empty" ? DateTime.Parse(columns[19]) : default(DateTime?),
                        Snils = columns[18] != "empty" ? columns[18] : null,
                        AdditionalProperty_0 = columns[13] != "empty" ? columns[13] : null,
                        AdditionalProperty_1 = columns[14] != "empty" ? columns[14] : null,
                        AdditionalProperty_2 = columns[15] != "empty" ? columns[15] : null,
                        AdditionalProperty_3 = columns[16] != "empty" ? columns[16] : null,
                        AdditionalProperty_4 = columns[17] != "empty" ? columns[17] : null
                    };
                })
                .ToList();
        }
    }
}
