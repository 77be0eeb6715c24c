using Calvanex.Domain.LearningCenter.Entities;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.LearningCenter
{
    /// <summary>
    /// Groups read in bulk (with the exam settings by id to attach), inserted and updated.
    /// </summary>
    public interface IDisconnectedGroupRepository
        : IReadOnlyDisconnectedEntityRepository<Group>,
          IDisconnectedEntityRepositoryWithInsert<Group>,
          IDisconnectedEntityRepositoryWithUpdate<Group>
    {
    }
}
