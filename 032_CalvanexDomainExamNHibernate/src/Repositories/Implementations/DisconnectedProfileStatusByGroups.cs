/*
 * Builds one PostgreSQL query that reports how far each active employee in the chosen groups has
 * got with one study profile within a date range, and maps each result row into a
 * ProfileStudyInfo. ProfileStudyFilter supplies the profile, the groups and inclusive date bounds.
 * GetAll checks the filter, binds those values as named parameters and runs the query through
 * INativeDbConnection.GetList, reading columns by position. The SQL chooses each status by
 * priority. Identity fields come from a cached employee snapshot when the matched results point to
 * one, otherwise from the live Employee row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JALNOTIX.Core.Data;
using System.Data;
using System.Data.Common;
using NHibernate;
using NHibernate.Linq;
using Calvanex.Domain.Exam.Entities;
using Calvanex.Domain.Exam.NHibernate.Schema;
using ServiceStack.Text;
using JALNOTIX.Core;

namespace Calvanex.Domain.Exam.NHibernate.Repositories.Implementations
{
    /// <summary>
    /// One row of the report; GetAll fills EmployeeMapped, GroupName, Status, PreapreVal,
    /// DatePassed and EmployeeId.
    /// </summary>
    public class ProfileStudyInfo
    {
        /// <summary>
        /// Id of the live Employee row, even when the name fields come from the cached snapshot.
        /// </summary>
        public Guid EmployeeId { get; set; }
        public string EmployeeFullName { get; set; }
        public string GroupName { get; set; }
        public string Positions { get; set; }
        public string CompanyName { get; set; }
        public ProfileStudyStatus Status { get; set; }
        /// <summary>
        /// Percentage of the profile's additional events the employee has passed, rounded down by
        /// integer division; GetAll writes 0 when the SQL yields null.
        /// </summary>
        public int PreapreVal { get; set; }
        public string StatusString { get; set; }
        /// <summary>
        /// Date of the latest closed profile result in range; null when there is none.
        /// </summary>
        public DateTime? DatePassed { get; set; }
        public string DatePassedString { get; set; }
        public string StudyTime { get; set; }
        public string StudyProgress { get; set; }

        public CachedEmployeeSchema EmployeeMapped { get; set; }

        /// <summary>
        /// Exposes EmployeeMapped through the CachedEmployee type.
        /// </summary>
        public CachedEmployee Employee => EmployeeMapped;
    }

    /// <summary>
    /// Input to GetAll: ProfileId must be nonzero and GroupIds non-empty; StartDate and EndDate are
    /// inclusive bounds on attempt, event, preparation and result timestamps.
    /// </summary>
    public class ProfileStudyFilter
    {
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public ICollection<int> GroupIds { get; set; }
        public int ProfileId { get; set; }
    }

    public class DisconnectedProfileStatusByGroups
    {
        private readonly INativeDbConnection _nativeDbConnection;

        public DisconnectedProfileStatusByGroups(INativeDbConnection nativeDbConnection)
        {
            _nativeDbConnection = nativeDbConnection;
        }

        /// <summary>
        /// Returns one entry per active employee in the groups, including those with no activity
        /// (status 0), because every other CTE is left-joined to the employee list.
        /// </summary>
        public ICollection<ProfileStudyInfo> GetAll(ProfileStudyFilter filter)
        {
            var queryParams = new Dictionary<string, object>();

            // Both checks run before any SQL is built, and each exception message is just the
            // property name.
            if (filter.ProfileId == 0)
            {
                throw new ArgumentException(nameof(filter.ProfileId));
            }

            if (filter.GroupIds == null || !filter.GroupIds.Any())
            {
                throw new ArgumentException(nameof(filter.GroupIds));
            }

            // These keys match the placeholders in the SQL; StartDate is bound as @dateForm.
            queryParams.Add("@profileId", filter.ProfileId);
            queryParams.Add("@dateForm", filter.StartDate);
            queryParams.Add("@dateTo", filter.EndDate);

            // Builds one placeholder per group id for the IN list, so three groups give
            // "@gId0,@gId1,@gId2"; the loop below binds the ids in the same enumeration order.
            var groupsParams = string.Join(",", Enumerable.Range(0, filter.GroupIds.Count).Select(i => $"@gId{i}")) ?? "";
            var paramIndex = 0;

            foreach (var id in filter.GroupIds)
            {
                queryParams.Add($"gId{paramIndex++}", id);
            }

            // Each CTE is narrowed to the employees in groupEmployee. employeeAttempts keeps each
            // employee's latest undeleted attempt on a course matched to the profile's materials,
            // and employeeEvents counts the distinct additional events each employee passed with
            // non-blank settings. lse keeps the latest closed profile result, and employePrepare
            // marks started preparation. prepareStatus turns the event count into a percentage
            // with integer division, so 2 of 3 events gives 200 / 3 = 66. It is empty when the
            // profile has no such events, and GREATEST keeps the divisor at least 1.
            var query = $@"WITH courses AS (
  SELECT *
    FROM profilecourse p 
   WHERE p.profileid = @profileId
),
employeeAppointments AS (
  SELECT ae.employeeid, 
         string_agg(COALESCE(a.""name"", ''), ', ') AS AppointmentName
    FROM appointment___employee ae
    JOIN appointment a ON a.id = ae.appointmentid
   WHERE a.isactive
   GROUP BY ae.employeeid
),
groupEmployee AS (
  SELECT e.id, 
         e.groupId,
         e.name,
         e.surname,
         e.givenname,
         g.""name"" AS gname,
         ea.AppointmentName AS positions,
         c.""name"" AS cname,
         e.additionalproperty_0,
         e.additionalproperty_1,
         e.additionalproperty_2,
         e.additionalproperty_3,
         e.additionalproperty_4
    FROM Employee e
    JOIN ""group"" g ON e.groupId = g.id
    LEFT JOIN employeeAppointments ea ON ea.employeeid = e.id
    LEFT JOIN company c ON c.id = e.companyid 
   WHERE e.IsActive = true 
     AND e.GroupId IN ({groupsParams})
),
employeeAttempts AS (
  SELECT DISTINCT ON (a.concreteemployeeid) a.concreteemployeeid, a.employeeid, a.id, a.groupid, a.maincompanyid
    FROM attempts a, cachedcourses c, courses cc
   WHERE EXISTS (SELECT 1 FROM groupEmployee WHERE id = a.concreteemployeeid )
     AND a.courseid = c.id 
     AND c.uniqueid = cc.materialid
     AND a.starttime >= @dateForm
     AND a.starttime <= @dateTo
     AND a.isdeleted = FALSE
   ORDER BY a.concreteemployeeid, a.starttime DESC, a.attempttype
),
allProfileEvents AS (
  SELECT count(*) AS cnt
    FROM additionalevent___profile ap, additionalevent a
   WHERE ap.profileid = @profileId
     AND a.id = ap.additionaleventid
     AND a.""type"" = 'RequiredPreparationConfirmation'
     GROUP BY ap.profileid
),
employeeEvents AS (
  SELECT concreteemployeeid, count(*) AS cnt, max(cachedemployeeid) filter (where rn = 1) AS cachedemployeeid
    FROM (
      SELECT DISTINCT ON (aer.concreteemployeeid, aer.concreteadditionalevent) aer.concreteemployeeid, aer.cachedemployeeid, row_number() over (partition by aer.concreteemployeeid order by aer.""timestamp"" desc, aer.id desc) as rn
	    FROM additionaleventresults aer
	   WHERE aer.concreteprofileid = @profileId      
	     AND EXISTS (SELECT 1 FROM groupEmployee WHERE id = aer.concreteemployeeid )
	     AND aer.""timestamp"" >=  @dateForm
	     AND aer.""timestamp"" <= @dateTo
	     AND aer.jsonsettings IS NOT NULL
         AND trim(aer.jsonsettings) != ''
	     AND aer.ispassed
	   ORDER BY aer.concreteemployeeid, aer.concreteadditionalevent, aer.""timestamp"" DESC, aer.id DESC
    ) t
    GROUP BY concreteemployeeid
),
prepareStatus AS (
  SELECT ee.*, round(100 * ee.cnt / GREATEST(ape.cnt, 1))::int AS val
    FROM allProfileEvents ape, employeeEvents ee 
   WHERE ee.concreteemployeeid IS NOT NULL
),
employePrepare AS (
  SELECT DISTINCT employeeid
    FROM preparationmonitoringresults pmr
   WHERE EXISTS (SELECT 1 FROM groupEmployee WHERE id = pmr.employeeid)
     AND pmr.startpreparationdate >= @dateForm
     AND pmr.startpreparationdate <= @dateTo
),
lse AS (
  SELECT DISTINCT ON (pr.concreteemployeeid) pr.concreteemployeeid, pr.id, pr.employeeid, pr.groupId, pr.datepassed, pr.ispassed
    FROM profileresults pr
   WHERE pr.isdeleted = FALSE
     AND pr.isclosed = TRUE
     AND pr.datepassed >= @dateForm
     AND pr.datepassed <= @dateTo
     AND EXISTS (SELECT 1 FROM groupEmployee WHERE id = pr.concreteemployeeid )
     AND pr.concreteprofileid = @profileId
   ORDER BY pr.concreteemployeeid, pr.""timestamp"" DESC, pr.id DESC
),
preparedData AS (
  SELECT ge.*,  
         CASE WHEN lse.id IS NOT NULL AND lse.ispassed IS NOT FALSE THEN 1
              WHEN lse.id IS NOT NULL AND lse.ispassed = FALSE THEN 2
              WHEN ea.id IS NOT NULL THEN 3
              WHEN ape.cnt IS NOT NULL AND ps.val = 100 THEN 4
              WHEN ape.cnt IS NOT NULL AND ps.concreteemployeeid IS NOT NULL THEN 5
              WHEN ep.employeeid IS NOT NULL THEN 6
              ELSE 0
         END AS status,
         CASE WHEN lse.id IS NOT NULL THEN lse.employeeid
              WHEN ea.id IS NOT NULL THEN ea.employeeid
              WHEN ps.concreteemployeeid IS NOT NULL THEN ps.cachedemployeeid
              ELSE null
         END AS employeeid,
         CASE WHEN lse.id IS NOT NULL THEN lse.groupId
              WHEN ea.id IS NOT NULL THEN ea.groupId
              ELSE null
         END AS cgroupId,
         CASE WHEN lse.id IS NOT NULL THEN null
              WHEN ea.id IS NOT NULL THEN ea.maincompanyid
              ELSE null
         END AS maincompanyid,
         lse.datepassed,
         ps.val AS preapreVal
    FROM groupEmployee ge
    LEFT JOIN lse ON lse.concreteemployeeid = ge.id
    LEFT JOIN prepareStatus ps ON ps.concreteemployeeid = ge.id
    LEFT JOIN employeeAttempts ea ON ea.concreteemployeeid = ge.id
    LEFT JOIN employePrepare ep ON ep.employeeid = ge.id
    LEFT JOIN allProfileEvents ape ON true
 )
 SELECT CASE WHEN ce.id IS NULL THEN pd.name
             ELSE ce.name
        END AS name,
        CASE WHEN ce.id IS NULL THEN pd.surname
             ELSE ce.surname
        END AS surname,
        CASE WHEN ce.id IS NULL THEN pd.givenname
             ELSE ce.thirdname
        END AS thirdname,
        COALESCE(cg.""name"", pd.gname) AS groupName,
        CASE WHEN ce.id IS NOT NULL THEN ce.positions
             ELSE pd.positions
        END AS postitions,
        CASE WHEN ce.id IS NOT NULL THEN COALESCE(mcc.""name"", cc.""name"")
             ELSE pd.cname
        END AS companyName,
        pd.status,
        pd.preapreVal,
        pd.datepassed,
        pd.id,
        CASE WHEN ce.id IS NULL THEN pd.additionalproperty_0
             ELSE ce.additionalproperty_0
        END AS additionalproperty_0,
        CASE WHEN ce.id IS NULL THEN pd.additionalproperty_1
             ELSE ce.additionalproperty_1
        END AS additionalproperty_1,
        CASE WHEN ce.id IS NULL THEN pd.additionalproperty_2
             ELSE ce.additionalproperty_2
        END AS additionalproperty_2,
        CASE WHEN ce.id IS NULL THEN pd.additionalproperty_3
             ELSE ce.additionalproperty_3
        END AS additionalproperty_3,
        CASE WHEN ce.id IS NULL THEN pd.additionalproperty_4
             ELSE ce.additionalproperty_4
        END AS additionalproperty_4
   FROM preparedData pd
   LEFT JOIN cachedemployees ce ON pd.employeeid = ce.id
   LEFT JOIN cachedgroups cg ON pd.cgroupId = cg.id
   LEFT JOIN cachedcompanies cc ON ce.companyid = cc.id
   LEFT JOIN cachedcompanies mcc ON pd.maincompanyid = mcc.id
";
            // The SQL CASE sets status codes in priority order: 1 for a passed or null-flagged
            // closed result, 2 for a failed one, 3 for an attempt, 4 for a preparation value of
            // 100, 5 for some confirmations, 6 for started preparation, else 0. Columns are read
            // by position: 0-2 names, 3 group, 4 positions, 5 company, 6 status, 7 percentage, 8
            // pass date, 9 Employee id and 10-14 extra properties. Name and property fields fall
            // back to string.Empty or null only where IsDBNull is checked.
            return _nativeDbConnection.GetList(query, queryParams, reader => new ProfileStudyInfo
            {
                EmployeeMapped = new CachedEmployeeSchema
                {
                    Name = reader.GetString(0),
                    Surname = reader.GetString(1),
                    ThirdName = !reader.IsDBNull(2) ? reader.GetString(2) : null,
                    CompanyMapped = new CachedCompanySchema { Name = !reader.IsDBNull(5) ? reader.GetString(5) : null },
                    Positions = !reader.IsDBNull(4) ? reader.GetString(4) : null,
                    AdditionalProperty_0 = !reader.IsDBNull(10) ? reader.GetString(10) : string.Empty,
                    AdditionalProperty_1 = !reader.IsDBNull(11) ? reader.GetString(11) : string.Empty,
                    AdditionalProperty_2 = !reader.IsDBNull(12) ? reader.GetString(12) : string.Empty,
                    AdditionalProperty_3 = !reader.IsDBNull(13) ? reader.GetString(13) : string.Empty,
                    AdditionalProperty_4 = !reader.IsDBNull(14) ? reader.GetString(14) : string.Empty,
                }, 
                GroupName = reader.GetString(3),
                Status = (ProfileStudyStatus)reader.GetInt32(6),
                PreapreVal = !reader.IsDBNull(7) ? reader.GetInt32(7) : 0,
                DatePassed = !reader.IsDBNull(8) ? (DateTime?)(reader.GetDateTime(8)) : null,
                EmployeeId = reader.GetGuid(9)
            }).ToList();
        }
    }
}
