using System;
using System.Collections.Generic;

namespace Calvanex.Domain.LearningCenter.Repositories.Implementations
{
    /// <summary>
    /// The employees to read: those of the given groups and study flows (an empty or missing list
    /// does not restrict).
    /// </summary>
    public class FlattenedEmployeeFilter
    {
        public ICollection<int> GroupIds { get; set; }

        public ICollection<Guid> StudyFlowIds { get; set; }
    }
}
