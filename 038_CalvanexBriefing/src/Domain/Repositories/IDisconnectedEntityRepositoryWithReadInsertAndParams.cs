using JALNOTIX.Core.Data;

namespace Calvanex.Briefing.Domain.Repositories
{
    /// <summary>
    /// A disconnected repository that reads entities by parameters and inserts new ones.
    /// </summary>
    public interface IDisconnectedEntityRepositoryWithReadInsertAndParams<TEntity, TParams>
        : IReadOnlyDisconnectedEntityRepositoryWithParams<TEntity, TParams>,
          IDisconnectedEntityRepositoryWithInsert<TEntity>
    {
    }
}
