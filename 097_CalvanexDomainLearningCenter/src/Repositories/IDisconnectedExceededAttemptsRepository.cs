using System;
using System.Collections.Generic;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.LearningCenter.Repositories
{
    /// <summary>
    /// Unfinished exam attempts by id, the ones among them that repeat another attempt, and their
    /// update once finished.
    /// </summary>
    public interface IDisconnectedExceededAttemptsRepository : IDisconnectedEntityRepositoryWithUpdate<ExceededAttempt>
    {
        ICollection<ExceededAttempt> GetAll(Guid[] attemptIds);

        ICollection<Guid> GetDuplicates(Guid[] attemptIds);
    }
}
