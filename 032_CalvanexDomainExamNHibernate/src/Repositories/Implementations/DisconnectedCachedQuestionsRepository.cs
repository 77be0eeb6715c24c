/*
 * Loads the CachedQuestions table as a lookup from each row's UniqueId Guid to its integer Id,
 * parsing one '#*#'-joined string per row; index 1 becomes the key and index 0 the value, and a
 * duplicate UniqueId makes ToDictionary throw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;

namespace Calvanex.Domain.Exam.NHibernate.Repositories.Implementations
{
    public class DisconnectedCachedQuestionsRepository : BaseDisconnectedEntityRepository<IDictionary<Guid, int>>
    {
        public DisconnectedCachedQuestionsRepository(INativeDbConnection nativeDbConnection)
            : base(nativeDbConnection, "CachedQuestions")
        {
        }

        public IDictionary<Guid, int> GetAll()
        {
            var query = "SELECT (Id || '#*#' || UniqueId) AS Value FROM " + _table;

            return _nativeDbConnection.GetList(query)
                .Select(SplitEntityOnProperties)
                .ToDictionary(properties => Guid.Parse(properties[1]), properties => int.Parse(properties[0]));
        }
    }
}
