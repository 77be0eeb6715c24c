using Calvanex.Domain.LearningCenter.Entities;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.LearningCenter
{
    /// <summary>
    /// The profiles assigned to employees: read by filter, inserted, removed (by the pair of
    /// employee and profile).
    /// </summary>
    public interface IDisconnectedEmployeeProfileRepository
        : IReadOnlyDisconnectedEntityRepositoryWithParams<EmployeeProfile, EmployeeProfileFilter>,
          IDisconnectedEntityRepositoryWithInsert<EmployeeProfile>,
          IDisconnectedEntityRepositoryWithRemove<EmployeeProfile>
    {
        void RemoveByEmployeeIdAndProfileId(params EmployeeProfile[] employeeProfiles);
    }
}
