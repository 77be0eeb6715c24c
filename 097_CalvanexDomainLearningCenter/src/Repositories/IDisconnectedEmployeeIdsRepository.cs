using System;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.LearningCenter.Repositories
{
    /// <summary>
    /// Employee ids by filter, and the removal of employees by id.
    /// </summary>
    public interface IDisconnectedEmployeeIdsRepository
        : IReadOnlyDisconnectedEntityRepositoryWithParams<Guid, EmployeeIdsFilter>, IDisconnectedEntityRepositoryWithRemove<Guid>
    {
    }
}
