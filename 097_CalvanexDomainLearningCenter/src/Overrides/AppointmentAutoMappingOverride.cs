using Calvanex.Domain.LearningCenter.Entities;
using FluentNHibernate.Automapping;
using FluentNHibernate.Automapping.Alterations;

namespace Calvanex.Domain.LearningCenter.Overrides
{
    public class AppointmentAutoMappingOverride : IAutoMappingOverride<Appointment>
    {
        public void Override(AutoMapping<Appointment> mapping)
        {
            // The link tables the schema initializer's and the reports' SQL name.
            mapping.HasManyToMany(a => a.Employees).Table("Appointment___Employee").ParentKeyColumn("AppointmentId").ChildKeyColumn("EmployeeId");
            mapping.HasManyToMany(a => a.Profiles).Table("Appointment___Profile").ParentKeyColumn("AppointmentId").ChildKeyColumn("ProfileId");
            // The appointment table has no column for it.
            mapping.IgnoreProperty(a => a.Description);
        }
    }
}
