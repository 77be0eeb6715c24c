using System;
using System.Collections.Generic;

namespace Calvanex.Domain.LearningCenter.Repositories
{
    /// <summary>
    /// The ids of the profiles that hold the course of an attempt.
    /// </summary>
    public interface IDisconnectedProfileIdsByAttemptIdRepository
    {
        ICollection<int> FetchProfilesIds(Guid attemptId);
    }
}
