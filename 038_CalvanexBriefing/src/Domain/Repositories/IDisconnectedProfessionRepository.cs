using Calvanex.Briefing.Domain.Entities;
using JALNOTIX.Core.Data;

namespace Calvanex.Briefing.Domain.Repositories
{
    /// <summary>
    /// The DisconnectedProfessionRepository interface.
    /// </summary>
    public interface IDisconnectedProfessionRepository
        : IReadOnlyDisconnectedEntityRepository<Profession>,
          IDisconnectedEntityRepositoryWithInsert<Profession>,
          IDisconnectedEntityRepositoryWithUpdate<Profession>
    {
    }
}
