/*
 * Gives disconnected read, insert and update access to cached placement rows by combining the
 * three repository interfaces.
 */
using Calvanex.Domain.Exam.NHibernate.Schema;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.Exam.NHibernate.Repositories
{
    public interface IDisconnectedCachedPlacementRepository : IReadOnlyDisconnectedEntityRepository<CachedPlacementSchema>,
        IDisconnectedEntityRepositoryWithInsert<CachedPlacementSchema>, IDisconnectedEntityRepositoryWithUpdate<CachedPlacementSchema>
    {
    }
}
