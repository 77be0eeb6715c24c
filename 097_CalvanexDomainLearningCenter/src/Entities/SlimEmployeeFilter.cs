using System;
using System.Collections.Generic;

namespace Calvanex.Domain.LearningCenter.Entities
{
    /// <summary>
    /// Selects SlimEmployee rows by employee ids and, when given, by group.
    /// </summary>
    public class SlimEmployeeFilter
    {
        public ICollection<Guid> EmployeeIds { get; set; }

        public int? GroupId { get; set; }
    }
}
