/*
 * Writes cached topic rows with a native SQL insert instead of going through the ORM, skipping
 * rows that already exist for the same unique id and course.
 */
using System.Collections.Generic;
using Calvanex.Domain.Exam.NHibernate.Schema;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.Exam.NHibernate.Repositories.Implementations
{
    public class OptimisticLockDisconnectedCachedTopicSchemaRepository : IOptimisticLockDisconnectedCachedTopicSchemaRepository
    {
        private readonly INativeDbConnection _nativeDbConnection;

        public OptimisticLockDisconnectedCachedTopicSchemaRepository(INativeDbConnection nativeDbConnection)
        {
            _nativeDbConnection = nativeDbConnection;
        }

        public void Insert(CachedTopicSchema entity)
        {
            // INSERT QUERY WITH ON CONFLICT
            var cachedTopicInsertQuery = @"
INSERT INTO cachedtopics(uniqueid, name, scormscount, documentscount, courseid)
VALUES(@uniqueId, @name, @scormscount, @documentscount, @courseid)
ON CONFLICT ON CONSTRAINT cachedtopics_uniqueid_courseid_key DO NOTHING;"; // CONSTRAINTE NAME cachedtopics_uniqueId_courseId_key
            // courseid is read from CourseMapped.Id, so the entity's course must be set before
            // Insert is called.
            var cachedTopicInsertQueryParams = new Dictionary<string, object>
            {
                { "@uniqueId", entity.UniqueId },
                { "@name", entity.Name },
                { "@scormscount", entity.ScormsCount },
                { "@documentscount", entity.DocumentsCount },
                { "@courseid", entity.CourseMapped.Id }
            };
            _nativeDbConnection.ExecuteUpdate(cachedTopicInsertQuery, cachedTopicInsertQueryParams);
        }
    }
}
