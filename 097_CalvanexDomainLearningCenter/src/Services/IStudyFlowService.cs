using System;
using System.Collections.Generic;

namespace Calvanex.Domain.LearningCenter.Services
{
    /// <summary>
    /// Enrols the employees a save accepted into study flows.
    /// </summary>
    public interface IStudyFlowService
    {
        void AddEmployeesToStudyFlow(IEnumerable<Guid> studyFlowIds, EmployeesSaveResult result);
    }
}
