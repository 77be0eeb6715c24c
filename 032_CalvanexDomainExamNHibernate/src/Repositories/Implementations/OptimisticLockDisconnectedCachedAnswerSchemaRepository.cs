/*
 * Inserts one cached answer with a parameterised statement. ON CONFLICT ON CONSTRAINT
 * cachedanswers_number_questionid_key DO NOTHING makes a clash on that unique constraint skip the
 * row silently instead of raising an error or updating the existing row.
 */
using System.Collections.Generic;
using JALNOTIX.Core.Data;
using Calvanex.Domain.Exam.NHibernate.Schema;

namespace Calvanex.Domain.Exam.NHibernate.Repositories.Implementations
{
    public class OptimisticLockDisconnectedCachedAnswerSchemaRepository : IOptimisticLockDisconnectedCachedAnswerSchemaRepository
    {
        private readonly INativeDbConnection _nativeDbConnection;

        public OptimisticLockDisconnectedCachedAnswerSchemaRepository(INativeDbConnection nativeDbConnection)
        {
            _nativeDbConnection = nativeDbConnection;
        }

        public void Insert(CachedAnswerSchema entity)
        {
            // QuestionMapped must be set. Only its Id is stored, and a null here throws before any
            // SQL runs.
            var param = new Dictionary<string, object>
            {
                { "@text", entity.Text },
                { "@iscorrect", entity.IsCorrect },
                { "@number", entity.Number },
                { "@questionid", entity.QuestionMapped.Id }
            };
            
            _nativeDbConnection.ExecuteUpdate(@"
INSERT INTO cachedanswers(text, iscorrect, ""number"", questionid)
VALUES(@text, @iscorrect, @number, @questionid)
ON CONFLICT ON CONSTRAINT cachedanswers_number_questionid_key DO NOTHING;", param);
        }
    }
}
