using Calvanex.Domain.LearningCenter.Views;
using FluentNHibernate.Mapping;

namespace Calvanex.Domain.LearningCenter
{
    /// <summary>
    /// The FinishedCoursesByProfile view, read only; its columns as the schema initializer names them.
    /// </summary>
    public class FinishedCoursesByProfileMapping : ClassMap<FinishedCoursesByProfile>
    {
        public FinishedCoursesByProfileMapping()
        {
            Table("FinishedCoursesByProfile");
            ReadOnly();
            SchemaAction.None();
            Id(e => e.Id).GeneratedBy.Assigned();
            Map(e => e.MaterialUniqueId);
            Map(e => e.AttemptId);
            Map(e => e.FinishProfilesAfterProctoringResultReceived);
            Map(e => e.ProctoringStatus);
            Map(e => e.ConcreteEmployeeId);
            Map(e => e.ProfileId);
            Map(e => e.FinishTime);
            Map(e => e.IsPassed);
        }
    }
}
