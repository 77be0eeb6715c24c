using System;

namespace Calvanex.Domain.LearningCenter.NotPersisted
{
    /// <summary>
    /// The filter of one employee's own flattened profile results (or of given result rows by
    /// their ids).
    /// </summary>
    public class PersonalPartitionFilter
    {
        public Guid EmployeeId { get; set; }

        public string[] Ids { get; set; }

        /// <summary>
        /// Only the profiles that are finished after the proctoring result has been received.
        /// </summary>
        public bool OnlyProfilesToFinishAfterReceivingProctoringResult { get; set; }
    }
}
