using Calvanex.Domain.LearningCenter.Entities;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.LearningCenter
{
    /// <summary>
    /// Employee-appointment links read in bulk, inserted and removed.
    /// </summary>
    public interface IDisconnectedEmployeeAppointmentRepository
        : IReadOnlyDisconnectedEntityRepository<EmployeeAppointment>,
          IDisconnectedEntityRepositoryWithInsert<EmployeeAppointment>,
          IDisconnectedEntityRepositoryWithRemove<EmployeeAppointment>
    {
    }
}
