using System.Collections.Generic;
using Calvanex.Domain.Exam.Entities.Pseudo;
using Calvanex.Domain.LearningCenter.NotPersisted;

namespace Calvanex.Domain.LearningCenter.Views
{
    /// <summary>
    /// The flattened profile results (one row an employee and a profile): a filtered, ordered
    /// partition of them, or one employee's own.
    /// </summary>
    public interface IFlattenedProfileResultRepository
    {
        MonitoringCollectionProfileResult GetAll(PartitionParams partitionParams);

        IEnumerable<MonitoringFlattenedProfileResult> GetAllBy(PersonalPartitionFilter filter);
    }
}
