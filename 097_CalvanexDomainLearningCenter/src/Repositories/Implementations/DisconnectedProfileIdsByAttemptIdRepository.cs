using System;
using System.Collections.Generic;
using System.Linq;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.LearningCenter.Repositories.Implementations
{
    /// <summary>
    /// The profiles holding the course of an attempt: the attempt's cached course joined with the
    /// profile courses by the material's unique id (as the FinishedCoursesByProfile view joins them).
    /// </summary>
    public class DisconnectedProfileIdsByAttemptIdRepository : IDisconnectedProfileIdsByAttemptIdRepository
    {
        private readonly INativeDbConnection _nativeDbConnection;

        public DisconnectedProfileIdsByAttemptIdRepository(INativeDbConnection nativeDbConnection)
        {
            _nativeDbConnection = nativeDbConnection;
        }

        public ICollection<int> FetchProfilesIds(Guid attemptId)
        {
            return _nativeDbConnection.GetList(@"
SELECT DISTINCT pc.profileid
  FROM attempts a
  JOIN cachedcourses cc ON cc.id = a.courseid
  JOIN profilecourse pc ON pc.materialid = cc.uniqueid
 WHERE a.id = @id AND pc.profileid IS NOT NULL",
                    new Dictionary<string, object> { { "id", attemptId } },
                    r => r.GetInt32(0))
                .ToList();
        }
    }
}
