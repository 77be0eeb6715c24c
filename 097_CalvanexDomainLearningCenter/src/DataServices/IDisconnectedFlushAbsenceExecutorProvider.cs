using System.Collections.Generic;
using Calvanex.Domain.LearningCenter.Entities;

namespace Calvanex.Domain.LearningCenter.DataServices
{
    /// <summary>
    /// The employees whose absence mark has expired, and the reset of that mark.
    /// </summary>
    public interface IDisconnectedFlushAbsenceExecutorProvider
    {
        ICollection<Employee> GetExpired();

        void Reset(System.Guid employeeId);
    }
}
