/*
 * Builds the per-employee standings for an exam competition in one group and one course. GetAll
 * runs a single PostgreSQL query. The query joins the group's active employees to each one's
 * latest attempt on the course and to that attempt's question tasks. Each row is then mapped by
 * column position into ExamCompetitionResult. The base repository is bound to the "employee"
 * table, which the query reads through _table. A start-date filter is added only when
 * cometitionIsStarted is true.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;

namespace Calvanex.Domain.Exam.NHibernate.Repositories.Implementations
{
    /// <summary>
    /// One row of the standings. Employees with no matching attempt still get a row. Their
    /// StartTime, FinishTime and LastAnswerTime come back NULL from the outer joins and are read
    /// through the OrDefault helpers. Both counts are 0 for them, because count skips NULL ids.
    /// </summary>
    public class ExamCompetitionResult
    {
        public Guid EmployeeId { get; set; }
        public string EmployeeSurname { get; set; }
        public string EmployeeFullName { get; set; }
        public string EmployeeNumber { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime FinishTime { get; set; }
        public DateTime LastAnswerTime { get; set; }
        public int AnsweredCount { get; set; }
        public int CorrectCount { get; set; }
    }

    public class DisconnectedExamCompetitionDiagramRepository : BaseDisconnectedEntityRepository<ExamCompetitionResult>, IDisconnectedExamCompetitionDiagramRepository
    {
        private const string groupTable = "\"group\"";
        private const string attemptsTable = "attempts";
        private const string attemptquestiontasksTable = "attemptquestiontasks";
        private const string cachedcourses = "cachedcourses";

        public DisconnectedExamCompetitionDiagramRepository(INativeDbConnection nativeDbConnection) : base(nativeDbConnection, "employee")
        {
        }

        /// <summary>
        /// groupId and courseId are always bound. competitionStartDate is bound and used only when
        /// cometitionIsStarted is true, because the parameter and the SQL condition below are added
        /// under the same flag and so stay in step.
        /// </summary>
        public ICollection<ExamCompetitionResult> GetAll(int groupId, Guid courseId, bool cometitionIsStarted, DateTime competitionStartDate)
        {
            var parameters = new Dictionary<string, object>();
            parameters.Add("@groupId", groupId);
            parameters.Add("@courseId", courseId);
            if(cometitionIsStarted)
            {
                // Sent as text with seconds, but the query compares date() on both sides, so only
                // the day matters. An attempt started late on the start day still counts; one from
                // the day before does not.
                parameters.Add("@competitionStartDate", competitionStartDate.ToString("yyyy-MM-dd HH:mm:ss"));
            }

            // DISTINCT ON with ORDER BY starttime DESC keeps one attempt per employee: the latest
            // one of type 1 for the course. Grouping by that attempt's id makes the counts cover only its
            // question tasks. The "cc.uniqueid IS NULL" branch keeps employees for whom the outer
            // joins found nothing.
            string sql =
            $@"
SELECT
	e.id,
	e.surname,
    (e.surname || ' ' || e.""name"" || COALESCE(' ' || e.givenname, '')) AS fullName,
	e.""number"",
	last_attempt_table.starttime,
	last_attempt_table.finishtime,
	MAX(aqt.answertimestamp) AS lastanswertime,
	count(aqt.id) FILTER (WHERE aqt.isanswered = true) AS answered,
	count(aqt.id) FILTER (WHERE aqt.iscorrect = true) AS correct
FROM {_table} e
    JOIN ""group"" g ON e.groupid = g.id
    LEFT OUTER JOIN (
	    SELECT DISTINCT ON (a.concreteemployeeid) concreteemployeeid, a.id, a.courseid, a.starttime, a.finishtime
	    FROM attempts a
        WHERE a.isdeleted = false AND a.attempttype = 1
            AND a.courseid IN (SELECT c.id FROM {cachedcourses} c WHERE c.uniqueid = @courseId)
            {(cometitionIsStarted ? " AND date(a.starttime) >= date(@competitionStartDate)" : string.Empty)}
	    ORDER BY a.concreteemployeeid, a.starttime DESC
    ) last_attempt_table ON last_attempt_table.concreteemployeeid = e.id
    LEFT OUTER JOIN {attemptquestiontasksTable} aqt ON last_attempt_table.id = aqt.attemptid 
    LEFT OUTER JOIN {cachedcourses} cc ON last_attempt_table.courseid = cc.id
WHERE g.id = @groupId
    AND e.isactive = true
	AND (cc.uniqueid = @courseId OR cc.uniqueid IS NULL)
GROUP BY e.id, last_attempt_table.id, last_attempt_table.starttime, last_attempt_table.finishtime
            ";

            // Reader indexes 0 to 8 follow the SELECT list order, so adding or moving a column in
            // the query needs the same change here.
            var attempts = _nativeDbConnection.GetList(sql, parameters, (reader) =>
            {
                return new ExamCompetitionResult()
                {
                    EmployeeId = reader.GetGuid(0),
                    EmployeeSurname = GetStringOrEmpty(reader, 1),
                    EmployeeFullName = GetStringOrEmpty(reader, 2),
                    EmployeeNumber = GetStringOrEmpty(reader, 3),
                    StartTime = GetDateTimeOrDefault(reader, 4),
                    FinishTime = GetDateTimeOrDefault(reader, 5),
                    LastAnswerTime = GetDateTimeOrDefault(reader, 6),
                    AnsweredCount = GetIntOrDefault(reader, 7),
                    CorrectCount = GetIntOrDefault(reader, 8)
                };
            })
                .ToList();

            return attempts;
        }
    }
}
