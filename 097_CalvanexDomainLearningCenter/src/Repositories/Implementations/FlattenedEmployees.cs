using System.Collections.Generic;
using Calvanex.Domain.LearningCenter.Entities;

namespace Calvanex.Domain.LearningCenter.Repositories.Implementations
{
    /// <summary>
    /// The employees a flattened employee repository read.
    /// </summary>
    public class FlattenedEmployees
    {
        public ICollection<FlattenedEmployee> Employees { get; set; }
    }
}
