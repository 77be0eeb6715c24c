/*
 * Lists failed unscheduled and directed briefing results for active workers, filtered by an
 * UnscheduledFilter. GetAll formats the optional conditions into a fixed CTE and appends one
 * SELECT for each requested kind of briefing, tagging the rows with MaterialType 3 or 4. The
 * database returns each row as one '#*#'-joined text value, which the base class splits and the
 * mapper reads back by position.
 */
using System;
using System.Collections.Generic;
using Calvanex.Briefing.Domain.Entities;
using Calvanex.Briefing.Domain.NotPersisted;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;

namespace Calvanex.Briefing.Domain.Repositories
{
    /// <summary>
    /// Optional criteria for GetAll; each null or empty member leaves its condition out of the SQL,
    /// and at least one of the two Include flags must be set for any rows to come back.
    /// </summary>
    public class UnscheduledFilter
    {
        /// <summary>
        /// Case-insensitive substring of the full name, which is built from second name, name and
        /// third name.
        /// </summary>
        public string FullName { get; set; }
        /// <summary>
        /// Matched against the id of the worker's primary profession.
        /// </summary>
        public int? ProfessionId { get; set; }
        /// <summary>
        /// Matched against the worker's subdivision; null or empty means any subdivision.
        /// </summary>
        public int[] SubdivisionIds { get; set; }
        /// <summary>
        /// Inclusive lower bound on actualdate, compared by day only.
        /// </summary>
        public DateTime? StartDate { get; set; }
        /// <summary>
        /// Exclusive upper bound on actualdate, compared by day only.
        /// </summary>
        public DateTime? EndDate { get; set; }
        public bool IncludeUnscheduledBriefings { get; set; }
        public bool IncludeDirectedBriefings { get; set; }
        /// <summary>
        /// Matched against the worker's work shift; null or empty means any shift.
        /// </summary>
        public int[] WorkShiftIds { get; set; }
    }

    public class DisconnectedWorkerUnscheduledBriefingRepository : BaseDisconnectedEntityRepository<WorkerUnscheduledBriefing>,
        IReadOnlyDisconnectedEntityRepositoryWithParams<WorkerUnscheduledBriefing, UnscheduledFilter>
    {
        /// <summary>
        /// Репозиторий для работы с неочередными инструктажами
        /// </summary>
        public DisconnectedWorkerUnscheduledBriefingRepository(INativeDbConnection nativeDbConnection)
            : base(nativeDbConnection, "")
        {
        }
    

        /// <summary>
        /// Выгружает неочередные итемы отфильтрванные по значениям в filter.
        /// </summary>
        public ICollection<WorkerUnscheduledBriefing> GetAll(UnscheduledFilter filter)
        {
            // With neither kind requested the SQL would end in an empty FROM( ) AS res, so an
            // empty list is returned without a query.
            if (!filter.IncludeUnscheduledBriefings && !filter.IncludeDirectedBriefings)
            {
                return new List<WorkerUnscheduledBriefing>();
            }
            // Only failed results are kept, for active workers who are not temporarily absent and
            // for active briefings; the inner join on the primary profession drops workers without
            // one. period is the smallest period of the briefing across its profession links, or
            // -1 when it has none. The text ends inside an open FROM( that the branches below fill
            // and close.
            const string query = @"
WITH datat AS 
(SELECT *
 FROM(SELECT btr.briefingtype,
             COALESCE(unscheduledbriefingcause, 'empty') unscheduledbriefingcause,
             btr.actualdate,
             btr.id,
             (CASE WHEN tt.PERIOD IS NULL THEN -1
                   ELSE tt.PERIOD
             END) AS period,
             btr.briefingid,
             b.name as bname,
             COALESCE(b.alternativeName::text, 'empty') as bAlternativeName,
             w.id as wid,
             COALESCE(w.BirthYear::text, '0') birthyear,
             COALESCE(w.Number::text, 'empty') number,
             (w.SecondName || ' ' || w.name || COALESCE(' ' || w.thirdname::text, '')) WorkerFullName,
             COALESCE(w.Email::text, 'empty') email,
             COALESCE(s.Name::text, 'empty') sname,
             COALESCE(s.OrderInSubdivisionsStructure::text, '0') OrderInSubdivisionsStructure,
             s.id as sid,
             prof.pname,
             prof.pid
      FROM briefingtestresult btr
      LEFT JOIN (SELECT bp.briefingid, min(bp.period) AS period
                 FROM briefing___profession bp
                 GROUP BY bp.briefingid
                ) tt ON tt.briefingid = btr.briefingid
      INNER JOIN briefing b ON b.id = btr.briefingid
      INNER JOIN worker w ON w.id = btr.workerid
      INNER JOIN subdivision s ON s.id = w.subdivisionid
      INNER JOIN (SELECT pr.workerid,
                         (CASE WHEN coalesce(p.alternativename , '') = '' THEN p.name
                               ELSE p.alternativename
                          END) AS pname,
                         p.id AS pid
                  FROM professionreference pr, 
                       profession p
                  WHERE pr.isprimary = TRUE
                    AND pr.professionid = p.id
                 ) AS prof ON prof.workerid = w.id
      WHERE w.isactive = TRUE
        AND w.IsTemporarilyAbsent = FALSE
        AND b.isactive = TRUE
        AND btr.ispassed = FALSE
{0}
{1}
{2}
{3}
{4}
   ) AS allData
{5}
)
SELECT (unscheduledbriefingcause || '#*#' ||
        actualdate || '#*#' ||
        id || '#*#' ||
        period || '#*#' ||
        briefingid || '#*#' ||
        bname || '#*#' ||
        wid || '#*#' ||
        birthyear || '#*#' ||
        number || '#*#' ||
        WorkerFullName || '#*#' ||
        email || '#*#' ||
        sname || '#*#' ||
        orderinsubdivisionsstructure || '#*#' ||
        sid || '#*#' ||
        pname || '#*#' ||
        MaterialType || '#*#' ||
        bAlternativeName) as val
FROM(";
            // Placeholders {0} to {4} add AND conditions inside the inner query, and {5} adds the
            // name filter as a WHERE on allData, where WorkerFullName already exists. Dates are
            // written as yyyy-MM-dd, so the time of day is dropped; single quotes in the name are
            // doubled.
            string sql = String.Format(query,
                filter.StartDate.HasValue
                    ? String.Format(" AND btr.actualdate >= to_date('{0}', 'YYYY-MM-DD')",
                                  filter.StartDate.Value.ToString("yyyy-MM-dd"))
                    : "",
                filter.EndDate.HasValue
                    ? String.Format(" AND btr.actualdate < to_date('{0}', 'YYYY-MM-DD')",
                                  filter.EndDate.Value.ToString("yyyy-MM-dd"))
                    : "",
                filter.ProfessionId != null
                    ? String.Format(" AND prof.pid = {0} ", filter.ProfessionId.Value)
                    : "",
                (filter.SubdivisionIds != null && filter.SubdivisionIds.Length > 0)
                    ? String.Format(" AND s.id IN ({0}) ", string.Join(",", filter.SubdivisionIds))
                    : "",
                (filter.WorkShiftIds != null && filter.WorkShiftIds.Length > 0)
                    ? String.Format(" AND w.workshiftid IN ({0}) ", string.Join(",", filter.WorkShiftIds))
                    : "",
                !string.IsNullOrEmpty(filter.FullName)
                    ? string.Format(" WHERE LOWER(allData.WorkerFullName) LIKE '%{0}%' ", filter.FullName.ToLower().Replace("'", "''"))
                    : ""
                );
            if (filter.IncludeUnscheduledBriefings)
            {
                // MaterialType 3 marks the unscheduled kinds of briefing.
                sql += @"
SELECT t1.*, 3 AS MaterialType
FROM datat t1
WHERE t1.briefingtype IN ('Unscheduled', 'UnscheduledInstructionSet', 'UnscheduledInstructionSetWithTest')
";
            }
            // UNION is inserted only when both branches are present.
            if (filter.IncludeUnscheduledBriefings && filter.IncludeDirectedBriefings)
            {
                sql +=
                    @"
                UNION
";
            }
            if (filter.IncludeDirectedBriefings)
            {
                // MaterialType 4 marks the directed kinds of briefing.
                sql += @"
                SELECT t2.*, 4 AS MaterialType
 FROM datat t2
 WHERE t2.briefingtype IN ('Directed', 'DirectedInstructionSet')
";
            }
            // Closes the FROM( left open at the end of the CTE text.
            sql += " ) AS res";
            // Positions follow the concatenation order of the final SELECT, so index 15 is
            // MaterialType and 16 the alternative name. The 'empty' markers turn into null, an
            // empty string, or '-' for the cause, and the full name is trimmed.
            return base.GetAll(sql,
                               properties => new WorkerUnscheduledBriefing {
                               MaterialId = int.Parse(properties[4]),
                               MaterialName = properties[5],
                               AlternativeMaterialName = properties[16] != "empty" ? properties[16] : String.Empty,
                               MaterialType = int.Parse(properties[15]),
                               WorkerId = int.Parse(properties[6]),
                               BirthYear = int.Parse(properties[7]),
                               Number = properties[8] != "empty" ? properties[8] : null,
                               PrimaryProfession = properties[14],
                               Subdivision = properties[11] != "empty" ? properties[11] : null,
                               WorkerFullName = properties[9].Trim(),
                               OrderInSubdivisionsStructure = int.Parse(properties[12]),
                               SubdivisionId = int.Parse(properties[13]),
                               WorkerEmail = properties[10] != "empty" ? properties[10] : null,
                               Cause = properties[0] != "empty" ? properties[0] : "-",
                               ActualDate = DateTime.Parse(properties[1]),
                               EntryId = int.Parse(properties[2]),
                               Period = int.Parse(properties[3]) });
        }
    } // class
} // namespace
