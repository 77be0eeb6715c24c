using System;
using System.Collections.Generic;

namespace Calvanex.Domain.LearningCenter.Services
{
    /// <summary>
    /// Study flow operations the LDAP employee import calls.
    /// </summary>
    public interface IStudyFlowService
    {
        /// <summary>
        /// Enrols the employees saved in <paramref name="result"/> in the given study flows.
        /// </summary>
        void AddEmployeesToStudyFlow(IEnumerable<Guid> studyFlowIds, EmployeesSaveResult result);
    }
}
