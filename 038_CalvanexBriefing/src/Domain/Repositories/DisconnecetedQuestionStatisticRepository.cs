/*
 * Ranks test questions by how many errors workers made on them and maps each result row into a
 * QuestionStatisticData. GetAll turns the filter into a chain of " AND ..." conditions, nests them
 * in an aggregate grouped by question text hash, and wraps that in an outer select that joins
 * every column into one row string. The base repository runs the text and passes the row's fields
 * to the mapper by position, so the concatenation order must match the indexes used there.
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
	public class DisconnecetedQuestionStatisticRepository
		: BaseDisconnectedEntityRepository<QuestionStatisticData>, IReadOnlyDisconnectedEntityRepositoryWithParams<QuestionStatisticData, StatisticQuestionFilter>
	{
		public DisconnecetedQuestionStatisticRepository(INativeDbConnection nativeDbConnection)
			: base(nativeDbConnection, "GivenAnswer") { }

		public ICollection<QuestionStatisticData> GetAll(StatisticQuestionFilter @params)
		{
			// Must equal the STRING_AGG delimiter in the query, because the multi-valued columns
			// are split apart again with it.
			var separator = "*##*";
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

			var useTotalStatistics = false;
			// If neither briefing group is selected, no type could match, so an empty list is
			// returned without querying.
			if (briefingTypes.Count == 0)
			{
				return new List<QuestionStatisticData>();
			}

			string query = $" AND btr.BriefingType IN ({string.Join(",", briefingTypes)})";
			if (@params.Subdivisions != null && @params.Subdivisions.Any())
			{
				query = $"{query} AND w.SubdivisionId IN ({string.Join(", ", @params.Subdivisions)})";
				// Each filter that reads columns of w sets this flag, because the Worker table and
				// its join are added to the query only when the flag is true.
				useTotalStatistics = true;
			}

			if (@params.WorkShifts != null && @params.WorkShifts.Any())
			{
				query = $"{query} AND w.WorkShiftId IN ({string.Join(", ", @params.WorkShifts)})";
				useTotalStatistics = true;
			}

			// ActualDate is cut to its day before the comparison, so an End at midnight still
			// includes tests taken later that day. DateTime.MinValue means no bound.
			if (@params.Start != DateTime.MinValue)
				query = $"{query} AND (date(btr.ActualDate))::timestamp >= '{@params.Start:yyyy-MM-dd HH:mm:ss}'";

			if (@params.End != DateTime.MinValue)
				query = $"{query} AND (date(btr.ActualDate))::timestamp <= '{@params.End:yyyy-MM-dd HH:mm:ss}'";

			// Drops answers with zero errors. A correct answer on AttemptNumber 0 scores 0 and is
			// removed, while a wrong answer on attempt 0 scores 1 and stays.
			if (@params.OnlyWrongAnswered)
				query = $"{query} AND (CASE (a.IsAnswered = true AND a.IsCorrect = true) WHEN true THEN a.AttemptNumber ELSE a.AttemptNumber + 1 END) > 0";

			if (@params.WorkerId != 0)
			{
				query = $"{query} AND w.Id = {@params.WorkerId}";
				useTotalStatistics = true;
			}

			if (@params.FullNames != null && @params.FullNames.Any())
			{
				// Matches "SecondName Name ThirdName" with spaces trimmed. Single quotes are
				// doubled and a null name becomes an empty string.
				query = $"{query} AND trim((w.SecondName || ' ' || w.Name || COALESCE((' ' || w.ThirdName)::text, '')), ' ') IN ({string.Join(", ", @params.FullNames.Select(n => string.Format("'{0}'", (n ?? string.Empty).Replace("'", "''"))))})";
				useTotalStatistics = true;
			}

			if (@params.BriefingIds != null && @params.BriefingIds.Any())
			{
				string includeUnscheduled = string.Empty;
				// The OR inside the parentheses lets every UnscheduledInstructionSetWithTest
				// result through, whatever its briefing id.
				if (@params.IncludeUnscheduledInstructionSetWithTest)
				{
					includeUnscheduled = " OR btr.BriefingType = 'UnscheduledInstructionSetWithTest'";
				}

				query = $"{query} AND (btr.BriefingId IN ({string.Join(", ", @params.BriefingIds)}){includeUnscheduled})";
			}
			else if (@params.IncludeUnscheduledInstructionSetWithTest)
			{
				// When no briefing ids are given, this flag narrows the results to that single
				// type instead of widening them.
				query = $"{query} AND btr.BriefingType = 'UnscheduledInstructionSetWithTest'";
			}

			var orderClausule = string.Empty;
			if (@params.AddOrderByQuestionText)
				orderClausule = ", QuestionText";

			// For each hash, cnt counts the answers and Errors adds AttemptNumber for a correct
			// answer or AttemptNumber + 1 otherwise. For example, one answer correct on attempt 2
			// and one wrong on attempt 0 give 2 + 1 = 3. Only answered questions from passed tests
			// that have a worker are counted, and the Limit rows with the most errors are kept.
			var selectQuery = $@"
SELECT
  BriefingIds || '#*#' ||
  BriefingNames || '#*#' ||
  BriefingTypes || '#*#' ||
  InstructionReferenceInfo || '#*#' ||
  QuestionTextHash || '#*#' ||
  QuestionText || '#*#' ||
  cnt || '#*#' ||
  AttemptNumber || '#*#' ||
  Errors
FROM (
    SELECT 
      STRING_AGG(DISTINCT btr.BriefingId::TEXT, '*##*') AS BriefingIds,
      STRING_AGG(DISTINCT CASE WHEN COALESCE(b.AlternativeName, '') = '' THEN b.Name::text ELSE b.AlternativeName::text END, '*##*') AS BriefingNames,
      STRING_AGG(DISTINCT btr.BriefingType::TEXT, '*##*') AS BriefingTypes,
      STRING_AGG(DISTINCT a.InstructionReferenceInfo::TEXT, '*##*') AS InstructionReferenceInfo,
      a.QuestionTextHash,
      MAX(QuestionText) AS QuestionText,
      COUNT(a.QuestionTextHash) AS cnt,
      SUM(a.AttemptNumber) AS AttemptNumber,
      SUM(
        CASE (a.IsAnswered = TRUE AND a.IsCorrect = TRUE)
        WHEN TRUE THEN a.AttemptNumber
        ELSE a.AttemptNumber + 1
        END
      ) AS Errors
    FROM GivenAnswer AS a, BriefingTestResult AS btr, Briefing AS b{(useTotalStatistics ? ", Worker AS w" : "")}
    WHERE 
      a.BriefingTestResultId = btr.Id
      AND btr.WorkerId IS NOT NULL
      AND a.IsAnswered = TRUE
      AND btr.IsPassed = TRUE
      AND a.QuestionText IS NOT NULL
      AND a.QuestionTextHash IS NOT NULL
      AND btr.BriefingId = b.Id
      {(useTotalStatistics ? "AND btr.WorkerId = w.Id" : "")}
      {query}
    GROUP BY a.QuestionTextHash
    ORDER BY Errors DESC{orderClausule}
    LIMIT {@params.Limit}) as res";

			// BriefingTypes are parsed by enum name, which works because the filter writes those
			// same names into the query. The numeric fields arrive as text and are parsed as
			// integers.
			return GetAll(selectQuery, properties => new QuestionStatisticData
			{
				BriefingIds = properties[0].Split(new[] { separator }, StringSplitOptions.None).Select(int.Parse).ToArray(),
				BriefingNames = properties[1].Split(new[] { separator }, StringSplitOptions.None),
				BriefingTypes = properties[2].Split(new[] { separator }, StringSplitOptions.None).Select(bt => (BriefingType)Enum.Parse(typeof(BriefingType), bt)).ToArray(),
				InstructionReferenceInfo = properties[3].Split(new[] { separator }, StringSplitOptions.None),
				QuestionTextHash = properties[4],
				QuestionText = properties[5],
				Count = int.Parse(properties[6]),
				AttemptNumber = int.Parse(properties[7]),
				Errors = int.Parse(properties[8])
			});
		}
	}
}
