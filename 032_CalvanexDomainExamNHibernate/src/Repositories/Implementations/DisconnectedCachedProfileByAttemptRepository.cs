/*
 * Returns the names of the cached profiles linked to one exam attempt, reached by joining profile
 * result attempts to profile results and then to cached profiles.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;

namespace Calvanex.Domain.Exam.NHibernate.Repositories.Implementations
{
    public class DisconnectedCachedProfileByAttemptRepository : BaseDisconnectedEntityRepository<String>, IReadOnlyDisconnectedEntityRepositoryWithParams<String, Guid>
    {
        public DisconnectedCachedProfileByAttemptRepository(INativeDbConnection nativeDbConnection)
            : base(nativeDbConnection, "CachedProfiles")
        {
        }

        public ICollection<String> GetAll(Guid attemptId)
        {
            var query = $@"
SELECT cp.""name"" 
  FROM profileresults pr, cachedprofiles cp, profileresultattempts pa
 WHERE pa.examattemptschemaid  = '{attemptId}'
   AND pa.profileresultschemaid = pr.id 
   AND pr.profileid = cp.id";

            // Each row carries a single selected column, so only the first property of each split
            // row is kept; an attempt with no linked profile results gives an empty list.
            return _nativeDbConnection.GetList(query).Select(e => BaseDisconnectedEntityRepository<String>.SplitEntityOnProperties(e)[0]).ToList();
        }
    }
}
