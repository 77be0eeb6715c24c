using Calvanex.Domain.Exam.Entities;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.LearningCenter.Repositories
{
    /// <summary>
    /// All profile results.
    /// </summary>
    public interface IDisconnectedProfileResultsRepository : IReadOnlyDisconnectedEntityRepository<ProfileResult>
    {
    }
}
