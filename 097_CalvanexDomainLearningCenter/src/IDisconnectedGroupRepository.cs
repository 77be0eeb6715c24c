using Calvanex.Domain.LearningCenter.Entities;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.LearningCenter
{
    /// <summary>
    /// The groups, inserted and updated in batches.
    /// </summary>
    public interface IDisconnectedGroupRepository
        : IDisconnectedEntityRepositoryWithInsert<Group>, IDisconnectedEntityRepositoryWithUpdate<Group>
    {
    }
}
