using System;

namespace Calvanex.Domain.LearningCenter.NotPersisted
{
    /// <summary>
    /// The filter of one employee's own flattened profile results.
    /// </summary>
    public class PersonalPartitionFilter
    {
        public Guid EmployeeId { get; set; }
    }
}
