using JALNOTIX.Core.Data;

namespace Calvanex.Briefing.Domain.Repositories
{
    /// <summary>
    /// A disconnected repository that reads all entities and inserts new ones.
    /// </summary>
    public interface IDisconnectedEntityRepositoryWithReadInsert<TEntity>
        : IReadOnlyDisconnectedEntityRepository<TEntity>,
          IDisconnectedEntityRepositoryWithInsert<TEntity>
    {
    }
}
