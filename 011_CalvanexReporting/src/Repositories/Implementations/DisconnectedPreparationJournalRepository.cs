/*
 * Reads preparation monitoring records for reports with hand-built SQL run on a native connection,
 * in two shapes: a paged journal that groups each employee's preparation date ranges, and a flat
 * protocol list with one row per record plus employee, company and group details. Both GetAll
 * overloads take their filtering from the same helpers. BuildJoinClause adds the joins that the
 * filter conditions refer to, and BuildWhereClauses fills a shared parameter dictionary and
 * returns an employee-level condition and a record-level condition. The journal is paged by
 * employee through BuildLimitClause, while the protocol is sliced by row through BuildRangeClause.
 */
using Calvanex.Reporting.Entities;
using JALNOTIX.Core.Data;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using JALNOTIX.Core.Data.NHibernate;

namespace Calvanex.Reporting.Repositories.Implementations
{
	public class DisconnectedPreparationJournalRepository : BaseDisconnectedEntityRepository<int>, IDisconnectedPreparationJournalRepository
	{
		/// <summary>
		/// Column ordinals read by the reader callbacks; they must match the SELECT lists of both
		/// queries. Positions 1 to 4 mean the same in both, and 5 to 13 exist only in the protocol
		/// query.
		/// </summary>
		private const int employeeId = 1;
		private const int startPreparationDate = 2;
		private const int endPreparationDate = 3;
		private const int employeeFullName = 4;
		private const int companyName = 5;
		private const int placementName = 6;
		private const int appointmentName = 7;
		private const int employeeNumber = 8;
		private const int groupName = 9;
		private const int birthday = 10;
		private const int email = 11;
		private const int snils = 12;
		private const int companyInn = 13;
		/// <summary>
		/// In the journal query the first column of the first row holds the employee count; on
		/// every later row the same position holds pmr.id, which is never read.
		/// </summary>
		private const int totalCountIndex = 0;

		/// <summary>
		/// The table name given to the base constructor is the same table that the EXISTS
		/// subqueries name directly.
		/// </summary>
		public DisconnectedPreparationJournalRepository(INativeDbConnection nativeDbConnection)
			: base(nativeDbConnection, "preparationmonitoringresults")
		{
		}

		/// <summary>
		/// Returns one journal per employee on the requested page, each with all of that employee's
		/// matching date ranges, and Count set to the number of matching employees rather than
		/// rows.
		/// </summary>
		public PreparationJournalResult GetAll(PreparationJournalFilter filter)
		{
			var parameters = new Dictionary<string, object>();

			var whereClauses = BuildWhereClauses(filter, parameters);

			// filteredEmployee keeps employees with at least one matching record, and
			// limitedEmployee takes one page of them by name. The count row is UNION ALLed first,
			// and NULLS FIRST on employeeid keeps it first. Ordering by employeeid also keeps each
			// employee's rows adjacent, which the grouping below relies on.
			string query = $@"
WITH filteredEmployee AS (
    SELECT
        e.id,
        (e.Surname || ' ' || e.Name || COALESCE(' ' || e.GivenName::text, '') ) as employeeFullName
    FROM employee e
    WHERE EXISTS (
        SELECT 1 
        FROM preparationmonitoringresults pmr 
            {BuildJoinClause(filter)}
        WHERE pmr.employeeid = e.id 
            {whereClauses.EmployeeClause}
    )
),
limitedEmployee AS (
    SELECT
        id,
        employeeFullName
    FROM filteredEmployee
    ORDER BY employeeFullName
    {BuildLimitClause(filter)}
)

SELECT
    COUNT(*) AS total_count,
    NULL AS employeeid,
    NULL AS startpreparationdate,
    NULL AS endpreparationdate,
    NULL AS employeeFullName
FROM filteredEmployee

UNION ALL

SELECT
    pmr.id,
    pmr.employeeid,
    pmr.startpreparationdate,
    pmr.endpreparationdate,
    fe.employeeFullName
FROM {_table} pmr
JOIN limitedEmployee fe ON fe.id = pmr.employeeid
    {whereClauses.PreparationMonitoringResultsClause}
ORDER BY
	employeeid NULLS FIRST;
";

			// -1 marks that the count row has not been read yet; COUNT(*) always yields a row, so
			// the first callback call replaces it.
			var totalCount = -1;

			// Guid.Empty means no employee group is open yet, so nothing is added on the first
			// change of employee.
			var currentEmployeeId = Guid.Empty;
			var currentPreparationJournal = new PreparationJournal();
			var results = new List<PreparationJournal>();

			_ = _nativeDbConnection.GetList(
				query,
				parameters,
				reader =>
				{
					if (totalCount < 0)
					{
						totalCount = reader.GetInt32(totalCountIndex);
						return 0;
					}

					var rowEmployeeId = reader.GetGuid(employeeId);

					// Each change of employee id closes the previous group; this only works
					// because the SQL sorts rows by employeeid.
					if (currentEmployeeId != rowEmployeeId)
					{
						if (currentEmployeeId != Guid.Empty)
							results.Add(currentPreparationJournal);

						currentEmployeeId = rowEmployeeId;
						currentPreparationJournal = new PreparationJournal
						{
							EmployeeId = currentEmployeeId,
							EmployeeFullName = reader.GetString(employeeFullName)
						};
					}

					// An open-ended preparation has a NULL end date and is stored as a pair with a
					// null second value.
					currentPreparationJournal.PreparationDatePairs.Add((
						reader.GetDateTime(startPreparationDate),
						reader.IsDBNull(endPreparationDate) ? (DateTime?)null : reader.GetDateTime(endPreparationDate)));

					return 0;
				}).ToList();
				
			// The last group is never closed inside the callback, so it is added here; with no
			// record rows the list stays empty.
			if (currentEmployeeId != Guid.Empty)
				results.Add(currentPreparationJournal);

			// Rows arrive sorted by employee id, so journals are re-sorted by full name to match
			// the page order chosen in limitedEmployee.
			return new PreparationJournalResult
			{
				PreparationJournals = results.OrderBy(j => j.EmployeeFullName).ToList(),
				Count = totalCount
			};
		}

		/// <summary>
		/// Returns one protocol row per matching preparation record, with the employee's details
		/// attached. The filter goes through the same join and where builders as the journal, and
		/// BuildRangeClause slices the rows rather than employees.
		/// </summary>
		public ICollection<PreparationJournalProtocol> GetAll(PreparationJournalProtocolFilter filter)
		{
			var parameters = new Dictionary<string, object>();

			var whereClauses = BuildWhereClauses(filter, parameters);

			// Joining appointment___employee can repeat a record once per appointment; the GROUP
			// BY collapses those copies and STRING_AGG merges the names into one sorted,
			// comma-separated string. The ORDER BY ends with pmr.id so the row order, and so each
			// OFFSET slice, is stable.
			var query = $@"
WITH filteredEmployee AS (
    SELECT
        e.id,
        (e.Surname || ' ' || e.Name || COALESCE(' ' || e.GivenName::text, '') ) as employeeFullName,
        e.""number"",
        e.companyid,
        e.placementid,
        e.groupid, 
        e.birthday,
        e.email,
        e.snils 
    FROM employee e
    WHERE EXISTS (
        SELECT 1 
        FROM preparationmonitoringresults pmr 
            {BuildJoinClause(filter)}
        WHERE pmr.employeeid = e.id 
            {whereClauses.EmployeeClause}
    )
)
SELECT
    pmr.id,
    pmr.employeeid,
    pmr.startpreparationdate,
    pmr.endpreparationdate,
    fe.employeeFullName,
    c.""name"",
    p.""name"",
    STRING_AGG(a.""name"", ', ' ORDER BY a.""name"") AS appointment_names,
    fe.""number"",
    g.""name"",
    fe.birthday,
    fe.email,
    fe.snils,
    c.inn
FROM {_table} pmr
JOIN filteredEmployee fe ON fe.id = pmr.employeeid
LEFT JOIN company c ON c.id = fe.companyid
LEFT JOIN placement p ON p.id = fe.placementid
LEFT JOIN appointment___employee ae ON ae.employeeid = pmr.employeeid
LEFT JOIN appointment a ON a.id = ae.appointmentid
LEFT JOIN ""group"" g ON g.id = fe.groupid 
    {whereClauses.PreparationMonitoringResultsClause}
GROUP BY
    fe.id,
    pmr.id,
    pmr.employeeid,
    pmr.startpreparationdate,
    pmr.endpreparationdate,
    fe.employeeFullName,
    c.""name"",
    p.""name"",
    fe.""number"",
    g.""name"",
    fe.birthday,
    fe.email,
    fe.snils,
    c.inn
ORDER BY fe.employeeFullName, fe.id, pmr.startpreparationdate DESC, pmr.id
{BuildRangeClause(filter)};
";
			var results = new List<PreparationJournalProtocol>();

			_ = _nativeDbConnection.GetList(
				query,
				parameters,
				reader =>
				{
					// Every column except the full name and start date is read with an IsDBNull
					// check, because the LEFT JOINs and nullable employee fields can yield NULL.
					results.Add(new PreparationJournalProtocol
					{
						EmployeeId = reader.GetGuid(employeeId),
						StartPreparationDate = reader.GetDateTime(startPreparationDate),
						EndPreparationDate = reader.IsDBNull(endPreparationDate) ? (DateTime?)null : reader.GetDateTime(endPreparationDate),
						EmployeeFullName = reader.GetString(employeeFullName),
						CompanyName = !reader.IsDBNull(companyName) ? reader.GetString(companyName) : null,
						PlacementName = !reader.IsDBNull(placementName) ? reader.GetString(placementName) : null,
						AppointmentNames = !reader.IsDBNull(appointmentName) ? reader.GetString(appointmentName) : null,
						Number = !reader.IsDBNull(employeeNumber) ? reader.GetString(employeeNumber) : null,
						GroupName = !reader.IsDBNull(groupName) ? reader.GetString(groupName) : null,
						Birthday = reader.IsDBNull(birthday) ? (DateTime?)null : reader.GetDateTime(birthday),
						Email = !reader.IsDBNull(email) ? reader.GetString(email) : null,
						Snils = !reader.IsDBNull(snils) ? reader.GetString(snils) : null,
						CompanyInn = !reader.IsDBNull(companyInn) ? reader.GetString(companyInn) : null,
					});
					return 0;
				}).ToList();

			return results.ToList();
		}

		/// <summary>
		/// Each join here is added under the same condition that makes BuildWhereClauses refer to
		/// its alias (c, p, ae, se). The two methods must change together, or the SQL will name an
		/// alias that is not joined. The joins run inside the EXISTS subquery, so they only narrow
		/// the employees.
		/// </summary>
		private string BuildJoinClause(PreparationJournalFilter filter)
		{
			var joins = new Collection<string>();

			if (!string.IsNullOrEmpty(filter.CompanyName))
			{
				joins.Add("JOIN company c ON c.id = e.companyid");
			}

			if (!string.IsNullOrEmpty(filter.PlacementName))
			{
				joins.Add("JOIN placement p ON p.id = e.placementid");
			}

			if (!string.IsNullOrEmpty(filter.AppointmentIds))
			{
				joins.Add("JOIN appointment___employee ae ON ae.employeeid = e.id");
			}

			if (!string.IsNullOrEmpty(filter.StudyFlowIds) || (filter.StudyFlowIdsForUser != null && filter.StudyFlowIdsForUser.Any()))
			{
				joins.Add("JOIN studyflow___employee se ON se.employeeid = e.id");
			}

			return string.Join(Environment.NewLine, joins);
		}

		/// <summary>
		/// Returns a condition for the EXISTS subquery that starts with "AND ", and a condition for
		/// the outer record query that starts with "WHERE " or is empty. Only the date filter goes
		/// into both; every other filter only picks employees.
		/// </summary>
		private (string EmployeeClause, string PreparationMonitoringResultsClause) BuildWhereClauses(PreparationJournalFilter filter, IDictionary<string, object> queryParams)
		{
			var employeeWhereSql = new Collection<string>();

			var preparationMonitoringResultsWhereSql = new Collection<string>();

			// This always-present condition is why EmployeeClause is never empty and can be
			// appended right after "WHERE pmr.employeeid = e.id".
			employeeWhereSql.Add("e.isActive = true");

			if (filter.DateBegin.HasValue && filter.DateEnd.HasValue)
			{
				// This keeps records whose period overlaps the chosen days. With DateBegin 1 March
				// and DateEnd 31 March, @DateEnd becomes 1 April 00:00, so a record starting 31
				// March at 15:00 or still open counts, and one that ended 28 February does not.
				var filterExpression = "(pmr.startPreparationDate < @DateEnd AND (pmr.endpreparationdate IS NULL OR pmr.endpreparationdate >= @DateBegin))";

				employeeWhereSql.Add(filterExpression);

				preparationMonitoringResultsWhereSql.Add(filterExpression);

				queryParams.Add("DateBegin", filter.DateBegin.Value);
				queryParams.Add("DateEnd", filter.DateEnd.Value.AddDays(1));
			}

			if (!string.IsNullOrWhiteSpace(filter.EmployeeFullName))
			{
				employeeWhereSql.Add("(LOWER(((e.Surname || ' ') || e.Name) || cast(case when e.GivenName is not null then(' ' || e.GivenName) else '' end as TEXT)) like('%' || @fio || '%'))");
				queryParams.Add("fio", filter.EmployeeFullName.Trim().ToLower());
			}

			if (!string.IsNullOrWhiteSpace(filter.Number))
			{
				employeeWhereSql.Add("(LOWER(e.Number) like('%' || @Number || '%'))");
				queryParams.Add("Number", filter.Number.Trim().ToLower());
			}

			if (!string.IsNullOrEmpty(filter.SnilsValue))
			{
				employeeWhereSql.Add("(LOWER(e.Snils) like('%' || @Snils || '%'))");
				queryParams.Add("@Snils", filter.SnilsValue.Trim().ToLower());
			}

			if (!string.IsNullOrEmpty(filter.CompanyName))
			{
				employeeWhereSql.Add("(LOWER(c.Name) like('%' || @companyName || '%'))");
				queryParams.Add("@CompanyName", _nativeDbConnection.EscapeSymbolsForSQLParameter(filter.CompanyName.ToLower()));
			}

			if (!string.IsNullOrEmpty(filter.PlacementName))
			{
				employeeWhereSql.Add("(LOWER(p.Name) like('%' || @placementName || '%'))");
				queryParams.Add("@PlacementName", _nativeDbConnection.EscapeSymbolsForSQLParameter(filter.PlacementName.ToLower()));
			}

			// Ids are joined by '_'. For "3_7" this adds @aId0=3 and @aId1=7 and the condition
			// "(ae.AppointmentId IN (@aId0,@aId1))"; a part that is not a number makes int.Parse
			// throw.
			var aIds = string.IsNullOrWhiteSpace(filter.AppointmentIds) ? new List<int>() : filter.AppointmentIds.Split(new[] { '_' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToList();

			if (aIds != null && aIds.Any())
			{
				var i = 0;

				foreach (var aId in aIds)
				{
					queryParams.Add($"@aId{i++}", aId);
				}

				employeeWhereSql.Add($"(ae.AppointmentId IN ({string.Join(",", Enumerable.Range(0, aIds.Count).Select(j => $"@aId{j}"))}))");
			}

			// Explicit GroupIds are narrowed to the user's group list. When GroupIds is empty, the
			// user's list is used.
			var gIds = string.IsNullOrWhiteSpace(filter.GroupIds) ? filter.GroupIdsForUser : filter.GroupIds.Split(new[] { '_' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToList();

			if (!string.IsNullOrWhiteSpace(filter.GroupIds) && filter.GroupIdsForUser != null && filter.GroupIdsForUser.Any())
			{
				gIds = filter.GroupIdsForUser.Intersect(gIds).ToList();

				if (!gIds.Any())
					employeeWhereSql.Add("false");
			}

			if (gIds != null && gIds.Any())
			{
				var i = 0;

				foreach (var gId in gIds)
				{
					queryParams.Add($"@gId{i++}", gId);
				}

				employeeWhereSql.Add($"(e.GroupId IN ({string.Join(",", Enumerable.Range(0, gIds.Count).Select(j => $"@gId{j}"))}))");
			}

			// Study flow ids are Guids separated by "#*#", and Guid.Parse throws on a malformed
			// part.
			var sIds = string.IsNullOrWhiteSpace(filter.StudyFlowIds) ? new List<Guid>() : filter.StudyFlowIds.Split(new[] { "#*#" }, StringSplitOptions.RemoveEmptyEntries).Select(Guid.Parse).ToList();

			// A non-empty user list caps the result. With no explicit ids the user's whole list is
			// used, and an empty intersection adds "false" so no employee matches.
			if (filter.StudyFlowIdsForUser != null && filter.StudyFlowIdsForUser.Any())
			{
				sIds = sIds.Any() ? filter.StudyFlowIdsForUser.Intersect(sIds).ToList() : filter.StudyFlowIdsForUser.ToList();

				if (!sIds.Any())
					employeeWhereSql.Add("false");
			}

			if (sIds != null && sIds.Any())
			{
				var i = 0;
				foreach (var sId in sIds)
				{
					queryParams.Add($"@sId{i++}", sId);
				}

				employeeWhereSql.Add($"(se.StudyflowId IN ({string.Join(",", Enumerable.Range(0, sIds.Count).Select(j => $"@sId{j}"))}))");
			}

			return (
				employeeWhereSql.Count > 0 ? "AND " + string.Join(" AND ", employeeWhereSql) : string.Empty,
				preparationMonitoringResultsWhereSql.Count > 0 ? "WHERE " + string.Join(" AND ", preparationMonitoringResultsWhereSql) : string.Empty);
		}

		/// <summary>
		/// Pages are 1-based: CurrentPage 3 with PageSize 20 gives OFFSET 40 FETCH NEXT 20, applied
		/// to employees, not records. Without both values every employee is returned.
		/// </summary>
		private static string BuildLimitClause(PreparationJournalFilter filter)
		{
			return (filter.PageSize.HasValue && filter.CurrentPage.HasValue)
				? $"OFFSET {(filter.CurrentPage.Value - 1) * filter.PageSize.Value} ROWS FETCH NEXT {filter.PageSize.Value} ROWS ONLY"
				: string.Empty;
		}

		/// <summary>
		/// RangeBegin and RangeEnd are 1-based inclusive row numbers: 11 and 20 give OFFSET 10
		/// FETCH NEXT 10. A RangeBegin of 0 or less starts at the first row, and a RangeEnd of 0 or
		/// less fetches no rows.
		/// </summary>
		private static string BuildRangeClause(PreparationJournalProtocolFilter filter)
		{
			if (filter.RangeBegin != null && filter.RangeEnd != null)
			{
				var offset = filter.RangeBegin > 0 ? filter.RangeBegin - 1 : 0;
				var take = filter.RangeEnd > 0 ? filter.RangeEnd - offset : 0;

				return $"OFFSET {offset} ROWS FETCH NEXT {take} ROWS ONLY";
			}

			return string.Empty;
		}
	}
}
