using JALNOTIX.Core.Data;

namespace Calvanex.Domain.Exam.NHibernate.Schema
{
    /// <summary>
    /// Reduced profile results read in bulk (all, or by employee ids), inserted and updated.
    /// </summary>
    public interface IDisconnectedReducedProfileResultsRepository
        : IReadOnlyDisconnectedEntityRepository<ReducedProfileResult>,
          IDisconnectedEntityRepositoryWithInsert<ReducedProfileResult>,
          IDisconnectedEntityRepositoryWithUpdate<ReducedProfileResult>
    {
    }
}
