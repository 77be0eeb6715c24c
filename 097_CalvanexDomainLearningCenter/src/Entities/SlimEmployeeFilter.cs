using System;
using System.Collections.Generic;

namespace Calvanex.Domain.LearningCenter.Entities
{
    /// <summary>
    /// Which employees are read slim: by id, within a group when one is given.
    /// </summary>
    public class SlimEmployeeFilter
    {
        public List<Guid> EmployeeIds { get; set; }

        public int? GroupId { get; set; }
    }
}
