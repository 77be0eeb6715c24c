/*
 * Inserts one cached course with every field passed as a parameter. ON CONFLICT ON CONSTRAINT
 * cachedcourses_filename_key DO NOTHING turns a clash on that constraint into a silent no-op.
 */
using System.Collections.Generic;
using JALNOTIX.Core.Data;
using Calvanex.Domain.Exam.Entities;

namespace Calvanex.Domain.Exam.NHibernate.Repositories.Implementations
{
    public class OptimisticLockDisconnectedCachedCourseSchemaRepository : IOptimisticLockDisconnectedCachedCourseSchemaRepository
    {
        private readonly INativeDbConnection _nativeDbConnection;

        public OptimisticLockDisconnectedCachedCourseSchemaRepository(INativeDbConnection nativeDbConnection)
        {
            _nativeDbConnection = nativeDbConnection;
        }

        /// <summary>
        /// When a row clashing on cachedcourses_filename_key already exists, nothing is updated. An
        /// entity with the same file name but a different version or checksum leaves the stored row
        /// unchanged.
        /// </summary>
        public void Insert(CachedCourseSchema entity)
        {
            var param = new Dictionary<string, object>
            {
                { "@code", entity.Code },
                { "@filename", entity.FileName },
                { "@name", entity.Name },
                { "@uniqueId", entity.UniqueId },
                { "@version", entity.Version },
                { "@checksum", entity.Checksum },
                { "@iscommercial", entity.IsCommercial },
                { "@maxerrors", entity.MaxErrors },
                { "@isquestionnaire", entity.IsQuestionnaire },
                { "@hastickets", entity.HasTickets }
            };

            // Each placeholder must match a dictionary key exactly, including the mixed-case
            // @uniqueId.
            _nativeDbConnection.ExecuteUpdate(@"
INSERT INTO cachedcourses(code, filename, name, uniqueid, version, checksum, iscommercial, maxerrors, isquestionnaire, hastickets)
VALUES (@code, @filename, @name, @uniqueId, @version, @checksum, @iscommercial, @maxerrors, @isquestionnaire, @hastickets) 
ON CONFLICT ON CONSTRAINT cachedcourses_filename_key DO NOTHING;", param);
        }
    }
}
