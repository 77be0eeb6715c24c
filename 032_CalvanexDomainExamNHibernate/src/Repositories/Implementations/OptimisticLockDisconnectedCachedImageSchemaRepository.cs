using Calvanex.Domain.Exam.NHibernate.Schema;
using JALNOTIX.Core.Data;
using System;

namespace Calvanex.Domain.Exam.NHibernate.Repositories.Implementations
{

    /// <summary>
    /// OptimisticLockDisconnectedCachedImageSchemaRepository class.
    /// </summary>
    public class OptimisticLockDisconnectedCachedImageSchemaRepository : IOptimisticLockDisconnectedCachedImageSchemaRepository
    {
        private readonly INativeDbConnection _nativeDbConnection;

        /// <summary>
        /// Initializes a new instance of the <see cref="OptimisticLockDisconnectedCachedImageSchemaRepository"/> class.
        /// </summary>
        /// <param name="nativeDbConnection">Represents a native database connection.</param>
        public OptimisticLockDisconnectedCachedImageSchemaRepository(INativeDbConnection nativeDbConnection)
        {
            _nativeDbConnection = nativeDbConnection;
        }

        /// <summary>
        /// Inserts the specified entity.
        /// </summary>
        /// <param name="entity">Represents entity.</param>
        public void Insert(CachedImageSchema entity)
        {
            var query = $@"
INSERT INTO cachedimages(data, length, hash, mime)
VALUES(:image_byte_array, {entity.Length}, '{entity.Hash?.Replace("'", "''")}', '{entity.Mime?.Replace("'", "''")}')
ON CONFLICT ON CONSTRAINT cachedimages_length_hash_key DO NOTHING;";

            using (var cmd = _nativeDbConnection.CreateDbCommand(query))
            {
                cmd.Parameters.Add(SqlParameterFactory.MakeBinary("image_byte_array", entity.Data));
                cmd.ExecuteNonQuery();
            }
        }
    }
}
