using Calvanex.Domain.LearningCenter.Entities;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.LearningCenter
{
    /// <summary>
    /// Appointments read in bulk (matched by name by the caller), inserted and updated.
    /// </summary>
    public interface IDisconnectedAppointmentByNamesRepository
        : IReadOnlyDisconnectedEntityRepository<Appointment>,
          IDisconnectedEntityRepositoryWithInsert<Appointment>,
          IDisconnectedEntityRepositoryWithUpdate<Appointment>
    {
    }
}
