using System;
using System.Collections.Generic;
using Calvanex.Domain.LearningCenter.Entities;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.LearningCenter
{
    /// <summary>
    /// The reduced profile results (all, or those of the given employees; the flag is what the
    /// profile shifting passes, true); inserted and updated in batches.
    /// </summary>
    public interface IDisconnectedReducedProfileResultsRepository
        : IDisconnectedEntityRepositoryWithInsert<ReducedProfileResult>, IDisconnectedEntityRepositoryWithUpdate<ReducedProfileResult>
    {
        ICollection<ReducedProfileResult> GetAll(bool flag);

        ICollection<ReducedProfileResult> GetAll(ICollection<Guid> employeeIds, bool flag);
    }
}
