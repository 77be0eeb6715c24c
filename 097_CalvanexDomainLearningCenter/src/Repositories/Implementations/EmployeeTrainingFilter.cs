using System;
using System.Collections.Generic;

namespace Calvanex.Domain.LearningCenter.Repositories.Implementations
{
    /// <summary>
    /// The employees of a study flow's training request: the study flow, the chosen employees
    /// (none chosen: all of the flow's) and the name order.
    /// </summary>
    public class EmployeeTrainingFilter
    {
        public Guid StudyFlowId { get; set; }

        public bool SortAsc { get; set; }

        public IList<Guid> EmployeeIds { get; set; }
    }
}
