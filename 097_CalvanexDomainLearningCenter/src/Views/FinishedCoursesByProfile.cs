using System;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.LearningCenter.Views
{
    /// <summary>
    /// A row of the FinishedCoursesByProfile view (created by the schema initializer): a finished
    /// exam attempt of an employee on a course that a profile holds.
    /// </summary>
    public class FinishedCoursesByProfile : Entity<string>
    {
        public virtual Guid MaterialUniqueId { get; set; }

        public virtual Guid AttemptId { get; set; }

        public virtual bool? FinishProfilesAfterProctoringResultReceived { get; set; }

        public virtual bool? ProctoringStatus { get; set; }

        public virtual Guid ConcreteEmployeeId { get; set; }

        public virtual int ProfileId { get; set; }

        public virtual DateTime FinishTime { get; set; }

        public virtual bool IsPassed { get; set; }
    }
}
