using Calvanex.Domain.LearningCenter.Entities;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.LearningCenter
{
    /// <summary>
    /// the appointments (read all, inserted, updated), matched by name by their callers.
    /// </summary>
    public interface IDisconnectedAppointmentByNamesRepository
        : IReadOnlyDisconnectedEntityRepositoryWithParams<Appointment, object>,
          IDisconnectedEntityRepositoryWithInsert<Appointment>,
          IDisconnectedEntityRepositoryWithUpdate<Appointment>
    {
    }
}
