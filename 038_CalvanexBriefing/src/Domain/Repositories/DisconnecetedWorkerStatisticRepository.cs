/*
 * Reports attempt and error counts for each worker and passed test, along with the briefing name
 * and login evidence. GetAll builds an inner query that lists each answer with its error number
 * and appends the filter's conditions to its WHERE clause. An outer query then groups those
 * answers into one row per test and joins the columns into one string, which the mapper parses by
 * position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calvanex.Briefing.Domain.NotPersisted;
using Calvanex.Briefing.Domain.Repositories.Params;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;

namespace Calvanex.Briefing.Domain.Repositories
{
	/// <summary>
	/// One row of the worker statistic query, produced for each worker and passed test.
	/// </summary>
	public class WorkerStatisticData
	{
		public int WorkerId { get; set; }

		public string WorkerFullName { get; set; }

		public Guid TestUniqueId { get; set; }

		public DateTime TestPassedDate { get; set; }

		public string BriefingName { get; set; }

		/// <summary>
		/// Null when the login record has no evidence.
		/// </summary>
		public string Evidence { get; set; }

		/// <summary>
		/// The highest AttemptNumber among the test's answers, as returned by MAX.
		/// </summary>
		public int AttemptCount { get; set; }

		/// <summary>
		/// Sum of the per-answer error numbers: AttemptNumber for a correct answer, AttemptNumber +
		/// 1 otherwise.
		/// </summary>
		public int ErrorCount { get; set; }
	}

	public class DisconnecetedWorkerStatisticRepository
		: BaseDisconnectedEntityRepository<WorkerStatisticData>, IReadOnlyDisconnectedEntityRepositoryWithParams<WorkerStatisticData, StatisticFilter>
	{
		public DisconnecetedWorkerStatisticRepository(INativeDbConnection nativeDbConnection)
			: base(nativeDbConnection, "GivenAnswer") { }

		public ICollection<WorkerStatisticData> GetAll(StatisticFilter @params)
		{
			// The inner joins drop answers whose test lacks a worker, briefing or login record. A
			// null ThirdName adds nothing to the full name.
			var selectQuery = $@"
SELECT
    w.Id,
    w.SecondName || ' ' || w.Name || RTRIM(COALESCE((' ' || w.ThirdName)::text, '')) AS WorkerFullName,
    ga.AttemptNumber,
    (CASE (ga.IsAnswered = true AND ga.IsCorrect = true) WHEN true THEN ga.AttemptNumber ELSE ga.AttemptNumber + 1 END) AS ErrorNumber,
    btr.TestUniqueId,
    btr.ActualDate,
    (CASE WHEN COALESCE(br.AlternativeName, '') = '' THEN br.Name::text ELSE br.AlternativeName::text END) AS Briefing,
    lr.Evidence
FROM {_table} as ga
INNER JOIN BriefingTestResult AS btr ON ga.BriefingTestResultId = btr.Id
INNER JOIN Worker AS w ON btr.WorkerId = w.Id
INNER JOIN Briefing AS br ON btr.BriefingId = br.Id
INNER JOIN LoginResult AS lr ON btr.LoginId = lr.Id
WHERE
    btr.IsPassed = true 
    AND ga.IsAnswered = true 
    AND ga.QuestionText IS NOT NULL 
    AND ga.QuestionTextHash IS NOT NULL";
			var briefingTypes = new List<string>();
			if (@params.ShowPreshiftBriefings)
				briefingTypes.Add($"'{BriefingType.Preshift}'");

			if (@params.ShowWorkplaceBriefings)
			{
				briefingTypes.Add($"'{BriefingType.Primary}'");
				briefingTypes.Add($"'{BriefingType.Repeated}'");
				briefingTypes.Add($"'{BriefingType.Unscheduled}'");
				briefingTypes.Add($"'{BriefingType.Directed}'");
				briefingTypes.Add($"'{BriefingType.UnscheduledInstructionSetWithTest}'");
			}

			// With no briefing type selected nothing can match, so the database is not queried.
			if (briefingTypes.Count == 0)
			{
				return new List<WorkerStatisticData>();
			}

			selectQuery = $"{selectQuery} AND btr.BriefingType IN ({string.Join(",", briefingTypes)})";

			if (@params.Subdivisions != null && @params.Subdivisions.Any())
			{
				selectQuery = $"{selectQuery} AND w.SubdivisionId IN ({string.Join(", ", @params.Subdivisions)})";
			}

			if (@params.WorkShifts != null && @params.WorkShifts.Any())
			{
				selectQuery = $"{selectQuery} AND w.WorkShiftId IN ({string.Join(", ", @params.WorkShifts)})";
			}

			// Dates are cut to their day before comparing. DateTime.MinValue leaves the bound
			// open.
			if (@params.Start != DateTime.MinValue)
				selectQuery = $"{selectQuery} AND (date(btr.ActualDate))::timestamp >= '{@params.Start:yyyy-MM-dd HH:mm:ss}'";

			if (@params.End != DateTime.MinValue)
				selectQuery = $"{selectQuery} AND (date(btr.ActualDate))::timestamp <= '{@params.End:yyyy-MM-dd HH:mm:ss}'";

			if (@params.OnlyWrongAnswered)
				selectQuery = $"{selectQuery} AND (CASE (ga.IsAnswered = true AND ga.IsCorrect = true) WHEN true THEN ga.AttemptNumber ELSE ga.AttemptNumber + 1 END) > 0";

			if (@params.WorkerId != 0)
			{
				selectQuery = $"{selectQuery} AND w.Id = {@params.WorkerId}";
			}

			if (@params.Professions != null && @params.Professions.Any())
			{
				// Keeps only workers linked to at least one listed profession through
				// professionreference.
				selectQuery = $"{selectQuery} AND w.Id IN (SELECT workerid FROM professionreference WHERE professionid IN ({string.Join(",", @params.Professions)}))";
			}

			// Names are compared in trimmed "SecondName Name ThirdName" form, with quotes doubled
			// and null names treated as empty.
			selectQuery = @params.FullNames != null && @params.FullNames.Any()
				? $"{selectQuery} AND trim((w.SecondName || ' ' || w.Name || COALESCE((' ' || w.ThirdName)::text, '')), ' ') IN ({string.Join(", ", @params.FullNames.Select(n => $"'{(n ?? string.Empty).Replace("'", "''")}'"))})"
				: $"{selectQuery}";

			// ActualDate and Evidence are part of the grouping, so a test's answers merge only
			// when they share those values. A null Evidence is sent as 'empty', because || with
			// NULL would make the whole row string null.
			var query = $@"
SELECT 
	a.Id || '#*#' ||
	a.WorkerFullName || '#*#' ||
	a.TestUniqueId || '#*#' ||
	a.ActualDate || '#*#' ||
	a.Briefing || '#*#' ||
	COALESCE(a.Evidence, 'empty') || '#*#' ||
	MAX(a.AttemptNumber) || '#*#' ||
	SUM(a.ErrorNumber)
FROM ({selectQuery}) a
GROUP BY a.Id, a.WorkerFullName, a.TestUniqueId, a.ActualDate, a.Briefing, a.Evidence";

			// TestPassedDate is parsed from the database's text form of ActualDate, and the
			// 'empty' marker is turned back into null.
			return GetAll(query, properties => new WorkerStatisticData
			{
				WorkerId = int.Parse(properties[0]),
				WorkerFullName = properties[1],
				TestUniqueId = Guid.Parse(properties[2]),
				TestPassedDate = DateTime.Parse(properties[3]),
				BriefingName = properties[4],
				Evidence = properties[5] != "empty" ? properties[5] : null,
				AttemptCount = int.Parse(properties[6]),
				ErrorCount = int.Parse(properties[7])
			});
		}
	}
}
