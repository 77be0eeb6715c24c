using Calvanex.Domain.LearningCenter.Entities;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.LearningCenter
{
    /// <summary>
    /// Employees read in bulk (all, or by ids; with the companies by id to attach), inserted and updated.
    /// </summary>
    public interface IDisconnectedEmployeeRepository
        : IReadOnlyDisconnectedEntityRepository<Employee>,
          IDisconnectedEntityRepositoryWithInsert<Employee>,
          IDisconnectedEntityRepositoryWithUpdate<Employee>
    {
    }
}
