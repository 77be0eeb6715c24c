using Calvanex.Domain.LearningCenter.Entities;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.LearningCenter
{
    /// <summary>
    /// Companies read in bulk (matched by name by the caller), inserted and updated.
    /// </summary>
    public interface IDisconnectedCompanyByNamesRepository
        : IReadOnlyDisconnectedEntityRepository<Company>,
          IDisconnectedEntityRepositoryWithInsert<Company>,
          IDisconnectedEntityRepositoryWithUpdate<Company>
    {
    }
}
