using Calvanex.Domain.LearningCenter.Entities;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.LearningCenter
{
    /// <summary>
    /// the companies (read all, inserted, updated), matched by name by their callers.
    /// </summary>
    public interface IDisconnectedCompanyByNamesRepository
        : IReadOnlyDisconnectedEntityRepositoryWithParams<Company, object>,
          IDisconnectedEntityRepositoryWithInsert<Company>,
          IDisconnectedEntityRepositoryWithUpdate<Company>
    {
    }
}
