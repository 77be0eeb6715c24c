/*
 * Computes two percentage ratings and a rank for one worker from the last 30 days of answers and
 * returns them as one WorkerRatingData.
 */
using System.Collections.Generic;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;

namespace Calvanex.Briefing.Domain.Repositories
{
	public class DisconnecetedWorkerRatingRepository
		: BaseDisconnectedEntityRepository<WorkerRatingData>, IReadOnlyDisconnectedEntityRepositoryWithParams<WorkerRatingData, int>
	{
		public DisconnecetedWorkerRatingRepository(INativeDbConnection nativeDbConnection)
			: base(nativeDbConnection, "GivenAnswer") { }

		public ICollection<WorkerRatingData> GetAll(int workerId)
		{
			// For each worker's passed tests, globalRating is tests × 100 / total attempts, where
			// one test's attempts are its highest AttemptNumber + 1. For example, tests with
			// maxima 0 and 1 give 2 × 100 / 3 = 66. All workers are dense-ranked before the row
			// for workerId is picked. personalRating is first-attempt correct answers × 100 / all
			// answers, or 0 when there are none.
			var selectQuery = $@"
WITH answers AS (
	SELECT
		w.Id,
		ga.AttemptNumber,
		btr.TestUniqueId,
		btr.ispassed,
		ga.id AS gid,
		ga.iscorrect
	FROM
		GivenAnswer AS ga
	INNER JOIN BriefingTestResult AS btr ON
		ga.BriefingTestResultId = btr.Id
	INNER JOIN Worker AS w ON
		btr.WorkerId = w.Id
	WHERE
		ga.IsAnswered = TRUE
		AND ga.QuestionText IS NOT NULL
		AND ga.QuestionTextHash IS NOT NULL
		AND (date(btr.ActualDate))::timestamp >= (NOW() - INTERVAL '1' DAY * 30)
		AND (date(btr.ActualDate))::timestamp <= NOW()
),
globalRating AS (
	SELECT
		r.rating,
		rank_number
	FROM
		(
		SELECT 
			t.*, 
			DENSE_RANK () OVER (
			ORDER BY t.rating DESC) rank_number
		FROM
			(
			SELECT
				id,
				floor(count(*)* 100 / SUM(attemptCount)::NUMERIC)::integer AS rating
			FROM
				(
				SELECT
					a.Id,
					MAX(a.AttemptNumber) + 1 AS attemptCount
				FROM
					(
					SELECT
						Id,
						AttemptNumber,
						TestUniqueId
					FROM
						answers
					WHERE
						IsPassed = TRUE
					) a
				GROUP BY
					a.Id,
					a.TestUniqueId
				) g
			GROUP BY
				g.Id
			) t
		) r
	WHERE 
		id = {workerId} 
),
personalRating AS (
	SELECT
		CASE
			WHEN allAttepmts = 0 THEN 0
			ELSE floor(firstAttempts * 100 / allAttepmts) ::integer
		END AS prating
	FROM
		(
		SELECT
			COUNT(*) FILTER ( WHERE AttemptNumber = 0 AND iscorrect) AS firstAttempts,
			COUNT(*) AS allAttepmts
		FROM
			answers
		WHERE
			id = {workerId}
		) a
)
SELECT 
	prating || '#*#' ||
	COALESCE(rating::text, 'empty') || '#*#' ||
	COALESCE(rank_number::text, 'empty')
FROM personalRating LEFT join globalRating ON 1 = 1
";
			// personalRating always yields one row, and joining on 1 = 1 keeps that row when
			// globalRating is empty. In that case 'empty' maps to a rating of 0 and a rank of -1.
			return GetAll(selectQuery, properties => new WorkerRatingData
			{
				PersonalRating = int.Parse(properties[0]),
				GlobalRating = properties[1] != "empty" ? int.Parse(properties[1]) : 0,
				RankNumber = properties[2] != "empty" ? int.Parse(properties[2]) : -1
			});
		}
	}
}
