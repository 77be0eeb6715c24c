using Calvanex.Briefing.Domain.Entities;
using JALNOTIX.Core.Data;

namespace Calvanex.Briefing.Domain.Repositories
{
    /// <summary>
    /// The DisconnectedSystemUserRepository interface.
    /// </summary>
    public interface IDisconnectedSystemUserRepository
        : IReadOnlyDisconnectedEntityRepository<SystemUser>,
          IDisconnectedEntityRepositoryWithInsert<SystemUser>,
          IDisconnectedEntityRepositoryWithUpdate<SystemUser>
    {
    }
}
