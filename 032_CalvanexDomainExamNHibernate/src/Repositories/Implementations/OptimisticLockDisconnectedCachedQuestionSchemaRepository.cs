/*
 * Adds one cached question row through a parameterized INSERT. If a row with the same unique id
 * and topic id already exists, the INSERT does nothing, so running it again for the same question
 * leaves the table unchanged.
 */
using Calvanex.Domain.Exam.NHibernate.Schema;
using JALNOTIX.Core.Data;
using System;
using System.Collections.Generic;

namespace Calvanex.Domain.Exam.NHibernate.Repositories.Implementations
{

    /// <summary>
    /// OptimisticLockDisconnectedCachedQuestionSchemaRepository class.
    /// </summary>
    public class OptimisticLockDisconnectedCachedQuestionSchemaRepository : IOptimisticLockDisconnectedCachedQuestionSchemaRepository
    {
        private readonly INativeDbConnection _nativeDbConnection;

        /// <summary>
        /// Initializes a new instance of the <see cref="OptimisticLockDisconnectedCachedQuestionSchemaRepository"/> class.
        /// </summary>
        /// <param name="nativeDbConnection">Represents a native database connection.</param>
        public OptimisticLockDisconnectedCachedQuestionSchemaRepository(INativeDbConnection nativeDbConnection)
        {
            _nativeDbConnection = nativeDbConnection;
        }

        /// <summary>
        /// Inserts the specified entity.
        /// </summary>
        /// <param name="entity">Represents entity.</param>
        public void Insert(CachedQuestionSchema entity)
        {
            // A missing or whitespace-only image is stored as SQL NULL instead of an empty string.
            var questionMainImg = string.IsNullOrWhiteSpace(entity.QuestionMainImg) ? (object)DBNull.Value : entity.QuestionMainImg;

            // The answer type is stored as the text of its ToString. TopicMapped must not be null,
            // because its Id is read here.
            var parameters = new Dictionary<string, object>
            {
                { "@uniqueId", entity.UniqueId },
                { "@answertype", entity.AnswerType.ToString() },
                { "@text", entity.Text },
                { "@questionmainimg", questionMainImg },
                { "@topicid", entity.TopicMapped.Id },
            };

            // ON CONFLICT on the constraint over uniqueid and topicid quietly skips a duplicate
            // instead of raising an error.
            var query = $@"
INSERT INTO cachedquestions(uniqueid, answertype, text, questionmainimg, topicid)
VALUES(@uniqueId, @answertype, @text, @questionmainimg, @topicid)
ON CONFLICT ON CONSTRAINT cachedquestions_uniqueid_topicid_key DO NOTHING;";

            _nativeDbConnection.ExecuteUpdate(query, parameters);
        }
    }

}
