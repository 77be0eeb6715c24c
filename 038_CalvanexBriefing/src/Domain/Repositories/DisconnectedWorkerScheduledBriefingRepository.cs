/*
 * Builds the briefing matrix: for every active, present worker, each active briefing linked to one
 * of the worker's professions, with whether it is passed, when it was last passed and when it is
 * next due. GetAll turns the optional BriefingMatrixViewFilter into WHERE fragments and splices
 * them into one PostgreSQL query built from common table expressions. It then maps each result
 * row, by column position, into a BriefingMatrixView holding new Worker, Briefing and Profession
 * objects. Customizable monthly briefings, outstanding scheduled briefings and all other briefings
 * get their dates from separate branches, which are merged before one row per worker and briefing
 * is kept.
 */
using Calvanex.Briefing.Domain.Entities;
using Calvanex.Briefing.Domain.NotPersisted;
using Calvanex.Briefing.Domain.Views;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calvanex.Briefing.Domain.Repositories
{
    /// <summary>
    /// Optional narrowing for GetAll. A null filter, an empty array or a zero SessionId each leaves
    /// the matching condition out.
    /// </summary>
    public class BriefingMatrixViewFilter
    {
        /// <summary>
        /// Compared with the worker's subdivision through an IN list, so matching any one listed id
        /// is enough.
        /// </summary>
        public int[] SubdivisionIds { get; set; }
        /// <summary>
        /// Compared with the worker's work shift. A worker with no shift never matches a non-empty
        /// list, because NULL IN (...) is not true in SQL.
        /// </summary>
        public int[] WorkShiftIds { get; set; }
        /// <summary>
        /// When non-zero, adds a LoginResult join and keeps only workers with a login result for
        /// this session. Zero means no session restriction.
        /// </summary>
        public int SessionId { get; set; }
    }

    /// <summary>
    /// Read-only repository that runs one query through the inherited native connection and writes
    /// nothing back.
    /// </summary>
    public class DisconnectedWorkerScheduledBriefingRepository : BaseDisconnectedEntityRepository<BriefingMatrixView>, IReadOnlyDisconnectedEntityRepositoryWithParams<BriefingMatrixView, BriefingMatrixViewFilter>
    {
        /// <summary>
        /// The base table name is left empty, and GetAll's SQL names every table it reads itself.
        /// </summary>
        public DisconnectedWorkerScheduledBriefingRepository(INativeDbConnection nativeDbConnection)
            : base(nativeDbConnection, "")
        {
        }

        /// <summary>
        /// Each row falls into one of three branches. A customizable "Schedule" briefing is due on
        /// the first day of a flagged month. With March and October flagged and today in June: no
        /// pass, or a pass in an earlier year, gives June 1 this year; a pass in April this year
        /// gives October 1. Otherwise the next flagged month after today is used, or the earliest
        /// flagged month of next year when none remain. A briefing whose latest result is an
        /// unpassed Scheduled one is due on that result's date. Any other briefing is due today if
        /// it was never passed, and otherwise has no due date.
        /// </summary>
        public ICollection<BriefingMatrixView> GetAll(BriefingMatrixViewFilter filter)
        {
            // Collects extra conditions that are spliced into the WHERE clause of
            // allWorkerShchedule. Each fragment starts with AND, so the fragments can follow the
            // fixed conditions in any combination.
            var subdivisionFilterWhere = string.Empty;
            // This test must stay identical to the one guarding the LoginResult join inside the
            // SQL, because the condition uses the lr alias that only that join defines.
            if (filter != null && filter.SessionId != default(int))
                subdivisionFilterWhere += $@"
AND lr.SessionId = {filter.SessionId}";
            // Empty arrays are skipped so no empty IN list reaches the database. Ids are joined as
            // numbers, so [3, 7] gives IN (3, 7).
            if (filter?.SubdivisionIds != null && filter.SubdivisionIds.Any())
            {
                subdivisionFilterWhere += $@"
AND w.SubdivisionId IN ({string.Join(", ", filter.SubdivisionIds)})";
            }

            // Same pattern as the subdivision list, applied to the worker's shift id.
            if (filter?.WorkShiftIds != null && filter.WorkShiftIds.Any())
            {
                subdivisionFilterWhere += $@"
AND w.WorkShiftId IN ({string.Join(", ", filter.WorkShiftIds)})";
            }
            // wbtr keeps passed Primary and Repeated results plus failed Scheduled ones, and ranks
            // them per worker and briefing UniqueId with the newest actual date first. lastBtr
            // (rank 1) is then the latest relevant result. beforScheduled is the newest older
            // non-Scheduled result, which lets scheduledBriefings report IsPassed and lastPassed.
            // customizableBriefingMonths merges month flags from both link tables into month
            // numbers or NULL, so March and October flagged give 3 and 10. UNION ALL pairs columns
            // by position, so each of the three branches must emit allWorkerShchedule's columns
            // followed by IsPassed, lastPassed, nextDate and period, in that order.
            var sql = @"
WITH wbtr AS 
  (SELECT btr.workerid,
          btr.actualdate, 
          btr.briefingid, 
          btr.briefingtype,
          btr.unscheduledbriefingcause,
          b.uniqueid,
          btr.IsPassed,
          row_number() OVER (partition by workerid, b.uniqueid ORDER BY  btr.actualdate DESC, btr.briefingid DESC, btr.id) AS rn
   FROM briefingtestresult btr, briefing b
   WHERE btr.workerid IS NOT NULL 
     AND b.id = btr.briefingid 
     AND ( 
           ((btr.BriefingType = 'Primary' OR btr.BriefingType = 'Repeated') AND btr.IsPassed = true) OR 
           (btr.BriefingType = 'Scheduled' AND btr.IsPassed = false)
         )
),
lastBtr AS
(SELECT *
 FROM wbtr
 WHERE rn = 1),
beforScheduled AS (
  SELECT DISTINCT ON (workerid, uniqueid) workerid,
          actualdate, 
          briefingid, 
          briefingtype,
          unscheduledbriefingcause,
          uniqueid,
          rn
  FROM wbtr
  WHERE rn > 1
    AND briefingtype != 'Scheduled'
  ORDER BY workerid, uniqueid, rn
),
customizableBriefingMonths AS (
  SELECT customizablebriefingid, 
		(CASE WHEN max(January::int) > 0 THEN 1 ELSE NULL END) AS January, 
		(CASE WHEN max(February::int) > 0 THEN 2 ELSE NULL END) AS February, 
		(CASE WHEN max(March::int) > 0 THEN 3 ELSE NULL END) AS March, 
		(CASE WHEN max(April::int) > 0 THEN 4 ELSE NULL END) AS April, 
		(CASE WHEN max(May::int) > 0 THEN 5 ELSE NULL END) AS May, 
		(CASE WHEN max(June::int) > 0 THEN 6 ELSE NULL END) AS June, 
		(CASE WHEN max(July::int) > 0 THEN 7 ELSE NULL END) AS July, 
		(CASE WHEN max(August::int) > 0 THEN 8 ELSE NULL END) AS August, 
		(CASE WHEN max(September::int) > 0 THEN 9 ELSE NULL END) AS September, 
		(CASE WHEN max(October::int) > 0 THEN 10 ELSE NULL END) AS October, 
		(CASE WHEN max(November::int) > 0 THEN 11 ELSE NULL END) AS November, 
		(CASE WHEN max(December::int) > 0 THEN 12 ELSE NULL END) AS December
    FROM (
      SELECT customizablebriefingid, January, February, March, April, May, June, July, August, September, October, November, December
        FROM customizablebriefing___briefing 
      UNION ALL 
      SELECT customizablebriefingid, January, February, March, April, May, June, July, August, September, October, November, December
        FROM customizablebriefing___instruction
  ) t
  GROUP BY customizablebriefingid
),
" + $@"allWorkerShchedule AS (
  SELECT
    w.Id as WorkerId,
    w.Name, 
    w.SecondName, 
    w.ThirdName, 
    w.SubdivisionId, 
    w.CreateDate, 
    w.Email,
    b.Id AS bId, 
    b.Name AS bname, 
    pr.ProfessionId, 
    bp.PERIOD as bpPeriod,
    p.Name AS pname,
    b.UniqueId,
    s.OrderInSubdivisionsStructure,
    p.AlternativeName, 
    b.Code,
    s.Name AS sname, 
    w.Number, 
    w.BirthYear, 
    w.WorkShiftid, 
    w.BirthDate,
	b.CustomizableBriefingType,
	btr.BriefingType,
	btr.IsPassed AS IsPassedOrig,
	btr.ActualDate,
	btr.UnscheduledBriefingCause,
    b.alternativeName as bAlternativeName
  FROM Worker AS w
  INNER JOIN ProfessionReference AS pr ON pr.WorkerId = w.Id
  INNER JOIN(SELECT DISTINCT * FROM Briefing___Profession) AS bp ON bp.ProfessionId = pr.ProfessionId
  INNER JOIN Briefing AS b ON b.Id = bp.BriefingId
  INNER JOIN Profession AS p ON p.Id = bp.ProfessionId
  INNER JOIN Subdivision AS s ON s.Id = w.SubdivisionId
  {(filter != null && filter.SessionId != default(int) ? @" INNER JOIN LoginResult AS lr ON w.Id = lr.WorkerId " : "")}
  LEFT JOIN lastBtr AS btr ON btr.workerid = w.id AND btr.uniqueid = b.uniqueid
  WHERE b.IsActive = TRUE
    AND w.IsActive = TRUE
    AND w.IsTemporarilyAbsent = FALSE
    {subdivisionFilterWhere}
),
customizableBriefings AS (
  SELECT a.*,
    COALESCE(a.IsPassedOrig, FALSE) AS IsPassed,
    ActualDate as lastPassed,
    (
	    CASE 
	        WHEN (ActualDate IS NULL OR (extract(year FROM ActualDate)::int < extract(year FROM now())::int))
             AND (
	        	     (cbm.January <= extract(month FROM now())::int) OR 
	        	     (cbm.February <= extract(month FROM now())::int) OR
	        	     (cbm.March <= extract(month FROM now())::int) OR
	        	     (cbm.April <= extract(month FROM now())::int) OR
	        	     (cbm.May <= extract(month FROM now())::int) OR
	        	     (cbm.June <= extract(month FROM now())::int) OR
	        	     (cbm.July <= extract(month FROM now())::int) OR
	        	     (cbm.August <= extract(month FROM now())::int) OR
	        	     (cbm.September <= extract(month FROM now())::int) OR
	        	     (cbm.October <= extract(month FROM now())::int) OR
	        	     (cbm.November <= extract(month FROM now())::int) OR
	        	     (cbm.December <= extract(month FROM now())::int)
	        	 ) THEN (date_trunc('month', CURRENT_DATE))::date
	        WHEN ActualDate IS NOT NULL AND (extract(year FROM ActualDate)::int >= extract(year FROM now())::int) 
             AND (
                    (cbm.February > extract(month FROM ActualDate)::int) OR
                    (cbm.March > extract(month FROM ActualDate)::int) OR
                    (cbm.April > extract(month FROM ActualDate)::int) OR
                    (cbm.May > extract(month FROM ActualDate)::int) OR
                    (cbm.June > extract(month FROM ActualDate)::int) OR
                    (cbm.July > extract(month FROM ActualDate)::int) OR
                    (cbm.August > extract(month FROM ActualDate)::int) OR
                    (cbm.September > extract(month FROM ActualDate)::int) OR
                    (cbm.October > extract(month FROM ActualDate)::int) OR
                    (cbm.November > extract(month FROM ActualDate)::int) OR
                    (cbm.December > extract(month FROM ActualDate)::int)
	        	  ) THEN (
                            make_date(
	        				    extract(YEAR FROM ActualDate)::int,
	        				    (CASE WHEN (cbm.February > extract(month FROM ActualDate)::int) THEN 2
                                      WHEN (cbm.March > extract(month FROM ActualDate)::int) THEN 3
                                      WHEN (cbm.April > extract(month FROM ActualDate)::int) THEN 4
                                      WHEN (cbm.May > extract(month FROM ActualDate)::int) THEN 5
                                      WHEN (cbm.June > extract(month FROM ActualDate)::int) THEN 6
                                      WHEN (cbm.July > extract(month FROM ActualDate)::int) THEN 7
                                      WHEN (cbm.August > extract(month FROM ActualDate)::int) THEN 8
                                      WHEN (cbm.September > extract(month FROM ActualDate)::int) THEN 9
                                      WHEN (cbm.October > extract(month FROM ActualDate)::int) THEN 10
                                      WHEN (cbm.November > extract(month FROM ActualDate)::int) THEN 11
                                      WHEN (cbm.December > extract(month FROM ActualDate)::int) THEN 12
										  ELSE 1
										 END),
	        				    1)
                         )
	        ELSE 
	            CASE
	        		WHEN LEAST(cbm.January, cbm.February, cbm.March, cbm.April, cbm.May, cbm.June, cbm.July, cbm.August, cbm.September, cbm.October, cbm.November, cbm.December) IS NULL THEN NULL 
	        		ELSE
                        CASE
                            WHEN ActualDate IS NOT NULL AND (extract(year FROM ActualDate)::int > extract(year FROM now())::int) THEN
                                (
	                                date_trunc (
	                                	'month',
	                                	make_date(
	        							    (extract(YEAR FROM ActualDate)::int + 1),
	        							    LEAST(cbm.January, cbm.February, cbm.March, cbm.April, cbm.May, cbm.June, cbm.July, cbm.August, cbm.September, cbm.October, cbm.November, cbm.December),
	        							    1)
	                                )
                                )::date
                            ELSE
	        			        CASE 
	        				        WHEN (
	        						        (cbm.February > extract(month FROM now())::int) OR
	        						        (cbm.March > extract(month FROM now())::int) OR
	        						        (cbm.April > extract(month FROM now())::int) OR
	        						        (cbm.May > extract(month FROM now())::int) OR
	        						        (cbm.June > extract(month FROM now())::int) OR
	        						        (cbm.July > extract(month FROM now())::int) OR
	        						        (cbm.August > extract(month FROM now())::int) OR
	        						        (cbm.September > extract(month FROM now())::int) OR
	        						        (cbm.October > extract(month FROM now())::int) OR
	        						        (cbm.November > extract(month FROM now())::int) OR
	        						        (cbm.December > extract(month FROM now())::int)
	        					          ) THEN 
 								                (
	                                                date_trunc (
		                                                'month',
		                                                make_date(
	        							 	                        extract(YEAR FROM now())::int, 
    							 		                        (CASE WHEN cbm.February > extract(month FROM now())::int THEN 2
																  WHEN cbm.March > extract(month FROM now())::int THEN 3
																  WHEN cbm.April > extract(month FROM now())::int THEN 4
																  WHEN cbm.May > extract(month FROM now())::int THEN 5
																  WHEN cbm.June > extract(month FROM now())::int THEN 6
																  WHEN cbm.July > extract(month FROM now())::int THEN 7
																  WHEN cbm.August > extract(month FROM now())::int THEN 8
																  WHEN cbm.September > extract(month FROM now())::int THEN 9
																  WHEN cbm.October > extract(month FROM now())::int THEN 10
																  WHEN cbm.November > extract(month FROM now())::int THEN 11
																  WHEN cbm.December > extract(month FROM now())::int THEN 12
																  ELSE 1
																 END), 
    							 		                        1)
	                                                ) 
                                                )::date
	        				        ELSE 
                                        (
	                                        date_trunc (
	                                			'month',
	                                			make_date(
	        						                (extract(YEAR FROM now())::int + 1),
	        						                LEAST(cbm.January, cbm.February, cbm.March, cbm.April, cbm.May, cbm.June, cbm.July, cbm.August, cbm.September, cbm.October, cbm.November, cbm.December),
	        						                1)
	                                        )
                                        )::date
	        			        END
                        END
	            END
	    END 
    ) AS nextDate,
    0 as Period
    FROM allWorkerShchedule a
    JOIN customizableBriefingMonths cbm ON cbm.customizablebriefingid = bid
   WHERE a.CustomizableBriefingType = 'Schedule'
),
scheduledBriefings AS (
  SELECT a.*,
         CASE 
            WHEN bs.workerid IS NOT NULL THEN TRUE
            ELSE FALSE
         END AS IsPassed,
         CASE 
            WHEN bs.workerid IS NOT NULL THEN bs.actualdate
            ELSE NULL
         END AS lastPassed,
         a.actualdate as nextDate,
         a.bpPeriod AS period
  FROM allWorkerShchedule a 
  LEFT JOIN beforScheduled bs ON bs.workerid = a.workerid AND bs.uniqueid = a.uniqueid
  WHERE a.BriefingType = 'Scheduled'
	AND (a.CustomizableBriefingType IS NULL OR a.CustomizableBriefingType != 'Schedule')
),
otherBridngs AS (
  SELECT a.*,
         CASE 
            WHEN a.IsPassedOrig IS NOT NULL THEN TRUE
            ELSE FALSE
         END AS IsPassed,
         a.ActualDate AS lastPassed,
         CASE
            WHEN a.ActualDate IS NULL THEN CURRENT_DATE
            ELSE NULL::date
         END AS nextDate,
         a.bpPeriod AS period
  FROM allWorkerShchedule a
  WHERE (a.BriefingType IS NULL OR a.BriefingType != 'Scheduled')
	AND (a.CustomizableBriefingType IS NULL OR a.CustomizableBriefingType != 'Schedule')
),
finalTable AS (
	SELECT * FROM customizableBriefings
	UNION ALL 
	SELECT * FROM scheduledBriefings
	UNION ALL
	SELECT * FROM otherBridngs
)
SELECT  
    workerid,
    Name,
    SecondName,
    ThirdName,
    SubdivisionId,
    CreateDate,
    Email,
    bId,
    bName,
    ProfessionId,
    Period,
    pName,
    UniqueId,
    OrderInSubdivisionsStructure,
    AlternativeName,
    Code,
    sName,
    Number,
    BirthYear,
    unscheduledbriefingcause,
    nextDate,
    lastPassed,
    isPassed,
    workShiftId,
    BirthDate,
    CustomizableBriefingType,
    bAlternativeName
FROM (
  SELECT 
      DISTINCT ON (workerid, bId) workerid, 
      Name, 
      SecondName, 
      ThirdName, 
      SubdivisionId, 
      CreateDate, 
      Email,
      bId, 
      bname, 
      ProfessionId, 
      period, 
      pname,
      UniqueId, 
      OrderInSubdivisionsStructure,
      AlternativeName, 
      Code,
      sname, 
      Number, 
      BirthYear, 
      unscheduledbriefingcause,
      nextDate, 
      lastPassed, 
      isPassed,
      WorkShiftid, 
      BirthDate,
      CustomizableBriefingType,
      bAlternativeName
    FROM finalTable
   ORDER BY workerid, bId, nextDate, period
) AS res";

            // The outer SELECT keeps one row per worker and briefing through DISTINCT ON, ordered
            // by nextDate and then period, with NULL dates sorting last. Reader indexes follow
            // that SELECT's column list (20 is nextDate, 25 is CustomizableBriefingType), so a
            // column must be changed there and here together. Nullable columns fall back to null,
            // an empty string, 0 or a default date. IsActive is set to true because the query
            // returns only active workers and briefings. UseStrictDate is true only for
            // Schedule-type briefings, whose ProfessionPeriod is 0.
            return _nativeDbConnection.GetList(sql, reader => new BriefingMatrixView
            {
                Worker = new Worker()
                {
                    Id = reader.GetInt32(0),
                    Name = reader.GetString(1),
                    SecondName = reader.GetString(2),
                    ThirdName = (reader.IsDBNull(3) ? (string)null : reader.GetString(3)),
                    CreateDate = reader.GetDateTime(5),
                    Email = reader.IsDBNull(6) ? (string)null : reader.GetString(6),
                    IsActive = true,
                    Subdivision = new Subdivision()
                    {
                        Id = reader.GetInt32(4),
                        OrderInSubdivisionsStructure = reader.IsDBNull(13) ? 0 : reader.GetInt32(13),
                        Name = reader.IsDBNull(16) ? (string)null : reader.GetString(16),
                    },
                    BirthYear = reader.IsDBNull(18) ? 0 : reader.GetInt32(18),
                    Number = reader.IsDBNull(17) ? (string)null : reader.GetString(17),
                    WorkShift = reader.IsDBNull(23)
                        ? null
                        : new WorkShift
                        {
                            Id = reader.GetInt32(23)
                        },
                    BirthDate = (reader.IsDBNull(24) ? default(DateTime) : reader.GetDateTime(24))
                },
                Briefing = new Domain.Entities.Briefing()
                {
                    IsActive = true,
                    Id = reader.GetInt32(7),
                    UniqueId = reader.GetGuid(12),
                    Name = reader.GetString(8),
                    Code = reader.IsDBNull(15) ? string.Empty : reader.GetString(15),
                    CustomizableBriefingType = reader.IsDBNull(25) ? CustomizableBriefingType.None : (CustomizableBriefingType)Enum.Parse(typeof(CustomizableBriefingType), reader.GetString(25)),
                    AlternativeName = reader.IsDBNull(26) ? string.Empty : reader.GetString(26)
                },
                Profession = new Entities.Profession()
                {
                    Id = reader.GetInt32(9),
                    Name = reader.GetString(11),
                    AlternativeName = (reader.IsDBNull(14) ? (string)null : reader.GetString(14))
                },
                ProfessionPeriod = reader.GetInt32(10),
                Cause = !reader.IsDBNull(19) ? reader.GetString(19) : string.Empty,
                IsPassed = !reader.IsDBNull(22) ? reader.GetBoolean(22) : false,
                NextDate = reader.IsDBNull(20) ? (DateTime?)null : reader.GetDateTime(20),
                LastPassed = reader.IsDBNull(21) ? (DateTime?)null : reader.GetDateTime(21),
                UseStrictDate = reader.IsDBNull(25) ? false : (CustomizableBriefingType)Enum.Parse(typeof(CustomizableBriefingType), reader.GetString(25)) == CustomizableBriefingType.Schedule
            }).ToList();
        }
    }
}
