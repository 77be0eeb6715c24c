/*
 * Gives disconnected read, insert and update access to cached company rows by combining the three
 * repository interfaces.
 */
using Calvanex.Domain.Exam.NHibernate.Schema;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.Exam.NHibernate.Repositories
{
    public interface IDisconnectedCachedCompanyRepository : IReadOnlyDisconnectedEntityRepository<CachedCompanySchema>,
        IDisconnectedEntityRepositoryWithInsert<CachedCompanySchema>, IDisconnectedEntityRepositoryWithUpdate<CachedCompanySchema>
    {
    }
}
