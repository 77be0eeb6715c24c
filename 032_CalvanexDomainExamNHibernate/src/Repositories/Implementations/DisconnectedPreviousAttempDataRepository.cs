/*
 * For each given attempt id, finds the latest earlier finished attempt by the same concrete
 * employee, of the same attempt type, on a course with the same course unique id. It reports that
 * attempt's id, finish time and count of incorrect answers. Ids are sent in batches, each with its
 * own numbered parameters substituted into one shared query text, and the rows of all batches are
 * appended to one list. A requested attempt whose course is in cachedcourses but has no earlier
 * match still returns a row, with null previous fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calvanex.Domain.Exam.NHibernate.Schema;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;

namespace Calvanex.Domain.Exam.NHibernate.Repositories.Implementations
{
    public class PreviousAttemptInfoResult
    {
        public Guid ActualId { get; set; }
        public Guid? PreviousId { get; set; }
        public DateTime? PreviousFinishTime { get; set; }
        public int? PreviousErrorCount { get; set; }
    }

    public class DisconnectedPreviousAttempDataRepository : BaseDisconnectedEntityRepository<AttemptQuestionTaskSchema>,
        IReadOnlyDisconnectedEntityRepositoryWithParams<PreviousAttemptInfoResult, ICollection<Guid>>
    {
        public DisconnectedPreviousAttempDataRepository(INativeDbConnection nativeDbConnection)
            : base(nativeDbConnection, "attempts")
        {            
        }
        
        public ICollection<PreviousAttemptInfoResult> GetAll(ICollection<Guid> attemptIds)
        {
            var results = new List<PreviousAttemptInfoResult>();

            var batchSize = 300; //due to query compilation must exist
            // The subquery sorts candidates by finish time descending and keeps one, so the latest
            // earlier attempt wins; errorcount counts that attempt's attemptquestiontasks with
            // iscorrect false and stays NULL without a previous attempt.
            string query = @"
SELECT
    actual.id,
    previous.id,
    previous.finishtime,
    CASE WHEN previous.id IS NOT NULL
        THEN (SELECT COUNT(aqt.id) FROM attemptquestiontasks aqt WHERE aqt.attemptid = previous.id AND aqt.iscorrect = false)
        ELSE NULL
    END AS errorcount
FROM " + _table +
                " actual " +
                @"JOIN cachedcourses as c1 on c1.id = actual.courseid
LEFT JOIN " + _table + @" previous
ON previous.id = (
    SELECT DISTINCT ON (c2.uniqueid , a.concreteemployeeid, a.attempttype) a.id
    FROM " + _table + @" a
    JOIN cachedcourses as c2 on c2.id = a.courseid
    WHERE c1.uniqueid = c2.uniqueid
        AND a.concreteemployeeid = actual.concreteemployeeid
        AND a.attempttype = actual.attempttype
        AND a.isdeleted = false
        AND a.id != actual.id
        AND a.isfinished = true
        AND a.finishtime < actual.finishtime
    ORDER BY c2.uniqueid , a.concreteemployeeid, a.attempttype, a.finishtime DESC
    LIMIT 1
    )
WHERE actual.id IN (*attempts_ids_placeholder*)
";

            // Ceiling gives the batch count: 650 ids make batches of 300, 300 and 50; an empty
            // collection runs no batch and returns an empty list.
            for (int k = 0; k < Math.Ceiling((double)attemptIds.Count / batchSize); k++)
            {
                var currentBatch = attemptIds.Skip(batchSize * k).Take(batchSize);

                // A fresh dictionary per batch lets names restart at @bId0, matching the
                // placeholder list built for that batch.
                var @params = new Dictionary<string, object>();
                int number = 0;
                foreach (var attemptId in currentBatch)
                {
                    @params.Add($"@bId{number++}", attemptId);
                }

                // For three ids the placeholder becomes @bId0, @bId1, @bId2, which replaces the
                // marker inside the IN clause.
                var paramPlaceholder = (currentBatch.Count() > 0 ? string.Join(", ", Enumerable.Range(0, currentBatch.Count()).Select(index => $"@bId{index}")) : "'00000000-0000-0000-0000-000000000000'") ?? "";
                var queryWithAttemptIds = query.Replace("*attempts_ids_placeholder*", paramPlaceholder);
            
                var currentBatchResult = _nativeDbConnection
                    .GetList<PreviousAttemptInfoResult>(queryWithAttemptIds, @params, reader =>
                        new PreviousAttemptInfoResult
                        {
                            ActualId = reader.GetGuid(0),
                            PreviousId = reader.IsDBNull(1) ? ((Guid?) null) : reader.GetGuid(1),
                            PreviousFinishTime = reader.IsDBNull(2) ? ((DateTime?) null) : reader.GetDateTime(2),
                            PreviousErrorCount = reader.IsDBNull(3) ? ((int?) null) : reader.GetInt32(3),
                        })
                    .ToList();
            
                results.AddRange(currentBatchResult);
            }

            return results;
        }
    }
}
