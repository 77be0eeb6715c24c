using Calvanex.Domain.LearningCenter.Views;
using FluentNHibernate.Mapping;

namespace Calvanex.Domain.LearningCenter
{
    /// <summary>
    /// The EmployeeProfileCache view, read only; its columns as the schema initializer names them.
    /// </summary>
    public class EmployeeProfileCacheMapping : ClassMap<EmployeeProfileCache>
    {
        public EmployeeProfileCacheMapping()
        {
            Table("EmployeeProfileCache");
            ReadOnly();
            SchemaAction.None();
            Id(e => e.Id).GeneratedBy.Assigned();
            Map(e => e.EmployeeId);
            Map(e => e.ProfileId);
            Map(e => e.Changed);
            Map(e => e.Periodicity);
            Map(e => e.Priority);
        }
    }
}
