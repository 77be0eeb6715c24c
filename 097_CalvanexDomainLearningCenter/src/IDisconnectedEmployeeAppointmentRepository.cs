using Calvanex.Domain.LearningCenter.Entities;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.LearningCenter
{
    /// <summary>
    /// The employees' appointments: all read, inserted and removed in batches.
    /// </summary>
    public interface IDisconnectedEmployeeAppointmentRepository
        : IReadOnlyDisconnectedEntityRepository<EmployeeAppointment>,
          IDisconnectedEntityRepositoryWithInsert<EmployeeAppointment>,
          IDisconnectedEntityRepositoryWithRemove<EmployeeAppointment>
    {
    }
}
